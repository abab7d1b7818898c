// Stands in for DevComponents DotNetBar's SuperTooltip, SuperTooltipInfo, SuperTooltipEventHandler
// and SuperTooltipEventArgs: header and body text shown in a WinForms ToolTip when the mouse rests
// on a control or item, or when the program asks.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The texts and colour of one tooltip.
    /// </summary>
    public class SuperTooltipInfo
    {
        public SuperTooltipInfo()
        {
        }

        public SuperTooltipInfo(string HeaderText, string FooterText, string BodyText, Image BodyImage, Image FooterImage, eTooltipColor Color)
        {
            this.HeaderText = HeaderText;
            this.FooterText = FooterText;
            this.BodyText = BodyText;
            this.BodyImage = BodyImage;
            this.FooterImage = FooterImage;
            this.Color = Color;
        }

        public SuperTooltipInfo(string HeaderText, string FooterText, string BodyText, Image BodyImage, Image FooterImage, eTooltipColor Color,
            bool HeaderVisible, bool FooterVisible, Size CustomSize)
            : this(HeaderText, FooterText, BodyText, BodyImage, FooterImage, Color)
        {
            this.HeaderVisible = HeaderVisible;
            this.FooterVisible = FooterVisible;
            this.CustomSize = CustomSize;
        }

        public string HeaderText { get; set; } = String.Empty;
        public string FooterText { get; set; } = String.Empty;
        public string BodyText { get; set; } = String.Empty;
        public Image BodyImage { get; set; }
        public Image FooterImage { get; set; }
        public eTooltipColor Color { get; set; } = eTooltipColor.System;
        public bool HeaderVisible { get; set; } = true;
        public bool FooterVisible { get; set; } = true;
        public Size CustomSize { get; set; } = Size.Empty;

        internal SuperTooltipInfo Copy()
        {
            return (SuperTooltipInfo)MemberwiseClone();
        }

        /// <summary>
        /// The text the tooltip shows: the header, a blank line, the body, and the footer.
        /// </summary>
        internal string DisplayText
        {
            get
            {
                List<string> oParts = new List<string>();
                if (HeaderVisible && !String.IsNullOrEmpty(HeaderText))
                    oParts.Add(BaseItem.PlainText(HeaderText));
                if (!String.IsNullOrEmpty(BodyText))
                    oParts.Add(BaseItem.PlainText(BodyText));
                if (FooterVisible && !String.IsNullOrEmpty(FooterText))
                    oParts.Add(BaseItem.PlainText(FooterText));
                return String.Join(Environment.NewLine + Environment.NewLine, oParts.ToArray());
            }
        }
    }

    public delegate void SuperTooltipEventHandler(object sender, SuperTooltipEventArgs e);

    /// <summary>
    /// Arguments of SuperTooltip.BeforeTooltipDisplay: the object the tooltip is for, a copy of
    /// its tooltip to change before it shows, and Cancel to keep it hidden.
    /// </summary>
    public class SuperTooltipEventArgs : EventArgs
    {
        internal SuperTooltipEventArgs(object Source, SuperTooltipInfo TooltipInfo)
        {
            this.Source = Source;
            this.TooltipInfo = TooltipInfo;
        }

        public object Source { get; private set; }
        public SuperTooltipInfo TooltipInfo { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Shows the tooltips registered for controls and items.
    /// </summary>
    [ToolboxItem(true)]
    public class SuperTooltip : Component
    {
        private ToolTip _ToolTip = new ToolTip();
        private Dictionary<object, SuperTooltipInfo> _Infos = new Dictionary<object, SuperTooltipInfo>();
        private Control _ShownOn = null;

        public event SuperTooltipEventHandler BeforeTooltipDisplay;

        public SuperTooltip()
        {
            _ToolTip.ShowAlways = true;
        }

        /// <summary>The tooltip used for objects that have none of their own.</summary>
        public SuperTooltipInfo DefaultTooltipSettings { get; set; }

        public string LicenseKey { get; set; } = String.Empty;

        /// <summary>Shows the tooltip below the control or item rather than at the mouse.</summary>
        [DefaultValue(true)]
        public bool PositionBelowControl { get; set; } = true;

        public bool CheckTooltipPosition { get; set; } = true;
        public bool IgnoreFormActiveState { get; set; }
        public Size MinimumTooltipSize { get; set; } = Size.Empty;

        /// <summary>Shows the tooltip as soon as the mouse enters, without waiting for it to rest.</summary>
        public bool ShowTooltipImmediately { get; set; }

        /// <summary>Seconds the tooltip stays up.</summary>
        [DefaultValue(20)]
        public int TooltipDuration { get; set; } = 20;

        /// <summary>
        /// Registers the tooltip of a control or item; null removes it.
        /// </summary>
        public void SetSuperTooltip(object Component, SuperTooltipInfo Info)
        {
            if (Component == null)
                return;

            if (Info == null)
                _Infos.Remove(Component);
            else
                _Infos[Component] = Info;

            BaseItem oItem = Component as BaseItem;
            if (oItem != null)
            {
                oItem.SuperTooltip = Info == null ? null : this;
                oItem.UpdateView();
                return;
            }

            Control oControl = Component as Control;
            if (oControl != null && Info != null && !_Hooked.Contains(oControl))
            {
                _Hooked.Add(oControl);
                oControl.MouseEnter += delegate
                {
                    if (ShowTooltipImmediately && _Infos.ContainsKey(oControl))
                        ShowTooltip(oControl, ControlPosition(oControl));
                };
                oControl.MouseHover += delegate
                {
                    if (!ShowTooltipImmediately && _Infos.ContainsKey(oControl))
                        ShowTooltip(oControl, ControlPosition(oControl));
                };
                oControl.MouseLeave += delegate { HideTooltip(); };
            }
        }

        private HashSet<Control> _Hooked = new HashSet<Control>();

        /// <summary>
        /// Shows the tooltip of the object at a screen position, after BeforeTooltipDisplay.
        /// </summary>
        public void ShowTooltip(object Source, Point ScreenPosition)
        {
            SuperTooltipInfo oInfo;
            if (!_Infos.TryGetValue(Source, out oInfo))
                oInfo = DefaultTooltipSettings ?? new SuperTooltipInfo();

            SuperTooltipEventArgs oArgs = new SuperTooltipEventArgs(Source, oInfo.Copy());
            if (BeforeTooltipDisplay != null)
                BeforeTooltipDisplay(this, oArgs);
            if (oArgs.Cancel)
                return;

            Control oWindow = WindowOf(Source);
            string sText = oArgs.TooltipInfo.DisplayText;
            if (oWindow == null || !oWindow.IsHandleCreated || sText == String.Empty)
                return;

            HideTooltip();
            _ToolTip.BackColor = BackColorOf(oArgs.TooltipInfo.Color);
            _ShownOn = oWindow;
            _ToolTip.Show(sText, oWindow, oWindow.PointToClient(ScreenPosition), TooltipDuration * 1000);
        }

        /// <summary>
        /// Shows the tooltip of the object at the mouse.
        /// </summary>
        public void ShowTooltip(object Source)
        {
            Point oPosition = Cursor.Position;
            oPosition.Offset(0, 20);
            ShowTooltip(Source, oPosition);
        }

        public void HideTooltip()
        {
            if (_ShownOn != null)
            {
                if (!_ShownOn.IsDisposed)
                    _ToolTip.Hide(_ShownOn);
                _ShownOn = null;
            }
        }

        /// <summary>
        /// Shows an item's tooltip below the item (or at the mouse).
        /// </summary>
        internal void ShowItemTooltip(BaseItem Item)
        {
            ToolStripItem oView = Item.View;
            ToolStrip oOwner = oView == null ? null : oView.GetCurrentParent();
            if (oOwner == null)
                return;

            Point oPosition;
            if (PositionBelowControl)
                oPosition = oOwner.PointToScreen(new Point(oView.Bounds.Left, oView.Bounds.Bottom + 2));
            else
            {
                oPosition = Cursor.Position;
                oPosition.Offset(0, 20);
            }
            ShowTooltip(Item, oPosition);
        }

        /// <summary>
        /// Registers for the copy of an item the tooltip of the original.
        /// </summary>
        internal void CopyTooltip(BaseItem Original, BaseItem Copy)
        {
            SuperTooltipInfo oInfo;
            if (_Infos.TryGetValue(Original, out oInfo))
                SetSuperTooltip(Copy, oInfo);
        }

        private Point ControlPosition(Control Control)
        {
            if (PositionBelowControl)
                return Control.PointToScreen(new Point(0, Control.Height + 2));
            Point oPosition = Cursor.Position;
            oPosition.Offset(0, 20);
            return oPosition;
        }

        private static Control WindowOf(object Source)
        {
            if (Source is Control)
                return (Control)Source;
            BaseItem oItem = Source as BaseItem;
            if (oItem != null && oItem.View != null && oItem.View.GetCurrentParent() != null)
                return oItem.View.GetCurrentParent();
            return oItem == null ? null : oItem.HostControl;
        }

        private static Color BackColorOf(eTooltipColor Color)
        {
            switch (Color)
            {
                case eTooltipColor.Yellow:
                    return System.Drawing.Color.LightYellow;
                case eTooltipColor.Gray:
                    return System.Drawing.Color.Gainsboro;
            }
            return SystemColors.Info;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _ToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
