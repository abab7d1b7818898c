using TORTALIX.WinTree;
using LorneTor;
using Infralution.Controls.VirtualTree;

namespace TorteNor
{
    /// <summary>
    /// Tree control for the file list that uses FileNameWidget for the name column (tcName).
    /// </summary>
    public class DualFilesDisplayTree : AdvancedVirtualTree
    {
        private Side _PrimarySide;
        public Side PrimarySide
        {
            get { return _PrimarySide; }
            set { _PrimarySide = value; }
        }

        private ExplorerForm _ExplorerForm;
        public ExplorerForm ExplorerForm
        {
            get { return _ExplorerForm; }
            set { _ExplorerForm = value; }
        }

        protected override CellWidget CreateCellWidget(RowWidget rowWidget, Column column)
        {
            if (column.Name == "tcName")
                return new FileNameWidget(rowWidget, column, ExplorerForm, PrimarySide, (DualDirectoryListItem)rowWidget.Row.Item);
            else
                return base.CreateCellWidget(rowWidget, column);
        }
    }
}
