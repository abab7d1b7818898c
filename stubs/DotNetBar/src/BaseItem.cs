// Stands in for DevComponents DotNetBar's BaseItem and its SubItemsCollection: the item model
// (text, image, state, sub-items, events) that the bars, ribbon and menus show through WinForms
// ToolStrip items built from it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A control that shows a list of items (ribbon, bar, item panel).
    /// </summary>
    internal interface IItemHost
    {
        /// <summary>Called when the items or their structure changed and the views must be built again.</summary>
        void ItemsChanged();

        /// <summary>The control showing the items.</summary>
        Control HostControl { get; }
    }

    /// <summary>
    /// Base of every item shown on a bar, ribbon, panel or menu.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class BaseItem : Component
    {
        private string _Text = String.Empty;
        private string _Name = String.Empty;
        private bool _Enabled = true;
        private bool _Visible = true;
        private bool _BeginGroup = false;
        private string _Tooltip = String.Empty;
        private SubItemsCollection _SubItems;

        /// <summary>The item whose SubItems hold this item, if any.</summary>
        internal BaseItem ParentItem;

        /// <summary>The control whose Items hold this item, if any.</summary>
        internal IItemHost Host;

        /// <summary>The collection holding this item, if any.</summary>
        internal SubItemsCollection Owner;

        /// <summary>The ToolStrip item currently showing this item.</summary>
        internal ToolStripItem View;

        /// <summary>The separator shown before this item when it begins a group.</summary>
        internal ToolStripSeparator GroupSeparator;

        /// <summary>The super tooltip registered for this item.</summary>
        internal SuperTooltip SuperTooltip;

        public event EventHandler Click;
        public event MouseEventHandler MouseDown;

        protected BaseItem()
        {
            _SubItems = new SubItemsCollection(this);
        }

        [DefaultValue("")]
        public virtual string Text
        {
            get { return _Text; }
            set
            {
                _Text = value ?? String.Empty;
                UpdateView();
            }
        }

        [DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value ?? String.Empty; }
        }

        [DefaultValue(true)]
        public virtual bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                UpdateView();
            }
        }

        [DefaultValue(true)]
        public virtual bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible == value)
                    return;
                _Visible = value;
                // A container's children are laid out inline, so the whole list is built again.
                if (IsContainer)
                    RequestRebuild();
                else
                    UpdateView();
            }
        }

        /// <summary>Shows a separator before this item.</summary>
        [DefaultValue(false)]
        public bool BeginGroup
        {
            get { return _BeginGroup; }
            set
            {
                if (_BeginGroup == value)
                    return;
                _BeginGroup = value;
                RequestRebuild();
            }
        }

        /// <summary>Plain tooltip text, shown when no super tooltip is registered for the item.</summary>
        [DefaultValue("")]
        public string Tooltip
        {
            get { return _Tooltip; }
            set
            {
                _Tooltip = value ?? String.Empty;
                UpdateView();
            }
        }

        [DefaultValue(true)]
        public bool CanCustomize { get; set; } = true;

        [DefaultValue(false)]
        public bool Stretch { get; set; }

        [DefaultValue("")]
        public string KeyTips { get; set; } = String.Empty;

        [Browsable(false)]
        public SubItemsCollection SubItems
        {
            get { return _SubItems; }
        }

        /// <summary>True for items that only group other items.</summary>
        internal virtual bool IsContainer
        {
            get { return false; }
        }

        /// <summary>
        /// Raises Click as a user click on the item does.
        /// </summary>
        public void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
                Click(this, e);
        }

        protected virtual void OnMouseDown(MouseEventArgs e)
        {
            if (MouseDown != null)
                MouseDown(this, e);
        }

        /// <summary>
        /// Makes a copy of this item, its sub-items and its event handlers.
        /// </summary>
        public virtual BaseItem Clone()
        {
            BaseItem oCopy = (BaseItem)Activator.CreateInstance(GetType());
            CopyToItem(oCopy);
            return oCopy;
        }

        protected virtual void CopyToItem(BaseItem Copy)
        {
            Copy._Text = _Text;
            Copy._Name = _Name;
            Copy._Enabled = _Enabled;
            Copy._Visible = _Visible;
            Copy._BeginGroup = _BeginGroup;
            Copy._Tooltip = _Tooltip;
            Copy.CanCustomize = CanCustomize;
            Copy.Stretch = Stretch;
            Copy.KeyTips = KeyTips;
            Copy.Click = Click;
            Copy.MouseDown = MouseDown;
            if (SuperTooltip != null)
                SuperTooltip.CopyTooltip(this, Copy);
            foreach (BaseItem oItem in _SubItems)
                Copy._SubItems.Add(oItem.Clone());
        }

        #region Views

        /// <summary>
        /// Builds a new ToolStrip item for this item, for a bar or for a drop-down menu.
        /// Returns null for items that show nothing.
        /// </summary>
        internal abstract ToolStripItem CreateView(bool InMenu);

        /// <summary>
        /// Copies this item's state onto its view.
        /// </summary>
        internal virtual void ApplyView(ToolStripItem View)
        {
            View.Name = _Name;
            View.Text = PlainText(_Text);
            View.Enabled = _Enabled;
            View.Available = _Visible;
            if (GroupSeparator != null)
                GroupSeparator.Available = _Visible;
            View.AutoToolTip = false;
            View.ToolTipText = SuperTooltip == null ? _Tooltip : String.Empty;
        }

        /// <summary>
        /// Builds the view and hooks its events to this item.
        /// </summary>
        internal ToolStripItem BuildView(bool InMenu)
        {
            ToolStripItem oView = CreateView(InMenu);
            View = oView;
            if (oView != null)
            {
                ApplyView(oView);
                oView.MouseDown += delegate (object sender, MouseEventArgs e) { OnMouseDown(e); };
                oView.MouseEnter += delegate
                {
                    if (SuperTooltip != null && SuperTooltip.ShowTooltipImmediately)
                        SuperTooltip.ShowItemTooltip(this);
                };
                oView.MouseHover += delegate
                {
                    if (SuperTooltip != null && !SuperTooltip.ShowTooltipImmediately)
                        SuperTooltip.ShowItemTooltip(this);
                };
                oView.MouseLeave += delegate
                {
                    if (SuperTooltip != null)
                        SuperTooltip.HideTooltip();
                };
            }
            return oView;
        }

        /// <summary>
        /// Shows a changed property on the current view.
        /// </summary>
        internal void UpdateView()
        {
            if (View != null)
                ApplyView(View);
        }

        /// <summary>
        /// Asks the control showing this item to build its views again.
        /// </summary>
        internal void RequestRebuild()
        {
            BaseItem oRoot = this;
            while (oRoot.ParentItem != null)
                oRoot = oRoot.ParentItem;
            if (oRoot.Host != null)
                oRoot.Host.ItemsChanged();
        }

        /// <summary>
        /// The control showing this item, if it is shown.
        /// </summary>
        internal Control HostControl
        {
            get
            {
                BaseItem oRoot = this;
                while (oRoot.ParentItem != null)
                    oRoot = oRoot.ParentItem;
                return oRoot.Host == null ? null : oRoot.Host.HostControl;
            }
        }

        /// <summary>
        /// The text without the item markup (&lt;br/&gt; starts a new line, other tags are dropped).
        /// </summary>
        internal static string PlainText(string Text)
        {
            if (String.IsNullOrEmpty(Text) || Text.IndexOf('<') < 0)
                return Text ?? String.Empty;
            string s = Regex.Replace(Text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return Regex.Replace(s, @"</?[a-zA-Z][^>]*>", String.Empty);
        }

        #endregion
    }

    /// <summary>
    /// The items of a bar or the sub-items of an item.
    /// </summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private BaseItem _OwnerItem;
        private IItemHost _OwnerHost;
        private bool _Updating = false;

        internal SubItemsCollection(BaseItem Owner)
        {
            _OwnerItem = Owner;
        }

        internal SubItemsCollection(IItemHost Owner)
        {
            _OwnerHost = Owner;
        }

        public void AddRange(BaseItem[] Items)
        {
            _Updating = true;
            try
            {
                foreach (BaseItem oItem in Items)
                    Add(oItem);
            }
            finally
            {
                _Updating = false;
            }
            Changed();
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            Attach(item);
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, BaseItem item)
        {
            Detach(this[index]);
            Attach(item);
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            Detach(this[index]);
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (BaseItem oItem in this)
                Detach(oItem);
            base.ClearItems();
            Changed();
        }

        private void Attach(BaseItem Item)
        {
            Item.ParentItem = _OwnerItem;
            Item.Host = _OwnerHost;
            Item.Owner = this;
        }

        private void Detach(BaseItem Item)
        {
            Item.ParentItem = null;
            Item.Host = null;
            Item.Owner = null;
            Item.View = null;
        }

        private void Changed()
        {
            if (_Updating)
                return;
            if (_OwnerItem != null)
                _OwnerItem.RequestRebuild();
            else if (_OwnerHost != null)
                _OwnerHost.ItemsChanged();
        }
    }

    /// <summary>
    /// Builds the ToolStrip items that show a list of items.
    /// </summary>
    internal static class ItemViews
    {
        /// <summary>
        /// Adds the views of the items to Target. Containers lay out their sub-items inline (in
        /// menus, between separators); on a bar a vertical container gets a vertical strip of its own.
        /// </summary>
        internal static void Fill(ToolStripItemCollection Target, IEnumerable<BaseItem> Items, bool InMenu)
        {
            foreach (BaseItem oItem in Items)
            {
                oItem.GroupSeparator = null;

                if (oItem.IsContainer)
                {
                    if (!oItem.Visible)
                        continue;

                    if (!InMenu && ((IItemContainer)oItem).Vertical)
                    {
                        Target.Add(ContainerHost(oItem));
                        continue;
                    }

                    if (InMenu && Target.Count > 0 && !(Target[Target.Count - 1] is ToolStripSeparator))
                        Target.Add(new ToolStripSeparator());
                    Fill(Target, oItem.SubItems, InMenu);
                    continue;
                }

                if (oItem.BeginGroup && Target.Count > 0)
                {
                    oItem.GroupSeparator = new ToolStripSeparator();
                    Target.Add(oItem.GroupSeparator);
                }

                ToolStripItem oView = oItem.BuildView(InMenu);
                if (oView != null)
                    Target.Add(oView);
            }
        }

        /// <summary>
        /// A column of a container's shown items, one strip a row, hosted on a bar.
        /// </summary>
        private static ToolStripItem ContainerHost(BaseItem Container)
        {
            Panel oColumn = new Panel();
            oColumn.BackColor = Color.Transparent;
            int liTop = 0;
            int liWidth = 0;
            foreach (BaseItem oItem in Container.SubItems)
            {
                if (!oItem.Visible)
                    continue;
                ItemStrip oRow = new ItemStrip();
                oRow.Dock = DockStyle.None;
                oRow.AutoSize = true;
                oRow.Padding = new Padding(0);
                oRow.RenderMode = ToolStripRenderMode.System;
                oRow.BackColor = SystemColors.Control;
                Fill(oRow.Items, new BaseItem[] { oItem }, false);
                oRow.Location = new Point(0, liTop);
                oRow.Size = oRow.PreferredSize;
                oColumn.Controls.Add(oRow);
                liTop += oRow.Height;
                liWidth = Math.Max(liWidth, oRow.Width);
            }
            oColumn.Size = new Size(liWidth, liTop);

            ToolStripControlHost oHost = new ToolStripControlHost(oColumn);
            oHost.AutoSize = false;
            oHost.Size = oColumn.Size;
            oHost.Margin = new Padding(1, 0, 1, 0);
            Container.View = oHost;
            return oHost;
        }

        /// <summary>
        /// Sets the image of a view so that large ribbon images keep their size.
        /// </summary>
        internal static void SetImage(ToolStripItem View, Image Image, eImagePosition Position)
        {
            View.Image = Image;
            View.ImageScaling = ToolStripItemImageScaling.None;
            View.DisplayStyle = Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            View.TextImageRelation = Position == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
        }
    }

    /// <summary>
    /// Item containers that lay out their sub-items in a row or a column.
    /// </summary>
    internal interface IItemContainer
    {
        bool Vertical { get; }
    }

    /// <summary>
    /// The ToolStrip that shows items on the bars.
    /// </summary>
    internal class ItemStrip : ToolStrip
    {
        public ItemStrip()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            ShowItemToolTips = true;
            CanOverflow = true;
            ImageScalingSize = new Size(16, 16);
        }
    }
}
