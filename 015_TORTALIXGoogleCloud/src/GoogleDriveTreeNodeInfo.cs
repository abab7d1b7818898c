/*
 * Read-only pair of a Drive item's name and id, held in each cache tree node; its string form is
 * the name.
 */
namespace TORTALIX.GoogleCloud
{
  class GoogleDriveTreeNodeInfo
  {
    private string _Name;
    private string _Id;

    public GoogleDriveTreeNodeInfo(string Name, string Id)
    {
      _Name = Name;
      _Id = Id;
    }
    public string Name { get { return _Name; } }
    public string Id { get { return _Id; } }
    public override string ToString()
    {
      return Name;
    }
  }
}
