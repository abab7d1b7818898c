// Stands in for DevComponents DotNetBar's RibbonControl and RibbonPanel: a strip of tabs (with the
// start button and the other header items) above the panel of the selected tab.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The ribbon: its header strip shows the start button, the Quick Access Toolbar items, the
    /// tabs and the other items; below it the panel of the selected tab fills the control.
    /// </summary>
    [ToolboxItem(true)]
    public class RibbonControl : Control, IItemHost
    {
        private ItemStrip _Header = new ItemStrip();
        private SubItemsCollection _Items;
        private SubItemsCollection _QuickToolbarItems;
        private RibbonTabItem _SelectedTab = null;
        private ElementStyle _BackgroundStyle = new ElementStyle();
        private RibbonLocalization _SystemText = new RibbonLocalization();
        private string _QatLayout = String.Empty;

        public event EventHandler SelectedRibbonTabChanged;

        public RibbonControl()
        {
            _Items = new SubItemsCollection(this);
            _QuickToolbarItems = new SubItemsCollection(this);
            _Header.Dock = DockStyle.Top;
            _Header.Padding = new Padding(2, 1, 2, 1);
            Controls.Add(_Header);
        }

        /// <summary>The start button, the tabs and the other header items.</summary>
        [Browsable(false)]
        public SubItemsCollection Items
        {
            get { return _Items; }
        }

        /// <summary>Items shown next to the start button.</summary>
        [Browsable(false)]
        public SubItemsCollection QuickToolbarItems
        {
            get { return _QuickToolbarItems; }
        }

        /// <summary>
        /// The selected tab. Selecting a tab shows its panel, hides the others and raises
        /// SelectedRibbonTabChanged.
        /// </summary>
        [Browsable(false)]
        public RibbonTabItem SelectedRibbonTabItem
        {
            get { return _SelectedTab; }
            set
            {
                if (_SelectedTab == value)
                    return;
                _SelectedTab = value;
                foreach (BaseItem oItem in _Items)
                    if (oItem is RibbonTabItem)
                        ((RibbonTabItem)oItem).SetChecked(oItem == value);
                ShowSelectedPanel();
                if (SelectedRibbonTabChanged != null)
                    SelectedRibbonTabChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The layout of the Quick Access Toolbar as stored by the form. The stand-in offers no
        /// toolbar customizing, so the text is kept as given.
        /// </summary>
        [Browsable(false)]
        public string QatLayout
        {
            get { return _QatLayout; }
            set { _QatLayout = value ?? String.Empty; }
        }

        [Browsable(false)]
        public RibbonLocalization SystemText
        {
            get { return _SystemText; }
        }

        [Browsable(false)]
        public ElementStyle BackgroundStyle
        {
            get { return _BackgroundStyle; }
        }

        public bool CaptionVisible { get; set; }
        public Font KeyTipsFont { get; set; }
        public bool MouseWheelTabScrollEnabled { get; set; } = true;
        public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.StyleManagerControlled;
        public int TabGroupHeight { get; set; }

        /// <summary>
        /// Shows the panel of the selected tab and hides the other tabs' panels.
        /// </summary>
        internal void ShowSelectedPanel()
        {
            foreach (BaseItem oItem in _Items)
            {
                RibbonTabItem oTab = oItem as RibbonTabItem;
                if (oTab == null || oTab.Panel == null)
                    continue;
                if (oTab != _SelectedTab)
                    oTab.Panel.Visible = false;
            }
            if (_SelectedTab != null && _SelectedTab.Panel != null)
            {
                _SelectedTab.Panel.Visible = true;
                _SelectedTab.Panel.BringToFront();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // The header is docked first, so the panels fill the space below it.
            if (e.Control != _Header)
                _Header.SendToBack();
            ShowSelectedPanel();
        }

        #region IItemHost

        private bool _Dirty = true;

        void IItemHost.ItemsChanged()
        {
            _Dirty = true;
            if (IsHandleCreated)
                RebuildItems();
        }

        Control IItemHost.HostControl
        {
            get { return this; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_Dirty)
                RebuildItems();
        }

        /// <summary>
        /// Builds the header strip: the start button, the Quick Access Toolbar items, then the
        /// tabs and other items.
        /// </summary>
        private void RebuildItems()
        {
            _Dirty = false;
            _Header.SuspendLayout();
            _Header.Items.Clear();

            Office2007StartButton oStart = null;
            foreach (BaseItem oItem in _Items)
                if (oItem is Office2007StartButton)
                    oStart = (Office2007StartButton)oItem;

            if (oStart != null)
                ItemViews.Fill(_Header.Items, new BaseItem[] { oStart }, false);
            ItemViews.Fill(_Header.Items, _QuickToolbarItems, false);
            foreach (BaseItem oItem in _Items)
                if (oItem != oStart)
                    ItemViews.Fill(_Header.Items, new BaseItem[] { oItem }, false);

            _Header.ResumeLayout(true);

            // A ribbon with no selected tab shows its checked tab, else its first tab.
            if (_SelectedTab == null)
            {
                RibbonTabItem oFirst = null;
                foreach (BaseItem oItem in _Items)
                {
                    RibbonTabItem oTab = oItem as RibbonTabItem;
                    if (oTab == null)
                        continue;
                    if (oFirst == null || oTab.Checked)
                        oFirst = oTab;
                    if (oTab.Checked)
                        break;
                }
                if (oFirst != null)
                    SelectedRibbonTabItem = oFirst;
            }
            ShowSelectedPanel();
        }

        #endregion
    }

    /// <summary>
    /// The panel of a ribbon tab, holding its ribbon bars side by side.
    /// </summary>
    [ToolboxItem(false)]
    public class RibbonPanel : PanelEx
    {
        private ElementStyle _Style = new ElementStyle();
        private ElementStyle _StyleMouseDown = new ElementStyle();
        private ElementStyle _StyleMouseOver = new ElementStyle();

        public RibbonPanel()
        {
            // Bars that don't fit stay reachable through the scroll bar.
            AutoScroll = true;
        }

        /// <summary>
        /// Bars added without a dock (such as bars built at run time) line up after the others.
        /// When the bars are wider than the panel, the panel scrolls to them.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            int liWidth = Padding.Horizontal;
            Control[] oControls = new Control[Controls.Count];
            Controls.CopyTo(oControls, 0);
            foreach (Control oControl in oControls)
            {
                if (oControl is RibbonBar && oControl.Dock == DockStyle.None)
                {
                    oControl.Dock = DockStyle.Left;
                    oControl.BringToFront();
                }
                if (oControl is RibbonBar && oControl.Visible)
                    liWidth += oControl.Width;
            }
            if (AutoScrollMinSize.Width != liWidth)
                AutoScrollMinSize = new Size(liWidth, 0);
            base.OnLayout(levent);
        }

        [Browsable(false)]
        public new ElementStyle Style
        {
            get { return _Style; }
        }

        [Browsable(false)]
        public ElementStyle StyleMouseDown
        {
            get { return _StyleMouseDown; }
        }

        [Browsable(false)]
        public ElementStyle StyleMouseOver
        {
            get { return _StyleMouseOver; }
        }
    }
}
