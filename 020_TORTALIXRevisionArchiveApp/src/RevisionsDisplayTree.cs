/*
 * A virtual tree that picks a row widget for each row. Rows at level 2 get a revision row widget
 * carrying their item, and every other row gets the base widget.
 */
using Infralution.Controls.VirtualTree;
using TORTALIX.WinTree;
using TORTALIX.General;

namespace TORTALIX.RevisionArchiveApp
    {
    public class RevisionsDisplayTree : AdvancedVirtualTree
        {
        protected override RowWidget CreateRowWidget(PanelWidget PanelWidget, Row Row)
            {
            // A level-2 row's item is cast to RevisionArchiveItem, and the cast throws
            // InvalidCastException if it holds anything else.
            if (Row.Level == 2)
                {
                RevisionArchiveItem RevisionArchiveItem;

                RevisionArchiveItem = (RevisionArchiveItem)Row.Item;
                return new RevisionRowWidget(PanelWidget, Row, RevisionArchiveItem);
                }
            else
                {
                return base.CreateRowWidget(PanelWidget, Row);
                }
            }
        }
    }
