/*
 * Builds tree cells for sync rows by column caption: the Name, Action and Archive columns get
 * their own painting widgets, and every other column falls back to the base widget. Each custom
 * widget receives the row's item cast to SyncTree.
 */
using System;
using System.Windows.Forms;
using TORTALIX.WinTree;
using Infralution.Controls.VirtualTree;
using LorneTor;
using TORTALIX.General;

namespace TorteNor
{
    public class SyncDisplayTree : AdvancedVirtualTree
    {
        private Side _PrimarySide;

        public Side PrimarySide
        {
            get
            {
                return this._PrimarySide;
            }
            set
            {
                this._PrimarySide = value;
            }
        }

        /// <summary>
        /// PrimarySide is handed over when the widget is created, so changing it later affects only
        /// widgets created after the change.
        /// </summary>
        protected override CellWidget CreateCellWidget(RowWidget rowWidget, Column column)
        {
            if (column.Caption == "Name")
                return new SyncNameCellWidget(rowWidget, column, PrimarySide, (SyncTree)rowWidget.Row.Item);
            else if (column.Caption == "Action")
                return new SyncActionCellWidget(rowWidget, column, (SyncTree)rowWidget.Row.Item);
            else if (column.Caption == "Archive")
                return new SyncArchiveCellWidget(rowWidget, column, (SyncTree)rowWidget.Row.Item);

            return base.CreateCellWidget(rowWidget, column);
        }
    }
}
