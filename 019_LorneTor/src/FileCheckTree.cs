namespace LorneTor;

using System;
using System.Collections.Generic;
using System.IO;
using TORTALIX.General;

/// <summary>
/// A file listing tree that can be used to select files individually.
/// Storing the status and choices for the provided files and folders.
/// </summary>
public class FileCheckTree : Tree<FileCheckTreeNodeInfo>, ISupportsObjectGenericSerializer, ICloneable
{
    /// <summary>
    /// The tree holds only paths that carry a setting, plus the folders leading to them. Unlisted
    /// paths take their status from their nearest listed ancestor.
    /// </summary>
    public FileCheckTree(FileCheckTreeNodeInfo RootDir)
        : base(RootDir)
    {
    }

    public FileCheckTree(ObjectGenericDeSerializer DeSerializer)
    {
        GenericDeSerialize(DeSerializer);
    }

    protected override Tree<FileCheckTreeNodeInfo> CreateNewChild(FileCheckTreeNodeInfo Value)
    {
        return new FileCheckTree(Value);
    }

    protected override FileCheckTreeNodeInfo ValueFromString(string Text)
    {
        return new FileCheckTreeNodeInfo(Text);
    }

    /// <summary>
    /// Paths given to the tree are built with FileTools.CombinePath, so they use the system's
    /// separator.
    /// </summary>
    protected override string GetDefaultDelimiter()
    {
        return System.IO.Path.DirectorySeparatorChar.ToString();
    }

    /// <summary>
    /// Calculates the checked status for a given path by searching the tree.
    /// </summary>
    /// <param name="Path">The path to check the status for.</param>
    /// <returns>The checked status which indicates whether the path is checked or partially checked.</returns>
    public FileCheckedStatus GetCheckedStatus(string Path)
    {
        bool IsOnlyLeaf = false;

        // Uses the nearest existing node covering the path. IsOnlyLeaf tells whether the match was
        // the path itself or a covering ancestor.
        FileCheckTree Node = (FileCheckTree)FindNodeFromPath(Path, true, true, true, out IsOnlyLeaf);

        // With no explicit setting anywhere on the path, the default is Checked.
        FileCheckedStatus CheckedStatus = FileCheckedStatus.Checked;
        // Walks the path from the root downward, so the deepest explicit setting wins. A node with
        // nothing set keeps the inherited value.
        foreach (FileCheckTree FileNode in Node.NodesInPath(true))
        {
            if (FileNode.Value.Checked)
            {
                CheckedStatus = FileCheckedStatus.Checked;
            }
            else if (FileNode.Value.UnChecked)
            {
                CheckedStatus = FileCheckedStatus.UnChecked;
            }
        }

        // Check if there are any unchecked children
        if (!IsOnlyLeaf)
        {
            // A descendant set to the opposite state makes the result partial. Only the first
            // contrary child matters, so the loop stops there.
            foreach (FileCheckTree FileNode in Node.AllChildren())
            {
                if (CheckedStatus == FileCheckedStatus.Checked)
                {
                    if (FileNode.Value.UnChecked)
                    {
                        CheckedStatus = FileCheckedStatus.CheckedPartially;
                        break;
                    }
                }
                else if (FileNode.Value.Checked)
                {
                    {
                        CheckedStatus = FileCheckedStatus.UnCheckedPartially;
                        break;
                    }
                }
            }
        }

        return CheckedStatus;
    }

    /// <summary>
    /// Set the status of an item in the tree. There are three possible settings.
    /// <list type="number">
    /// <item>Must be Checked.</item>
    /// <item>Must not be Checked.</item>
    /// <item>Can be Checked.</item>
    /// </list>
    /// Setting the status can force new nodes to be added the the tree.
    /// </summary>
    internal void SetChecked(string Path)
    {
        //
        // If there is a node, or node that covers the path then remove it,
        // since we have lost interest in the 'UnChecked' item.
        //
        FileCheckTree Node = (FileCheckTree)FindNodeFromPath(Path, true, true);
        // Clearing the opposite flag first may be enough, because the path can already inherit
        // Checked from above. In that case no new node is added.
        if ((Node != null) && Node.Value.UnChecked)
        {
            Node.Value.UnChecked = false;
            if (Node.Children.Count == 0)
            {
                // Removes the now empty node, and any empty parents, so the saved tree stays
                // minimal.
                DeleteAboveWithNoSettings(Node);
            }
            // If the parent is checked (including when all or some children are checked), 
            // the path must be checked since we cant specify a none selection,
            // therefore we can ignore the request.
            if (GetCheckedStatus(Path) == FileCheckedStatus.Checked
                || GetCheckedStatus(Path) == FileCheckedStatus.CheckedPartially)
            {
                // Status is queried after clearing, so an inherited Checked stops here without
                // forcing a node.
                return;
            }
        }
        //
        // Go back into the tree, and set the status of the node.
        //
        Node = (FileCheckTree)ForcePath(Path);
        Node.Value.Checked = true;
    }

