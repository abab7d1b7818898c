/*
 * Pairs a directory listing item with an UpdateNow flag. Both are given at construction and can be
 * replaced later, and ToString shows the item's file name with the flag.
 */
namespace LorneTor;

public class FileSystemHistoryUpdateItem
{
    private TORTALIX.General.DirectoryListItem _Item;
    private bool _UpdateNow;

    public FileSystemHistoryUpdateItem(TORTALIX.General.DirectoryListItem Item, bool UpdateNow)
    {
        _Item = Item;
        _UpdateNow = UpdateNow;
    }

    public TORTALIX.General.DirectoryListItem Item
    {
        get { return _Item; }
        set
        {
            _Item = value;
        }
    }

    public bool UpdateNow
    {
        get { return _UpdateNow; }
        set
        {
            _UpdateNow = value;
        }
    }

    public override string ToString()
    {
        return this.Item.FileName + " UpdateNow=" + this.UpdateNow;
    }
}
