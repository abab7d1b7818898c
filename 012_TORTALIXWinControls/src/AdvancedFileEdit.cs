/*
 * A text box with a browse button for entering one file name or several separated by ';'.
 * GetFileNames normalizes the typed text: it splits it, adds DefaultExtension and completes paths.
 * Parse joins the results back together. Leaving the box, pressing Return and opening the browser
 * each rewrite Text in that normalized form, and validation reports the first missing file. The
 * browse button opens an open or save dialog chosen by ActionType, starts it in the first file's
 * folder, and writes the chosen names back joined by ';'. FileName and GetFiles read through the
 * same normalization, so their values can differ from the raw text.
 */
namespace TORTALIX.WinControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using TORTALIX.General;

    /// <summary>
    /// 	<para>Allows for selecting a file or group of files via a <see cref="System.Windows.Forms.TextBox">text box</see> and
    /// <see cref="System.Windows.Forms.Button">button</see>. Use the button to browse for one or more files.</para>
    /// 	<para><strong>AutoCompletePath</strong> attempts to fill in missing information if the user enters an uncompleted path.</para>
    /// 	<para><strong>CheckFileExists</strong> will check if the file exists when Action  = open. It will show an error box but will still allow the user to carry on modifying.</para>
    /// 	<para><strong>DefaultExtension</strong> If the user does not add an extension, it will be added.</para>
    /// 	<para><strong>Filter</strong> is for the browsing dialog box.</para>
    /// 	<para><strong>InitialDirectory</strong> is used to fill in missing path information.</para>
    /// 	<para><strong>OverwritePrompt</strong> is used for the save box.</para>
    /// 	<para><strong>Title</strong> is the title of the browse dialog box.</para>
    /// 	<para><strong>FileName</strong> is set or gets only the first file if more than one is specified.</para>
    /// </summary>
    [Designer(typeof(AdvancedFileEditDesigner))]
    public class AdvancedFileEdit : global::TORTALIX.WinControls.LookupEditBase
    {

        /// <summary>
        /// Chooses which dialog the button opens and which image the button shows; GetFileNames and
        /// Parse also treat Open differently from Save.
        /// </summary>
        private FileEditActionType _ActionType;
        /// <summary>
        /// Works only together with ActionType Open: the dialog's Multiselect and GetFileNames
        /// returning more than one name both depend on that pairing.
        /// </summary>
        private bool _MultipleFiles;
        /// <summary>
        /// When true, every name that GetFileNames yields goes through CompletePath.
        /// </summary>
        private bool _AutoCompletePath = true;
        private bool _CheckFileExists = true;
        private string _DefaultExtension = string.Empty;
        /// <summary>
        /// Standard dialog filter syntax: description and pattern pairs separated by '|'.
        /// </summary>
        private string _Filter = "All files (*.*)|*.*";
        /// <summary>
        /// Used as the dialog's fallback folder, and in CompletePath as the folder put in front of
        /// names typed without a path.
        /// </summary>
        private string _InitialDirectory = string.Empty;
        private string _Title = string.Empty;
        private bool _OverwritePrompt = true;

        public AdvancedFileEdit()
        {
            // Sets the Open image; the ActionType setter replaces it when Save is chosen.
            base.ButtonImage = new System.Drawing.Bitmap(Images.OpenSmall);
            base.ButtonToolTipText = "Browse for file";
        }

        [DefaultValue(typeof(FileEditActionType), "Open")]
        public FileEditActionType ActionType
        {
            get
            {
                return _ActionType;
            }
            set
            {
                // A value other than Open or Save is stored but leaves the current button image in
                // place, and BrowseForFile then throws for it.
                _ActionType = value;
                switch (_ActionType)
                {
                    case FileEditActionType.Open:
                        base.ButtonImage = new System.Drawing.Bitmap(Images.OpenSmall);
                        break;
                    case FileEditActionType.Save:
                        base.ButtonImage = new System.Drawing.Bitmap(Images.SaveSmall);
                        break;
                }
            }
        }

        [DefaultValue(true)]
        public bool AutoCompletePath
        {
            get
            {
                return _AutoCompletePath;
            }
            set
            {
                _AutoCompletePath = value;
            }
        }

        [DefaultValue(true)]
        [Description( "Check if the file exists when ActionType = Open")]
        public bool CheckFileExists
        {
            get
            {
                return _CheckFileExists;
            }
            set
            {
                _CheckFileExists = value;
            }
        }

        [DefaultValue(false)]
        public bool MultipleFiles
        {
            get
            {
                return _MultipleFiles;
            }
            set
            {
                _MultipleFiles = value;
            }
        }

        [DefaultValue("")]
        public string DefaultExtension
        {
            get
            {
                return _DefaultExtension;
            }
            set
            {
                _DefaultExtension = value;
            }
        }

        [DefaultValue("All files (*.*)|*.*")]
        public string Filter
        {
            get
            {
                return _Filter;
            }
            set
            {
                _Filter = value;
            }
        }

        [DefaultValue("")]
        public string InitialDirectory
        {
            get
            {
                return _InitialDirectory;
            }
            set
            {
                _InitialDirectory = value;
            }
        }

        [DefaultValue("")]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                _Title = value;
            }
        }

        [DefaultValue(true)]
        public bool OverwritePrompt
        {
            get
            {
                return _OverwritePrompt;
            }
            set
            {
                _OverwritePrompt = value;
            }
        }

        /// <summary>
        /// Runs the base handling first, then the modal browse dialog.
        /// </summary>
        protected override void OnButtonClick()
        {
            base.OnButtonClick();
            BrowseForFile();
        }

        private void BrowseForFile()
        {
            // Normalizes the typed text before FileName is read, so the dialog receives the
            // completed path and extension. If Parse fails because a file is missing under
            // CheckFileExists, the text is left as typed.
            string ParsedValue;
            if (Parse(out ParsedValue))
            {
                Text = ParsedValue;
            }
            System.Text.StringBuilder FileNamesToShow = new StringBuilder();

            // Only the first name is passed to the dialog, even when several are listed.
            string FirstFileName = FileName;
            if (!string.IsNullOrEmpty(FirstFileName))
            {
                // Appending a separator makes an existing folder end like a folder path before
                // FileTools splits it below.
                if (FileTools.DirectoryExists(FirstFileName))
                {
                    FirstFileName = FirstFileName + Path.DirectorySeparatorChar;
                }
                else
                {
                    // Text that begins with two separators, such as \\server\share, is judged by
                    // what follows those two leading characters.
                    if (FirstFileName.StartsWith(Path.DirectorySeparatorChar + Path.DirectorySeparatorChar.ToString() )) // Neighbourhood shortcut.
                    {
                        // TempFileName is the text after the two leading separators; for example,
                        // \\server\share gives server\share, which has one separator.
                        string TempFileName = StrTools.Right(FirstFileName, FirstFileName.Length - 2);
                        if (StrTools.Count(TempFileName, Path.DirectorySeparatorChar.ToString()) == 1)
                        {
                            if (TempFileName[TempFileName.Length - 1] != Path.DirectorySeparatorChar) // No file included.
                            {
                                // When that name is not an existing folder, it is cut back to its
                                // path part plus a separator, so only the folder is passed to the
                                // dialog.
                                if (!FileTools.DirectoryExists(FirstFileName))
                                {
                                    FirstFileName = FileTools.GetFilePath(FirstFileName) + Path.DirectorySeparatorChar;
                                }
                            }
                        }
                        // A bare server name such as \\server has no separator left after the
                        // prefix and gets one appended.
                        if (! TempFileName.Contains( Path.DirectorySeparatorChar.ToString()))
                        {
                            FirstFileName = FirstFileName + Path.DirectorySeparatorChar;
                        }
                    }
                }
            }


            switch (ActionType)
            {
                case FileEditActionType.Open:
                    {
                        // The dialog itself always requires an existing file and path, whatever
                        // the control's CheckFileExists says; that property only governs typed
                        // text in Parse.
                        OpenFileDialog OpenDialog = new OpenFileDialog();
                        if (Title != string.Empty)
                        {
                            OpenDialog.Title = Title;
                        }
                        OpenDialog.CheckFileExists = true;
                        OpenDialog.CheckPathExists = true;

                        OpenDialog.DefaultExt = DefaultExtension;
                        OpenDialog.Filter = Filter;

                        // A file name becomes the dialog's preselected file. Its folder, or else
                        // InitialDirectory, becomes the folder the dialog opens in.
                        if (FileTools.GetFileName(FirstFileName) != string.Empty)
                        {
                            OpenDialog.FileName = FirstFileName;
                        }
                        if (FileTools.GetFilePath(FirstFileName) != string.Empty)
                        {
                            OpenDialog.InitialDirectory = FileTools.GetFilePath(FirstFileName);
                        }
                        else if (InitialDirectory != string.Empty)
                        {
                            OpenDialog.InitialDirectory = InitialDirectory;
                        }
                        OpenDialog.Multiselect = MultipleFiles;
                        // Cancelling leaves Text in the normalized form set above.
                        if (OpenDialog.ShowDialog() != DialogResult.OK)
                            return;
                        // Selected names are joined with ';' and the trailing separator is
                        // dropped, matching the format GetFileNames splits; for example, two files
                        // give a;b.
                        foreach (string s in OpenDialog.FileNames)
                        {
                            FileNamesToShow.Append(s + ";");
                        }
                        if (FileNamesToShow.Length > 0)
                            FileNamesToShow.Length -= 1;

                        Text = FileNamesToShow.ToString();
                        SelectAll();
                    }
                    break;
                case FileEditActionType.Save:
                    {
                        // A save dialog returns a single name; OverwritePrompt below decides
                        // whether it asks before replacing an existing file.
                        SaveFileDialog SaveDialogBox = new SaveFileDialog();
                        if (Title != string.Empty)
                        {
                            SaveDialogBox.Title = Title;
                        }

                        SaveDialogBox.OverwritePrompt = true;
                        SaveDialogBox.DefaultExt = DefaultExtension;
                        SaveDialogBox.Filter = Filter;
                        SaveDialogBox.OverwritePrompt = OverwritePrompt;

                        if (FileTools.GetFileName(FirstFileName) != string.Empty)
                        {
                            SaveDialogBox.FileName = FirstFileName;
                        }
                        if (FileTools.GetFilePath(FirstFileName) != string.Empty)
                        {
                            SaveDialogBox.InitialDirectory = FileTools.GetFilePath(FirstFileName);
                        }
                        else if (InitialDirectory != string.Empty)
                        {
                            SaveDialogBox.InitialDirectory = InitialDirectory;
                        }
                        if (SaveDialogBox.ShowDialog() != DialogResult.OK)
                            return;
                        foreach (string s in SaveDialogBox.FileNames)
                        {
                            FileNamesToShow.Append(s + ";");
                        }
                        if (FileNamesToShow.Length > 0)
                            FileNamesToShow.Length -= 1;

                        Text=FileNamesToShow.ToString();
                        SelectAll();
                    }
                    break;

                default:
                    // Reached for ActionType values other than Open and Save.
                    throw new Exception("Unknown ActionType");

            }


        }

        /// <summary>
        /// Ignore
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Leaving the box rewrites Text in normalized form. For example, with DefaultExtension
            // txt, InitialDirectory C:\Data and AutoCompletePath on, typing report becomes
            // C:\Data\report.txt. A failed parse leaves the text unchanged.
            base.OnLeave(e);
            string ParsedValue;
            if (Parse(out ParsedValue))
            {
                Text = ParsedValue;
            }

        }

        /// <summary>
        /// Ignore
        /// </summary>
        protected override void OnReturnKey()
        {
            // Return applies the same normalization as leaving the box.
            base.OnReturnKey();
            string ParsedValue;
            if (Parse(out ParsedValue))
            {
                Text = ParsedValue;
            }

        }
        /// <summary>
        /// Gets or sets the first file if more than one has been selected
        /// </summary>
        [Bindable(true), Browsable(false)]

        public string FileName
        {
            get
            {
                // Returns the first name GetFileNames yields, so it carries the added extension
                // and completed path, or an empty string when the text holds no name.
                foreach (string FN in GetFileNames())
                {
                    return FN;
                }
                return string.Empty;

            }
            set
            {
                // Writes the raw value; it is normalized only when Parse next runs.
                base.Text = value;
            }
        }


        /// <summary>
        /// A name without a directory part is placed under InitialDirectory after separators are
        /// trimmed from both ends; for example, C:\Data with \report.txt gives C:\Data\report.txt.
        /// A name that has a path, or any name when InitialDirectory is empty, goes to
        /// FileTools.CompletePath.
        /// </summary>
        private string CompletePath(string APath)
        {
            // If the filename doesn't contain a path, then use the InitialDirectory property.
            if (FileTools.GetFilePath(APath) == string.Empty && !(InitialDirectory == ""))
            {
                return InitialDirectory + Path.DirectorySeparatorChar + APath.Trim(Path.DirectorySeparatorChar);
            }


            return FileTools.CompletePath(APath);



        }

        /// <summary>
        /// Splits the text at ';' and yields each non-empty piece after fixing its extension. For
        /// example, with DefaultExtension txt, a;b.;c.doc yields a.txt, then b (a trailing dot
        /// blocks the default extension and is then removed), then c.doc. Empty pieces, as in a;;b,
        /// are skipped. Unless MultipleFiles is set and ActionType is Open, only the first name is
        /// yielded. Pieces are not trimmed one by one, so spaces around ';' stay in the names.
        /// </summary>
        private IEnumerable<string> GetFileNames(string SourceText)
        {
            System.Text.StringBuilder FN = new System.Text.StringBuilder();
            // Removing trailing ';' keeps a final separator from producing an empty last piece;
            // the last piece is handled after the loop.
            string EditText = SourceText.Trim().TrimEnd(';');
            for (int i = 0; i < EditText.Length; i++)
            {
                if (EditText[i] == ';')
                {
                    if (FN.Length > 0) // End of a file
                    {

                        // Since Trim() remove other valid uses of '.', this may appear as an error in future when checking for an extension
                        if (!string.IsNullOrEmpty(DefaultExtension) && FN[FN.Length - 1] != '.' && FN[FN.Length - 1] != Path.DirectorySeparatorChar && Path.GetExtension(FN.ToString()) == "") // This does not cater for when extension is needed and "."+DefaultExtnsion is removed as a trailing "." by the trim above when / is at the end.
                        {
                            FN.Append("." + DefaultExtension);
                        }
                        // A piece ending in '.' loses the dot, and a piece that was only '.'
                        // becomes empty and is skipped below.
                        if (FN[FN.Length - 1] == '.')
                        {
                            FN.Length--;
                        }

                        if (FN.Length > 0)
                        {
                            if (AutoCompletePath)
                            {
                                yield return CompletePath(FN.ToString());
                            }
                            else
                            { yield return FN.ToString(); }
                            // In single-file mode the sequence ends here, after the first name.
                            if (!MultipleFiles || this.ActionType != FileEditActionType.Open)
                            {
                                yield break;
                            }
                        }
                    }
                    // Resets the buffer for the next piece, also after an empty one.
                    FN.Length = 0;
                }
                else
                    FN.Append(EditText[i]);
            }
            // The text after the last ';' follows the same rules as the pieces inside the loop.
            if (FN.Length > 0)
            {
                // Since Trim() remove other valid uses of '.', this may appear as an error in future when checking for an extension
                if (!string.IsNullOrEmpty(DefaultExtension) && FN[FN.Length - 1] != '.' && FN[FN.Length - 1] != Path.DirectorySeparatorChar && Path.GetExtension(FN.ToString()) == "")    // This does not cater for when extension is needed and "."+DefaultExtnsion is removed as a trailing "." by the trim above when / is at the end.
                {
                    FN.Append("." + DefaultExtension);
                }
                if (FN[FN.Length - 1] == '.')
                {
                    FN.Length--;
                }

                if (FN.Length > 0)
                {
                    if (AutoCompletePath)
                    {
                        yield return CompletePath(FN.ToString());
                    }
                    else
                    { yield return FN.ToString(); }
                }

            }

        }


        /// <summary>
        /// Gets an iterator of filenames contained in the editbox
        /// </summary>
        public IEnumerable<string> GetFileNames()
        {
            // Reads UnformattedText from the base control rather than Text.
            return GetFileNames(UnformattedText);
        }


        /// <summary>
        /// Gets an iterator of fileinfo objects of those contained in the edit box
        /// </summary>
        public IEnumerable<FileInfo> GetFiles()
        {
            // Wraps each normalized name lazily; creating a FileInfo does not require the file to
            // exist.
            foreach (string FN in GetFileNames())
            {
                yield return new FileInfo(FN);
            }

        }


        /// <summary>
        /// Only sets an error message on failure; the text is not rewritten here.
        /// </summary>
        protected override void OnTextValidation(ValidationEventArgs e)
        {
            base.OnTextValidation(e);
            string ParsedValue;
            string ErrorMessage;
            if (!Parse(out ParsedValue, out ErrorMessage))
            {
                e.ErrorMessage = ErrorMessage;
            }

        }

        /// <summary>
        /// Validates and rebuilds the text. Blank text succeeds with an empty result. Otherwise,
        /// when ActionType is Open and CheckFileExists is set, each name from GetFileNames is
        /// checked, and the first missing one stops parsing with an error naming it. The names are
        /// then rejoined with ';'. Callers use the result to replace Text, so a failure leaves the
        /// typed text as it was.
        /// </summary>
        private bool Parse(out string ParsedValue, out string ErrorMessage)
        {

            ParsedValue = string.Empty;
            ErrorMessage = string.Empty;

            if (this.UnformattedText.Trim().Length == 0) { return true; }

            System.Text.StringBuilder FN = new System.Text.StringBuilder();
            foreach (string IFN in GetFileNames())
            {
                if (CheckFileExists && this.ActionType == FileEditActionType.Open && !FileTools.FileExists(IFN))
                {
                    ErrorMessage = "File \"" + IFN + "\" does not exist";
                    return false;
                }
                FN.Append(IFN + ";");
            }
            if (FN.Length > 0)
                FN.Length--;
            ParsedValue = FN.ToString();
            return true;
        }

        /// <summary>
        /// These overloads discard the error message, or both outputs.
        /// </summary>
        private bool Parse(out string ParsedValue)
        {
            string Dummy;
            return Parse(out ParsedValue, out Dummy);
        }

        private bool Parse()
        {
            string Dummy1;
            string Dummy2;
            return Parse(out Dummy1, out Dummy2);
        }



        /// <summary>
        /// Names FileName as the property for binding, so reading it yields the first normalized
        /// name rather than the raw text.
        /// </summary>
        protected override string MainBindingPropertyName()
        {
            return "FileName";
        }
    }
}