    /// <summary>
    /// Set the status of an item in the tree. There are three possible settings.
    /// <list type="number">
    /// <item>Must be Checked.</item>
    /// <item>Must not be Checked.</item>
    /// <item>Can be Checked.</item>
    /// </list>
    /// Setting the status can force new nodes to be added the the tree.
    /// </summary>
    internal void SetUnChecked(string Path)
    {
        //
        // If there is a node, or node that covers the path then remove it,
        // since we have lost interest in the 'Checked' item.
        //
        FileCheckTree Node = (FileCheckTree)FindNodeFromPath(Path, true, true);
        // Mirror of SetChecked: if clearing Checked leaves the path inheriting UnChecked, no node
        // is added.
        if ((Node != null) && Node.Value.Checked)
        {
            Node.Value.Checked = false;
            if (Node.Children.Count == 0)
            {
                DeleteAboveWithNoSettings(Node);
            }
            // If the path is now unchecked (including when some children are checked),
            // there is nothing more to set, therefore we can ignore the request.
            if (GetCheckedStatus(Path) == FileCheckedStatus.UnChecked
                || GetCheckedStatus(Path) == FileCheckedStatus.UnCheckedPartially)
            {
                return;
            }
        }
        //
        // Go back into the tree, and set the status of the node.
        //
        Node = (FileCheckTree)ForcePath(Path);
        Node.Value.UnChecked = true;
    }

    /// <summary>
    /// Remove all nodes above the given Node that have no settings.
    /// </summary>
    private void DeleteAboveWithNoSettings(FileCheckTree Node)
    {
        // Stops at the root, which is never deleted, and at the first node that still carries a
        // setting or has a set child.
        while (!Node.IsRoot && Node.NothingSet)
        {
            FileCheckTree ParentNode = (FileCheckTree)Node.Parent;
            Node.Delete(false);
            Node = ParentNode;
        }
    }

    /// <summary>
    /// Are there no settings for the Node or its children?
    /// </summary>
    public bool NothingSet
    {
        get
        {
            // Looks at the node and, recursively, all of its descendants.
            if (!Value.NothingSet)
            {
                return false;
            }
            foreach (FileCheckTree Node in this.Children)
            {
                if (!Node.NothingSet)
                {
                    return false;
                }
            }
            return Value.NothingSet;
        }
    }

    /// <summary>
    /// Delete the tree node with the given path.
    /// This will also delete any directories above that no longer
    /// have children, so we dont save things we dont need.
    /// </summary>
    public bool DeleteFile(string Path)
    {
        // Find the Node
        FileCheckTree Node = (FileCheckTree)FindNodeFromPath(Path, true, true);
        if (Node == null)
        {
            return false;
        }
        // Parent is captured before Delete, which detaches the node.
        FileCheckTree Parent = (FileCheckTree)Node.Parent;

        // Remove the file
        Node.Delete(false);

        // The parent may have been kept only for this child, so empty ancestors are pruned too.
        DeleteAboveWithNoSettings(Parent);

        return true;
    }

    /// <summary>
    /// Delete the nodes with files that no longer exist.
    /// </summary>
    public bool DeleteFilesThatNoLongerExist(string ParentDirPath, Dictionary<string, bool> CurrentFiles)
    {
        // Find the parent node
        FileCheckTree ParentNode = (FileCheckTree)FindNodeFromPath(ParentDirPath, true, true);
        if (ParentNode == null)
        {
            return false;
        }

        bool Changed = false;
        // Delete the files in the parent node that no longer exist
        foreach (FileCheckTree Node in ParentNode.ChildrenBackwards())
        {
            // CurrentFiles must be keyed by lower-case names, or every child counts as missing.
            if (!CurrentFiles.ContainsKey(Node.Value.FileName.ToLower()))
            {
                Node.Delete(false);
                Changed = true;
            }
        }

        if (ParentNode.Children.Count == 0)
        {
            DeleteAboveWithNoSettings(ParentNode);
        }

        return Changed;
    }

