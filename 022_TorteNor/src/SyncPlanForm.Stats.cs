/*
 * Shows sync statistics for the selected pair and for the whole plan, and makes the statistic
 * icons act as search buttons. ShowStats fills the per-pair labels from _SyncPlanPair.Stats and
 * the total labels from _SyncPlan. SetSpaceData chooses each side's disk-space icon and text.
 * MultipleStats shows the totals panel only when more than one pair is listed. The tooltip handler
 * builds its text with ToolTipText or AllToolTipText, depending on which icon is hovered. The
 * click handlers build a SyncTreeFindCriteria and pass it to a selection method, and every handler
 * returns at once while AppStatus.Busy is set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TORTALIX.General;
using TORTALIX.WinControls;
using LorneTor;

namespace TorteNor
{
    public partial class SyncPlanForm : SubForm
    {
        /// <summary>
        /// Shows or hides the totals panel and moves the surrounding controls by the panel's
        /// height, so the panel takes space from the views instead of overlapping them.
        /// </summary>
        private bool MultipleStats
        {
            get
            {
                return _MultipleStats;
            }

            set
            {
                // This early return is required because the setter shifts sizes and positions
                // relative to where they are now. Assigning the same value twice would otherwise
                // shift the controls twice.
                if (_MultipleStats == value)
                    return;

                _MultipleStats = value;

                panelTotalStats.Visible = _MultipleStats;

                int DeltaHeight;
                // Showing the panel gives a negative delta, which shrinks both views and raises
                // the space labels and icons. Hiding it gives the reverse. For example, with a
                // panel 60 pixels high, true gives -60 and false gives +60.
                if (_MultipleStats)
                    DeltaHeight = 0 - panelTotalStats.Height;
                else
                    DeltaHeight = panelTotalStats.Height;

                // Both the tree and the list are resized, not only the one being shown, so their
                // heights stay the same whichever view is visible later.
                vtSyncTree.Height += DeltaHeight;
                vtSyncList.Height += DeltaHeight;

                labLeftSpace.Top    += DeltaHeight;
                labRightSpace.Top   += DeltaHeight;
                pbLeftSpace.Top     += DeltaHeight;
                pbRightSpace.Top    += DeltaHeight;
            }
        }

        private void ShowStats()
        {
            // This runs before the null check, so the panel's visibility follows the pair count
            // even when no plan is loaded. A null pair list counts as a single pair.
            MultipleStats = (cmbPairs.SyncPairs != null) && (cmbPairs.SyncPairs.Count > 1);

            // With no plan or no selected pair, the space labels and icons are cleared and every
            // statistic label gets fixed text. The method then returns before any Stats property
            // is read.
            if ((_SyncPlan == null) || (_SyncPlanPair == null))
            {
                labLeftSpace.Text           = string.Empty;
                labRightSpace.Text          = string.Empty;
                pbLeftSpace.Image           = null;
                pbRightSpace.Image          = null;

                labStatsLeft.Text           = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labStatsRight.Text          = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labStatsDelete.Text         = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labStatsBoth.Text           = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labStatsTotal.Text          = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labStatsTotalSize.Text      = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;

                labTotalStatsLeft.Text      = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labTotalStatsRight.Text     = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labTotalStatsDelete.Text    = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labTotalStatsBoth.Text      = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labTotalStatsTotal.Text     = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                labTotalStatsTotalSize.Text = SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
                return;
            }
            // The left side uses the red icon set and the right side uses the green set. Each
            // label joins the size-change text from SetSpaceData, fixed text, and that location's
            // free-space text.
            labLeftSpace.Text = SetSpaceData(_SyncPlanPair.Stats.SizeIncreaseLeft,
                                             pbLeftSpace,
                                             Properties.Resources.MoreSpaceRed,
                                             Properties.Resources.LessSpaceRed,
                                             Properties.Resources.SameSpaceRed)
                              + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                              + SyncPair.LeftSyncLocation.FreeSpaceText
                              + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;

            labRightSpace.Text = SetSpaceData(_SyncPlanPair.Stats.SizeIncreaseRight,
                                              pbRightSpace,
                                              Properties.Resources.MoreSpaceGreen,
                                              Properties.Resources.LessSpaceGreen,
                                              Properties.Resources.SameSpaceGreen)
                               + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                               +  SyncPair.RightSyncLocation.FreeSpaceText
                               + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;

            // The "left" label shows the right-to-left count, meaning items arriving on the left
            // side. The "right" label likewise shows the left-to-right count.
            labStatsLeft.Text = _SyncPlanPair.Stats.TotalItemsRightToLeft.ToString();
            labStatsRight.Text = _SyncPlanPair.Stats.TotalItemsLeftToRight.ToString();
            labStatsDelete.Text = _SyncPlanPair.Stats.TotalItemsToDelete.ToString();
            labStatsBoth.Text = _SyncPlanPair.Stats.TotalFilesModifiedOnBothSides.ToString();
            labStatsTotal.Text = _SyncPlanPair.Stats.TotalItems.ToString();
            labStatsTotalSize.Text = FileTools.BytesToDispStr(_SyncPlanPair.Stats.TotalFilesSize);

            // The total labels are filled even while the totals panel is hidden, so they are
            // already current when MultipleStats turns the panel on.
            labTotalStatsLeft.Text = _SyncPlan.TotalItemsRightToLeft.ToString();
            labTotalStatsRight.Text = _SyncPlan.TotalItemsLeftToRight.ToString();
            labTotalStatsDelete.Text = _SyncPlan.TotalItemsToDelete.ToString();
            labTotalStatsBoth.Text = _SyncPlan.TotalFilesModifiedOnBothSides.ToString();
            labTotalStatsTotal.Text = _SyncPlan.TotalItems.ToString();
            labTotalStatsTotalSize.Text = FileTools.BytesToDispStr(_SyncPlan.TotalFilesSize);
        }

        /// <summary>
        /// Sets the picture box image from the sign of Increase and returns the matching size text.
        /// A negative value is shown by its magnitude: -2048 gives DecreaseImage and
        /// BytesToDispStr(2048). Zero gives SameImage and fixed text with no size.
        /// </summary>
        private string SetSpaceData(long Increase, PictureBox SpacePictureBox, Image IncreaseImage, Image DecreaseImage, Image SameImage)
        {
            if (Increase > 0)
            {
                SpacePictureBox.Image = IncreaseImage;
                // The size text comes first, followed by a fixed suffix.
                return FileTools.BytesToDispStr(Increase) + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
            }
            else if (Increase < 0)
            {
                SpacePictureBox.Image = DecreaseImage;
                return FileTools.BytesToDispStr(0 - Increase) + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
            }
            else
            {
                SpacePictureBox.Image = SameImage;
                return SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT;
            }
        }

        /// <summary>
        /// Builds the XHTML tooltip body for a per-pair icon: the bold item count, a line break,
        /// the bold size, a blank line, then two bold lines that match the icon's two click
        /// behaviours.
        /// </summary>
        private string ToolTipText(int Items, long Size, string NextURL, string SelectAllURL)
        {
            return SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                   + XhtmlTools.BoldText(Items.ToString())
                   + XhtmlTools.LineBreak()
                   + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                   + XhtmlTools.BoldText(FileTools.BytesToDispStr(Size))
                   + XhtmlTools.LineBreak()
                   + XhtmlTools.LineBreak()
                   + XhtmlTools.BoldText(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT)
                   + XhtmlTools.LineBreak()
                   + XhtmlTools.BoldText(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
        }

        /// <summary>
        /// Has the same layout as ToolTipText but only one trailing bold line, because the total
        /// icons have a single click action, which steps to the next match across all pairs.
        /// </summary>
        private string AllToolTipText(int Items, long Size, string NextURL)
        {
            return SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                   + XhtmlTools.BoldText(Items.ToString())
                   + XhtmlTools.LineBreak()
                   + SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT
                   + XhtmlTools.BoldText(FileTools.BytesToDispStr(Size))
                   + XhtmlTools.LineBreak()
                   + XhtmlTools.LineBreak()
                   + XhtmlTools.BoldText(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
        }

        /// <summary>
        /// The tooltip is cancelled when there is no plan, or when a pair icon is hovered while no
        /// pair is selected.
        /// </summary>
        private void sttStats_BeforeTooltipDisplay(object sender, DevComponents.DotNetBar.SuperTooltipEventArgs e)
        {
      // Without a plan, both the per-pair values and the plan totals would be unavailable, so the
      // tooltip is suppressed for every icon.
      if (_SyncPlan == null)
      {
        e.Cancel = true;
        return;
      }

      // Only the four per-pair icons read _SyncPlanPair.Stats. The total icons read only
      // _SyncPlan, so they still get tooltips when no pair is selected.
      if ((_SyncPlanPair == null) && ((e.Source == pbStatsLeft) || (e.Source == pbStatsRight) || (e.Source == pbStatsDelete) || (e.Source == pbStatsBoth)))
      {
        e.Cancel = true;
        return;
      }

            // Each per-pair icon passes the item count and byte size for its own action group.
            if (e.Source == pbStatsLeft)
			{
				e.TooltipInfo.BodyText = ToolTipText(_SyncPlanPair.Stats.TotalItemsRightToLeft,
													 _SyncPlanPair.Stats.TotalFilesRightToLeftSize,
						   SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT,
						   SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			}
			else if (e.Source == pbStatsRight)
			{
				e.TooltipInfo.BodyText = ToolTipText(_SyncPlanPair.Stats.TotalItemsLeftToRight,
													 _SyncPlanPair.Stats.TotalFilesLeftToRightSize,
													 SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT,
						   SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			}
			else if (e.Source == pbStatsDelete)
			{
				e.TooltipInfo.BodyText = ToolTipText(_SyncPlanPair.Stats.TotalItemsToDelete,
													 _SyncPlanPair.Stats.TotalFilesToDeleteSize,
													 SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT,
													 SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			}
			else if (e.Source == pbStatsBoth)
			{
				e.TooltipInfo.BodyText = ToolTipText(_SyncPlanPair.Stats.TotalFilesModifiedOnBothSides,
													 _SyncPlanPair.Stats.TotalFilesModifiedOnBothSidesSize,
													 SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT,
													 SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			}

              // This second, separate chain handles the total icons. Any source matches at most
              // one icon in the two chains, so BodyText is set once. A source that matches none of
              // the eight icons leaves BodyText unchanged.
              if (e.Source == pbTotalStatsLeft)
			  {
			      e.TooltipInfo.BodyText = AllToolTipText(_SyncPlan.TotalItemsRightToLeft,
														  _SyncPlan.TotalFilesRightToLeftSize,
                                                          SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			  }
			  else if (e.Source == pbTotalStatsRight)
			  {
			      e.TooltipInfo.BodyText = AllToolTipText(_SyncPlan.TotalItemsLeftToRight,
														  _SyncPlan.TotalFilesLeftToRightSize,
                                                          SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			  }
			  else if (e.Source == pbTotalStatsDelete)
			  {
			      e.TooltipInfo.BodyText = AllToolTipText(_SyncPlan.TotalItemsToDelete,
														  _SyncPlan.TotalFilesToDeleteSize,
                                                          SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			  }
			  else if (e.Source == pbTotalStatsBoth)
			  {
			      e.TooltipInfo.BodyText = AllToolTipText(_SyncPlan.TotalFilesModifiedOnBothSides,
														  _SyncPlan.TotalFilesModifiedOnBothSidesSize,
                                                          SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
			  }
		}

        /// <summary>
        /// The left icon targets every action that writes to the left side: copy, stamp and move
        /// from right to left. A right-button click selects all matches, and any other click moves
        /// to the next match.
        /// </summary>
        private void pbStatsLeft_MouseClick(object sender, MouseEventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SyncTreeFindCriteria Criteria = new SyncTreeFindCriteria(new SyncActionType[] { SyncActionType.CopyRightToLeft,
                                                                     SyncActionType.StampRightToLeft,
                                                                     SyncActionType.MoveRightToLeft });
            // MouseButtons is a flags enum, so the right button is tested with a bit mask rather
            // than by equality.
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                SelectAllMatches(Criteria);
            else
                SelectNextMatch(Criteria);
        }

        private void pbStatsRight_MouseClick(object sender, MouseEventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SyncTreeFindCriteria Criteria = new SyncTreeFindCriteria(new SyncActionType[] { SyncActionType.CopyLeftToRight,
                                                                     SyncActionType.StampLeftToRight,
                                                                     SyncActionType.MoveLeftToRight });
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                SelectAllMatches(Criteria);
            else
                SelectNextMatch(Criteria);
        }

        private void pbStatsDelete_MouseClick(object sender, MouseEventArgs e)
        {
            if (AppStatus.Busy)
                return;
            // The delete icon builds its criteria with the bool constructor rather than a list of
            // action types.
            SyncTreeFindCriteria Criteria = new SyncTreeFindCriteria(true);
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                SelectAllMatches(Criteria);
            else
                SelectNextMatch(Criteria);
        }

        private void pbStatsBoth_MouseClick(object sender, MouseEventArgs e)
        {
            if (AppStatus.Busy)
                return;
            // The both-sides icon searches for the single action ModifiedOnBothSides.
            SyncTreeFindCriteria Criteria = new SyncTreeFindCriteria(SyncActionType.ModifiedOnBothSides);
            if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                SelectAllMatches(Criteria);
            else
                SelectNextMatch(Criteria);
        }


        /// <summary>
        /// The total icons handle Click rather than MouseClick and do not check which button was
        /// used. They always search for the next match across all pairs.
        /// </summary>
        private void pbTotalStatsLeft_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SelectNextMatchInAllPairsInteractive(new SyncTreeFindCriteria(new SyncActionType[] { SyncActionType.CopyRightToLeft,
                                                                          SyncActionType.StampRightToLeft,
                                                                          SyncActionType.MoveRightToLeft }));
        }

        private void pbTotalStatsRight_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SelectNextMatchInAllPairsInteractive(new SyncTreeFindCriteria(new SyncActionType[] { SyncActionType.CopyLeftToRight,
                                                                          SyncActionType.StampLeftToRight,
                                                                          SyncActionType.MoveLeftToRight }));
        }

        private void pbTotalStatsDelete_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SelectNextMatchInAllPairsInteractive(new SyncTreeFindCriteria(true));
        }

        private void pbTotalStatsBoth_Click(object sender, EventArgs e)
        {
            if (AppStatus.Busy)
                return;
            SelectNextMatchInAllPairsInteractive(new SyncTreeFindCriteria(SyncActionType.ModifiedOnBothSides));
        }

        /// <summary>
        /// Resets _Aborted, then searches either the tree or the list, depending on _ShowingTree.
        /// BusyOff is in a finally block so that an exception during the search does not leave the
        /// busy state on.
        /// </summary>
        internal void SelectNextMatch(SyncTreeFindCriteria Criteria)
        {
            bool ItemFound = false;
            _Aborted = false;
            AppStatus.BusyOn(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
            try
            {
                if (_ShowingTree)
                    ItemFound = SelectNextMatchInTree(Criteria, true);
                else
                    ItemFound = SelectNextMatchInList(Criteria, true);
            }
            finally
            {
                AppStatus.BusyOff();
            }
            // The abort check comes first, so a cancelled search shows its own message instead of
            // the not-found message.
            if (Aborted)
            {
                Prompt.Info(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT);
                return;
            }
            if (!ItemFound)
                Prompt.Info(SyncPlanFormUIMsgStrings.MSG_TO_BE_REPLACED_WITH_XLATED_TEXT, true);
        }
    }
}
