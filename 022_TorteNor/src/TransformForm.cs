/*
 * A dialog for editing one SyncTransform of a SyncPair. The caller must set SyncPair and
 * SyncTransform before showing it, because OnShown reads both. OnShown builds a setup form for the
 * transformer class, hands it the transform's SyncTransformer, embeds it in pnlSetup and labels
 * both directions. OK and Test both go through the setup form's Accept first. Swap flips Direction
 * and relabels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORTALIX.WinControls;
using LorneTor;
using TORTALIX.DiffApp;
using TORTALIX.General;


namespace TorteNor
{
	public class TransformForm : AdvancedForm
	{
		private SyncPair _SyncPair;

		private SyncTransform _SyncTransform;

		private TransformSetupBaseForm _SetupForm;

		private IContainer components;
		private AdvancedPanel pnlMain;
		private AdvancedButton butHelp;
		private AdvancedButton butCancel;
		private AdvancedButton butOk;
		private AdvancedPanel pnlSetup;
		private SyncPairDisplay SyncPairDisplay;
		private AdvancedPictureBox pbTransformDirection;
		private AdvancedPictureBox advancedPictureBox1;
		private AdvancedLabel labLeftToRightAction;
		private AdvancedLabel labRightToLeftAction;
		private AdvancedButton butSwapTransformDirection;
		private AdvancedButton butTest;

		public TransformForm()
		{
			InitializeComponent();
		}

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);
			
			// Set SyncPair
			SyncPairDisplay.SyncPair = this.SyncPair;

			// Create the setup form and add it to pnlSetup
			this._SetupForm = TransformsUI.CreateSetupForm(this.SyncTransform.SyncTransformerClass);
			// Test later calls SyncTransform.SyncTransformer directly, and Accept sets up this
			// same transformer.
			this._SetupForm.SyncTransformer = this.SyncTransform.SyncTransformer;

			// A Form must stop being top-level before it can be added to another control's
			// Controls, or WinForms throws.
			this._SetupForm.TopLevel = false;
			this._SetupForm.FormBorderStyle = FormBorderStyle.None;
			this._SetupForm.Dock = DockStyle.Fill;

			pnlSetup.Controls.Add(_SetupForm);

			// Initialize runs the setup form's SetupScreen, so it comes after the form is shown
			// inside the panel.
			this._SetupForm.Show();

			// Initialize the form
			this._SetupForm.Initialize();

			// Refresh the display
			this.RefreshDisplay();

			// Set help
			this.HelpTopicId = Transforms.GetInfo(this.SyncTransform.SyncTransformerClass).HelpTopicId;
		}

		public SyncPair SyncPair
		{
			get
			{
				return this._SyncPair;
			}
			set
			{
				this._SyncPair = value;
			}
		}

		public SyncTransform SyncTransform
		{
			get
			{
				return this._SyncTransform;
			}
			set
			{
				this._SyncTransform = value;
			}
		}

		/// <summary>
		/// Puts ActionDescription on the label for the current direction and
		/// ReverseActionDescription on the other. For example, RightToLeft fills
		/// labRightToLeftAction with ActionDescription. Any other Direction value throws.
		/// </summary>
		private void RefreshDisplay()
		{
			// SyncPairDisplay
			this.SyncPairDisplay.Invalidate();
			
			// Transform direction display
			switch(SyncTransform.Direction)
			{
				case SyncDirectionType.LeftToRight:
					this.labLeftToRightAction.Text = SyncTransform.SyncTransformer.ActionDescription;
					this.labRightToLeftAction.Text = SyncTransform.SyncTransformer.ReverseActionDescription;
					break;
				case SyncDirectionType.RightToLeft:
					this.labRightToLeftAction.Text = SyncTransform.SyncTransformer.ActionDescription;
					this.labLeftToRightAction.Text = SyncTransform.SyncTransformer.ReverseActionDescription;
					break;
				default:
					throw new Exception(Lang.ProgramError);
			}
		}

		/// <summary>
		/// Accept validates the controls and then calls SetupTransformerAndValidate. Only if both
		/// pass are the custom settings collected and the dialog closed with OK.
		/// </summary>
		private void butOk_Click(object sender, System.EventArgs e)
		{
			if(!this._SetupForm.Accept())
				return;

			this.SyncTransform.GetCustomSettings();

			// Indicate success
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Any value other than LeftToRight becomes LeftToRight.
		/// </summary>
		private void butSwapTransformDirection_Click(object sender, System.EventArgs e)
		{
			if (this.SyncTransform.Direction == SyncDirectionType.LeftToRight)
				this.SyncTransform.Direction = SyncDirectionType.RightToLeft;
			else
				this.SyncTransform.Direction = SyncDirectionType.LeftToRight;

			RefreshDisplay();
		}

		/// <summary>
		/// Calls Accept before testing so the transformer reflects the current inputs. If Accept
		/// fails or the file dialog is cancelled, it returns without a message. Test's Result text
		/// is shown after a blank line on both success and failure.
		/// </summary>
		private void butTest_Click(object sender, System.EventArgs e)
		{
			if (!this._SetupForm.Accept())
				return;

			Prompt.Info(Lang.TransformFormBrowseForSampleFile, true);

			OpenFileDialog od = new OpenFileDialog();
			od.Title = Lang.TransformFormSelectFileForSampleFile;
			od.Filter = "*.*|*.*";

			if (od.ShowDialog() != DialogResult.OK)
				return;

			string Result;

			if (this.SyncTransform.SyncTransformer.Test(od.FileName, out Result))
				Prompt.Info(Lang.TransformFormTransformSuccessful + Environment.NewLine + Environment.NewLine + Result);
			else
				Prompt.Error(Lang.TransformFormTransformFailure + Environment.NewLine + Environment.NewLine + Result);
			
		}

		/// <summary>
		/// HelpTopicId is set in OnShown from the transformer class's info.
		/// </summary>
		private void butHelp_Click(object sender, System.EventArgs e)
		{
			HelpTools.ShowTopic(this, HelpTopicId);	
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.pnlMain = new AdvancedPanel();
			this.butSwapTransformDirection = new AdvancedButton();
			this.labRightToLeftAction = new AdvancedLabel();
			this.labLeftToRightAction = new AdvancedLabel();
			this.advancedPictureBox1 = new AdvancedPictureBox();
			this.pbTransformDirection = new AdvancedPictureBox();
			this.SyncPairDisplay = new SyncPairDisplay();
			this.pnlSetup = new AdvancedPanel();
			this.butTest = new AdvancedButton();
			this.butHelp = new AdvancedButton();
			this.butCancel = new AdvancedButton();
			this.butOk = new AdvancedButton();
			this.pnlMain.SuspendLayout();
			((ISupportInitialize)this.advancedPictureBox1).BeginInit();
			((ISupportInitialize)this.pbTransformDirection).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlMain.BackColor = SystemColors.Window;
			this.pnlMain.Controls.Add(this.butSwapTransformDirection);
			this.pnlMain.Controls.Add(this.labRightToLeftAction);
			this.pnlMain.Controls.Add(this.labLeftToRightAction);
			this.pnlMain.Controls.Add(this.advancedPictureBox1);
			this.pnlMain.Controls.Add(this.pbTransformDirection);
			this.pnlMain.Controls.Add(this.SyncPairDisplay);
			this.pnlMain.Controls.Add(this.pnlSetup);
			this.pnlMain.Location = new Point(0, 0);
			this.pnlMain.Name = nameof(pnlMain);
			this.pnlMain.Size = new Size(741, 445);
			this.pnlMain.TabIndex = 0;
			// 
			// butSwapTransformDirection
			// 
			this.butSwapTransformDirection.Location = new Point(295, 140);
			this.butSwapTransformDirection.Name = nameof(butSwapTransformDirection);
			this.butSwapTransformDirection.Size = new Size(147, 23);
			this.butSwapTransformDirection.TabIndex = 0;
			this.butSwapTransformDirection.Click += new EventHandler(this.butSwapTransformDirection_Click);
			// 
			// labRightToLeftAction
			// 
			this.labRightToLeftAction.Location = new Point(239, 107);
			this.labRightToLeftAction.Name = nameof(labRightToLeftAction);
			this.labRightToLeftAction.Size = new Size(256, 23);
			this.labRightToLeftAction.TabIndex = 24;
			this.labRightToLeftAction.TextAlign = ContentAlignment.TopCenter;
			// 
			// labLeftToRightAction
			// 
			this.labLeftToRightAction.Location = new Point(239, 45);
			this.labLeftToRightAction.Name = nameof(labLeftToRightAction);
			this.labLeftToRightAction.Size = new Size(256, 23);
			this.labLeftToRightAction.TabIndex = 23;
			this.labLeftToRightAction.TextAlign = ContentAlignment.TopCenter;
			// 
			// advancedPictureBox1
			// 
			this.advancedPictureBox1.Cursor = Cursors.Default;
			this.advancedPictureBox1.Image = TorteNor.Properties.Resources.ArrowSyncLeft;
			this.advancedPictureBox1.Location = new Point(318, 74);
			this.advancedPictureBox1.Name = nameof(advancedPictureBox1);
			this.advancedPictureBox1.Size = new Size(100, 30);
			this.advancedPictureBox1.TabIndex = 22;
			this.advancedPictureBox1.TabStop = false;
			// 
			// pbTransformDirection
			// 
			this.pbTransformDirection.Cursor = Cursors.Default;
			this.pbTransformDirection.Image = TorteNor.Properties.Resources.ArrowSyncRight;
			this.pbTransformDirection.Location = new Point(318, 12);
			this.pbTransformDirection.Name = nameof(pbTransformDirection);
			this.pbTransformDirection.Size = new Size(100, 30);
			this.pbTransformDirection.TabIndex = 21;
			this.pbTransformDirection.TabStop = false;
			// 
			// SyncPairDisplay
			// 
			this.SyncPairDisplay.CustomSyncLogic = null;
			this.SyncPairDisplay.ImageSize = SyncPairImageSize.Large;
			this.SyncPairDisplay.LeftFileName = "";
			this.SyncPairDisplay.Location = new Point(7, 3);
			this.SyncPairDisplay.MultiplePairs = false;
			this.SyncPairDisplay.Name = nameof(SyncPairDisplay);
			this.SyncPairDisplay.RightFileName = "";
			this.SyncPairDisplay.ShowDescription = true;
			this.SyncPairDisplay.ShowLogic = false;
			this.SyncPairDisplay.ShowStatus = false;
			this.SyncPairDisplay.Size = new Size(723, 112);
			this.SyncPairDisplay.SyncPair = null;
			this.SyncPairDisplay.TabIndex = 1;
			// 
			// pnlSetup
			// 
			this.pnlSetup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlSetup.Location = new Point(3, 175);
			this.pnlSetup.Name = nameof(pnlSetup);
			this.pnlSetup.Size = new Size(735, 267);
			this.pnlSetup.TabIndex = 0;
			// 
			// butTest
			// 
			this.butTest.Location = new Point(12, 462);
			this.butTest.Name = nameof(butTest);
			this.butTest.Size = new Size(126, 23);
			this.butTest.TabIndex = 1;
			this.butTest.Click += new EventHandler(this.butTest_Click);
			// 
			// butHelp
			// 
			this.butHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butHelp.Location = new Point(655, 462);
			this.butHelp.Name = nameof(butHelp);
			this.butHelp.Size = new Size(75, 23);
			this.butHelp.TabIndex = 11;
			this.butHelp.Click += new EventHandler(this.butHelp_Click);
			// 
			// butCancel
			// 
			this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butCancel.DialogResult = DialogResult.Cancel;
			this.butCancel.Location = new Point(574, 462);
			this.butCancel.Name = nameof(butCancel);
			this.butCancel.Size = new Size(75, 23);
			this.butCancel.TabIndex = 10;
			// 
			// butOk
			// 
			this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.butOk.Location = new Point(493, 462);
			this.butOk.Name = nameof(butOk);
			this.butOk.Size = new Size(75, 23);
			this.butOk.TabIndex = 9;
			this.butOk.Click += new EventHandler(this.butOk_Click);
			// 
			// TransformForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(742, 497);
			this.Controls.Add(this.butTest);
			this.Controls.Add(this.butHelp);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOk);
			this.Controls.Add(this.pnlMain);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Location = new Point(0, 0);
			this.Name = nameof(TransformForm);
			this.StartPosition = FormStartPosition.CenterParent;
			this.pnlMain.ResumeLayout(false);
			((ISupportInitialize)this.advancedPictureBox1).EndInit();
			((ISupportInitialize)this.pbTransformDirection).EndInit();
			this.ResumeLayout(false);
		}
	}
}
