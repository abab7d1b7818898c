// Stands in for DevComponents DotNetBar's LabelItem, CheckBoxItem (with CheckBoxChangeEventHandler
// and CheckBoxChangeEventArgs), ItemContainer, GalleryContainer, RibbonTabItem and ComboBoxItem,
// shown through WinForms ToolStrip items.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A text on a bar or in a menu.
    /// </summary>
    [ToolboxItem(false)]
    public class LabelItem : BaseItem
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color ForeColor { get; set; } = Color.Empty;
        public Font Font { get; set; }
        public eBorderType BorderType { get; set; } = eBorderType.None;
        public eBorderSide BorderSide { get; set; } = eBorderSide.None;
        public Color SingleLineColor { get; set; } = Color.Empty;
        public int PaddingBottom { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingLeft { get; set; }

        protected override void CopyToItem(BaseItem Copy)
        {
            base.CopyToItem(Copy);
            LabelItem oCopy = (LabelItem)Copy;
            oCopy.BackColor = BackColor;
            oCopy.ForeColor = ForeColor;
            oCopy.Font = Font;
            oCopy.BorderType = BorderType;
            oCopy.BorderSide = BorderSide;
            oCopy.SingleLineColor = SingleLineColor;
            oCopy.PaddingBottom = PaddingBottom;
            oCopy.PaddingTop = PaddingTop;
            oCopy.PaddingLeft = PaddingLeft;
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            if (InMenu)
                return new ToolStripLabel();

            // A status label stretches over the free width of a status bar when Stretch is set.
            ToolStripStatusLabel oLabel = new ToolStripStatusLabel();
            oLabel.Spring = Stretch;
            oLabel.TextAlign = ContentAlignment.MiddleLeft;
            return oLabel;
        }

        internal override void ApplyView(ToolStripItem View)
        {
            base.ApplyView(View);
            if (!BackColor.IsEmpty)
                View.BackColor = BackColor;
            if (!ForeColor.IsEmpty)
                View.ForeColor = ForeColor;
            if (Font != null)
                View.Font = Font;
            View.Padding = new Padding(PaddingLeft, PaddingTop, 0, PaddingBottom);
            if (View is ToolStripStatusLabel && BorderType != eBorderType.None && BorderSide == eBorderSide.Bottom)
            {
                ((ToolStripStatusLabel)View).BorderSides = ToolStripStatusLabelBorderSides.Bottom;
                ((ToolStripStatusLabel)View).BorderStyle = BorderType == eBorderType.Etched ? Border3DStyle.Etched : Border3DStyle.Flat;
            }
        }
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    /// <summary>
    /// Arguments of CheckBoxItem.CheckedChanged.
    /// </summary>
    public class CheckBoxChangeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A check box or radio button on a bar or in a menu. Clicking a check box toggles it;
    /// clicking a radio button checks it and clears the other radio buttons beside it.
    /// </summary>
    [ToolboxItem(false)]
    public class CheckBoxItem : BaseItem
    {
        private bool _Checked = false;
        private eCheckBoxStyle _CheckBoxStyle = eCheckBoxStyle.CheckBox;

        public event CheckBoxChangeEventHandler CheckedChanged;

        [DefaultValue(false)]
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                if (_Checked == value)
                    return;
                _Checked = value;
                UpdateView();
                OnCheckedChanged(new CheckBoxChangeEventArgs());
            }
        }

        public CheckState CheckState
        {
            get { return _Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value != CheckState.Unchecked; }
        }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return _CheckBoxStyle; }
            set
            {
                if (_CheckBoxStyle == value)
                    return;
                _CheckBoxStyle = value;
                RequestRebuild();
            }
        }

        [DefaultValue(true)]
        public bool AutoCollapseOnClick { get; set; } = true;

        protected virtual void OnCheckedChanged(CheckBoxChangeEventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, e);
        }

        /// <summary>
        /// What a user click does: toggle, or check this radio button and clear its siblings.
        /// </summary>
        internal void UserClick()
        {
            if (_CheckBoxStyle == eCheckBoxStyle.RadioButton)
            {
                if (Owner != null)
                {
                    foreach (BaseItem oItem in Owner)
                    {
                        CheckBoxItem oCheckBox = oItem as CheckBoxItem;
                        if (oCheckBox != null && oCheckBox != this && oCheckBox.CheckBoxStyle == eCheckBoxStyle.RadioButton)
                            oCheckBox.Checked = false;
                    }
                }
                Checked = true;
            }
            else
                Checked = !Checked;

            RaiseClick();
        }

        protected override void CopyToItem(BaseItem Copy)
        {
            base.CopyToItem(Copy);
            CheckBoxItem oCopy = (CheckBoxItem)Copy;
            oCopy._Checked = _Checked;
            oCopy._CheckBoxStyle = _CheckBoxStyle;
            oCopy.AutoCollapseOnClick = AutoCollapseOnClick;
            oCopy.CheckedChanged = CheckedChanged;
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            if (InMenu)
            {
                ToolStripMenuItem oMenuItem = new ToolStripMenuItem();
                oMenuItem.Click += delegate { UserClick(); };
                return oMenuItem;
            }

            ButtonBase oBox;
            if (_CheckBoxStyle == eCheckBoxStyle.RadioButton)
                oBox = new RadioButton() { AutoCheck = false };
            else
                oBox = new CheckBox() { AutoCheck = false };
            oBox.AutoSize = true;
            oBox.BackColor = Color.Transparent;
            oBox.Click += delegate { UserClick(); };
            return new ToolStripControlHost(oBox);
        }

        internal override void ApplyView(ToolStripItem View)
        {
            base.ApplyView(View);
            if (View is ToolStripMenuItem)
                ((ToolStripMenuItem)View).Checked = _Checked;
            else if (View is ToolStripControlHost)
            {
                Control oBox = ((ToolStripControlHost)View).Control;
                if (oBox is CheckBox)
                    ((CheckBox)oBox).Checked = _Checked;
                else if (oBox is RadioButton)
                    ((RadioButton)oBox).Checked = _Checked;
            }
        }
    }

    /// <summary>
    /// Groups items in a row or a column.
    /// </summary>
    [ToolboxItem(false)]
    public class ItemContainer : BaseItem, IItemContainer
    {
        private ElementStyle _BackgroundStyle = new ElementStyle();
        private ElementStyle _TitleStyle = new ElementStyle();

        public eOrientation LayoutOrientation { get; set; } = eOrientation.Horizontal;
        public int ItemSpacing { get; set; }
        public Size MinimumSize { get; set; } = Size.Empty;
        public eHorizontalItemsAlignment HorizontalItemAlignment { get; set; } = eHorizontalItemsAlignment.Left;

        [Browsable(false)]
        public ElementStyle BackgroundStyle
        {
            get { return _BackgroundStyle; }
        }

        [Browsable(false)]
        public ElementStyle TitleStyle
        {
            get { return _TitleStyle; }
        }

        internal override bool IsContainer
        {
            get { return true; }
        }

        bool IItemContainer.Vertical
        {
            get { return LayoutOrientation == eOrientation.Vertical; }
        }

        protected override void CopyToItem(BaseItem Copy)
        {
            base.CopyToItem(Copy);
            ItemContainer oCopy = (ItemContainer)Copy;
            oCopy.LayoutOrientation = LayoutOrientation;
            oCopy.ItemSpacing = ItemSpacing;
            oCopy.MinimumSize = MinimumSize;
            oCopy.HorizontalItemAlignment = HorizontalItemAlignment;
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            return null;
        }
    }

    /// <summary>
    /// A list of items, such as the recent files of the start menu.
    /// </summary>
    [ToolboxItem(false)]
    public class GalleryContainer : ItemContainer
    {
        public bool EnableGalleryPopup { get; set; } = true;
        public bool MultiLine { get; set; } = true;
        public bool PopupUsesStandardScrollbars { get; set; } = true;
    }

    /// <summary>
    /// A tab of a ribbon; selecting it shows its panel.
    /// </summary>
    [ToolboxItem(false)]
    public class RibbonTabItem : BaseItem
    {
        private RibbonPanel _Panel = null;
        private bool _Checked = false;

        /// <summary>The panel shown while this tab is selected.</summary>
        public RibbonPanel Panel
        {
            get { return _Panel; }
            set
            {
                _Panel = value;
                if (Ribbon != null)
                    Ribbon.ShowSelectedPanel();
            }
        }

        /// <summary>True for the selected tab; setting it selects the tab.</summary>
        public bool Checked
        {
            get { return _Checked; }
            set
            {
                if (value && Ribbon != null)
                {
                    Ribbon.SelectedRibbonTabItem = this;
                    return;
                }
                _Checked = value;
                UpdateView();
            }
        }

        /// <summary>Sets the checked state without selecting the tab through the ribbon.</summary>
        internal void SetChecked(bool Value)
        {
            _Checked = Value;
            UpdateView();
        }

        internal RibbonControl Ribbon
        {
            get { return HostControl as RibbonControl; }
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            ToolStripButton oButton = new ToolStripButton();
            oButton.Click += delegate
            {
                if (Ribbon != null)
                    Ribbon.SelectedRibbonTabItem = this;
                RaiseClick();
            };
            return oButton;
        }

        internal override void ApplyView(ToolStripItem View)
        {
            base.ApplyView(View);
            ((ToolStripButton)View).Checked = _Checked;
        }
    }

    /// <summary>
    /// A drop-down list on a bar. Its list lives in one ToolStripComboBox that every layout of
    /// the bar shows again.
    /// </summary>
    [ToolboxItem(false)]
    public class ComboBoxItem : BaseItem
    {
        private ToolStripComboBox _Combo = new ToolStripComboBox();

        public event EventHandler SelectedIndexChanged;

        public ComboBoxItem()
        {
            _Combo.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo.SelectedIndexChanged += delegate
            {
                if (SelectedIndexChanged != null)
                    SelectedIndexChanged(this, EventArgs.Empty);
            };
        }

        [Browsable(false)]
        public ComboBox.ObjectCollection Items
        {
            get { return _Combo.Items; }
        }

        [Browsable(false)]
        public object SelectedItem
        {
            get { return _Combo.SelectedItem; }
            set { _Combo.SelectedItem = value; }
        }

        [Browsable(false)]
        public int SelectedIndex
        {
            get { return _Combo.SelectedIndex; }
            set { _Combo.SelectedIndex = value; }
        }

        /// <summary>The text that tells what the list is for.</summary>
        public string Caption { get; set; } = String.Empty;

        public int DropDownHeight
        {
            get { return _Combo.DropDownHeight; }
            set { _Combo.DropDownHeight = value; }
        }

        internal override ToolStripItem CreateView(bool InMenu)
        {
            return _Combo;
        }

        internal override void ApplyView(ToolStripItem View)
        {
            View.Name = Name;
            View.Enabled = Enabled;
            View.Available = Visible;
            View.AutoToolTip = false;
            View.ToolTipText = SuperTooltip == null ? (Tooltip != String.Empty ? Tooltip : Caption) : String.Empty;
        }
    }
}

namespace DevComponents.Editors
{
    /// <summary>
    /// Stands in for DevComponents' ComboItem: an entry of a ComboBoxItem's list, shown by its text.
    /// </summary>
    public class ComboItem
    {
        public string Text { get; set; } = String.Empty;
        public System.Drawing.Image Image { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
