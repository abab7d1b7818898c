/*
 * Holds the panels of an AdvancedCollapsiblePanels container as a typed list; the list order is
 * the panel order. Inserting through Add or Insert also adds the panel to the container's Controls
 * when it is absent, sizes it to the container and applies the container's panel back color. The
 * container then sets its order. Removing only drops the list entry, and the control stays in
 * Controls.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace TORTALIX.WinControls
{
    public class AdvancedCollapsiblePanelCollection : CollectionBase
    {
        private AdvancedCollapsiblePanels _Parent;

        public AdvancedCollapsiblePanelCollection(AdvancedCollapsiblePanels Parent) : base()
        {
            _Parent = Parent;
        }

        public AdvancedCollapsiblePanel this[int index]
        {
            get { return (AdvancedCollapsiblePanel) this.List[index]; }
            set { this.List[index] = value; }
        }

        public void Add(AdvancedCollapsiblePanel Item)
        {
            this.List.Add(Item);
        }

        public void Insert(int Index, AdvancedCollapsiblePanel Item)
        {
            this.List.Insert(Index, Item);
        }

        public void Remove(AdvancedCollapsiblePanel Item)
        {
            this.List.Remove(Item);
        }

        public int IndexOf(AdvancedCollapsiblePanel Item)
        {
            return this.List.IndexOf(Item);
        }

        public Boolean Contains(AdvancedCollapsiblePanel Item)
        {
            return this.List.Contains(Item);
        }

        /// <summary>
        /// Runs after both Add and Insert, including the re-inserts made by MoveUp and MoveDown, so
        /// SetOrderOfPanels follows every list change.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);

            // Add the panel to the parent's control collection if it's not in it yet
            if (! _Parent.Controls.Contains((AdvancedCollapsiblePanel) value))
            {
                _Parent.Controls.Add((AdvancedCollapsiblePanel) value);

                (value as AdvancedCollapsiblePanel).SetSize();
                (value as AdvancedCollapsiblePanel).SetBackColorFromParent(_Parent.BackColorPanels);
            }

            // Apply the order of controls in the parent control to keep everything neat and tidy
            _Parent.SetOrderOfPanels();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
        }
    }
}
