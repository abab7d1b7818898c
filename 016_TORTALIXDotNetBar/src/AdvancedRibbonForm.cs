using TORTALIX.General;
using DevComponents.DotNetBar;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TORTALIX.WinControls;
using Winforms = TORTALIX.WinControls;
using System.Drawing;
using NamedParameterListParser = TORTALIX.General.NamedParameterListParser;

namespace TORTALIX.DotNetBar
{
	
	/// <summary>
	/// The advanced version of <see cref="RibbonForm"/>
	/// </summary>
	public class AdvancedRibbonForm : RibbonForm, IControlStateStorer
	{

        private System.Windows.Forms.ToolTip _ToolTip = new System.Windows.Forms.ToolTip();
        private int _HelpTopicId = 0;
        private AdvancedHelpProvider _HelpProvider = new AdvancedHelpProvider();
        private bool _SingleOccurrence = false;
		private Nullable<Point> _NewStartLocation = null;
        private bool _ClosingProgrammatically = false;
        private bool _IsModal = false;
        private FormWindowState _UnminimizedState = FormWindowState.Normal;
        private List<Component> _Components = null;
        private FormSaveType _SaveType = FormSaveType.None;
        private StringBuilder _WarningMessages = new StringBuilder();
        private bool _Loaded = false;
        private NamedParameterList _StoredParameters = new NamedParameterList();
        private FormDimensions _NormalStateDimensions = new FormDimensions();
        private RibbonControl _Ribbon = null;

        private bool _ShowProgressBar = false;
        private bool _ShowProgressUnknown = false;
        private int _ProgressPercentage = 0;

        /// <summary>
        /// This is the callback for the <see cref="AdvancedRibbonForm.Showing"/> event.
        /// </summary>
        public delegate void ShowingEventHandler(object Sender, AdvancedFormShowingEventArgs e);


        /// <summary>
        /// Constructor
        /// </summary>
        public AdvancedRibbonForm()
        {

          
        }




        #region Help Implementation

