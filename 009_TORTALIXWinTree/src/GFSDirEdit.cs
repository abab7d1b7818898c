/*
 * Provides a text box with a browse button for entering a directory in a GenericFileSystem, plus
 * designer support that exposes some of its properties as smart-tag actions. On leave and on
 * Return the text is parsed without prompting and replaced with its normalised form when valid.
 * During validation the parse is interactive: it may offer to create a missing folder and reports
 * an error message on failure. The browse button walks up from the typed path to the nearest
 * existing directory and opens GFSDirSelectForm there. Existence checks go through
 * DirectoryExists, which caches the last confirmed directory in _ValidatedDir and marks the
 * application busy during the file system call. FileSystem must be set before parsing or browsing
 * outside design mode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using TORTALIX.General;
using TORTALIX.WinControls;
namespace TORTALIX.WinTree
{
    #region GFSDirEditDesigner
    public class GFSDirEditDesigner : ControlDesigner
    {
        private DesignerActionListCollection _ActionLists;
        public override void InitializeNewComponent(System.Collections.IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // Sets the Text of a newly placed control to empty.
            Control.Text = string.Empty;
        }
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The action list is built on first request and reused afterwards.
                if (_ActionLists == null)
                {
                    _ActionLists = new DesignerActionListCollection();
                    _ActionLists.Add(new GFSDirEditActionList((GFSDirEdit)Control));
                }
                return _ActionLists;
            }
        }
    }
    #endregion
    #region GFSDirEditActionList
    public class GFSDirEditActionList : DesignerActionList
    {
        private GFSDirEdit _LinkedControl;
        public GFSDirEditActionList(GFSDirEdit Ctrl) : base(Ctrl)
        {
            _LinkedControl = Ctrl;
        }
        /// <summary>
        /// Each item names a property of this action list, whose setters forward to the linked
        /// control.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            return new DesignerActionItemCollection()
            {
                new DesignerActionPropertyItem("Name","Name"),
                new DesignerActionPropertyItem("Description","Description"),
                new DesignerActionPropertyItem("AskCreateNewDir","AskCreateNewDir"),
                new DesignerActionPropertyItem("Required","Required"),
            };
        }
        private PropertyDescriptor GetPropertyByName(string PropName)
        {
            // Values are set through the control's PropertyDescriptor rather than assigned
            // directly, so the change goes through the component's property system.
            PropertyDescriptor Prop = TypeDescriptor.GetProperties(_LinkedControl)[PropName];
            if (Prop == null)
            {
                throw new ArgumentException("Matching property not found.", PropName);
            }
            else
            {
                return Prop;
            }
        }
        public string Name
        {
            get => _LinkedControl.Name;
            set => GetPropertyByName("Name").SetValue(_LinkedControl, value);
        }
        public string Description
        {
            get => _LinkedControl.Description;
            set => GetPropertyByName("Description").SetValue(_LinkedControl, value);
        }
        public bool AskCreateNewDir
        {
            get => _LinkedControl.AskCreateNewDir;
            set => GetPropertyByName("AskCreateNewDir").SetValue(_LinkedControl, value);
        }
        public bool Required
        {
            get => _LinkedControl.Required;
            set => GetPropertyByName("Required").SetValue(_LinkedControl, value);
        }
    }
    #endregion
    #region GFSDirEdit
    [System.ComponentModel.Designer(typeof(GFSDirEditDesigner))]
    public class GFSDirEdit : LookupEditBase
    {
        private GenericFileSystem _FileSystem;
        /// <summary>
        /// Holds the last directory known to exist, from a successful check or a dialog choice;
        /// null means nothing is cached.
        /// </summary>
        private string _ValidatedDir = null;
        private bool _DirMustExist = true;
        private bool _AskCreateNewDir = true;
        private string _InitialDirectory = string.Empty;
        private string _Description = string.Empty;
        public GFSDirEdit()
        {
            // buttons
            ButtonImage = new Bitmap(Images.FolderSmall);
            // tooltips
            ButtonToolTipText = "Browse for folder";
        }
        #region Properties
        public GenericFileSystem FileSystem
        {
            get => _FileSystem;
            set
            {
                _FileSystem = value;
                // Text outside the new root, including empty text, is replaced with the root
                // directory; setting null leaves Text as it is.
                if (_FileSystem != null && (!UnderRoot(Text)))
                {
                    Text = _FileSystem.RootDirectory; // initial text
                }
            }
        }
        private void CheckFileSystem()
        {
            // At design time no FileSystem is required, so designer code can parse and build the
            // control without one.
            if (DesignMode)
                return;
            if (FileSystem == null)
                throw new Exception("FileSystem must be supplied");
        }
        [DefaultValue("")]
        [Bindable(true)]
        [Browsable(false)]
        public string DirectoryName
        {
            get
            {
                // The parse is non-interactive, so reading the value never prompts; invalid text
                // is returned raw instead of its trimmed form.
                if (Parse(out string ParsedValue, false))
                {
                    return ParsedValue;
                }
                else
                {
                    return Text;
                }
            }
            set => Text = value;
        }
        [DefaultValue(true)]
        public bool DirMustExist
        {
            get => _DirMustExist;
            set => _DirMustExist = value;
        }
        [DefaultValue(true)]
        public bool AskCreateNewDir
        {
            get => _AskCreateNewDir;
            set => _AskCreateNewDir = value;
        }
        [DefaultValue("")]
        public string InitialDirectory
        {
            get => _InitialDirectory;
            set => _InitialDirectory = value;
        }
        [DefaultValue("")]
        public string Description
        {
            get => _Description;
            set => _Description = value;
        }
        #endregion
        protected override void OnButtonClick() // called on click browse button
        {
            base.OnButtonClick();
            BrowseForFolder();
        }
        public void BrowseForFolder()
        {
            CheckFileSystem();
            // parse input
            if (Parse(out string DirPath, false))
            {
                Text = DirPath;
            }
            // select nearest existing directory
            GFSDirSelectForm frm = new GFSDirSelectForm(FileSystem);
            frm.Title = Description;
            try
            {
                // Climbs parent paths until one exists or the path becomes empty; any exception
                // stops the climb, leaving DirPath at the last path reached.
                while (!DirectoryExists(DirPath))
                {
                    DirPath = FileTools.GetFilePath(DirPath);
                    if (DirPath == string.Empty)
                        break;
                }
            }
            catch
            {
                // do nothing
            }
            // A start path outside the root falls back to InitialDirectory; if that is empty too,
            // the dialog uses its own default.
            if (UnderRoot(DirPath))
            {
                frm.DirPath = DirPath;
            }
            else if (InitialDirectory != string.Empty)
            {
                frm.DirPath = InitialDirectory;
            }
            // get user selection
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            Text = frm.DirPath;
            // Caching the chosen folder lets the next parse accept it without another file system
            // query.
            _ValidatedDir = frm.DirPath;
            SelectAll();
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Only valid text is normalised here; invalid text is left as typed for validation to
            // report.
            if (Parse(out string ParsedValue, false))
            {
                Text = ParsedValue;
            }
        }
        protected override void OnReturnKey()
        {
            base.OnReturnKey();
            if (Parse(out string ParsedValue, false))
            {
                Text = ParsedValue;
            }
        }
        protected override void OnTextValidation(ValidationEventArgs e)
        {
            base.OnTextValidation(e);
            // This is the only interactive parse, so only validation can prompt to create a
            // folder, and its error message becomes the validation error.
            if (!Parse(out string ParsedValue, out string ErrorMessage, true))
            {
                e.ErrorMessage = ErrorMessage;
            }
        }
        private bool UnderRoot(string DirPath)
        {
            // Comparison is case-insensitive because both sides are lower-cased.
            DirPath = DirPath.ToLower();
            if (DirPath == FileSystem.RootDirectory.ToLower())
                return true;
            string RootDir = FileSystem.RootDirectory.ToLower();
            // A generic file system's root such as "\" ends with its own separator, which is not the
            // host's under Mono.
            if (!RootDir.EndsWith(Path.DirectorySeparatorChar.ToString()) && !RootDir.EndsWith("\\"))
            {
                // Appending the separator makes a root of "\data" match "\data\x" but not
                // "\database".
                RootDir = RootDir + Path.DirectorySeparatorChar.ToString();
            }
            if (DirPath.StartsWith(RootDir))
                return true;
            return false;
        }
        #region Validation
        private bool Parse(out string ParsedValue, out string ErrorMessage, bool Interactive)
        {
            CheckFileSystem();
            ParsedValue = string.Empty;
            ErrorMessage = string.Empty;
            // allow empty / do not parse at design time
            if (DesignMode)
            {
                return true;
            }
            // Whitespace-only text counts as empty and is accepted, with ParsedValue left empty.
            if (UnformattedText.Trim() == string.Empty)
            {
                return true;
            }
            else
            {
                // DIRECTORY EXISTS CHECK
                ParsedValue = UnformattedText;
                // A lone "\" is kept so the root is not trimmed to nothing; "\a\b\" becomes
                // "\a\b". Only backslashes are trimmed, not the host separator.
                if (ParsedValue.Length > 0 && ParsedValue != @"\")
                {
                    ParsedValue = ParsedValue.TrimEnd('\\');
                }
                // Creation is offered only when the path is under the root and missing; if the
                // user declines, the existence check below still fails whenever DirMustExist is
                // set.
                if (Interactive && AskCreateNewDir && UnderRoot(ParsedValue) && !DirectoryExists(ParsedValue))
                {
                    if (Prompt.Confirm("Do you want to create the folder \"" + ParsedValue + "\"?", false))
                    {
                        try
                        {
                            FileSystem.CreateDirectory(ParsedValue);
                        }
                        catch (Exception ex)
                        {
                            ErrorMessage = ex.Message;
                            return false;
                        }
                    }
                }
                // With DirMustExist off, any non-empty text passes, even a path outside the root.
                if (DirMustExist)
                {
                    // the provided directory must be within our root structure and exist
                    if (!UnderRoot(ParsedValue) || !DirectoryExists(ParsedValue))
                    {
                        ErrorMessage = "Directory \"" + ParsedValue + "\" does not exist";
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Used as a cacher to check directories which we have already validated
        /// </summary>
        private bool DirectoryExists(string DirPath)
        {
            // quick return
            if (_ValidatedDir != null && _ValidatedDir == DirPath)
                return true;
            // check network path then
            AppStatus.BusyOn("Checking path");
            try
            {
                // Every real check replaces the cached directory or clears it, so a failed check
                // forgets the previous one.
                bool Exists = FileSystem.DirectoryExists(DirPath);
                if (Exists)
                {
                    _ValidatedDir = DirPath;
                }
                else
                {
                    _ValidatedDir = null;
                }
                return Exists;
            }
            finally
            {
                // BusyOff sits in finally so the busy state is cleared even if the file system
                // call throws.
                AppStatus.BusyOff();
            }
        }
        private bool Parse(out string ParsedValue)
        {
            return Parse(out ParsedValue, out string NotUsed, true);
        }
        private bool Parse(out string ParsedValue, bool Interactive)
        {
            return Parse(out ParsedValue, out string NotUsed, Interactive);
        }
        private bool Parse()
        {
            return Parse(out string ParsedValue, out string NotUsed, true);
        }
        #endregion
        /// <summary>
        /// Data binding uses DirectoryName, so bound values receive the parsed, trimmed path when
        /// it is valid.
        /// </summary>
        protected override string MainBindingPropertyName() { return "DirectoryName"; }
    }
    #endregion
}