    /// <summary>
    /// Renames the file at the given path to the new file name.
    /// </summary>
    /// <param name="Path">The path of the file to rename.</param>
    /// <param name="NewFileName">The new file name to set for the file.</param>
    /// <returns>True if the file is successfully renamed, false otherwise.</returns>
    public bool RenameFile(string Path, string NewFileName)
    {
        FileCheckTree Node = (FileCheckTree)FindNodeFromPath(Path, true, true);
        if (Node == null)
        {
            return false;
        }
        // Changes only the stored name; the node stays under the same parent, and its settings and
        // children are kept.
        Node.Value.FileName = NewFileName;
        return true;
    }

    /// <summary>
    /// Serializes the file check tree using the provided serializer.
    /// </summary>
    /// <param name="Serializer">The serializer to use for the serialization process.</param>
    public void GenericSerialize(ObjectGenericSerializer Serializer)
    {
        // Layout is a "FileCheckTree" section holding an optional node-info section, then an
        // optional "Children" section of nested "FileCheckTree" sections. GenericDeSerialize
        // expects the same names.
        Serializer.StartSection("FileCheckTree");
        if (this.Value != null)
        {
            this.Value.GenericSerialize(Serializer);
        }
        if (this.HasChildren)
        {
            Serializer.StartSection("Children");
            foreach (FileCheckTree Node in this.Children)
            {
                Node.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
        }
        Serializer.EndSection();
    }

    /// <summary>
    /// Generically deserializes the tree from a serialized format.
    /// </summary>
    /// <param name="DeSerializer">The deserializer used to read the serialized data.</param>
    public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
    {
        DeSerializer.ReadSectionStart("FileCheckTree");

        // Peeks without consuming, so each branch reads its own section start. Loose values at
        // this level throw.
        for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
        {
            switch (Item.Type)
            {
                case ObjectGenericDeSerializerItemType.StartSection:
                    if (Item.Name == "FileCheckTreeNodeInfo")
                    {
                        this.Value = new FileCheckTreeNodeInfo(DeSerializer);
                    }
                    else if (Item.Name == "Children")
                    {
                        DeSerializeChildren(DeSerializer);
                    }
                    else
                    {
                        // Read and discard the section
                        DeSerializer.ReadItem();
                        // Unknown sections are skipped whole, so data written by other versions
                        // with extra sections still loads.
                        DeSerializer.ReadPastEndSection();
                    }
                    break;
                default:
                    throw new Exception("Invalid item type");
            }
        }

        // Read the ending section
        DeSerializer.ReadItem();
    }

    /// <summary>
    /// Deserializes the children of the file check tree from the provided deserializer.
    /// </summary>
    /// <param name="DeSerializer">The deserializer used to read the serialized data.</param>
    private void DeSerializeChildren(ObjectGenericDeSerializer DeSerializer)
    {
        DeSerializer.ReadSectionStart("Children");

        for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
        {
            switch (Item.Type)
            {
                case ObjectGenericDeSerializerItemType.StartSection:
                    if (Item.Name == "FileCheckTree")
                    {
                        // Each child section is read recursively by the deserializing constructor.
                        this.AppendChild(new FileCheckTree(DeSerializer));
                    }
                    else
                    {
                        // Read and discard the section
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                    }
                    break;
                default:
                    throw new Exception("Invalid item type");
            }
        }

        // Read the ending section
        DeSerializer.ReadItem();
    }

    /// <summary>
    /// Clones the FileCheckTree object.
    /// </summary>
    /// <returns>The cloned FileCheckTree object.</returns>
    public object Clone()
    {
        // Deep copy: node info and every child are cloned, so changes to the copy never reach this
        // tree. Value must not be null.
        FileCheckTree NewNode = new FileCheckTree((FileCheckTreeNodeInfo)this.Value.Clone());

        foreach (FileCheckTree Child in this.Children)
        {
            NewNode.AppendChild((FileCheckTree)Child.Clone());
        }

        return NewNode;
    }
}