        /// <summary>
        /// Allows you to assign a Help Topic ID to this form.  This allows
        /// for context-sensitive help when F1 is pressed.
        /// </summary>
        public int HelpTopicId
        {
            get
            {
                return (_HelpTopicId);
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

        #endregion

        #region Single Occurence Forms

        /// <summary>
        /// This static map is keyed by the runtime type's Name. Two form classes with the same
        /// simple name in different namespaces therefore share one slot.
        /// </summary>
        private static Dictionary<string, AdvancedRibbonForm> _SingleForms = new Dictionary<string, AdvancedRibbonForm>();

        /// <summary>
        /// Gets or sets whether only one occurrence of this form should be allowed.  When set to
        /// true, only one copy of this form should be shown.  Calling Show() again when it is already
        /// shown will simply activate the existing copy.
        /// </summary>
        [DefaultValue(false)]
        [Description("This will allow only one occurrence of the form to be shown when Show() is called.  A second Show() will activate the first copy of the form.")]
        public bool SingleOccurrence
        {
            get
            {
                return (_SingleOccurrence);
            }
            set
            {
                _SingleOccurrence = value;
            }
        }

        #endregion

        #region Show

        /// <summary>
        /// Displays the form to the user without modality.
        /// </summary>
        public new void Show()
        {
            // If a copy of this type is already registered, that copy is restored and activated
            // instead. This instance is not shown, and MdiParent is cleared so it is not left
            // attached to the MDI parent.
            if (SingleOccurrence)
            {
                if (_SingleForms.ContainsKey(GetType().Name))
                {
                    _SingleForms[GetType().Name].Restore();
                    MdiParent = null;
                    return;
                }
            }

            // Showing handlers can veto the display by clearing AllowShow.
            AdvancedFormShowingEventArgs oArgs = new AdvancedFormShowingEventArgs();
            OnShowing(oArgs);

            if (!oArgs.AllowShow)
            {
                MdiParent = null;
                return;
            }

            base.Show();
            // The form is registered only after base.Show succeeds. OnClosed removes it again.
            if (SingleOccurrence)
                _SingleForms.Add(GetType().Name, this);
        }

        /// <summary>
        /// Displays the form as a modal dialog.
        /// </summary>
        /// <returns>Returns the dialog result.</returns>
        public new DialogResult ShowDialog()
        {
            // A modal dialog shown during a busy period would block the code that clears the busy
            // status, so this throws instead.
            if (AppStatus.Busy)
                throw new Exception("Do not show a modal dialog with AppStatus.Busy turned on.  Always exit the" +
                    " busy status before showing a modal dialog");

            _IsModal = true;
            AdvancedFormShowingEventArgs oArgs = new AdvancedFormShowingEventArgs();

            // CenterParent with no active form has no parent to centre on, so screen centring is
            // used instead.
            if (this.StartPosition == FormStartPosition.CenterParent)
                if (Form.ActiveForm == null)
                    this.StartPosition = FormStartPosition.CenterScreen;

            OnShowing(oArgs);

            if (!oArgs.AllowShow)
                return (DialogResult.Cancel);

            // Modal dialogs get no minimize box, taskbar button or icon.
            MinimizeBox = false;
            ShowInTaskbar = false;
            ShowIcon = false;
            // A form cannot own itself, so the current form becomes the owner only when it is a
            // different form.
            if (AdvancedForm.CurrentForm == this)
                return (base.ShowDialog());
            else
                return (base.ShowDialog(AdvancedForm.CurrentForm));
        }

		/// <summary>
		/// Set the start location of the form, regardless of the CenterParent
		/// </summary>
		/// <param name="Location">The new start location.</param>
		/// <remarks>
		/// For purposes of this function (so that it works in OnLoad), this should be used
		/// instead of setting Form.Location, because Location isn't available until OnLoad.
		/// </remarks>
		public void SetNewStartLocation(Point Location)
		{
			_NewStartLocation = Location;
		}

        #endregion

        protected override void OnLoad(EventArgs e)
        {
            // The stored start location is applied after base.OnLoad so that it overrides any
            // StartPosition placement.
            base.OnLoad(e);

			if (_NewStartLocation.HasValue)
				Location = _NewStartLocation.Value;

            // The application icon replaces the icon only when the form still has the blank one; a
            // form with its own icon keeps it.
            if (!DesignMode)
                if (Icon.Equals(AdvancedForm.BlankIcon))
                    Icon = AdvancedForm.ApplicationIcon;

            // Options are applied at every load. Call SetOptions again if you change them later.
            SetOptions();
        }

        #region Showing

        public event ShowingEventHandler Showing;

        /// <summary>
        /// Raises the <see cref="Showing"/> event.
        /// </summary>
        /// <param name="e">Arguments</param>
        protected virtual void OnShowing(AdvancedFormShowingEventArgs e)
        {
            if (Showing != null)
                Showing(this, e);
        }

        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            Winforms.ControlTools.FocusFirstControl(this);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // CurrentForm tracks the most recently activated form. It serves as the dialog owner
            // in ShowDialog and is cleared in OnClosed.
            AdvancedForm.CurrentForm = this;
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Form.Closing event.
        /// </summary>
        /// <param name="e">A System.ComponentModel.CancelEventArgs that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Standard Close()
            if (!_ClosingProgrammatically)
            {
                // Ignore close when busy
                if (AppStatus.Busy)
                {
                    // Only closes from outside Close() reach this check; this class's Close() sets
                    // _ClosingProgrammatically first.
                    e.Cancel = true;
                    return;
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Closes the form.  This method forces a close, bypassing the checking of <see cref="AppStatus.Busy"/>.
        /// </summary>
        public new void Close()
        {
            // The flag is reset in finally, so an exception during close cannot leave later user
            // closes bypassing the busy check.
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

        /// <summary>
        /// Gets whether the current form was called with <see cref="ShowDialog()"/> and is therefore modal.
        /// </summary>
        [Browsable(false)]
        public bool IsModal
        {
            get
            {
                return (_IsModal);
            }
        }

        /// <summary>
        /// Gets whether the current form is the active form.
        /// </summary>
        [Browsable(false)]
        public bool IsActiveForm
        {
            get
            {
                return (Form.ActiveForm == this);
            }
        }

        /// <summary>
        /// Applies the set of options to Auto functionality.  Use this method if you make any changes
        /// to the Auto Options without showing the form, or if you make any changes to the Auto Options
        /// after showing the form.
        /// </summary>
        public void SetOptions()
        {
            if (!DesignMode)
            {
                OnSetOptions();
                OnAfterSetOptions();
            }
        }

        /// <summary>
        /// Sets the options of the Auto functionality.
        /// </summary>
        protected virtual void OnSetOptions()
        {
        }

        /// <summary>
        /// Occurs after the options have been applied.  This should call any methods that should be applied
        /// after Auto functionality is set up.
        /// </summary>
        protected virtual void OnAfterSetOptions()
        {
        }

        /// <summary>
        /// Only non-minimized states are cached, so Restore returns to Normal or Maximized and
        /// never to Minimized.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);

            // We can't query this.WindowState after minimizing in DockStyle form, so we'll cache it
            if (WindowState != FormWindowState.Minimized)
                if (WindowState != _UnminimizedState)
                    
                    _UnminimizedState = WindowState;
        }

        /// <summary>
        /// Occurs when a new control is added to the <see cref="T:System.Windows.Forms.Control.ControlCollection" />.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.ControlEventArgs" /> that contains the event data.</param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Tooltips set before the control joined this form are registered here, including
            // those of all nested children.
            base.OnControlAdded(e);

            // YOU HAVE TO DO THIS OTHERWISE SOME TOOLTIPS DON'T WORK
            SetControlToolTips(e.Control);
        }

        /// <summary>
        /// Iterates over the controls and searches for tooltips.
        /// </summary>
        /// <param name="Control">The control to iterate</param>
        private void SetControlToolTips(Control Control)
        {
            if (Control is IAdvancedToolTip)
            {
                if (!String.IsNullOrEmpty(((IAdvancedToolTip)Control).ToolTipText))
                    SetToolTipText(Control, ((IAdvancedToolTip)Control).ToolTipText);
            }

            // Recurses into every child, so controls nested at any depth are covered.
            foreach (Control oControl in Control.Controls)
                SetControlToolTips(oControl);
        }

        /// <summary>
        /// Restores the form to its previous unminimized state.
        /// </summary>
        public new void Restore()
        {
            if (WindowState != _UnminimizedState)
                WindowState = _UnminimizedState;

            // Activate runs even when the state is unchanged, so a background form is brought
            // forward.
            Activate();


        }
        
        #region Close OtherForms

        /// <summary>
        /// Closes all other open forms that satisfy the criteria the user passes.
        /// </summary>
        /// <param name="FormClass">If not null, will close all forms that are assignable to the type
        /// specified.  For example, you can pass AdvancedRibbonForm as FormClass to close all forms that
        /// are derived from AdvancedRibbonForm.</param>
        /// <param name="ExcludeMDIChildren">If true, will not close MDI children.</param>
        /// <returns>Returns true if all specified open forms have been closed.  Returns false if
        /// one or more of the specified open forms could not be closed.</returns>
        public bool CloseAllOtherForms(Type FormClass, bool ExcludeMDIChildren)
        {
            Form oOpenForm;

            // Walks backwards because closing a form removes it from Application.OpenForms, which
            // would shift the indexes of forms not yet visited.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                oOpenForm = Application.OpenForms[i];

                if (oOpenForm != this)
                {
                    if ((FormClass == null) || (FormClass.IsAssignableFrom(oOpenForm.GetType())))
                    {
                        if ((!(ExcludeMDIChildren)) || (!(oOpenForm.IsMdiChild)))
                        {
                            // Only AdvancedForm class forms or visible forms are closed
                            if (oOpenForm is AdvancedForm || oOpenForm.Visible)
                            {
                                // Restore it before closing, or its state will be saved wrong if minimized
                                if (oOpenForm is AdvancedForm)
                                    ((AdvancedForm)oOpenForm).Restore();

                                oOpenForm.Close();

                                // If it still exists, the form could not be closed
                                if (oOpenForm is AdvancedForm || oOpenForm.Visible)
                                {
                                    if (!oOpenForm.IsDisposed)
                                        return (false);
                                }
                            }
                        }
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Closes all other open forms that satisfy the criteria the user passes.
        /// </summary>
        /// <param name="FormClass">If not null, will close all forms that are assignable to the type
        /// specified.  For example, you can pass AdvancedRibbonForm as FormClass to close all forms that
        /// are derived from AdvancedRibbonForm.</param>
        /// <returns>Returns true if all specified open forms have been closed.  Returns false if
        /// one or more of the specified open forms could not be closed.</returns>
        public bool CloseAllOtherForms(Type FormClass)
        {
            return (CloseAllOtherForms(FormClass, false));
        }

        /// <summary>
        /// Closes all other open forms that satisfy the criteria the user passes.
        /// </summary>
        /// <param name="ExcludeMDIChildren">If true, will not close MDI children.</param>
        /// <returns>Returns true if all specified open forms have been closed.  Returns false if
        /// one or more of the specified open forms could not be closed.</returns>
        public bool CloseAllOtherForms(bool ExcludeMDIChildren)
        {
            return (CloseAllOtherForms(null, ExcludeMDIChildren));
        }

        /// <summary>
        /// Closes all other open forms.
        /// </summary>
        /// <returns>Returns true if all specified open forms have been closed.  Returns false if
        /// one or more of the specified open forms could not be closed.</returns>
        public bool CloseAllOtherForms()
        {
            return (CloseAllOtherForms(null, false));
        }

        #endregion

        [Browsable(false)]
        public List<Component> Components
        {
            get
            {
                // The list is built once, by reflection, from the runtime type's non-public
                // instance fields whose type is a Component. Fields holding null are added as
                // null. Setting null makes the next get rebuild the list.
                if (_Components == null)
                {
                    _Components = new List<Component>();
                    foreach (FieldInfo fi in GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                    {
                        if (typeof(Component).IsAssignableFrom(fi.FieldType))
                            _Components.Add((Component)fi.GetValue(this));
                    }
                }
                return (_Components);
            }
            set
            {
                _Components = value;
            }
        }

        internal void SetToolTipText(Control Control, string Text)
        {
            _ToolTip.SetToolTip(Control, Text);
        }

        /// <summary>
        /// Returns the number of pixels wide a standard character is.
        /// </summary>
        [Browsable(false)]
        public int StandardCharWidth
        {
            get
            {
                // A Graphics object is created for each read and disposed straight after, so the
                // value follows the current Font.
                using (Graphics oGraphics = CreateGraphics())
                {
                    return(TORTALIX.General.DrawTools.StandardCharWidth(oGraphics, Font));
                }

            }
        }



        #region Centering

        /// <summary>
        /// Centers the current form within the first form that has the focus.
        /// </summary>
        public void CenterWithinActiveForm()
        {
            CenterWithinForm(Form.ActiveForm);
        }

        /// <summary>
        /// Centers the current form within the specified form.
        /// </summary>
        /// <param name="OtherForm">The form to center the current form within.</param>
        public void CenterWithinForm(Form OtherForm)
        {
            Size oBoundsSize;
            Point oBoundsLocation = new Point();

            // With no other form the offsets stay 0,0, so the form is centred within the working
            // area's size measured from the origin.
            if (OtherForm != null)
            {
                oBoundsSize = OtherForm.Size;
                oBoundsLocation.X = OtherForm.Left;
                oBoundsLocation.Y = OtherForm.Top;
            }
            else
                oBoundsSize = Screen.GetWorkingArea(this).Size;


            Location = General.DrawTools.CalcAlignPosition(oBoundsSize, new System.Windows.Forms.Padding(), Size, ContentAlignment.MiddleCenter, oBoundsLocation.X, oBoundsLocation.Y);
        }

        #endregion

        #region Move to Fit

        /// <summary>
        /// This moves the form so that it is displayed enitrely within the visible space on the screen.
        /// </summary>
        public void MoveFormToBeVisible()
        {
            if (IsMdiChild)
            {
                // An MDI child's bounds are relative to the MDI client area, so the container
                // starts at 0,0 with the client's size.
                Bounds = DrawTools.MoveObjectToBeInContainer(Bounds, new Rectangle(new Point(0,0),
                    AdvancedForm.GetMdiClient(MdiParent).Bounds.Size));
            }
            else
            {
                // The first screen whose working area overlaps the form wins, even if most of the
                // form lies on another screen.
                foreach (Screen s in Screen.AllScreens)
                {
                    if (s.WorkingArea.IntersectsWith(Bounds))
                    {
                        MoveFormToFitInScreen(s);
                        return;
                    }

                }

                // Not found in any visible working area, so move to primary
                MoveFormToFitInScreen(Screen.PrimaryScreen);

            }

        }

        /// <summary>
        /// Moves the form so that it fits inside the working area of a screen.
        /// </summary>
        /// <param name="TheScreen">The screen to fit the form in.</param>
        /// <remarks>
        /// If the form is found to be in any of the screens, this method is called.
        /// If it is not, this method is called on the primary screen.
        /// </remarks>
        public void MoveFormToFitInScreen(Screen TheScreen)
        {
            Bounds = DrawTools.MoveObjectToBeInContainer(Bounds, TheScreen.WorkingArea);
        }

        #endregion

        #region Validation Functions

        /// <summary>
        /// Handles the use of tab while trying to leave a TextBox that will accept tabs.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
			// Tab is swallowed only when validation fails, so focus stays on the invalid control.
			if (keyData == Keys.Tab)
			{
				if (!ValidateActiveControl(true))
				{
					// Cancel the tabbing
					return true;
				}

			}

            return (base.ProcessCmdKey(ref msg, keyData));
        }

        /// <summary>
        /// Validates the active control.
        /// </summary>
        /// <param name="OnlyWhenLeavingControl">If true, will return true always if moving to deeper level controls.
        /// This is for use with tabbing out of TextBoxes that accept tabs.  If false, will always run the validation function.</param>
        /// <returns>Returns true if valid, false if not.</returns>
        /// <remarks>
        /// Validity checks can be placed on any control (including other controls, not just on forms) by having the control
        /// implement the <see cref="IValidateable"/> 
        /// interface.  This function will seek up the control tree to see if any controls are
        /// IValidateable.
        /// </remarks>
        protected bool ValidateActiveControl(bool OnlyWhenLeavingControl)
		{
			Control oControl;

			oControl = ActiveControl;

			// If we are not on a control, don't deal with the validation
			if (oControl == null)
				return true;

			// Get the final child of the active control
			while (oControl is ContainerControl)
			{
				if (((ContainerControl)oControl).ActiveControl == null)
					break;

				oControl = ((ContainerControl)oControl).ActiveControl;
			}

			Control oNewControl;

			// The tab target is found before validating, so the parent walk below can stop at the
			// first parent that also contains the target.
			oNewControl = GetNextControl(oControl, true);

			if (OnlyWhenLeavingControl)
			{
				// In a TextBox with AcceptsTab, Tab inserts a tab instead of leaving the box, so
				// nothing is validated.
				if (oControl is TextBoxBase)
				{
					if (((TextBoxBase)oControl).AcceptsTab)
					{
						return (true);
					}
				}
			}

			// Validate the current control
			if (!ValidateControl(oControl))
				return false;

			// Ok, jump up a level and validate the non-tree controls (those on the sides) on successively higher levels
			// until leaving any of their parents.  To figure it out of leaving a parent, we have to check the new active
			// control, because the child controls may not be ContainerControls and therefore may not be able to evan know
			// the new child, but the parent will know it being as it is a ContainerControl.
			do
			{
				if (oControl.Parent == null)
					break;

				oControl = oControl.Parent;

				// Once a parent contains the new control, focus stays inside it, so that parent
				// and its ancestors are not validated.
				if (OnlyWhenLeavingControl)
				{
					if (IsParent(oControl, oNewControl))
						return (true);
				}

				if (!ValidateControl(oControl))
					return false;
			}
			while (oControl != ActiveControl);

			// Everything is valid
			return true;
		}

		/// <summary>
		/// True when Parent is any ancestor of Child. Child itself does not count, and a null Child
		/// gives false.
		/// </summary>
		private bool IsParent(Control Parent, Control Child)
		{
			while(true)
			{
				if (Child == null)
					break;

				if (Child.Parent == Parent)
					return(true);

				Child = Child.Parent;
			}

			return (false);
		}

        /// <summary>
		/// Validates all controls implementing <see cref="IValidateable"/>, going down the entire tree.
		/// </summary>
		/// <param name="TheControl">The control to start on.  Because we are examining children
		/// of a control, this could be any control, not just the active control.  For example, you
		/// could call this function passing an overal container control, causing all controls in the
		/// container to be evaluated.</param> 
		/// <remarks>
		/// Validity checks can be placed on any control (including other controls, not just on forms) by having the control
		/// implement the <see cref="IValidateable"/> 
		/// interface.  This function will halt on the first failure encountered.
		/// </remarks>
        public bool ValidControls(Control TheControl)
        {
            // Warnings are cleared on each run. They are shown only when every control is valid,
            // and declining the confirmation makes the result false.
            _WarningMessages.Length = 0;

            bool lsValid;
            lsValid = ValidateChildControls(TheControl);

            if (lsValid)
                if (_WarningMessages.Length > 0)
                    if (!Prompt.Confirm(_WarningMessages.ToString(), false))
                        lsValid = false;

            return(lsValid);
        }

        /// <summary>
		/// Validates all controls implementing <see cref="IValidateable"/>, going down the entire tree, 
		/// starting with the current form.
		/// </summary>
		/// <remarks>
		/// Validity checks can be placed on any control (including other controls, not just on forms) by having the control
		/// implement the <see cref="IValidateable"/> 
		/// interface.  This function will halt on the first failure encountered.
		/// </remarks>
        public bool ValidControls()
        {
            return(ValidControls(this));
        }

        private bool ValidateChildControls(Control TheControl)
        {
            ArrayList oAL = new ArrayList(TheControl.Controls);
            
            // Children are sorted with ControlComparer before validation, so the first failure
            // reported follows that order rather than the order of the collection.
            oAL.Sort(new ControlComparer());
            
            foreach (Control oControl in oAL)
            {
                if (!ValidateControl(oControl))
                    return false;

                if (!ValidateChildControls(oControl))
                    return false;
            }

            return true;
        }

        private bool ValidateControl(Control TheControl)
        {
            if (!(TheControl is IValidateable))
                return true;

            // Disabled controls are never validated, and neither are controls that do not
            // implement IValidateable.
            if (!TheControl.Enabled)
                return true;

            IValidateable oValidate = (IValidateable)TheControl;

            bool lsValid;

            lsValid = oValidate.Valid();

            // A warning is collected even when Valid returns false. Warnings are separated by a
            // blank line.
            if (oValidate.WarningMessage != String.Empty)
            {
                if (_WarningMessages.Length > 0)
                    _WarningMessages.AppendLine();

                _WarningMessages.AppendLine(oValidate.WarningMessage);
            }

            return lsValid;
        }

        /// <summary>
        /// Focuses a control.  If the control is on a background tab page, the tab page is
        /// selected first and the focus is tried again.
        /// </summary>
        /// <param name="TheControl">The control to focus.</param>
        /// <returns>True on success, false if it could not be focused.</returns>
		public bool FocusControl(Control TheControl)
		{
			if (TheControl.Focus())
				return(true);

			// Try adjusting the tab for tabs to see if that is the reason they lost focus
			// It appears the we can only focus on the tab page, but not any control
			// on it until it becomes visible.
			if (TheControl.Parent is TabPage)
				((System.Windows.Forms.TabControl)TheControl.Parent.Parent).SelectTab((TabPage)TheControl.Parent);

			return(TheControl.Focus());
		}

        #endregion

        internal FormInfo GetFormSaveInfo(bool CanCreate)
        {
            // Passing false can return null when nothing is stored for this form;
            // GetFormSaveInfo(true) is used wherever a result is always required.
            return FormStorage.GetFormSaveInfo(this, CanCreate);
        }
		
		
		/// <summary>
        /// Gets whether save information exists for the current grid based on its name.
        /// </summary>
        /// <param name="Grid">The grid to determine if save information exists in the form's file.</param>
        /// <returns>Returns true if the save information exists.</returns>
        /// <remarks>
        /// The grid must exist on this form.
        /// </remarks>
        public bool GridSaveInfoExists(Control Grid)
        {
            // Grid save data is looked up by grid name inside this form's entry, so a grid on
            // another form would read the wrong entry.
            if (Grid.TopLevelControl != this)
                throw new Exception("The grid is not on this form");

            return(GetFormSaveInfo(true).GridSaveInfoExists(Grid.Name));
        }

        /// <summary>
        /// Gets grid information stored based on the name of the grid.
        /// </summary>
        /// <param name="Grid">The grid for which to retrieve stored information.</param>
        /// <returns>Returns the grid info.</returns>
        /// <remarks>
        /// The grid must exist on this form.
        /// </remarks>
        public GridInfo GetGridSaveInfo(Control Grid)
        {
            if (Grid.TopLevelControl != this)
                throw new Exception("The grid is not on this form");

            return(GetFormSaveInfo(true).GetGridSaveInfo(Grid.Name));
        }
        
        /// <summary>
		/// Gets or sets the save type of this form.  Using the Auto
		/// functionality, this form will save its dimensions unless this property
		/// is set to None.
		/// </summary>
		public FormSaveType SaveForm
		{
			get
			{
				return (_SaveType);
			}
			set
			{
				_SaveType = value;
			}
		}

        #region StoredParameters

        /// <summary>
        /// Gets a collection of Named Parameters stored for this form
        /// based on its name.
        /// </summary>
        [Browsable(false)]
        public NamedParameterList StoredParameters
        {
            get
            {
                return (_StoredParameters);
            }
        }

        #endregion

        /// <summary>
        /// Used at run-time to get the first ribbon control on the form
        /// </summary>
        [Browsable(false)]
        public RibbonControl Ribbon
        {
            get
            {
                if (_Ribbon == null)
                {
                    foreach (Control oControl in Controls)
                    {
                        if (oControl is RibbonControl)
                        {
                            _Ribbon = (RibbonControl)oControl;
                            break;
                        }
                    }
                }

                return(_Ribbon);
            }
        }

		protected override void OnCreateControl()
        {

            if (!DesignMode)
            {

                FormInfo oFormInfo = GetFormSaveInfo(false);

                if (oFormInfo != null)
                {
                    // The Quick Access Toolbar layout is stored with '|' in place of ',', which
                    // reverses the replacement made in OnClosed.
                    _StoredParameters = new NamedParameterListParser().Parse(oFormInfo.Parameters);

                    // We saved this as part of the Ribbon requirement
                    if (Ribbon != null)
                        if (_StoredParameters.ParameterExists("QuickAccessToolbar"))
                            Ribbon.QatLayout = _StoredParameters["QuickAccessToolbar"].Values[0].Value.Replace("|", ",");
                }

                if (oFormInfo != null && _SaveType != FormSaveType.None)
                {
                    switch (_SaveType)
                    {
                        case FormSaveType.Position:
                        case FormSaveType.SizeAndPosition:

                            // A value of -1 means the dimension was never stored, so the designer
                            // value is kept.
                            if (oFormInfo.Dimensions.Top != -1) Top = oFormInfo.Dimensions.Top;
                            if (oFormInfo.Dimensions.Left != -1) Left = oFormInfo.Dimensions.Left;

                            break;
                    }

                    switch (_SaveType)
                    {
                        case FormSaveType.Size:
                        case FormSaveType.SizeAndPosition:

                            if (oFormInfo.Dimensions.Width != -1) Width = oFormInfo.Dimensions.Width;
                            if (oFormInfo.Dimensions.Height != -1) Height = oFormInfo.Dimensions.Height;

                            break;
                    }

                    // Stored bounds may lie on a screen that is no longer attached, so the form is
                    // pulled back into view.
                    MoveFormToBeVisible();

					switch (_SaveType)
					{
						case FormSaveType.Size:
						case FormSaveType.SizeAndPosition:

							// Normal bounds are captured before maximizing, so the size saved
							// later is the restored size and not the maximized one.
							if (MaximizeBox && oFormInfo.Dimensions.Maximized)
							{
								// Do this so the normal height is not the collapsed (but initially) largest height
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
			// _Loaded is set only after the stored bounds have been applied. Moves and resizes
			// made during startup therefore do not record dimensions; this call records them once.
			StoreNormalDimensions();
			_Loaded = true;

            base.OnCreateControl();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Removing the entry lets a later Show create a fresh copy of this type.
            if (SingleOccurrence)
                _SingleForms.Remove(GetType().Name);

            if (!DesignMode)
            {

                // Passing true makes sure an entry exists, so the dimensions below can always be
                // written.
                FormInfo oFormInfo = GetFormSaveInfo(true);

                if (_SaveType != FormSaveType.None)
                {
                    switch (_SaveType)
                    {
                        case FormSaveType.Size:
                        case FormSaveType.SizeAndPosition:

                            oFormInfo.Dimensions.Width = _NormalStateDimensions.Width;
                            oFormInfo.Dimensions.Height = _NormalStateDimensions.Height;
                            oFormInfo.Dimensions.Maximized = WindowState == FormWindowState.Maximized;

                            break;
                    }

                    switch (_SaveType)
                    {
                        case FormSaveType.Position:
                        case FormSaveType.SizeAndPosition:

                            oFormInfo.Dimensions.Top = _NormalStateDimensions.Top;
                            oFormInfo.Dimensions.Left = _NormalStateDimensions.Left;

                            break;
                    }

                }

                // We save this beacuse we are enforcing using it in Ribbon forms
                if (Ribbon != null)
                {
                    if (_StoredParameters.ParameterExists("QuickAccessToolbar") == false)
                    {
                        _StoredParameters.Add(new NamedParameter("QuickAccessToolbar"));
                        _StoredParameters["QuickAccessToolbar"].Values.Add(new NamedParameterValue(String.Empty, NamedParameterDataType.String));
                    }

                    _StoredParameters["QuickAccessToolbar"].Values[0].Value = Ribbon.QatLayout.Replace(",", "|");
                }

                // Parameters are written back even when SaveForm is None, so stored parameters and
                // the toolbar layout persist in every case.
                oFormInfo.Parameters = _StoredParameters.ToString();

                // Only save when something has changed
                if (FormStorage.FormsSettingsStore.Changed)
                    FormStorage.FormsSettingsStore.Save();
            }

            base.OnClosed(e);

            if (AdvancedForm.CurrentForm == this)
            {
                AdvancedForm.CurrentForm = null;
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
		/// Only Normal-state bounds are recorded, so maximized or minimized bounds never overwrite
		/// the saved size and position.
		/// </summary>
		private void StoreNormalDimensions()
		{
			if (WindowState == FormWindowState.Normal)
			{
				_NormalStateDimensions.Left = Left;
                _NormalStateDimensions.Top = Top;
                _NormalStateDimensions.Width = Width;
                _NormalStateDimensions.Height = Height;
            }
        }


        #region Progress Bar

        [Browsable(false)]
        public bool ShowProgressBar
        {
            get
            {
                return (_ShowProgressBar);
            }
            set
            {
                _ShowProgressBar = value;
                SetProgressBar();
            }
        }

        [Browsable(false)]
        public bool ShowProgressUnknown
        {
            get
            {
                return (_ShowProgressUnknown);
            }
            set
            {
                _ShowProgressUnknown = value;
                SetProgressBar();
            }
        }

        [Browsable(false)]
        public int ProgressPercentage
        {
            get
            {
                return (_ProgressPercentage);
            }
            set
            {
                _ProgressPercentage = value;
                // The value is clamped to 0..100; for example 150 becomes 100 and -5 becomes 0.
                if (_ProgressPercentage < 0)
                    _ProgressPercentage = 0;
                if (_ProgressPercentage > 100)
                    _ProgressPercentage = 100;

                SetProgressBar();

            }
        }

        private void SetProgressBar()
        {
            // Reading Handle creates the window if it does not exist yet, so setting these
            // properties before the form is shown creates its handle.
            if (ShowProgressBar)
            {
                if (ShowProgressUnknown)
                {
                    Windows7Taskbar.SetProgressState(Handle, ThumbnailProgressState.Indeterminate);
                }
                else
                {
                    Windows7Taskbar.SetProgressState(Handle, ThumbnailProgressState.Normal);
                    // Progress is reported out of 100, so ProgressPercentage maps straight onto
                    // the taskbar value.
                    Windows7Taskbar.SetProgressValue(Handle, (ulong)ProgressPercentage, 100);
                }
            }
            else
            {
                Windows7Taskbar.SetProgressState(Handle, ThumbnailProgressState.NoProgress);
            }
        }

        #endregion
    }
}
