using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorneTor;

namespace TorteNor
{
    /// <summary>
    /// Owner-drawn combo that lists sync pairs, each drawn like SyncPairDisplay with the small
    /// location images. Item indexes follow the SyncPairs list.
    /// </summary>
    public class SyncPairsComboBox : ComboBox
    {
        private List<SyncPair> _SyncPairs;
        private List<SyncRunPair> _SyncRunPairs;
        private SyncLogic _CustomSyncLogic;
        private Color _GradientEndColor;
        private bool _Updating;

        public SyncPairsComboBox()
        {
            _GradientEndColor = SystemColors.Highlight;
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Filling the list selects nothing and raises no SelectedIndexChanged; the caller picks
        /// the pair through SelectedSyncPair. Null empties the combo.
        /// </summary>
        [Browsable(false)]
        public List<SyncPair> SyncPairs
        {
            get
            {
                return _SyncPairs;
            }
            set
            {
                _Updating = true;
                try
                {
                    _SyncPairs = value;
                    // Run data only belongs to the list it was given with.
                    _SyncRunPairs = null;
                    Items.Clear();
                    if (_SyncPairs != null)
                    {
                        foreach (SyncPair SyncPair in _SyncPairs)
                        {
                            Items.Add(SyncPair);
                        }
                    }
                }
                finally
                {
                    _Updating = false;
                }
                Invalidate();
            }
        }

        /// <summary>
        /// The run's pairs, index for index with SyncPairs; each item is drawn with the logic its
        /// run used.
        /// </summary>
        [Browsable(false)]
        public List<SyncRunPair> SyncRunPairs
        {
            get
            {
                return _SyncRunPairs;
            }
            set
            {
                _SyncRunPairs = value;
                Invalidate();
            }
        }

        /// <summary>
        /// A non-null logic is drawn in place of each pair's own logic.
        /// </summary>
        [Browsable(false)]
        public SyncLogic CustomSyncLogic
        {
            get
            {
                return _CustomSyncLogic;
            }
            set
            {
                _CustomSyncLogic = value;
                Invalidate();
            }
        }

        public Color GradientEndColor
        {
            get
            {
                return _GradientEndColor;
            }
            set
            {
                _GradientEndColor = value;
                Invalidate();
            }
        }

        [Browsable(false)]
        public SyncPair SelectedSyncPair
        {
            get
            {
                if ((_SyncPairs == null) || (SelectedIndex < 0) || (SelectedIndex >= _SyncPairs.Count))
                {
                    return null;
                }
                return _SyncPairs[SelectedIndex];
            }
            set
            {
                if ((value == null) || (_SyncPairs == null))
                {
                    SelectedIndex = -1;
                    return;
                }
                SelectedIndex = _SyncPairs.IndexOf(value);
            }
        }

        /// <summary>
        /// Drops the pair from the list. When it was the selected one, the pair now at its place
        /// (or the last) is selected.
        /// </summary>
        public void RemoveSyncPair(SyncPair SyncPair)
        {
            if (_SyncPairs == null)
            {
                return;
            }
            int Index = _SyncPairs.IndexOf(SyncPair);
            if (Index < 0)
            {
                return;
            }
            bool WasSelected = Index == SelectedIndex;

            _Updating = true;
            try
            {
                _SyncPairs.RemoveAt(Index);
                Items.RemoveAt(Index);
            }
            finally
            {
                _Updating = false;
            }

            if (WasSelected && (_SyncPairs.Count > 0))
            {
                SelectedIndex = Math.Min(Index, _SyncPairs.Count - 1);
            }
            Invalidate();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Filling or shrinking the list is not a choice of the user.
            if (_Updating)
            {
                return;
            }
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if ((e.Index < 0) || (_SyncPairs == null) || (e.Index >= _SyncPairs.Count) || (e.Bounds.Width <= 0) || (e.Bounds.Height <= 0))
            {
                e.DrawBackground();
                return;
            }

            // The selected item gets the same gradient as the selected rows of the trees.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                using (Brush Brush = new LinearGradientBrush(e.Bounds, SystemColors.Window, GradientEndColor, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(Brush, e.Bounds);
                }
            }
            else
            {
                using (Brush Brush = new SolidBrush(SystemColors.Window))
                {
                    e.Graphics.FillRectangle(Brush, e.Bounds);
                }
            }

            SyncLogic SyncLogic = CustomSyncLogic;
            if ((_SyncRunPairs != null) && (e.Index < _SyncRunPairs.Count) && (_SyncRunPairs[e.Index].SyncLogic != null))
            {
                SyncLogic = _SyncRunPairs[e.Index].SyncLogic;
            }

            DrawSyncPair.Draw(_SyncPairs[e.Index], SyncPairImageSize.Small, e.Graphics, e.Bounds, Font, true, true, true, Enabled, 1, SyncLogic, string.Empty, string.Empty);
        }
    }
}
