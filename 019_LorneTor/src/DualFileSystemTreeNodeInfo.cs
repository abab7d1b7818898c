/*
 * Wraps one entry of a dual directory listing as a tree node. The side that supplies its display
 * name is fixed at construction, and the node carries a Read flag that starts false.
 */
namespace LorneTor
{
    public class DualFileSystemTreeNodeInfo
    {
        // Class members

        private Side _PrimarySide;
        private DualDirectoryListItem _Item;
        private bool _Read;

        // Constructors

        public DualFileSystemTreeNodeInfo(Side PrimarySide, DualDirectoryListItem Item)
        {
            _PrimarySide = PrimarySide;
            _Item = Item;
        }

        // Properties

        public Side PrimarySide
        {
            get { return _PrimarySide; }
        }


        public DualDirectoryListItem Item
        {
            get { return _Item; }
            set
            {
                _Item = value;
            }
        }

        public bool Read
        {
            get { return _Read; }
            set
            {
                _Read = value;
            }
        }

        // Methods

        public override string ToString()
        {
            // The label is the file name taken from the primary side of the item, so replacing
            // Item changes what the node shows.
            return Item.GetFileName(PrimarySide);
        }
    }
}
