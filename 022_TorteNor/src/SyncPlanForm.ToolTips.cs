/*
 * Shows custom tooltips for the action and archive columns of two virtual trees through one shared
 * tooltip control. Each hover handler turns off the tree's own tooltip, fills the shared title and
 * body fields, raises _ShowListToolTip and asks sttList to show at the cursor. A display handler
 * copies those fields into the tooltip and cancels any display requested while the flag is down.
 * The flag is cleared in a finally block right after each show call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORTALIX.Company;
using TORTALIX.WinControls;
using TORTALIX.WinTree;
using LorneTor;
using DevComponents.DotNetBar;
using Infralution.Controls.VirtualTree;

namespace TorteNor
{
	public partial class SyncPlanForm : SubForm
	{
		private void vtSyncTree_BeforeShowToolTip(object Sender, AdvancedVirtualTreeBeforeShowToolTipEventArgs e)
		{
			SyncTree tn = (SyncTree)vtSyncTree.HoveredItem;
			if (tn != null)
			{
				if (vtSyncTree.HoveredColumn == this.tcAction)
				{
					// The built-in tooltip is turned off for this column even when no action note
					// is shown; other columns keep it.
					e.CanShowToolTip = false;
					if (tn.Value.Action != SyncActionType.None)
					{
						// Raised only for the show call, so the display handler lets this one
						// through; the finally block lowers it even if showing throws.
						_ShowListToolTip = true;
						try
						{
							Point ptLoc = Cursor.Position;
							// Cursor.Position is in screen coordinates; a cursor at (200,150) puts
							// the tooltip at (210,160).
							ptLoc.Offset(new Point(10, 10));

							_ListToolTipTitle = HardCoded.SyncPlan_ActionToolTip;
							_ListToolTipText = tn.Value.ActionNotes;
							sttList.ShowTooltip(vtSyncTree, ptLoc);
						}
						finally
						{
							_ShowListToolTip = false;
						}
					}
				}
				else if (vtSyncTree.HoveredColumn == this.tcArchive)
				{
					e.CanShowToolTip = false;
					string sToolTip = tn.Value.ArchiveNotes;
					// An empty archive note opens no tooltip.
					if (sToolTip != string.Empty)
					{
						_ShowListToolTip = true;
						try
						{
							Point ptLoc = Cursor.Position;
							ptLoc.Offset(new Point(10, 10));

							_ListToolTipTitle = HardCoded.SyncPlan_ArchiveToolTip;
							_ListToolTipText = sToolTip;
							sttList.ShowTooltip(vtSyncTree, ptLoc);
						}
						finally
						{
							_ShowListToolTip = false;
						}
					}

				}
			}
		}

		private void vtSyncTree_BeforeHideToolTip(object sender, EventArgs e)
		{
			sttList.HideTooltip();
		}

		private void vtSyncList_BeforeShowToolTip(object Sender, AdvancedVirtualTreeBeforeShowToolTipEventArgs e)
		{
			SyncTree tn = (SyncTree)this.vtSyncList.HoveredItem;
			if (tn != null)
			{
				if (this.vtSyncList.HoveredColumn == this.tcListAction)
				{
					if (tn.Value.Action != SyncActionType.None)
					{
						_ShowListToolTip = true;
						try
						{
							Point ptLoc = Cursor.Position;
							ptLoc.Offset(new Point(10, 10));

							_ListToolTipTitle = HardCoded.SyncPlan_ActionToolTip;
							_ListToolTipText = tn.Value.ActionNotes;
							sttList.ShowTooltip(this.vtSyncList, ptLoc);
						}
						finally
						{
							_ShowListToolTip = false;
						}
					}
				}
				else if (this.vtSyncList.HoveredColumn == this.tcListArchive)
				{
					string sToolTip = tn.Value.ArchiveNotes;
					if (sToolTip != string.Empty)
					{
						_ShowListToolTip = true;
						try
						{
							Point ptLoc = Cursor.Position;
							ptLoc.Offset(new Point(10, 10));

							_ListToolTipTitle = HardCoded.SyncPlan_ArchiveToolTip;
							_ListToolTipText = sToolTip;
							sttList.ShowTooltip(this.vtSyncList, ptLoc);
						}
						finally
						{
							_ShowListToolTip = false;
						}
					}

				}
			}
			// Runs on every hover, including no item or another column, so this list never shows
			// its built-in tooltip.
			e.CanShowToolTip = false;

		}

		private void vtSyncList_BeforeHideToolTip(object sender, EventArgs e)
		{
			sttList.HideTooltip();
		}

		private void sstMain_BeforeTooltipDisplay(object sender, SuperTooltipEventArgs e)
		{

			// Any display requested outside the hover handlers is cancelled, though the header and
			// body are still assigned.
			if (!_ShowListToolTip) e.Cancel = true;
			e.TooltipInfo.HeaderText = _ListToolTipTitle;
			e.TooltipInfo.BodyText = _ListToolTipText;

		}

		private void lnkQuickStartGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.MainForm.ShowQuickStart();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are released only on an explicit dispose; the base call runs in both
			// cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
