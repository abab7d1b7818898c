// Stands in for DevComponents DotNetBar's RibbonBar, ItemPanel and Bar: controls that show their
// items on a WinForms ToolStrip (a StatusStrip for Bar).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Common part of the controls that show a list of items on a strip.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class ItemHostControl : Control, IItemHost
    {
        private SubItemsCollection _Items;
        private bool _Dirty = true;

        internal ItemHostControl()
        {
            _Items = new SubItemsCollection(this);
        }

        [Browsable(false)]
        public SubItemsCollection Items
        {
            get { return _Items; }
        }

        public string LicenseKey { get; set; } = String.Empty;
        public bool DragDropSupport { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }

        /// <summary>The strip that shows the items.</summary>
        internal abstract ToolStrip Strip { get; }

        /// <summary>
        /// Lays the items out again, after items were shown, hidden, added or removed.
        /// </summary>
        public void RecalcLayout()
        {
            RebuildItems();
        }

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

        internal virtual void RebuildItems()
        {
            _Dirty = false;
            Strip.SuspendLayout();
            Strip.Items.Clear();
            ItemViews.Fill(Strip.Items, _Items, false);
            Strip.ResumeLayout(true);
        }
    }

    /// <summary>
    /// A group of a ribbon tab: its items on a strip with the group's title below. The bar widens
    /// to show all its items.
    /// </summary>
    [ToolboxItem(true)]
    public class RibbonBar : ItemHostControl
    {
        private ItemStrip _Strip = new ItemStrip();
        private Label _Title = new Label();
        private ElementStyle _BackgroundStyle = new ElementStyle();
        private ElementStyle _BackgroundMouseOverStyle = new ElementStyle();
        private ElementStyle _TitleStyle = new ElementStyle();
        private ElementStyle _TitleStyleMouseOver = new ElementStyle();

        public RibbonBar()
        {
            _Title.Dock = DockStyle.Bottom;
            _Title.Height = 16;
            _Title.TextAlign = ContentAlignment.MiddleCenter;
            _Title.ForeColor = SystemColors.GrayText;
            _Strip.Dock = DockStyle.Fill;
            _Strip.Padding = new Padding(1, 2, 1, 0);
            Controls.Add(_Strip);
            Controls.Add(_Title);
            Padding = new Padding(0, 0, 1, 0);
        }

        internal override ToolStrip Strip
        {
            get { return _Strip; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                _Title.Text = value;
            }
        }

        public bool AutoOverflowEnabled { get; set; }
        public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.StyleManagerControlled;

        [Browsable(false)]
        public ElementStyle BackgroundStyle
        {
            get { return _BackgroundStyle; }
        }

        [Browsable(false)]
        public ElementStyle BackgroundMouseOverStyle
        {
            get { return _BackgroundMouseOverStyle; }
        }

        [Browsable(false)]
        public ElementStyle TitleStyle
        {
            get { return _TitleStyle; }
        }

        [Browsable(false)]
        public ElementStyle TitleStyleMouseOver
        {
            get { return _TitleStyleMouseOver; }
        }

        internal override void RebuildItems()
        {
            base.RebuildItems();

            // Wide enough for every item and for the title.
            int liWidth = _Strip.GetPreferredSize(Size.Empty).Width + Padding.Horizontal + 4;
            int liTitle = TextRenderer.MeasureText(_Title.Text, _Title.Font).Width + 8;
            Width = Math.Max(liWidth, liTitle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The line at the right edge separates the groups of a ribbon panel.
            using (Pen oPen = new Pen(SystemColors.ControlDark))
                e.Graphics.DrawLine(oPen, Width - 1, 2, Width - 1, Height - 3);
        }
    }

    /// <summary>
    /// A panel listing items in a column (or a row).
    /// </summary>
    [ToolboxItem(true)]
    public class ItemPanel : ItemHostControl
    {
        private ItemStrip _Strip = new ItemStrip();
        private ElementStyle _BackgroundStyle = new ElementStyle();
        private eOrientation _LayoutOrientation = eOrientation.Horizontal;

        public ItemPanel()
        {
            _Strip.Dock = DockStyle.Fill;
            _Strip.RenderMode = ToolStripRenderMode.System;
            _Strip.LayoutStyle = ToolStripLayoutStyle.Flow;
            Controls.Add(_Strip);
        }

        internal override ToolStrip Strip
        {
            get { return _Strip; }
        }

        public eOrientation LayoutOrientation
        {
            get { return _LayoutOrientation; }
            set
            {
                _LayoutOrientation = value;
                _Strip.LayoutStyle = value == eOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.Flow;
            }
        }

        [Browsable(false)]
        public ElementStyle BackgroundStyle
        {
            get { return _BackgroundStyle; }
        }

        internal override void RebuildItems()
        {
            Padding = _BackgroundStyle.Spacing;
            if (!_BackgroundStyle.BackColor.IsEmpty)
                _Strip.BackColor = _BackgroundStyle.BackColor;
            base.RebuildItems();
            foreach (ToolStripItem oView in _Strip.Items)
            {
                oView.TextAlign = ContentAlignment.MiddleLeft;
                oView.ImageAlign = ContentAlignment.MiddleLeft;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _BackgroundStyle.PaintBorders(e.Graphics, ClientRectangle);
        }
    }

    /// <summary>
    /// A bar of items; docked at the bottom with a resize handle it is the window's status bar.
    /// </summary>
    [ToolboxItem(true)]
    public class Bar : ItemHostControl, ISupportInitialize
    {
        private StatusStrip _Strip = new StatusStrip();

        public Bar()
        {
            _Strip.Dock = DockStyle.Fill;
            _Strip.SizingGrip = false;
            _Strip.ShowItemToolTips = true;
            Controls.Add(_Strip);
        }

        internal override ToolStrip Strip
        {
            get { return _Strip; }
        }

        public eGrabHandleStyle GrabHandleStyle
        {
            get { return _Strip.SizingGrip ? eGrabHandleStyle.ResizeHandle : eGrabHandleStyle.None; }
            set { _Strip.SizingGrip = value == eGrabHandleStyle.ResizeHandle; }
        }

        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; } = eDotNetBarStyle.Office2007;

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                _Strip.Font = value;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
