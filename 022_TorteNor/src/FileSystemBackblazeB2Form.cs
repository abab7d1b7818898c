/*
 * Edits the Backblaze B2 settings of the file system held by the base form. When the form is shown
 * it loads the saved id, key and root folder, and connects at once if an id is saved. Connect
 * builds a separate test file system from the typed credentials, opens it, fills the bucket list
 * and gives it to the folder picker. OnValid copies the credentials and the composed root from
 * that test connection, connecting first if needed.
 */
using System;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using TORTALIX.Cloud;
using TORTALIX.WinTree;

namespace TorteNor {
	public partial class FileSystemBackblazeB2Form : FileSystemBaseForm {
		#region Fields

		/// <summary>
		/// Null means not connected; SetOptions then disables the bucket and folder controls, and
		/// OnValid must connect first.
		/// </summary>
		private FileSystemBackblazeB2 _TestFS;
		/// <summary>
		/// Set while Connect refills the bucket list, so the selection handler ignores the changes
		/// this causes.
		/// </summary>
		private bool _Connecting;

		#endregion

		#region Constructor

		public FileSystemBackblazeB2Form() {
            InitializeComponent();
		}

		#endregion

		#region Public Properties

		public FileSystemBackblazeB2 FS { get { return (FileSystemBackblazeB2)FileSystem; } }

		#endregion

		#region Protected Methods

		protected override void OnShowing(AdvancedFormShowingEventArgs e) {
			base.OnShowing(e);
			// Connection errors are thrown away here, so a failed automatic connect just leaves
			// the bucket controls disabled.
			FS.CheckRootForLocation();
			txtAccountId.Text = FS.ConnectionUserName;
			txtAppKey.Text = FS.ConnectionPassword;
			dePath.DirectoryName = FS.RootDirectory;
			SetOptions();
			if (txtAccountId.Text != String.Empty) {
				Connect(out _);
			}
		}
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);
			txtAccountId.Focus();
		}
		protected override void OnFocusFirstControl() {
			base.OnFocusFirstControl();
			txtAccountId.Focus();
		}
		protected override void OnSetOptions() {
			base.OnSetOptions();

			labBucketName.Enabled = cmbBucket.Enabled = _TestFS != null;
			// The folder can only be picked once a bucket is chosen.
			labFolder.Enabled = dePath.Enabled = cmbBucket.Enabled && cmbBucket.Text != String.Empty;
		}
		protected override bool OnValid() {
			if (!ValidControls()) return false;
			if (_TestFS == null) if (!ConnectInteractive()) return false;

            FS.ConnectionUserName = _TestFS.ConnectionUserName;
            FS.ConnectionPassword = _TestFS.ConnectionPassword;

            // The bucket is the second field, e.g. bucket "photos" and folder "raw" give
            // "BackblazeB2:photos:raw".
            FS.RootDirectory = "BackblazeB2:" + _TestFS.BucketName + ":" + dePath.DirectoryName;
			return true;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Any earlier test connection is dropped first, so a failure always leaves _TestFS null.
		/// </summary>
		private bool Connect(out string ErrorMessage) {
			CloseConnection();
			ErrorMessage = "";
			if (!ValidControls()) return false;
			_TestFS = new FileSystemBackblazeB2();
			_TestFS.ConnectionUserName = txtAccountId.Text;
			_TestFS.ConnectionPassword = txtAppKey.Text;
			try {
				AppStatus.BusyOn("Connecting");
				_Connecting = true;
				try {
					_TestFS.OpenConnection();
					// Keeps the current choice, or else the saved bucket; if that name is not
					// listed, the first bucket is selected.
					string BucketName = cmbBucket.Text;
					if (BucketName == String.Empty) BucketName = FS.BucketName;
					cmbBucket.Items.Clear();
					foreach (BackblazeB2Bucket Bucket in _TestFS.ListBuckets()) {
						cmbBucket.Items.Add(Bucket.Name);
					}
					cmbBucket.Text = BucketName;
					if (cmbBucket.Items.Count > 0 && cmbBucket.SelectedIndex < 0) cmbBucket.SelectedIndex = 0;
				} finally {
					_Connecting = false;
					AppStatus.BusyOff();
				}
			} catch (Exception e) {
				// Errors while cleaning up are ignored, so the caller gets the first error's
				// message.
				try {
					_TestFS.CloseConnection();
					_TestFS = null;
					SetOptions();
				} catch {
				}
				ErrorMessage = e.Message;
				return false;
			}
			// Set here because the selection handler was skipped during the refill.
			_TestFS.BucketName = cmbBucket.Text;
			dePath.FileSystem = _TestFS;
			SetOptions();
			return true;
		}
		private void CloseConnection() {
            if (_TestFS != null) {
				try {
					if (_TestFS.Connected) _TestFS.CloseConnection();
				} catch { }
			}
			_TestFS = null;
			SetOptions();
		}
		private bool ConnectInteractive() {
			string ErrorMessage;
			if (!Connect(out ErrorMessage)) {
				Prompt.Error(ErrorMessage);
				return false;
			}
			return true;
		}
		private void butConnect_Click(object sender, EventArgs e) {
			if (!ValidControls()) return;
			ConnectInteractive();
		}

		private void cmbBucket_SelectedIndexChanged(object sender, EventArgs e) {
            if (_Connecting) return;
			// A new bucket clears the folder, since the old path belonged to the previous bucket.
			_TestFS.BucketName = cmbBucket.Text;
			dePath.DirectoryName = "";
		}

		#endregion

		private void butWeb_Click(object sender, EventArgs e) {
            FileTools.RunFile("https://s3.console.aws.amazon.com/s3");
		}

		private void chkUseSSL_CheckedChanged(object sender, EventArgs e) {
            CloseConnection();
		}

		private void lnkPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			FileTools.RunFile(ProgramInfo.PrivacyPolicyURL);
		}

	}
}
