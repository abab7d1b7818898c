/*
 * Three setup forms derive from TransformSetupBaseForm, and each edits one kind of transformer
 * that it gets by casting the base's SyncTransformer. SetupScreen copies the transformer's
 * properties into the controls. SetupTransformerAndValidate copies the controls back and returns
 * whether the input was accepted. The command-line form accepts any input, and the
 * find-and-replace form can reject input before it writes anything. The zip form overrides neither
 * method and only shows a description and a warning.
 */
using System.Windows.Forms;
using LorneTor;
using TORTALIX.WinControls;

namespace TorteNor
{
	public class TransformCmdLineForm : TransformSetupBaseForm
    {
		private System.ComponentModel.IContainer components;

		private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private AdvancedLabel labTransformProgram;
        private AdvancedLabel labProgramParameters;
        private AdvancedTextBox txtProgram;
        private AdvancedTextBox txtParameters;
        private AdvancedLabel labNewFileExtension;
        private AdvancedTextBox txtNewExt;
        private AdvancedLabel labReverseTransformProgram;
        private AdvancedTextBox txtReverseProgram;
        private AdvancedLabel advancedLabel4;
        private AdvancedTextBox txtReverseParameters;
        
		public TransformCmdLineForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        /// <summary>
        /// Casts on every read, so it always reflects the object the base currently holds; if
        /// SyncTransformer is some other transformer type, the cast throws InvalidCastException.
        /// </summary>
        public CmdLineTransformer Transformer
        {
            get { return (CmdLineTransformer)SyncTransformer; }
        }

        /// <summary>
        /// Loads the five string settings straight into their text boxes, with no conversion or
        /// defaults.
        /// </summary>
        protected override void SetupScreen()
        {
            txtProgram.Text = Transformer.Program;
            txtParameters.Text = Transformer.Parameters;
            txtNewExt.Text = Transformer.NewExt;
            txtReverseProgram.Text = Transformer.ReverseProgram;
            txtReverseParameters.Text = Transformer.ReverseParameters;
        }

