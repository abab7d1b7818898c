/*
 * Holds what the history records for one item: the two-sided directory item, the action applied to
 * it and whether it was archived. ActionNotes and ArchivedNotes turn these values into readable
 * text. GenericSerialize and GenericDeSerialize store them as an "HTNodeInfo" section nested
 * inside a HistoryTree node.
 */
using System;
using System.Text;
using TORTALIX.General;

namespace LorneTor
{
    public class HistoryTreeNodeInfo : ISupportsObjectGenericSerializer
    {
        #region "Private Member Variables"
        private DualDirectoryListItem _Item;
        private SyncActionType _Action;
        private bool _Archived;
        #endregion

        #region "Constructors"
        /// <summary>
        /// Item stays null here, so ActionNotes and GenericSerialize throw until Item is set.
        /// </summary>
        public HistoryTreeNodeInfo()
        {
        }

        public HistoryTreeNodeInfo(DualDirectoryListItem Item)
        {
            _Item = Item;
        }

        /// <summary>
        /// Reads the node from a deserializer positioned at an "HTNodeInfo" section start.
        /// </summary>
        public HistoryTreeNodeInfo(ObjectGenericDeSerializer DeSerializer)
        {
            GenericDeSerialize(DeSerializer);
        }

        /// <summary>
        /// Keeps the result of Item.Clone() rather than the caller's reference, so the node does
        /// not hold the caller's object.
        /// </summary>
        public HistoryTreeNodeInfo(DualDirectoryListItem Item, SyncActionType Action, bool Archived)
        {
            _Item = (DualDirectoryListItem)Item.Clone();
            _Action = Action;
            _Archived = Archived;
        }
        #endregion

        #region "Public Properties"
        public DualDirectoryListItem Item
        {
            get { return _Item; }
            set { _Item = value; }
        }

        public SyncActionType Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        /// <summary>
        /// Builds one sentence from three parts: folder or file, the side it existed on, and the
        /// action. For example, a file on the left with CopyLeftToRight gives "File existed on left
        /// side and was copied from left to right". Throws for any other side, such as None, and
        /// for any action not listed, including the delete-stage move values.
        /// </summary>
        public String ActionNotes
        {
            get
            {
                StringBuilder SB = new StringBuilder();

                if (Item.Directory)
                {
                    SB.Append("Folder");
                }
                else
                {
                    SB.Append("File");
                }
                SB.Append(" existed on ");

                switch (Item.Side)
                {
                    case Side.Both:
                        SB.Append("both sides");
                        break;
                    case Side.Left:
                        SB.Append("left side");
                        break;
                    case Side.Right:
                        SB.Append("right side");
                        break;
                    default:
                        throw new Exception("Invalid side");
                }
                SB.Append(" and ");

                switch (Action)
                {
                    case SyncActionType.CopyLeftToRight:
                        SB.Append("was copied from left to right");
                        break;
                    case SyncActionType.CopyRightToLeft:
                        SB.Append("was copied from right to left");
                        break;
                    case SyncActionType.StampLeftToRight:
                        SB.Append("time stamp only was copied from left to right");
                        break;
                    case SyncActionType.StampRightToLeft:
                        SB.Append("time stamp only was copied from right to left");
                        break;
                    case SyncActionType.MoveLeftToRight:
                        SB.Append("was moved from left to right");
                        break;
                    case SyncActionType.MoveRightToLeft:
                        SB.Append("was moved from right to left");
                        break;
                    case SyncActionType.Delete:
                        SB.Append("was deleted");
                        break;
                    default:
                        throw new Exception("Invalid Action");
                }

                return SB.ToString();
            }
        }

        public bool Archived
        {
            get { return _Archived; }
            set { _Archived = value; }
        }

        /// <summary>
        /// The text comes from SyncArchive.ArchivedNotes, which receives this whole node.
        /// </summary>
        public String ArchivedNotes
        {
            get
            {
                return SyncArchive.ArchivedNotes(this);
            }
        }
        #endregion

        public override string ToString()
        {
            // Any ToString call throws; display text comes from ActionNotes and ArchivedNotes.
            throw new Exception("HistoryTree.ToString should not be used");
        }

        #region ISupportsObjectGenericSerializer Members
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("HTNodeInfo");

            this.Item.GenericSerialize(Serializer);
            Serializer.NameValue("Action", this.Action.ToString());
            // Archived is written only when true; on reading, a missing entry leaves the field at
            // its default of false.
            if (this.Archived)
            {
                Serializer.NameValue("Archived", this.Archived.ToString());
            }

            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("HTNodeInfo");

            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();

            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        // The directory item is read from its own "DualDirItem" section, and any
                        // other section is skipped whole.
                        if (Item.Name == "DualDirItem")
                        {
                            this.Item = new DualDirectoryListItem(DeSerializer);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Name-value items are consumed here and then matched by name;
                        // unrecognised names are read and ignored.
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Action")
                        {
                            // The text must be a SyncActionType member name, as written by
                            // Action.ToString(); otherwise Enum.Parse throws.
                            this.Action = (SyncActionType)System.Enum.Parse(typeof(SyncActionType), Item.ValueAsString);
                        }
                        else if (Item.Name == "Archived")
                        {
                            Archived = Item.ValueAsBool;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }

                Item = DeSerializer.PeekItem();
            }

            // Consumes the closing marker of the "HTNodeInfo" section.
            DeSerializer.ReadEndSection();
        }
        #endregion
    }
}
