/*
 * Extends the standard Windows Forms form with single-occurrence and pseudo-modal showing, a
 * Showing event that can veto a show, and blocking of user closes while AppStatus is busy. It
 * restores and saves the form's size, position and named parameters through FormStorage, and
 * validates IValidateable controls on Tab or across the whole form. It also has helpers for
 * centering the form and keeping it on screen. Static fields shared by all instances track
 * CurrentForm, the single-occurrence forms keyed by type name, and the one pseudo-modal form.
 * Saved bounds are applied in OnCreateControl, tracked in OnResize and OnLocationChanged once
 * _Loaded is set, and written back in OnClosed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    public class AdvancedForm : Form, IControlStateStorer
    {
        public AdvancedForm()
        {
        }
       
        /// <summary>
        /// A positive id is registered with _HelpProvider as a TopicId keyword in string form, so
        /// 42 becomes "42", and help display is switched on. Zero or a negative id switches help
        /// display off for the form.
        /// </summary>
        public int HelpTopicId
        {
            get
            {
                return _HelpTopicId;
            }
            set 
            {
                _HelpTopicId = value;

                if (_HelpTopicId > 0)
                {
                    _HelpProvider.SetHelpKeyword(this, _HelpTopicId.ToString());
                    _HelpProvider.SetHelpNavigator(this, HelpNavigator.TopicId);
                    _HelpProvider.SetShowHelp(this, true);
                }
                else
                {
                    _HelpProvider.SetShowHelp(this, false);
                }
            }
        }
        
        private int _HelpTopicId;

        private AdvancedHelpProvider HelpProvider;

        private AdvancedHelpProvider _HelpProvider = new AdvancedHelpProvider();

        #region Current Form and Icon

        /// <summary>
        /// Shared by all instances. OnActivated sets it to the activated form, OnClosed clears it
        /// when the closing form is the current one, and ShowDialog uses it as the dialog owner.
        /// </summary>
        [Browsable(false)]
        public static Form CurrentForm
        {
            get
            {
                return _CurrentForm;
            }
            set
            {
                _CurrentForm = value;
            }
        }

        public static Icon ApplicationIcon
        {
            get
            {
                return _ApplicationIcon;
            }
            set 
            {
                _ApplicationIcon = value;
            }
        }

        /// <summary>
        /// Lazily taken from a throwaway Form, so it holds the icon a new form reports by default.
        /// OnLoad compares against it to find forms with no icon of their own.
        /// </summary>
        public static Icon BlankIcon
        {
            get
            {
                if (_BlankIcon == null)
                {
                    Form F = new Form();
                    _BlankIcon = F.Icon;
                }

                return _BlankIcon;
            }
        }

        private static Form _CurrentForm = null;
        private static Icon _ApplicationIcon = null;
        private static Icon _BlankIcon = null;
        #endregion       

        #region TestProp

        public static string TestProp {
            get { return _TestProp; }
            set { _TestProp = value; }
        }
        private static string _TestProp;
        #endregion

        #region Single occurrence

        [DefaultValue(false)]
        [Description("This will allow only one occurrence of the form to be shown when Show() is called.  A second Show() will activate the first copy of the form.")]
        public bool SingleOccurrence
        {
            get { return _SingleOccurrence; }
            set { _SingleOccurrence = value; }
        }
        
        private bool _SingleOccurrence;

        /// <summary>
        /// Keyed by GetType().Name, the class name without its namespace. An entry is added after
        /// the first successful Show of a single-occurrence form and removed in OnClosed.
        /// </summary>
        private static Dictionary<string, AdvancedForm> _SingleForms = new Dictionary<string, AdvancedForm>();

        /// <summary>
        /// Hides Form.Show, so a call through a Form-typed reference reaches Form.Show and skips
        /// these checks. When SingleOccurrence is on and a form with the same type name is already
        /// registered, that earlier instance is restored and returned, and this instance is not
        /// shown. Otherwise the Showing event can veto, and a veto returns null. In both cases
        /// where this instance is not shown, its MdiParent is cleared.
        /// </summary>
        public new AdvancedForm Show()
        {
            if (SingleOccurrence && _SingleForms.ContainsKey(GetType().Name))
            {
                _SingleForms[GetType().Name].Restore();
                this.MdiParent = null;
                return _SingleForms[GetType().Name];
            }
            else
            {
                AdvancedFormShowingEventArgs e = new AdvancedFormShowingEventArgs();

                OnShowing(e);

                if (!e.AllowShow)
                {
                    this.MdiParent = null;
                    return null;
                }
                else
                {
                    base.Show();

                    if (SingleOccurrence)
                    {
                        // Registered only after base.Show has run, so a vetoed form never occupies
                        // the slot.
                        _SingleForms.Add(GetType().Name, this);
                    }

                    return this;
                }
            }
        }
        #endregion

        #region Pseudo Modal

        /// <summary>
        /// Only one pseudo-modal form may exist at a time across all instances, and a second call
        /// throws while the slot is taken. While the slot is set, OnActivated of other non-modal
        /// forms redirects activation back to it. The caller is not blocked.
        /// </summary>
        public void ShowPseudoModal()
        {
            if (_PseudoModalForm != null)
            {
                throw new Exception("Already showing a pseudo modal form");
            }

            // Show may return the earlier copy of a single-occurrence form, which is then recorded
            // as the pseudo-modal one; nothing is recorded when the show was vetoed.
            AdvancedForm ShownForm = this.Show();
            if (ShownForm == null)
            {
                return;
            }

            // The instance actually shown is flagged, so its own OnFormClosed frees the shared
            // slot.
            ShownForm._IsPseudoModal = true;

            _PseudoModalForm = ShownForm;
        }

        private bool _IsPseudoModal;

        private static AdvancedForm _PseudoModalForm = null;
        #endregion        

        /// <summary>
        /// Hides Form.ShowDialog and throws while AppStatus.Busy is on. With CenterParent, the
        /// dialog is centered on CurrentForm when there is no active form and CurrentForm is not
        /// minimized. Otherwise it falls back to CenterScreen, which also happens when the active
        /// form is minimized. A veto from Showing returns Cancel without showing anything.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (AppStatus.Busy)
            {
                throw new Exception("Do not show a modal dialog with AppStatus.Busy turned on.  Always exit the busy status before showing a modal dialog");
            }

            _IsModal = true;

            if (_PseudoModalForm != null)
            {
                // Marks this dialog as opened over a pseudo-modal form, so OnActivated lets it
                // activate normally instead of redirecting.
                _IsModalFromPseudoModal = true;
            }

            AdvancedFormShowingEventArgs e = new AdvancedFormShowingEventArgs();

            if (this.StartPosition == FormStartPosition.CenterParent)
            {
                if (Form.ActiveForm == null)
                {
                    if (CurrentForm != null && CurrentForm.WindowState != FormWindowState.Minimized)
                    {
                        CenterWithinForm(CurrentForm);
                    }
                    else
                    {
                        this.StartPosition = FormStartPosition.CenterScreen;
                    }
                }
                else if (Form.ActiveForm.WindowState == FormWindowState.Minimized)
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                }
            }
            OnShowing(e);
            if (!e.AllowShow)
            {
                return DialogResult.Cancel;
            }
            else
            {
                // Dialogs lose their minimize box, taskbar entry and icon.
                this.MinimizeBox = false;
                this.ShowInTaskbar = false;
                this.ShowIcon = false;

                // A form cannot own itself, so when this form is already CurrentForm it is shown
                // without an owner. Otherwise CurrentForm becomes the owner, even if it is null.
                if (CurrentForm == this)
                {
                    return base.ShowDialog();
                }
                else
                {
                    return base.ShowDialog(CurrentForm);
                }
            }
           
        }

        /// <summary>
        /// Stored as a nullable value and applied in OnLoad after base.OnLoad has run.
        /// </summary>
        public void SetNewStartLocation(Point Location)
        {
            _NewStartLocation = Location;
        }
 
        /// <summary>
        /// The steps run in order: base load, then any requested start location, then icon
        /// substitution, then the option hooks through SetOptions.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (_NewStartLocation != null)
            {
                this.Location = _NewStartLocation.Value;
            }

            // A form still showing the default icon takes ApplicationIcon instead. The check is
            // skipped in the designer.
            if (!DesignMode && Icon == BlankIcon)
            {
                Icon = ApplicationIcon;
            }

            SetOptions();
        }

        public delegate void ShowingEventHandler(object Sender, AdvancedFormShowingEventArgs e);

        public event ShowingEventHandler Showing;

        /// <summary>
        /// Raised by Show and ShowDialog before the window appears. A handler that sets AllowShow
        /// to false stops the show.
        /// </summary>
        protected virtual void OnShowing(AdvancedFormShowingEventArgs e)
        {
            if (Showing != null)
            {
                Showing(this, e);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown (e);

            ControlTools.FocusFirstControl(this);
        }
        
        private Nullable<Point> _NewStartLocation;
      
        /// <summary>
        /// While a pseudo-modal form is up, activating any other form that is neither that form nor
        /// a dialog opened over it restores and activates the pseudo-modal form instead. In that
        /// case base.OnActivated is skipped, so the Activated event does not fire, and CurrentForm
        /// stays unchanged.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (!_IsPseudoModal && _PseudoModalForm != null && !_IsModalFromPseudoModal)
            {
                _PseudoModalForm.Restore();              
                return;
            }
            CurrentForm = this;
            base.OnActivated(e);
        }

        private bool _SystemShutdown;

        /// <summary>
        /// WM_QUERYENDSESSION (17) is the message asking whether the session may end. The flag is
        /// recorded before normal processing, and OnClosing clears it again if the close is
        /// cancelled.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_QUERYENDSESSION)
            {
                _SystemShutdown = true;
            }

            base.WndProc (ref m);
        }

        private static int WM_QUERYENDSESSION = 17;

        private bool SystemShutdown
        {
            get
            {
                return _SystemShutdown;
            }
        }

        /// <summary>
        /// Closes not made through this class's Close are cancelled outright while AppStatus.Busy
        /// is on, without raising Closing. When a Closing handler cancels, the shutdown flag set by
        /// WndProc is cleared.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!_ClosingProgrammatically && AppStatus.Busy)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);

                if (e.Cancel)
                {
                    _SystemShutdown = false;
                }
            }
        }

        /// <summary>
        /// Closing the pseudo-modal form frees the shared slot, so other forms stop redirecting
        /// activation and ShowPseudoModal can be used again.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            if (_IsPseudoModal)
            {
                _IsPseudoModal = false;

                _PseudoModalForm = null;
            }
        }

        private bool _ClosingProgrammatically;

        /// <summary>
        /// Hides Form.Close. The flag lets OnClosing accept the close even while busy, and the
        /// finally block resets it whether the close went through, was cancelled or threw.
        /// </summary>
        new public void Close()
        {            
            _ClosingProgrammatically = true;
            try
            {
                base.Close();
            }
            finally
            {
                _ClosingProgrammatically = false;
            }
        }

        private bool _IsModalFromPseudoModal;

        [Browsable(false)]
        public bool IsModal
        {
            get
            {
                return _IsModal;
            }
        }

        private bool _IsModal;

        [Browsable(false)]
        public bool IsActiveForm
        {
            get 
            {
                return Form.ActiveForm == this;
            }
        }
    
        /// <summary>
        /// Called from OnLoad and may be called again later. OnSetOptions runs before
        /// OnAfterSetOptions, and neither runs in the designer.
        /// </summary>
        public void SetOptions()
        {
            if (!DesignMode)
            {
                OnSetOptions();
                OnAfterSetOptions();
            }
        }
    
        protected virtual void OnSetOptions()
        {

        }

        protected virtual void OnAfterSetOptions()
        {

        }

        /// <summary>
        /// The last non-minimized window state seen by OnLayout, starting as Normal, the enum's
        /// zero value. Restore returns to it, so a maximized form that was minimized comes back
        /// maximized.
        /// </summary>
        private FormWindowState _UnminimizedState;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // The field changes only on a move to a non-minimized state, so minimizing keeps the
            // state to restore to.
            if (this.WindowState != FormWindowState.Minimized &&
                this.WindowState != _UnminimizedState)
            {
                _UnminimizedState = this.WindowState;
            }
        }

        /// <summary>
        /// Each added control, and every descendant of it that implements IAdvancedToolTip with
        /// non-empty text, gets its tooltip registered on the form's _ToolTip. Only the form's
        /// direct children raise this event.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            SetControlToolTips(e.Control);
        }

        private void SetControlToolTips(Control Control)
        {
            if (Control is IAdvancedToolTip &&
                !String.IsNullOrEmpty(((IAdvancedToolTip)Control).ToolTipText))
            {
                SetToolTipText(Control, ((IAdvancedToolTip)Control).ToolTipText);
            }

            foreach (Control c in Control.Controls)
            {
                SetControlToolTips(c);
            }
        }

        /// <summary>
        /// Used by Show for single-occurrence forms, by OnActivated for the pseudo-modal form and
        /// by CloseAllOtherForms before closing.
        /// </summary>
        public void Restore()
        {
            if (this.WindowState != _UnminimizedState)
            {
                this.WindowState = _UnminimizedState;
            }

            Activate();
        }
        /// <summary>
        /// Goes from the newest open form down to the first one.
        /// Returns false as soon as a form stays open, for example when its close was cancelled.
        /// </summary>
        public bool CloseAllOtherForms(bool ExcludeMDIChildren)
        {
            Form f;

            // The loop runs backwards by index because each close removes a form from
            // Application.OpenForms, which shifts later indexes.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                f = Application.OpenForms[i];
                // Skips this form and, when asked, MDI children. Hidden plain forms are skipped,
                // but an AdvancedForm is closed even when hidden.
                if (f != this && (!ExcludeMDIChildren || !f.IsMdiChild) && (f is AdvancedForm || f.Visible))
                {

                    if (f is AdvancedForm)
                    {
                        ((AdvancedForm)f).Restore();
                    }

                    // f is typed as Form, so this calls Form.Close rather than AdvancedForm.Close.
                    // A busy AdvancedForm therefore refuses to close, and the method returns
                    // false.
                    f.Close();

                    // If the form still exists after Close, it did not close.
                    if ((f is AdvancedForm || f.Visible) && !f.IsDisposed)
                    {
                        return false;
                    }
                }

            }
            return true;
        }

        public bool CloseAllOtherForms()
        {
            return CloseAllOtherForms(false);
        }
       
        /// <summary>
        /// Built once, lazily, by reflection from the non-public instance fields whose type derives
        /// from Component. A field holding null adds a null entry. Private fields of base classes
        /// are not returned by GetFields, so a subclass's list leaves out this class's own _ToolTip
        /// and _HelpProvider.
        /// </summary>
        [Browsable(false)]
        public List<Component> Components
        {
            get
            {
                if (_Components == null)
                {
                    _Components = new List<Component>();
                    foreach (FieldInfo Field in this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (typeof(Component).IsAssignableFrom(Field.FieldType))
                        {
                            _Components.Add((Component)Field.GetValue(this));
                        }
                    }
                }

                return _Components;
            }
            set
            {
                _Components = value;
            }
        }
        private List<Component> _Components;

        public void SetToolTipText(Control Control, string Text)
        {
            _ToolTip.SetToolTip(Control, Text);
        }

        private ToolTip _ToolTip = new ToolTip();

        public void CenterWithinActiveForm()
        {
            CenterWithinForm(Form.ActiveForm);
        }

        /// <summary>
        /// Passes the container size, an empty padding, this form's size and MiddleCenter to
        /// DrawTools.CalcAlignPosition, using the other form's top-left as the offset. With a null
        /// form, the working-area size of this form's screen is used with offset 0,0.
        /// </summary>
        public void CenterWithinForm(Form OtherForm)
        {
            Size ContainingSize;
            Point ContainingPosition = new Point();

            if (OtherForm != null)
            {
                ContainingSize = OtherForm.Size;
                ContainingPosition.X = OtherForm.Left;
                ContainingPosition.Y = OtherForm.Top;
            }
            else
            {
                ContainingSize = Screen.GetWorkingArea(this).Size;
            }
            Location = DrawTools.CalcAlignPosition(ContainingSize, new Padding(), Size, ContentAlignment.MiddleCenter,
                 ContainingPosition.X, ContainingPosition.Y);
        }

        /// <summary>
        /// Each read creates and disposes a Graphics for the form and measures with the current
        /// Font.
        /// </summary>
        [Browsable(false)]
        public int StandardCharWidth
        {
            get
            {
                using (Graphics g = this.CreateGraphics())
                {
                    return DrawTools.StandardCharWidth(g, this.Font);
                }
            }
        }

        /// <summary>
        /// An MDI container holds its children inside an MdiClient control among its Controls.
        /// Returns null when the form is not a container or no such control is found.
        /// </summary>
        public static MdiClient GetMdiClient(Form TheForm)
        {
            if (!TheForm.IsMdiContainer)
            {
                return null;
            }

            foreach (Control Control in TheForm.Controls)
            {
                if (Control is MdiClient)
                {
                    return (MdiClient)Control;
                }
            }

            return null;
        }

       
        /// <summary>
        /// An MDI child is clamped to a rectangle at 0,0 sized like the parent's MdiClient, because
        /// child bounds are relative to that client area. Other forms are clamped to the working
        /// area of the first screen they overlap, or to the primary screen if they overlap none.
        /// </summary>
        public void MoveFormToBeVisible()
        {
            if (IsMdiChild)
            {
                Bounds = DrawTools.MoveObjectToBeInContainer(Bounds, new Rectangle(new Point(0, 0), GetMdiClient(this.MdiParent).Bounds.Size));
            }
            else
            {
                foreach (Screen S in Screen.AllScreens)
                {
                    if (S.WorkingArea.IntersectsWith(Bounds))
                    {
                        MoveFormToFitInScreen(S);
                        return;
                    }
                }

                MoveFormToFitInScreen(Screen.PrimaryScreen);
            }
        }

        public void MoveFormToFitInScreen(Screen TheScreen)
        {
            Bounds = DrawTools.MoveObjectToBeInContainer(Bounds, TheScreen.WorkingArea);
        }
        #region Validation

        /// <summary>
        /// Every key except Tab goes to the base processing. Tab is swallowed only when validation
        /// fails, which keeps focus where it is.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shift+Tab arrives as Tab combined with Shift and does not equal Keys.Tab, so tabbing
            // backwards is not validated.
            if (keyData == Keys.Tab && !ValidateActiveControl(true))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Descends through nested container controls to the innermost focused control, validates
        /// it, then walks up its parents validating each one. With OnlyWhenLeavingControl, a text
        /// box that accepts Tab is not validated, and the walk succeeds at the first ancestor that
        /// also contains the next control in tab order. For example, moving from a text box in
        /// group A to a control in group B validates the text box and A, then stops at the form.
        /// </summary>
        protected bool ValidateActiveControl(bool OnlyWhenLeavingControl)
        {
            Control TheActiveControl;
            Control TheNextControl;

            TheActiveControl = ActiveControl;
            if (TheActiveControl == null)
            {
                return true;
            }

            while (TheActiveControl is ContainerControl)
            {
                if (((ContainerControl)(TheActiveControl)).ActiveControl == null)
                {
                    break;
                }
                TheActiveControl = ((ContainerControl)(TheActiveControl)).ActiveControl;
            }

            TheNextControl = GetNextControl(TheActiveControl, true);

            if (OnlyWhenLeavingControl && TheActiveControl is TextBoxBase && ((TextBoxBase)TheActiveControl).AcceptsTab)
            {
                return true;
            }

            if (!ValidateControl(TheActiveControl))
            {
                return false;
            }

            do
            {
                if (TheActiveControl.Parent == null)
                {
                    break;
                }
                TheActiveControl = TheActiveControl.Parent;

                if (OnlyWhenLeavingControl && IsParent(TheActiveControl, TheNextControl))
                {
                    // everything is valid up to the next control, so we can allow transfer by returning true here
                    return true;
                }

                if (!ValidateControl(TheActiveControl))
                {
                    return false;
                }

            } while (TheActiveControl != ActiveControl);

            return true;
        }

        /// <summary>
        /// True when Parent is any ancestor of Child, not only its direct parent. Returns false for
        /// a null Child or when Parent is Child itself.
        /// </summary>
        private bool IsParent(Control Parent, Control Child)
        {
            while (Child != null)
            {
                if (Child.Parent == Parent)
                {
                    return true;
                }
                Child = Child.Parent;
            }
            return false;
        }

        /// <summary>
        /// Validates the IValidateable controls under TheControl, but not TheControl itself,
        /// depth-first in tab order, and stops at the first failure. Warnings collected along the
        /// way appear in one confirmation only when nothing failed, with No as the default answer.
        /// Declining makes the result false.
        /// </summary>
        public bool ValidControls(Control TheControl)
        {
            bool Result;

            _WarningMessages.Length = 0;

            Result = ValidateChildControls(TheControl);
            
            if (Result && _WarningMessages.Length > 0)
            {
                if (!Prompt.Confirm(_WarningMessages.ToString(), false))
                {
                    Result = false;
                }
            }

            return Result;
        }

        public bool ValidControls()
        {
            return (ValidControls(this));
        }

        private bool ValidateChildControls(Control TheControl)
        {
            // ArrayList.Sort is not stable, so children with equal TabIndex may be visited in any
            // order.
            ArrayList SortedControls = new ArrayList(TheControl.Controls);
            SortedControls.Sort(new ControlComparer());

            foreach (Control Control in SortedControls)
            {
                if (!ValidateControl(Control))
                {
                    return false;
                }

                if (!ValidateChildControls(Control))
                {
                    return false;
                }
            }

            return true;
        }

        private StringBuilder _WarningMessages = new StringBuilder();

        /// <summary>
        /// Controls that do not implement IValidateable, and disabled controls, count as valid.
        /// WarningMessage is read after Valid() and appended whether or not the control passed,
        /// with a blank line between entries. The warnings "A" and "B" become A, newline, newline,
        /// B, newline.
        /// </summary>
        private bool ValidateControl(Control TheControl)
        {
            if (!(TheControl is IValidateable))
            {
                return true;
            }

            if (!TheControl.Enabled)
            {
                return true;
            }

            IValidateable V = (IValidateable)TheControl;

            bool Result = V.Valid();

            if (V.WarningMessage != string.Empty)
            {
                if (_WarningMessages.Length > 0)
                {
                    _WarningMessages.AppendLine(string.Empty);
                }
                _WarningMessages.AppendLine(V.WarningMessage);
            }

            return Result;
        }

        /// <summary>
        /// If the first focus attempt fails and the control's direct parent is a TabPage, that page
        /// is selected in its TabControl and focus is tried once more.
        /// </summary>
        public bool FocusControl(Control TheControl)
        {
            if (TheControl.Focus())
            {
                return true;
            }

            if (TheControl.Parent is TabPage)
            {
                TabControl TabControl = (TabControl)TheControl.Parent.Parent;
                TabControl.SelectTab((TabPage)TheControl.Parent);
            }

            return TheControl.Focus();
        }
        #endregion

        /// <summary>
        /// CanCreate is passed on to FormStorage. OnCreateControl asks with false and treats null
        /// as no saved record, while the grid and closing paths ask with true.
        /// </summary>
        internal FormInfo GetFormSaveInfo(bool CanCreate)
        {
            return FormStorage.GetFormSaveInfo(this, CanCreate);
        }

        /// <summary>
        /// Grids are looked up by Name under this form's record, so only grids whose top-level
        /// control is this form are accepted.
        /// </summary>
        public bool GridSaveInfoExists(Control Grid)
        {
            if (Grid.TopLevelControl != this)
            {
                throw new Exception("The grid is not on this form");
            }

            return GetFormSaveInfo(true).GridSaveInfoExists(Grid.Name);
        }

        public GridInfo GetGridSaveInfo(Control Grid)
        {
            if (Grid.TopLevelControl != this)
            {
                throw new Exception("The grid is not on this form");
            }

            return GetFormSaveInfo(true).GetGridSaveInfo(Grid.Name);
        }

        #region SaveLast

        public FormSaveType SaveForm
        {
            get
            {
                return _SaveType;
            }
            set 
            {
                _SaveType = value;
            }
        }
      
       [Browsable(false)]
        public NamedParameterList StoredParameters
        {
            get
            {
                return _StoredParameters;
            }
        }

        private NamedParameterList _StoredParameters = new NamedParameterList();
       
        private FormSaveType _SaveType;
        
        /// <summary>
        /// Outside the designer, the saved record is read without creating one, its parameter
        /// string is parsed into StoredParameters, and saved position and/or size are applied
        /// according to SaveForm. A value of -1 marks a value that was not stored.
        /// MoveFormToBeVisible then pulls the form back on screen. Maximizing comes last, after the
        /// normal bounds are recorded, so the final StoreNormalDimensions call changes nothing on a
        /// maximized form. _Loaded is set only at the end, so moves made here are not tracked by
        /// OnResize or OnLocationChanged.
        /// </summary>
        protected override void OnCreateControl()
        {
            if (!DesignMode)
            {
                FormInfo FS = GetFormSaveInfo(false);
                if (FS != null)
                {
                    _StoredParameters = new NamedParameterListParser().Parse(FS.Parameters);
                }
                if (FS != null && _SaveType != FormSaveType.None)

                {
                    switch (_SaveType)
                    {
                        case FormSaveType.Position:
                        case FormSaveType.SizeAndPosition:
                            if (FS.Dimensions.Top != -1)
                            {
                                Top = FS.Dimensions.Top;
                            }
                            if (FS.Dimensions.Left != -1)
                            {
                                Left = FS.Dimensions.Left;
                            }
                            break;
                    }

                    switch (_SaveType)
                    {
                        case FormSaveType.Size:
                        case FormSaveType.SizeAndPosition:
                            if (FS.Dimensions.Width != -1)
                            {
                                Width = FS.Dimensions.Width;
                            }

                            if (FS.Dimensions.Height != -1)
                            {
                                Height = FS.Dimensions.Height;
                            }
                            break;
                    }
                
                    MoveFormToBeVisible();

                    switch (_SaveType)
                    {
                        case FormSaveType.Size:
                        case FormSaveType.SizeAndPosition:
                            if (MaximizeBox && FS.Dimensions.Maximized)
                            {
                                StoreNormalDimensions();
                                WindowState = FormWindowState.Maximized;
                            }
                            break;
                    }
                }
                else
                {
                    MoveFormToBeVisible();
                }
            }
            StoreNormalDimensions();
            _Loaded = true;

            base.OnCreateControl();
        }

        /// <summary>
        /// Removes the single-occurrence entry so that a new instance can be shown. When saving is
        /// on or parameters exist, the last normal-state bounds are written according to SaveForm,
        /// with Maximized written only for size types. StoredParameters is serialized, and the
        /// shared store is saved only when it reports a change. CurrentForm is cleared last if it
        /// still points here.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            if (SingleOccurrence)
            {
                _SingleForms.Remove(GetType().Name);
            }

            if (!DesignMode && (_SaveType != FormSaveType.None || StoredParameters.Count > 0))
            {
                FormInfo FS = GetFormSaveInfo(true);

                if (_SaveType != FormSaveType.None)
                {
                    switch (_SaveType)
                    {
                        case FormSaveType.Size:
                        case FormSaveType.SizeAndPosition:
                            FS.Dimensions.Width = _NormalStateDimensions.Width;
                            FS.Dimensions.Height = _NormalStateDimensions.Height;
                            FS.Dimensions.Maximized = WindowState == FormWindowState.Maximized;
                            break;
                    }
                    switch (_SaveType)
                    {
                        case FormSaveType.Position:
                        case FormSaveType.SizeAndPosition:
                            FS.Dimensions.Top = _NormalStateDimensions.Top;
                            FS.Dimensions.Left = _NormalStateDimensions.Left;
                            break;
                    }
                }

                FS.Parameters = StoredParameters.ToString();

                if (FormStorage.FormsSettingsStore.Changed)
                {
                    FormStorage.FormsSettingsStore.Save();
                }
            }


            base.OnClosed(e);

            if (CurrentForm == this)
            {
                CurrentForm = null;
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            if (_Loaded)
            {
                StoreNormalDimensions();
            }
            base.OnLocationChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            if (_Loaded)
            {
                StoreNormalDimensions();
            }
            base.OnResize(e);
        }

        /// <summary>
        /// Only Normal-state bounds are recorded, so moving or resizing while maximized or
        /// minimized keeps the last normal bounds for OnClosed to save.
        /// </summary>
        private void StoreNormalDimensions()
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                _NormalStateDimensions.Left = Left;
                _NormalStateDimensions.Top = Top;
                _NormalStateDimensions.Width = Width;
                _NormalStateDimensions.Height = Height;
            }
        }

        #endregion

        /// <summary>
        /// Set at the end of OnCreateControl. Before that, resize and move events do not record
        /// bounds.
        /// </summary>
        private bool _Loaded;
        
        private FormDimensions _NormalStateDimensions = new FormDimensions();
        
        private void InitializeComponent()
        {
            this.HelpProvider = new TORTALIX.WinControls.AdvancedHelpProvider();
            this.SuspendLayout();
            // 
            // AdvancedForm
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "AdvancedForm";
            this.ResumeLayout(false);

        }
    }
}
