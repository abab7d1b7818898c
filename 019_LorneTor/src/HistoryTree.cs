/*
 * Records, as a tree that mirrors the synced folders, what a sync did to each item, and rebuilds
 * each item's path on either side. AddSyncTreeItem walks a SyncTree node's path from the root. It
 * reuses children found by FindFile and creates missing ones through AddSyncNode, which keeps
 * siblings ordered by name and folds the sync flags into one saved action. Nodes are stored as
 * nested "HistoryTree" sections and read back recursively by the deserializing constructor.
 */
using System;
using TORTALIX.General;

namespace LorneTor
{
    public class HistoryTree : Tree<HistoryTreeNodeInfo>, ISupportsObjectGenericSerializer
    {
        public HistoryTree(HistoryTreeNodeInfo RootDir) : base(RootDir)
        {
        }

        /// <summary>
        /// The base tree starts empty, and this node's value and children are read from the stream,
        /// which must be at a "HistoryTree" section start.
        /// </summary>
        public HistoryTree(ObjectGenericDeSerializer DeSerializer)
        {
            GenericDeSerialize(DeSerializer);
        }

        protected override Tree<HistoryTreeNodeInfo> CreateNewChild(HistoryTreeNodeInfo Value)
        {
            return new HistoryTree(Value);
        }

        protected override HistoryTreeNodeInfo ValueFromString(string Text)
        {
            throw new NotSupportedException();
        }

        public string LeftPath(bool IncludeRoot)
        {
            return FilePath(Side.Left, IncludeRoot);
        }

        public string LeftPath()
        {
            return LeftPath(true);
        }

        public string RightPath(bool IncludeRoot)
        {
            return FilePath(Side.Right, IncludeRoot);
        }

        public string RightPath()
        {
            return RightPath(true);
        }

        /// <summary>
        /// Joins this node's name for the given side onto its parent's path, recursing upward. With
        /// IncludeRoot false the recursion stops below the root: for root "C:\Data", folder "Docs"
        /// and file "a.txt", the file gives "Docs" combined with "a.txt", and with it true all
        /// three are joined. Called on the root itself, it returns the root's name either way.
        /// </summary>
        public string FilePath(Side Side, bool IncludeRoot)
        {
            if (!IsRoot)
            {
                if (IncludeRoot || !Parent.IsRoot)
                {
                    return FileTools.CombinePath(((HistoryTree)Parent).FilePath(Side, IncludeRoot), this.Value.Item.GetFileName(Side));
                }
            }

            return Value.Item.GetFileName(Side);
        }

        /// <summary>
        /// Looks only at direct children and matches names exactly, case included; returns the
        /// first hit or null.
        /// </summary>
        public HistoryTree FindFile(Side PrimarySide, string FileName)
        {
            foreach (HistoryTree n in Children)
            {
                if (n.Value.Item.GetFileName(PrimarySide) == FileName)
                {
                    return n;
                }
            }

            return null;
        }

        /// <summary>
        /// Always starts from the root, whichever node it is called on. It moves one level down for
        /// each node from NodesInPath and creates a child only where no existing child has that
        /// name.
        /// </summary>
        public void AddSyncTreeItem(Side PrimarySide, SyncTree Item)
        {
            HistoryTree HTN = (HistoryTree)Root;

            foreach (SyncTree n in Item.NodesInPath(false))
            {
                HistoryTree FoundNode = HTN.FindFile(PrimarySide, n.Value.Item.GetFileName(PrimarySide));
                if (FoundNode == null)
                {
                    HTN = HTN.AddSyncNode(PrimarySide, n);
                }
                else
                {
                    HTN = FoundNode;
                }
            }
        }

        private HistoryTree AddSyncNode(Side PrimarySide, SyncTree SyncNode)
        {

            // Stage variants of a move are saved as the plain move, and a set Delete flag replaces
            // any action with Delete.
            SyncActionType SaveAction = SyncNode.Value.Action;

            switch (SaveAction)
            {
                case SyncActionType.MoveLeftToRightDeleteStage:
                    SaveAction = SyncActionType.MoveLeftToRight;
                    break;
                case SyncActionType.MoveRightToLeftDeleteStage:
                    SaveAction = SyncActionType.MoveRightToLeft;
                    break;
            }

            if (SyncNode.Value.Delete)
            {
                SaveAction = SyncActionType.Delete;
            }

            // Finds the insert position: the new node goes before the first child whose uppercased
            // name compares with result 1. Folders are compared only with folders, and files with
            // every child; if none qualifies, the node is appended at the end.
            foreach (HistoryTree HTN in Children)
            {
                if (HTN.Value.Item.Directory == SyncNode.Value.Item.Directory || !SyncNode.Value.Item.Directory)
                {
                    int Compare = StrTools.CompareExact(HTN.Value.Item.GetFileName(PrimarySide).ToUpper(), SyncNode.Value.Item.GetFileName(PrimarySide).ToUpper());
                    // Equal uppercased names mean the item is already present, and that is
                    // reported by throwing.
                    if (Compare == 0)
                    {
                        throw new Exception("Item already added");
                    }
                    else if (Compare == 1)
                    {
                        // Inserting at the existing child's index places the new node just ahead
                        // of it. Archived is true only when the sync node's Archive is Yes.
                        return (HistoryTree)HTN.Parent.InsertChild(HTN.Index, new HistoryTreeNodeInfo(SyncNode.Value.Item, SaveAction, SyncNode.Value.Archive == SyncArchiveType.Yes));
                    }
                }
            }

            return (HistoryTree)AppendChild(new HistoryTreeNodeInfo(SyncNode.Value.Item, SaveAction, SyncNode.Value.Archive == SyncArchiveType.Yes));
        }

        #region ISupportsObjectGenericSerializer Members
        /// <summary>
        /// Writes the node info only when present and the Children section only when there are
        /// children; GenericDeSerialize accepts either being absent.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("HistoryTree");

            if (Value != null)
            {
                Value.GenericSerialize(Serializer);
            }

            if (HasChildren)
            {
                Serializer.StartSection("Children");

                foreach (HistoryTree HTN in Children)
                {
                    HTN.GenericSerialize(Serializer);
                }

                Serializer.EndSection();
            }

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("HistoryTree");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            // Reads until the section's end marker. Unknown sections are skipped whole, and any
            // item that is not a section start throws.
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "HTNodeInfo")
                        {
                            this.Value = new HistoryTreeNodeInfo(DeSerializer);
                        }
                        else if (Item.Name == "Children")
                        {
                            DeSerializeChildren(DeSerializer);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            // Consumes the end marker the loop stopped at, leaving the reader just past this node.
            DeSerializer.ReadItem();

        }

        private void DeSerializeChildren(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Children");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "HistoryTree")
                        {
                            // Each child's constructor reads its own "HistoryTree" section, so the
                            // recursion follows the nesting in the stream.
                            AppendChild(new HistoryTree(DeSerializer));
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            DeSerializer.ReadItem();

        }
        #endregion
    }
}