        /// <summary>
        /// Writes every box back and returns true without inspecting any text. The Required flags
        /// set on txtProgram and txtParameters are properties of those controls and are not tested
        /// in this method.
        /// </summary>
        protected override bool SetupTransformerAndValidate()
        {
            Transformer.Program = txtProgram.Text;
            Transformer.Parameters = txtParameters.Text;
            Transformer.NewExt = txtNewExt.Text;
            Transformer.ReverseProgram = txtReverseProgram.Text;
            Transformer.ReverseParameters = txtReverseParameters.Text;
            return true;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit Dispose, not from a finalizer; the
			// base then releases the form itself.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
			this.labTransformProgram = new AdvancedLabel();
			this.labProgramParameters = new AdvancedLabel();
			this.labReverseTransformProgram = new AdvancedLabel();
			this.advancedLabel4 = new AdvancedLabel();
            this.txtProgram = new AdvancedTextBox();
            this.txtParameters = new AdvancedTextBox();
            this.txtReverseProgram = new AdvancedTextBox();
            this.txtReverseParameters = new AdvancedTextBox();
            this.labNewFileExtension = new AdvancedLabel();
            this.txtNewExt = new AdvancedTextBox();
			this.SuspendLayout();
			// 
			// advancedLabel1
			// 
			this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
			this.advancedLabel1.Name = "advancedLabel1";
			this.advancedLabel1.Size = new System.Drawing.Size(710, 23);
			this.advancedLabel1.TabIndex = 7;
			this.advancedLabel1.Text = "Transforms files or folders using a command line program";
			// 
			// labTransformProgram
			// 
			this.labTransformProgram.AutoSize = true;
			this.labTransformProgram.Location = new System.Drawing.Point(90, 49);
			this.labTransformProgram.Name = "labTransformProgram";
			this.labTransformProgram.Size = new System.Drawing.Size(95, 13);
			this.labTransformProgram.TabIndex = 8;
			this.labTransformProgram.Text = "Transform Program";
			// 
			// labProgramParameters
			// 
			this.labProgramParameters.AutoSize = true;
			this.labProgramParameters.Location = new System.Drawing.Point(84, 75);
			this.labProgramParameters.Name = "labProgramParameters";
			this.labProgramParameters.Size = new System.Drawing.Size(101, 13);
			this.labProgramParameters.TabIndex = 9;
			this.labProgramParameters.Text = "Program Parameters";
			// 
			// labReverseTransformProgram
			// 
			this.labReverseTransformProgram.AutoSize = true;
			this.labReverseTransformProgram.Location = new System.Drawing.Point(51, 179);
			this.labReverseTransformProgram.Name = "labReverseTransformProgram";
			this.labReverseTransformProgram.Size = new System.Drawing.Size(134, 13);
			this.labReverseTransformProgram.TabIndex = 10;
			this.labReverseTransformProgram.Text = "Reverse Transform Program";
			// 
			// advancedLabel4
			// 
			this.advancedLabel4.AutoSize = true;
			this.advancedLabel4.Location = new System.Drawing.Point(84, 205);
			this.advancedLabel4.Name = "advancedLabel4";
			this.advancedLabel4.Size = new System.Drawing.Size(101, 13);
			this.advancedLabel4.TabIndex = 11;
			this.advancedLabel4.Text = "Program Parameters";
			// 
			// txtProgram
			// 
			this.txtProgram.Location = new System.Drawing.Point(191, 45);
			this.txtProgram.Name = "txtProgram";
			this.txtProgram.Required = true;
			this.txtProgram.Size = new System.Drawing.Size(423, 20);
			this.txtProgram.TabIndex = 0;
			// 
			// txtParameters
			// 
			this.txtParameters.Location = new System.Drawing.Point(191, 71);
			this.txtParameters.Name = "txtParameters";
			this.txtParameters.Required = true;
			this.txtParameters.Size = new System.Drawing.Size(423, 20);
			this.txtParameters.TabIndex = 1;
			// 
			// txtReverseProgram
			// 
			this.txtReverseProgram.Location = new System.Drawing.Point(191, 175);
			this.txtReverseProgram.Name = "txtReverseProgram";
			this.txtReverseProgram.Size = new System.Drawing.Size(423, 20);
			this.txtReverseProgram.TabIndex = 3;
			// 
			// txtReverseParameters
			// 
			this.txtReverseParameters.Location = new System.Drawing.Point(191, 201);
			this.txtReverseParameters.Name = "txtReverseParameters";
			this.txtReverseParameters.Size = new System.Drawing.Size(423, 20);
			this.txtReverseParameters.TabIndex = 4;
			// 
			// labNewFileExtension
			// 
			this.labNewFileExtension.AutoSize = true;
			this.labNewFileExtension.Location = new System.Drawing.Point(92, 125);
			this.labNewFileExtension.Name = "labNewFileExtension";
			this.labNewFileExtension.Size = new System.Drawing.Size(93, 13);
			this.labNewFileExtension.TabIndex = 16;
			this.labNewFileExtension.Text = "New File Extention";
			// 
			// txtNewExt
			// 
			this.txtNewExt.Location = new System.Drawing.Point(191, 121);
			this.txtNewExt.Name = "txtNewExt";
			this.txtNewExt.Size = new System.Drawing.Size(58, 20);
			this.txtNewExt.TabIndex = 2;
			// 
			// TransformCmdLineForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(734, 249);
			this.Controls.Add(this.txtNewExt);
			this.Controls.Add(this.labNewFileExtension);
			this.Controls.Add(this.txtReverseParameters);
			this.Controls.Add(this.txtReverseProgram);
			this.Controls.Add(this.txtParameters);
			this.Controls.Add(this.txtProgram);
			this.Controls.Add(this.advancedLabel4);
			this.Controls.Add(this.labReverseTransformProgram);
			this.Controls.Add(this.labProgramParameters);
			this.Controls.Add(this.labTransformProgram);
			this.Controls.Add(this.advancedLabel1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TransformCmdLineForm";
			this.Text = "TransformSetupBaseForm";
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion
    }

    /// <summary>
    /// Has no SetupScreen or SetupTransformerAndValidate override, so loading and saving the
    /// transformer's settings follow the base class behaviour unchanged.
    /// </summary>
    public class TransformZipForm : TransformSetupBaseForm
    {
        private System.ComponentModel.IContainer components;

        private TORTALIX.WinControls.AdvancedLabel advancedLabel1;
        private TORTALIX.WinControls.AdvancedLabel advancedLabel2;

        public TransformZipForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Exposes the base's transformer through an EncryptTransformer cast, which throws if the
        /// held object is another type.
        /// </summary>
        public EncryptTransformer Transformer
        {
            get { return (EncryptTransformer)SyncTransformer; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.advancedLabel1 = new TORTALIX.WinControls.AdvancedLabel();
            this.advancedLabel2 = new TORTALIX.WinControls.AdvancedLabel();
            this.SuspendLayout();
            // 
            // advancedLabel1
            // 
            this.advancedLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel1.Location = new System.Drawing.Point(12, 9);
            this.advancedLabel1.Name = "advancedLabel1";
            this.advancedLabel1.Size = new System.Drawing.Size(710, 23);
            this.advancedLabel1.TabIndex = 8;
            this.advancedLabel1.Text = "Zips files and folders and unzip them on the other end";
            // 
            // advancedLabel2
            // 
            this.advancedLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.advancedLabel2.Location = new System.Drawing.Point(12, 43);
            this.advancedLabel2.Name = "advancedLabel2";
            this.advancedLabel2.Size = new System.Drawing.Size(710, 41);
            this.advancedLabel2.TabIndex = 9;
            this.advancedLabel2.Text = "Warning: If any files do not have enough room to be unzipped on the other end of " +
				"the connection, you could get removed prematurely.  The files that do get remove" +
				"d are the folders that match the highest filter element position.";
            // 
            // TransformZipForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(734, 249);
            this.Controls.Add(this.advancedLabel2);
            this.Controls.Add(this.advancedLabel1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransformZipForm";
            this.Text = "TransformSetupBaseForm";
            this.ResumeLayout(false);

        }
        #endregion
    }

    /// <summary>
    /// Edits a find-and-replace transformer: forward search and replacement text, optional reverse
    /// text, and three scopes chosen by check boxes.
    /// </summary>
    public class TransformFindReplaceForm : TransformSetupBaseForm
    {
        private System.ComponentModel.IContainer components;

        private TORTALIX.WinControls.AdvancedCheckBox chkReplaceFileContent;
        private TORTALIX.WinControls.AdvancedCheckBox chkReplaceFileNames;
        private TORTALIX.WinControls.AdvancedCheckBox chkReplaceDirNames;
        private TORTALIX.WinControls.AdvancedLabel labSearchExpression;
        private TORTALIX.WinControls.AdvancedLabel labReplacementText;
        private TORTALIX.WinControls.AdvancedTextBox txtSearchText;
        private TORTALIX.WinControls.AdvancedTextBox txtReplacement;
        private TORTALIX.WinControls.AdvancedLabel labReverseSearchExpression;
        private TORTALIX.WinControls.AdvancedLabel labReverseReplacementText;
        private TORTALIX.WinControls.AdvancedTextBox txtReverseSearchText;
        private TORTALIX.WinControls.AdvancedTextBox txtReverseReplacement;
        private AdvancedLabel labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames;

        public TransformFindReplaceForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public FindReplaceTransformer Transformer
        {
            get { return (FindReplaceTransformer)SyncTransformer; }
        }

        /// <summary>
        /// Mirrors SetupTransformerAndValidate: four strings go to text boxes and three booleans go
        /// to check boxes.
        /// </summary>
        protected override void SetupScreen()
        {
            txtSearchText.Text = Transformer.SearchText;
            txtReplacement.Text = Transformer.Replacement;
            txtReverseSearchText.Text = Transformer.ReverseSearchText;
            txtReverseReplacement.Text = Transformer.ReverseReplacement;
            chkReplaceFileContent.Checked = Transformer.ReplaceFileContent;
            chkReplaceFileNames.Checked = Transformer.ReplaceFileNames;
            chkReplaceDirNames.Checked = Transformer.ReplaceDirNames;
        }

        /// <summary>
        /// Both checks run before any assignment, so input that is rejected leaves the transformer
        /// exactly as it was.
        /// </summary>
        protected override bool SetupTransformerAndValidate()
        {
            // At least one scope must be chosen; with all three boxes cleared, nothing would be
            // replaced.
            if (!chkReplaceFileContent.Checked && !chkReplaceFileNames.Checked && !chkReplaceDirNames.Checked)
            {
                Prompt.Error("You must select at least one of the options");
                return false;
            }
            // Renaming requires reverse search text. For example, with only Replace File Names
            // checked and the reverse search box empty, the user sees an error, the method returns
            // false and no property is written. Only ReverseSearchText is tested, so an empty
            // reverse replacement is accepted.
            if (chkReplaceFileNames.Checked || chkReplaceDirNames.Checked)
            {
                if (string.IsNullOrEmpty(txtReverseSearchText.Text))
                {
                    Prompt.Error("You must complete the replacement fields if you are replacing file or folder names");
                    return false;
                }
            }
            // Reached only when both checks pass, so the transformer gets all seven values
            // together and never a partial set.
            Transformer.SearchText = txtSearchText.Text;
            Transformer.Replacement = txtReplacement.Text;
            Transformer.ReverseSearchText = txtReverseSearchText.Text;
            Transformer.ReverseReplacement = txtReverseReplacement.Text;
            Transformer.ReplaceFileContent = chkReplaceFileContent.Checked;
            Transformer.ReplaceFileNames = chkReplaceFileNames.Checked;
            Transformer.ReplaceDirNames = chkReplaceDirNames.Checked;
            return true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkReplaceFileContent = new TORTALIX.WinControls.AdvancedCheckBox();
            this.chkReplaceFileNames = new TORTALIX.WinControls.AdvancedCheckBox();
            this.chkReplaceDirNames = new TORTALIX.WinControls.AdvancedCheckBox();
            this.labSearchExpression = new TORTALIX.WinControls.AdvancedLabel();
            this.labReplacementText = new TORTALIX.WinControls.AdvancedLabel();
            this.labReverseSearchExpression = new TORTALIX.WinControls.AdvancedLabel();
            this.labReverseReplacementText = new TORTALIX.WinControls.AdvancedLabel();
            this.txtSearchText = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtReplacement = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtReverseSearchText = new TORTALIX.WinControls.AdvancedTextBox();
            this.txtReverseReplacement = new TORTALIX.WinControls.AdvancedTextBox();
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames = new AdvancedLabel();
            this.SuspendLayout();
            // 
            // chkReplaceFileContent
            // 
            this.chkReplaceFileContent.AutoSize = true;
            this.chkReplaceFileContent.Location = new System.Drawing.Point(207, 173);
            this.chkReplaceFileContent.Name = "chkReplaceFileContent";
            this.chkReplaceFileContent.Size = new System.Drawing.Size(121, 17);
            this.chkReplaceFileContent.TabIndex = 4;
            this.chkReplaceFileContent.Text = "Replace File Content";
            // 
            // chkReplaceFileNames
            // 
            this.chkReplaceFileNames.AutoSize = true;
            this.chkReplaceFileNames.Location = new System.Drawing.Point(207, 196);
            this.chkReplaceFileNames.Name = "chkReplaceFileNames";
            this.chkReplaceFileNames.Size = new System.Drawing.Size(116, 17);
            this.chkReplaceFileNames.TabIndex = 5;
            this.chkReplaceFileNames.Text = "Replace File Names";
            // 
            // chkReplaceDirNames
            // 
            this.chkReplaceDirNames.AutoSize = true;
            this.chkReplaceDirNames.Location = new System.Drawing.Point(207, 219);
            this.chkReplaceDirNames.Name = "chkReplaceDirNames";
            this.chkReplaceDirNames.Size = new System.Drawing.Size(129, 17);
            this.chkReplaceDirNames.TabIndex = 6;
            this.chkReplaceDirNames.Text = "Replace Folder Names";
            // 
            // labSearchExpression
            // 
            this.labSearchExpression.AutoSize = true;
            this.labSearchExpression.Location = new System.Drawing.Point(107, 18);
            this.labSearchExpression.Name = "labSearchExpression";
            this.labSearchExpression.Size = new System.Drawing.Size(94, 13);
            this.labSearchExpression.TabIndex = 7;
            this.labSearchExpression.Text = "Search Expression";
            // 
            // labReplacementText
            // 
            this.labReplacementText.AutoSize = true;
            this.labReplacementText.Location = new System.Drawing.Point(111, 44);
            this.labReplacementText.Name = "labReplacementText";
            this.labReplacementText.Size = new System.Drawing.Size(90, 13);
            this.labReplacementText.TabIndex = 8;
            this.labReplacementText.Text = "Replacement Text";
            // 
            // labReverseSearchExpression
            // 
            this.labReverseSearchExpression.AutoSize = true;
            this.labReverseSearchExpression.Location = new System.Drawing.Point(66, 105);
            this.labReverseSearchExpression.Name = "labReverseSearchExpression";
            this.labReverseSearchExpression.Size = new System.Drawing.Size(135, 13);
            this.labReverseSearchExpression.TabIndex = 9;
            this.labReverseSearchExpression.Text = "Reverse Search Expression";
            // 
            // labReverseReplacementText
            // 
            this.labReverseReplacementText.AutoSize = true;
            this.labReverseReplacementText.Location = new System.Drawing.Point(73, 131);
            this.labReverseReplacementText.Name = "labReverseReplacementText";
            this.labReverseReplacementText.Size = new System.Drawing.Size(128, 13);
            this.labReverseReplacementText.TabIndex = 10;
            this.labReverseReplacementText.Text = "Reverse Replacement Text";
            // 
            // txtSearchText
            // 
            this.txtSearchText.Location = new System.Drawing.Point(207, 14);
            this.txtSearchText.Name = "txtSearchText";
            this.txtSearchText.Required = true;
            this.txtSearchText.Size = new System.Drawing.Size(335, 20);
            this.txtSearchText.TabIndex = 0;
            // 
            // txtReplacement
            // 
            this.txtReplacement.Location = new System.Drawing.Point(207, 40);
            this.txtReplacement.Name = "txtReplacement";
            this.txtReplacement.Size = new System.Drawing.Size(335, 20);
            this.txtReplacement.TabIndex = 1;
            // 
            // txtReverseSearchText
            // 
            this.txtReverseSearchText.Location = new System.Drawing.Point(207, 101);
            this.txtReverseSearchText.Name = "txtReverseSearchText";
            this.txtReverseSearchText.Size = new System.Drawing.Size(335, 20);
            this.txtReverseSearchText.TabIndex = 2;
            // 
            // txtReverseReplacement
            // 
            this.txtReverseReplacement.Location = new System.Drawing.Point(207, 127);
            this.txtReverseReplacement.Name = "txtReverseReplacement";
            this.txtReverseReplacement.Size = new System.Drawing.Size(335, 20);
            this.txtReverseReplacement.TabIndex = 3;
            // 
            // labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames
            // 
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.AutoSize = true;
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.Location = new System.Drawing.Point(206, 80);
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.Name = "labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames";
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.Size = new System.Drawing.Size(326, 13);
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.TabIndex = 15;
            this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames.Text = "(Fill this in if content is reversable or if you are doing folder or file renames" +
                ")";
            // 
            // TransformFindReplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(734, 249);
            this.Controls.Add(this.labFillThisInIfContentIsReversableOrIfYouAreDoingFolderFileNames);
            this.Controls.Add(this.txtReverseReplacement);
            this.Controls.Add(this.txtReverseSearchText);
            this.Controls.Add(this.txtReplacement);
            this.Controls.Add(this.txtSearchText);
            this.Controls.Add(this.labReverseReplacementText);
            this.Controls.Add(this.labReverseSearchExpression);
            this.Controls.Add(this.labReplacementText);
            this.Controls.Add(this.labSearchExpression);
            this.Controls.Add(this.chkReplaceDirNames);
            this.Controls.Add(this.chkReplaceFileNames);
            this.Controls.Add(this.chkReplaceFileContent);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransformFindReplaceForm";
            this.Text = "TransformSetupBaseForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
