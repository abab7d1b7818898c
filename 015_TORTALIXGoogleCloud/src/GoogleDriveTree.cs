/*
 * Tree node whose CreateNewChild makes every child a GoogleDriveTree, so node casts in
 * GoogleDriveClient's path lookup succeed; nodes display their Drive names.
 */
namespace TORTALIX.GoogleCloud
{
  class GoogleDriveTree : TORTALIX.General.Tree<GoogleDriveTreeNodeInfo>
  {
    public GoogleDriveTree(GoogleDriveTreeNodeInfo RootDir) : base(RootDir)
    { }

    public override string ValueToString()
    {
      return Value.Name;
    }

    protected override TORTALIX.General.Tree<GoogleDriveTreeNodeInfo> CreateNewChild(GoogleDriveTreeNodeInfo Value)
    {
      return new GoogleDriveTree(Value);
    }

  }
}
