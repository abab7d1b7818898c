// Stands in for DevComponents DotNetBar's ButtonItem, Office2007StartButton, QatCustomizeItem,
// DotNetBarManager.PopupOpenEventHandler and PopupOpenEventArgs: a clickable button whose
// sub-items drop down as a menu, shown as a ToolStrip button or menu item.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A button on a bar or in a menu. With sub-items it drops them down as a menu: the arrow
    /// opens it, and with AutoExpandOnClick (and no SplitButton) the whole button does.
    /// </summary>
    [ToolboxItem(false)]
    public class ButtonItem : BaseItem
    {
        private Image _Image = null;
        private bool _Checked = false;
        private eImagePosition _ImagePosition = eImagePosition.Left;
        private bool _SplitButton = false;
        private bool _AutoExpandOnClick = false;
        private eItemAlignment _ItemAlignment = eItemAlignment.Near;
        private ShortcutsCollection _Shortcuts;

        public ButtonItem()
        {
            _Shortcuts = new ShortcutsCollection(this);
        }

        [DefaultValue(null)]
        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                UpdateView();
            }
        }

        [DefaultValue(false)]
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                _Checked = value;
                UpdateView();
            }
        }

        public eImagePosition ImagePosition
        {
            get { return _ImagePosition; }
            set
            {
                _ImagePosition = value;
                UpdateView();
            }
        }

        /// <summary>Clicking the button part raises Click, the arrow part opens the sub-items.</summary>
        [DefaultValue(false)]
        public bool SplitButton
        {
            get { return _SplitButton; }
            set
            {
                if (_SplitButton == value)
                    return;
                _SplitButton = value;
                RequestRebuild();
            }
        }

        /// <summary>Clicking the button opens its sub-items.</summary>
        [DefaultValue(false)]
        public bool AutoExpandOnClick
        {
            get { return _AutoExpandOnClick; }
            set
            {
                if (_AutoExpandOnClick == value)
                    return;
                _AutoExpandOnClick = value;
                RequestRebuild();
            }
        }

        /// <summary>Clicking the button toggles Checked.</summary>
        [DefaultValue(false)]
        public bool AutoCheckOnClick { get; set; }

        [DefaultValue(true)]
        public bool AutoCollapseOnClick { get; set; } = true;

        public eButtonStyle ButtonStyle { get; set; } = eButtonStyle.Default;

        public eButtonColor ColorTable { get; set; } = eButtonColor.Default;

        public int SubItemsExpandWidth { get; set; }

        public int ImagePaddingHorizontal { get; set; }

        public eItemAlignment ItemAlignment
        {
            get { return _ItemAlignment; }
            set
            {
                _ItemAlignment = value;
                UpdateView();
            }
        }

        /// <summary>The keys that click this button while its form is active.</summary>
        [Browsable(false)]
        public ShortcutsCollection Shortcuts
        {
            get { return _Shortcuts; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick)
                Checked = !Checked;
            base.OnClick(e);
        }

        protected override void CopyToItem(BaseItem Copy)
        {
            base.CopyToItem(Copy);
            ButtonItem oCopy = (ButtonItem)Copy;
            oCopy._Image = _Image;
            oCopy._Checked = _Checked;
            oCopy._ImagePosition = _ImagePosition;
            oCopy._SplitButton = _SplitButton;
            oCopy._AutoExpandOnClick = _AutoExpandOnClick;
            oCopy._ItemAlignment = _ItemAlignment;
            oCopy.AutoCheckOnClick = AutoCheckOnClick;
            oCopy.AutoCollapseOnClick = AutoCollapseOnClick;
            oCopy.ButtonStyle = ButtonStyle;
            oCopy.ColorTable = ColorTable;
            oCopy.SubItemsExpandWidth = SubItemsExpandWidth;
            oCopy.ImagePaddingHorizontal = ImagePaddingHorizontal;
        }

        /// <summary>
        /// True when at least one sub-item is to be shown.
        /// </summary>
        internal bool HasVisibleSubItems
        {
            get
            {
                foreach (BaseItem oItem in SubItems)
                    if (oItem.Visible)
                        return true;
                return false;
            }
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            if (InMenu)
            {
                ToolStripMenuItem oMenuItem = new ToolStripMenuItem();
                ItemViews.Fill(oMenuItem.DropDownItems, SubItems, true);
                oMenuItem.Click += delegate { RaiseClick(); };
                return oMenuItem;
            }

            if (HasVisibleSubItems)
            {
                if (AutoExpandOnClick && !SplitButton)
                {
                    ToolStripDropDownButton oDropDown = new ToolStripDropDownButton();
                    ItemViews.Fill(oDropDown.DropDownItems, SubItems, true);
                    oDropDown.Click += delegate { RaiseClick(); };
                    return oDropDown;
                }

                ToolStripSplitButton oSplit = new ToolStripSplitButton();
                ItemViews.Fill(oSplit.DropDownItems, SubItems, true);
                oSplit.ButtonClick += delegate { RaiseClick(); };
                return oSplit;
            }

            ToolStripButton oButton = new ToolStripButton();
            oButton.Click += delegate { RaiseClick(); };
            return oButton;
        }

        internal override void ApplyView(ToolStripItem View)
        {
            base.ApplyView(View);
            ItemViews.SetImage(View, _Image, _ImagePosition);
            View.Alignment = _ItemAlignment == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (View is ToolStripButton)
                ((ToolStripButton)View).Checked = _Checked;
            else if (View is ToolStripMenuItem)
            {
                ToolStripMenuItem oMenuItem = (ToolStripMenuItem)View;
                oMenuItem.Checked = _Checked;
                oMenuItem.ShortcutKeyDisplayString = _Shortcuts.DisplayString;
            }
        }
    }

    /// <summary>
    /// The keys that click a button.
    /// </summary>
    public class ShortcutsCollection : List<eShortcut>
    {
        private ButtonItem _Owner;

        internal ShortcutsCollection(ButtonItem Owner)
        {
            _Owner = Owner;
        }

        public new void Add(eShortcut Shortcut)
        {
            base.Add(Shortcut);
            ShortcutFilter.Register(_Owner);
            _Owner.UpdateView();
        }

        public new void Clear()
        {
            base.Clear();
            ShortcutFilter.Unregister(_Owner);
            _Owner.UpdateView();
        }

        internal string DisplayString
        {
            get
            {
                List<string> oNames = new List<string>();
                foreach (eShortcut oShortcut in this)
                    oNames.Add(new KeysConverter().ConvertToString(ShortcutFilter.ToKeys(oShortcut)));
                return String.Join(", ", oNames.ToArray());
            }
        }
    }

    /// <summary>
    /// Clicks the button whose shortcut is pressed in the button's form.
    /// </summary>
    internal class ShortcutFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;

        private static ShortcutFilter _Filter = null;
        private static List<ButtonItem> _Items = new List<ButtonItem>();

        internal static void Register(ButtonItem Item)
        {
            if (!_Items.Contains(Item))
                _Items.Add(Item);
            if (_Filter == null)
            {
                _Filter = new ShortcutFilter();
                Application.AddMessageFilter(_Filter);
            }
        }

        internal static void Unregister(ButtonItem Item)
        {
            _Items.Remove(Item);
        }

        internal static Keys ToKeys(eShortcut Shortcut)
        {
            switch (Shortcut)
            {
                case eShortcut.F3:
                    return Keys.F3;
                case eShortcut.CtrlF:
                    return Keys.Control | Keys.F;
                case eShortcut.CtrlS:
                    return Keys.Control | Keys.S;
            }
            return Keys.None;
        }

        /// <summary>
        /// Finds the enabled button of the given form that the keys click, if any.
        /// </summary>
        internal static ButtonItem Find(Keys KeyData, Form KeyForm)
        {
            foreach (ButtonItem oItem in _Items.ToArray())
            {
                if (!oItem.Enabled)
                    continue;
                foreach (eShortcut oShortcut in oItem.Shortcuts)
                {
                    if (ToKeys(oShortcut) != KeyData)
                        continue;
                    Control oHost = oItem.HostControl;
                    if (oHost != null && oHost.FindForm() != null && oHost.FindForm() == KeyForm)
                        return oItem;
                }
            }
            return null;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                return false;

            // The keys belong to the form of the window they were typed in, else to the active form.
            Control oTarget = Control.FromChildHandle(m.HWnd);
            Form oForm = oTarget != null ? oTarget.FindForm() : Form.ActiveForm;
            if (oForm == null)
                return false;

            Keys oKeys = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            ButtonItem oItem = Find(oKeys, oForm);
            if (oItem == null)
                return false;

            oItem.RaiseClick();
            return true;
        }
    }

    /// <summary>
    /// The application button at the left of a ribbon's tabs: clicking it opens its menu.
    /// </summary>
    [ToolboxItem(false)]
    public class Office2007StartButton : ButtonItem
    {
        public event DotNetBarManager.PopupOpenEventHandler PopupOpen;

        public eHotTrackingStyle HotTrackingStyle { get; set; } = eHotTrackingStyle.Default;

        public int ImagePaddingVertical { get; set; }

        /// <summary>Shows the arrow that marks the drop-down.</summary>
        [DefaultValue(true)]
        public bool ShowSubItems { get; set; } = true;

        /// <summary>The size the image is drawn at; empty for its own size.</summary>
        public Size ImageFixedSize { get; set; } = Size.Empty;

        internal override ToolStripItem CreateView(bool InMenu)
        {
            ToolStripDropDownButton oButton = new ToolStripDropDownButton();
            ItemViews.Fill(oButton.DropDownItems, SubItems, true);
            oButton.ShowDropDownArrow = ShowSubItems;
            oButton.DropDown.Opening += delegate (object sender, CancelEventArgs e)
            {
                PopupOpenEventArgs oArgs = new PopupOpenEventArgs();
                OnPopupOpen(oArgs);
                if (oArgs.Cancel)
                    e.Cancel = true;
            };
            oButton.Click += delegate { RaiseClick(); };
            return oButton;
        }

        internal override void ApplyView(ToolStripItem View)
        {
            base.ApplyView(View);
            if (!ImageFixedSize.IsEmpty && Image != null)
                View.Image = new Bitmap(Image, ImageFixedSize);
        }

        protected virtual void OnPopupOpen(PopupOpenEventArgs e)
        {
            if (PopupOpen != null)
                PopupOpen(this, e);
        }
    }

    /// <summary>
    /// Holds the delegate of the popup events.
    /// </summary>
    public class DotNetBarManager
    {
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);
    }

    /// <summary>
    /// Arguments of a popup about to open; Cancel keeps it closed.
    /// </summary>
    public class PopupOpenEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The Quick Access Toolbar's customize item. The stand-in offers no toolbar customizing, so it
    /// shows nothing.
    /// </summary>
    [ToolboxItem(false)]
    public class QatCustomizeItem : BaseItem
    {
        internal override ToolStripItem CreateView(bool InMenu)
        {
            return null;
        }
    }
}
