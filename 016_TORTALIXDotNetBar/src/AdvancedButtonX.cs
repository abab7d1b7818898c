/*
 * Stops clicks while the application is busy, optionally keeps the button out of focus, and holds
 * a tooltip text on top of the DotNetBar ButtonX. Both user clicks (OnClick) and code clicks
 * (PerformClick) check IgnoreClickWhenBusy and AppStatus.Busy, so neither raises Click during busy
 * periods. ToolTipText is pushed to an enclosing AdvancedForm when one exists; otherwise
 * AdvancedRibbonForm reads it back through IAdvancedToolTip when the control is added.
 */
using TORTALIX.General;
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.WinControls;

namespace TORTALIX.DotNetBar
{

    /// <summary>
    /// The advanced version of the DotNetBar button
    /// </summary>
    /// <remarks>
    /// Clicks can be ignored while the application is busy, the button can be kept from
    /// receiving the focus, and a tooltip text can be assigned.
    /// </remarks>
    [ToolboxBitmap(typeof(Button))]
    public class AdvancedButtonX : ButtonX, IAdvancedToolTip, IAdvancedButtonCommon
    {

        /// <summary>
        /// The default of true means busy-time clicks are dropped unless a caller turns this off.
        /// </summary>
        private bool _IgnoreClickWhenBusy = true;
        private bool _CanReceiveFocus = true;
        private string _ToolTipText = String.Empty;

        public AdvancedButtonX()
        {
        }

        [DefaultValue(true)]
        public bool IgnoreClickWhenBusy
        {
            get
            {
                return (_IgnoreClickWhenBusy);
            }
            set
            {
                _IgnoreClickWhenBusy = value;
            }
        }

        /// <summary>
        /// Returning before base.OnClick means Click handlers never run; both conditions must hold
        /// for the click to be dropped.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (IgnoreClickWhenBusy)
                if (AppStatus.Busy)
                    return;

            base.OnClick(e);
        }

        /// <summary>
        /// Clicks made from code follow the same busy rule as mouse clicks.
        /// </summary>
        public override void PerformClick()
        {
            if (IgnoreClickWhenBusy)
                if (AppStatus.Busy)
                    return;

            base.PerformClick();
        }

        [DefaultValue(true)]
        public bool CanReceiveFocus
        {
            get
            {
                return (_CanReceiveFocus);
            }
            set
            {
                // Skipping an unchanged value avoids re-applying the window styles.
                if (_CanReceiveFocus == value)
                    return;

                _CanReceiveFocus = value;

                if (_CanReceiveFocus)
                    SetStyle(ControlStyles.Selectable, true);
                else
                    SetStyle(ControlStyles.Selectable, false);

                // UpdateStyles makes the changed Selectable style take effect on an existing
                // control.
                UpdateStyles();
            }

        }

        [DefaultValue("")]
        public string ToolTipText
        {
            get
            {
                return (_ToolTipText);
            }
            set
            {
                _ToolTipText = value;

                // If the button is not yet on an AdvancedForm, only the field is set; the text is
                // applied later by whoever reads ToolTipText.
                if (TopLevelControl is AdvancedForm)
                    ((AdvancedForm)TopLevelControl).SetToolTipText(this, _ToolTipText);
            }
        }

        /// <summary>
        /// This re-declares the base property only to attach a designer default; get and set pass
        /// straight through.
        /// </summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get
            {
                return (base.Checked);
            }
            set
            {
                base.Checked = value;
            }
        }

        #region IAdvancedButtonCommon Members

        /// <summary>
        /// These explicit members give IAdvancedButtonCommon callers the button's own Visible,
        /// Enabled and Click without adding public members.
        /// </summary>
        bool IAdvancedButtonCommon.Visible
        {
            get
            {
                return (base.Visible);
            }
            set
            {
                base.Visible = value;
            }
        }

        bool IAdvancedButtonCommon.Enabled
        {
            get
            {
                return (base.Enabled);
            }
            set
            {
                base.Enabled = value;
            }
        }

        event EventHandler IAdvancedButtonCommon.Click
        {
            add
            {
                Click += value;
            }
            remove
            {
                Click -= value;
            }
        }

        #endregion
    }


}
