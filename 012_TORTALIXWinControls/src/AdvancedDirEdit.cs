using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
	/// <summary>
	/// An edit box for entering a folder name, with a button to browse for the folder.
	/// </summary>
	[Designer(typeof(AdvancedDirEditDesigner))]
	public class AdvancedDirEdit : LookupEditBase
	{
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedDirEdit"/> class.
		/// </summary>
		public AdvancedDirEdit() : base()
		{
			ButtonImage = new Bitmap(Images.FolderSmall);
			ButtonToolTipText = "Browse for folder";
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name of the directory.
		/// </summary>
		/// <value>The name of the directory.</value>
		[DefaultValue("")]
		[Bindable(true)]
		[Browsable(false)]
		public string DirectoryName
		{
			get
			{
				string ParsedValue;

				// Non-interactive parse, so reading this property never shows the create-folder prompt
				// or creates the folder; if parsing fails the raw text is returned instead.
				if (this.Parse(out ParsedValue, false))
					return ParsedValue;
				else
					return this.Text;
			}
			set
			{
				this.Text = value;
			}
		}

		/// <summary>
		/// Forces the directory entered to actually exist.
		/// </summary>
		/// <value><c>true</c> if [dir must exist]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool DirMustExist
		{
			get{return _DirMustExist;}
			set{_DirMustExist = value;}
		}    
		private bool _DirMustExist = true;

		/// <summary>
		/// Gets or sets a value indicating whether [ask create new dir].
		/// </summary>
		/// <value><c>true</c> if [ask create new dir]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool AskCreateNewDir
		{
			get{return _AskCreateNewDir;}
			set{_AskCreateNewDir = value;}
		}    
		private bool _AskCreateNewDir = true;

		/// <summary>
		/// Gets or sets a value indicating whether [auto complete path].
		/// </summary>
		/// <value><c>true</c> if [auto complete path]; otherwise, <c>false</c>.</value>
		[DefaultValue(true)]
		public bool AutoCompletePath
		{
			get{return _AutoCompletePath;}
			set{_AutoCompletePath = value;}
		}    
		private bool _AutoCompletePath = true;

		/// <summary>
		/// Gets or sets the initial directory.
		/// </summary>
		/// <value>The initial directory.</value>
		[DefaultValue("")]
		public string InitialDirectory
		{
			get{return _InitialDirectory;}
			set{_InitialDirectory = value;}
		}    
		private string _InitialDirectory = String.Empty;


		/// <summary>
		/// An optional description for the dilaog.
		/// </summary>
		[DefaultValue("")]
		public string Description
		{
			get{return _Description;}
			set{_Description = value;}
		}    
		private string _Description = String.Empty;

		#endregion

		#region Button Events and functions

		/// <summary>
		/// Raises the <see cref="E:System.WinControls.LookupEditBase.ButtonClick"/> event.
		/// </summary>
		protected override void OnButtonClick()
		{
			// Overriden method.
			base.OnButtonClick();

			// Execute the folder popup
			this.BrowseForFolder();
		}

		#region BrowseForFolder

		/// <summary>
		/// Browses for folder.
		/// </summary>
		public void BrowseForFolder()
		{
			string ParsedValue;

			// Non-interactive so opening the browser never asks to create a folder; on failure
			// ParsedValue stays empty and the walk below falls back to InitialDirectory.
			if (this.Parse(out ParsedValue, false))
				this.Text = ParsedValue;

			// Call the dialog
			FolderBrowserDialog Dialog = new FolderBrowserDialog();
		
			Dialog.Description = this.Description;

			// Walks up one parent at a time until an existing folder is found, so a half-typed
			// path still opens the dialog near it; an empty result ends the walk.
			while (!FileTools.DirectoryExists(ParsedValue))
			{
				ParsedValue = FileTools.GetFilePath(ParsedValue);
				if (ParsedValue == String.Empty) break;
			}

			if (ParsedValue != String.Empty)
				Dialog.SelectedPath = ParsedValue;
			else if (this.InitialDirectory != String.Empty)
				Dialog.SelectedPath = this.InitialDirectory;

			// Show the dialog
			DialogResult DialogResult = Dialog.ShowDialog();

			if (DialogResult != DialogResult.OK)
				return;

			// Put the directory name into the edit field
			this.Text = Dialog.SelectedPath;

			// Highlight the text
			this.SelectAll();
		}

		#endregion

		#endregion

		#region Leave event

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Leave"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);

			string ParsedValue;

			// Non-interactive: leaving the box only tidies the text and never prompts; existence
			// is reported by validation instead.
			if (this.Parse(out ParsedValue, false))
					this.Text = ParsedValue;
		}

		#endregion

		#region Keypress Events

		/// <summary>
		/// Raises the <see cref="E:AdvancedEdit.ReturnKey"/> event.
		/// </summary>
		protected override void OnReturnKey()
		{
			base.OnReturnKey ();

			string ParsedValue;

			// Same tidy-up as on leave, without prompting.
			if (this.Parse(out ParsedValue, false))
				this.Text = ParsedValue;
		}

		#endregion

		#region Validation

		/// <summary>
		/// Raises the <see cref="E:AdvancedEdit.OnTextValidation"/> event.
		/// </summary>
		protected override void OnTextValidation(TORTALIX.General.ValidationEventArgs e)
		{
			// Overriden method.
			base.OnTextValidation (e);

			// Do the parse to make sure the data is valid
			string ParsedValue;
			string ErrorMessage;

			// The only caller that passes the prompt result back as an error; a failed create or a
			// missing folder both land here.
			if (!this.Parse(out ParsedValue, out ErrorMessage, true))
				e.ErrorMessage = ErrorMessage;
		}

		#endregion

		/// <summary>
		/// Complete the dirname in APath
		/// </summary>
		/// <param name="APath">The path to complete.</param>
		private string CompletePath(string APath)
		{
			// Make sure the path ends in a separator
			if (APath.Length > 0 && APath[APath.Length-1] != Path.DirectorySeparatorChar) 
				APath = APath+Path.DirectorySeparatorChar;

			return FileTools.CompletePath(APath);
		}

		#region Parse the entered data

		/// <summary>
		/// Returns true with an empty ParsedValue in design mode and for blank or whitespace input,
		/// so an empty box always passes even when DirMustExist is set.
		/// </summary>
		private bool Parse(out string ParsedValue, out string ErrorMessage, bool Interactive)
		{
			ParsedValue = String.Empty;
			ErrorMessage = String.Empty;

			// Ignore in design mode
			if (this.DesignMode)
				return true;

			// Ignore empty input.
			if (this.UnformattedText.Trim() == String.Empty)
				return true;

			// Take the entered text
			ParsedValue = UnformattedText;

			// Automatically complete the directory path
            if (AutoCompletePath)
                ParsedValue = this.CompletePath(ParsedValue);

            // Check the directory is a mapped network drive and can be replaced with unc name
            FileTools.CheckNetworkPath(ParsedValue, true);

			// Ask to create a new directory
			if (Interactive && AskCreateNewDir && !FileTools.DirectoryExists(ParsedValue) && Prompt.Confirm("Do you want to create the folder \""+ParsedValue+"\"?", false))
			{
				try {FileTools.CreateDirectory(ParsedValue);}
				catch (Exception E) 
				{
					// Any create failure becomes the validation message rather than propagating.
					ErrorMessage = E.Message;
					return false;
				}
			}

			// Check that the directory exists
			if (DirMustExist && !FileTools.DirectoryExists(ParsedValue))
			{
				ErrorMessage = "Folder \""+ParsedValue+"\" does not exist";
				return false;
			}

			// Parsed OK
			return true;
		}

		private bool Parse(out string ParsedValue)
		{
			string ErrorMessage;
			
			return this.Parse (out ParsedValue, out ErrorMessage, true);
		}

		private bool Parse(out string ParsedValue, bool Interactive)
		{
			string ErrorMessage;

			return this.Parse (out ParsedValue, out ErrorMessage, Interactive);
		}

		private bool Parse()
		{
			string ParsedValue;
			string ErrorMessage;
			
			return this.Parse (out ParsedValue, out ErrorMessage, true);
		}

		#endregion

		#region Binding Properties

		/// <summary>
		/// The properties default binding property.
		/// </summary>
		/// <returns>Default binding property name.</returns>
		protected override string MainBindingPropertyName()
		{
			// Data bindings attach to DirectoryName, so bound values go through Parse.
			return "DirectoryName";
		}

		#endregion
	}
}
