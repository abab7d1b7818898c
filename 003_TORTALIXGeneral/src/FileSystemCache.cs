using System;
using System.Collections.Generic;
using System.IO;

namespace TORTALIX.General
{
  /// <summary>
  /// Cache files that have been read from disk for faster file dialogs
  /// 
  /// The cache is stored as a tree of DirectoryListItem objects read from disk
  /// </summary>
  public class FileSystemCache
  {
    /// <summary>
    /// tree of of files read from the disk
    /// </summary>
    private FileSystemTree _Tree;

    /// <summary>
    /// The paths that have been invalidated and haven't yet been read from the disk again
    /// </summary>
    SortedSet<string> _InvalidatedPaths = new SortedSet<string>();

    /// <summary>
    /// Constructor
    /// </summary>
    public FileSystemCache()
    {
      Clear();
    }

    /// <summary>
    /// The paths that have been invalidated and haven't yet been read from the disk again
    /// </summary>
    public SortedSet<string> InvalidatedPaths
    {
      get { return _InvalidatedPaths; }
    }

    /// <summary>
    /// Clear the cache
    /// </summary>
    public void Clear()
    {
      // A fresh root node plus cleared invalidations means every directory must be read from disk
      // again. Paths are kept below this root, split on the separator FileTools builds them with.
      _Tree = new FileSystemTree(new FileSystemTreeNodeInfo(new DirectoryListItem("root")));
      ClearInvalidatedPaths();
    }

    /// <summary>
    /// Clear the invalidated paths
    /// </summary>
    public void ClearInvalidatedPaths()
    {
      _InvalidatedPaths.Clear();
    }

    /// <summary>
    /// Has a dir been read?
    /// </summary>
    /// <param name="DirPath"></param>
    /// <returns></returns>
    public bool HasDirBeenRead(string DirPath)
    {
      // Returns false when the path is not in the tree, so unknown directories count as unread.
      var TreeNode = (FileSystemTree)_Tree.FindNodeFromPath(DirPath, true, false, false, Path.DirectorySeparatorChar.ToString());
      if (TreeNode != null)
        return TreeNode.Value.Read;
      else
        return false;
    }

    /// <summary>
    /// Invalidate a path so it is read from disk again
    /// 
    /// Sets the read flag to false for DirPath, or removes DirPath and its sub dirs from the cache if IncludeChildren is set
    /// </summary>
    /// <param name="DirPath"></param>
    public void InvalidatePath(string DirPath, bool IncludeChildren = false)
    {
      if (IncludeChildren)
      {
        // With children, the subtree is removed entirely and its size is taken off the ancestors,
        // but the path is not added to InvalidatedPaths.
        DeleteItem(DirPath);
      }
      else
      {
        var TreeNode = (FileSystemTree)_Tree.FindNodeFromPath(DirPath, true, false, false, Path.DirectorySeparatorChar.ToString());
        if (TreeNode != null)
        {
          // invalidate it
          TreeNode.Value.Read = false;
          // Only nodes already in the tree are recorded, and each path is added once.
          if (!_InvalidatedPaths.Contains(DirPath))
            _InvalidatedPaths.Add(DirPath);
        }
      }

    }

    /// <summary>
    /// Add a path to the cache
    /// </summary>
    /// <param name="DirPath"></param>
    /// <param name="Items"></param>
    public void AddDir(string DirPath, IEnumerable<DirectoryListItem> Items)
    {
      // Reading the directory makes it valid again, so any pending invalidation is dropped.
      _InvalidatedPaths.Remove(DirPath);

      // add the dir, if it doesn't exist
      var TreeNode = (FileSystemTree)_Tree.ForcePath(DirPath, false, Path.DirectorySeparatorChar.ToString(), out _);
      // The old total is kept so the change can be passed up to the ancestors further down.
      var OldSize = TreeNode.Value.Item.Info.Size;

      // If we're updating a dir, it may already have subdirs, we'll check for this further down and preserve their directory sizes
      var OldDirSizes = new Dictionary<FileSystemTree, FileInfoCache>();
      // A listing entry only carries the subdirectory's own size, so the sizes already totalled
      // from earlier reads are saved here and restored after UpdateChildren.
      foreach (FileSystemTree Child in TreeNode.Children)
        if (Child.Value.Item.Info.Directory)
          OldDirSizes.Add(Child, Child.Value.Item.Info);

      // add the items in this dir to the dir
      var NodeItemInfos = new List<FileSystemTreeNodeInfo>();
      foreach (var FileItem in Items)
      {
        NodeItemInfos.Add(new FileSystemTreeNodeInfo(FileItem));
      }
      TreeNode.UpdateChildren(NodeItemInfos);

      // recalculate the size of this node, and restore the dir sizes of the children
      var NewSize = 0L;
      foreach (FileSystemTree Child in TreeNode.Children)
      {
        FileInfoCache Size;
        if (Child.Value.Item.Info.Directory)
          if (OldDirSizes.TryGetValue(Child, out Size))
            // update the size of this dir because we want to retain the dir sizes we read
            Child.Value.Item.Info.Size = Size.Size;
        NewSize += Child.Value.Item.Info.Size;
      }

      // work out the change in this node's size; we'll need to update the nodes in the path
      var SizeChange = NewSize - OldSize;

      // fix all the dir sizes
      foreach (FileSystemTree Ancestor in TreeNode.NodesInPath(true))
      {
        Ancestor.Value.Item.Info.Size += SizeChange;
      }

      // this dir has now been read
      TreeNode.Value.Read = true;
    }

    /// <summary>
    /// Delete the information for a file from the cache
    /// </summary>
    /// <param name="FilePath"></param>
    public void DeleteItem(string FilePath)
    {
      var TreeNode = (FileSystemTree)_Tree.FindNodeFromPath(FilePath, true, false, false, Path.DirectorySeparatorChar.ToString());
      if (TreeNode != null)
      {
        // This size already includes all descendants, so one subtraction per ancestor keeps the
        // totals right.
        var Size = TreeNode.Value.Item.Info.Size;

        // fix the sizes
        foreach (FileSystemTree Ancestor in TreeNode.NodesInPath(true))
        {
          Ancestor.Value.Item.Info.Size -= Size;
        }

        // delete the node
        TreeNode.Delete(false);
      }
    }

    /// <summary>
    /// Get a list of files for a DirPath from the cache
    /// </summary>
    /// <param name="DirPath"></param>
    /// <param name="FileIncludePatterns"></param>
    /// <param name="FileExcludePatterns"></param>
    /// <returns></returns>
    public IEnumerable<DirectoryListItem> DirectoryGetList(string DirPath, string FileIncludePatterns = "*.*", string FileExcludePatterns = "")
    {
      var TreeNode = (FileSystemTree)_Tree.FindNodeFromPath(DirPath, true, false, false, Path.DirectorySeparatorChar.ToString());
      if (TreeNode != null)
      {
        foreach (FileSystemTree Child in TreeNode.Children)
        {
          var Item = Child.Value.Item;

          // filter out unwanted files
          if (FileTools.FilePatternsMatch(FileIncludePatterns, Item.FileName) && !FileTools.FilePatternsMatch(FileExcludePatterns, Item.FileName))
            yield return Item;
        }
      }

    }
  }
}
