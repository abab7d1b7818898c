/*
 * Holds saved grid layout settings as a tree: GridInfoDictionary maps names to GridInfo, each
 * GridInfo owns a ColumnInfoDictionary, and each ColumnInfo records one column's width, position,
 * visibility and fill flag. Every node keeps a parent reference, and an added entry or a changed
 * column setting calls NotifyChanged up the chain to FormInfo. The tree is written and read with
 * the ObjectGenericSerializer scheme: each dictionary writes a Key name-value before every entry's
 * own section, and reading peeks at each item, skips unknown sections and drops unknown
 * name-values.
 */
using System;
using System.Collections.Generic;
using TORTALIX.General;

namespace TORTALIX.WinControls
{
    /// <summary>
    /// The named grids under one FormInfo; Add links each entry back here so its later changes can
    /// notify upward.
    /// </summary>
    public class GridInfoDictionary : AdvancedDictionary<string, GridInfo>, ISupportsObjectGenericSerializer
    {
        /// <summary>
        /// May be null, in which case change notices stop at this dictionary.
        /// </summary>
        private FormInfo _Parent;
        public GridInfoDictionary(FormInfo Parent)
        {
            _Parent = Parent;
        }
        internal FormInfo Parent
        {
            get
            {
                return _Parent;
            }
        }
        /// <summary>
        /// Setting value.Parent before adding lets the entry's later changes reach this dictionary,
        /// and the final NotifyChanged reports the addition itself. A null value fails at the first
        /// line.
        /// </summary>
        public override void Add(string key, GridInfo value)
        {
            value.Parent = this;
            base.Add(key, value);
            this.NotifyChanged();
        }
        internal void NotifyChanged()
        {
            if (_Parent != null)
            {
                _Parent.NotifyChanged();
            }
        }
        /// <summary>
        /// Writes a Grids section holding, for each entry, a Key name-value followed by that
        /// GridInfo's section; GenericDeSerialize depends on this pairing. Two grids, for example,
        /// give Key, GridInfo, Key, GridInfo inside Grids.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("Grids");
            foreach (KeyValuePair<string, GridInfo> ItemPair in this)
            {
                Serializer.NameValue("Key", ItemPair.Key);
                ItemPair.Value.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
        }
        /// <summary>
        /// Peeks before consuming, so that a nested reader still sees its own section start. A Key
        /// name-value sets the pending key, and the next GridInfo section uses and clears it. A
        /// GridInfo with no Key before it throws, and two Keys in a row keep only the last one.
        /// Other sections are skipped whole, other name-values are dropped, and any other item type
        /// throws.
        /// </summary>
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Grids");
            string CurKey = null;
            ObjectGenericDeSerializerItem Item;
            Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "GridInfo")
                        {
                            if (CurKey == null)
                            {
                                throw new ObjectGenericDeSerializerException("Grids: missing Key");
                            }
                            // The GridInfo constructor reads its own section. Add then notifies,
                            // so loading also raises change notices.
                            this.Add(CurKey, new GridInfo(this, DeSerializer));
                            CurKey = null;
                        }
                        else
                        {
                            // Skip the item
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Key")
                        {
                            CurKey = Item.ValueAsString;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
    /// <summary>
    /// Settings for one grid: a column dictionary keyed by column id, which every constructor
    /// creates with this object as its parent.
    /// </summary>
    public class GridInfo : ISupportsObjectGenericSerializer
    {
        private GridInfoDictionary _Parent;
        private ColumnInfoDictionary _Columns;
        /// <summary>
        /// No parent yet; GridInfoDictionary.Add supplies it.
        /// </summary>
        public GridInfo()
        {
            _Columns = new ColumnInfoDictionary(this);
        }
        public GridInfo(GridInfoDictionary Parent)
        {
            _Parent = Parent;
            _Columns = new ColumnInfoDictionary(this);
        }
        /// <summary>
        /// The parent is set before reading, so notices raised while columns are added during
        /// loading already reach it.
        /// </summary>
        public GridInfo(GridInfoDictionary Parent,ObjectGenericDeSerializer DeSerializer)
        {
            _Parent = Parent;
            _Columns = new ColumnInfoDictionary(this);
            GenericDeSerialize(DeSerializer);
        }
        internal GridInfoDictionary Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }
        internal void NotifyChanged()
        {
            if (_Parent != null)
            {
                _Parent.NotifyChanged();
            }
        }
        public ColumnInfoDictionary Columns
        {
            get
            {
                return _Columns;
            }
        }
        /// <summary>
        /// Derives the key for a grid column from its header text. An image column with an empty
        /// header uses its Description, and if the key is still empty the column Name is used. For
        /// example, an image column with no header and Description "Status" is stored under
        /// "Status". Columns that share header text share one entry.
        /// </summary>
        internal ColumnInfo GetColumnSaveInfo(System.Windows.Forms.DataGridViewColumn Column)
        {
            string ColumnId = Column.HeaderText;
            if (ColumnId.Length == 0 && Column is System.Windows.Forms.DataGridViewImageColumn)
            {
                ColumnId = ((System.Windows.Forms.DataGridViewImageColumn)Column).Description;
            }
            if (ColumnId.Length == 0)
            {
                ColumnId = Column.Name;
            }
            return this.GetColumnSaveInfo(ColumnId);
        }
        /// <summary>
        /// Returns the stored entry, or creates, stores and returns an empty one, so the result is
        /// never null. An empty entry has -1 width and position and null flags, and creating it
        /// raises a change notice through Add.
        /// </summary>
        public ColumnInfo GetColumnSaveInfo(string ColumnId)
        {
            ColumnInfo Result;
            if (!_Columns.TryGetValue(ColumnId, out Result))
            {
                Result = new ColumnInfo();
                _Columns.Add(ColumnId, Result);
            }
            return Result;
        }
        /// <summary>
        /// Only the column dictionary is written, wrapped in a GridInfo section.
        /// </summary>
        public void GenericSerialize(TORTALIX.General.ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("GridInfo");
            _Columns.GenericSerialize(Serializer);
            Serializer.EndSection();
        }
        /// <summary>
        /// Reads the GridInfo section. A Columns section goes to the column dictionary, which reads
        /// that section start itself; other sections are skipped, and name-values are read and
        /// dropped because a grid stores none.
        /// </summary>
        public void GenericDeSerialize(TORTALIX.General.ObjectGenericDeSerializer DeSerializer)
        {
            TORTALIX.General.ObjectGenericDeSerializerItem Item;
            DeSerializer.ReadSectionStart("GridInfo");
            Item = DeSerializer.PeekItem();
            while (Item.Type != TORTALIX.General.ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "Columns")
                        {
                            _Columns.GenericDeSerialize(DeSerializer);
                        }
                        else
                        {
                            // Skip the item
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
    /// <summary>
    /// The same pattern as GridInfoDictionary one level down. Keys are the column ids from
    /// GridInfo.GetColumnSaveInfo, Add links and notifies, and changes pass up to the owning
    /// GridInfo.
    /// </summary>
    public class ColumnInfoDictionary : TORTALIX.General.AdvancedDictionary<string, ColumnInfo>, TORTALIX.General.ISupportsObjectGenericSerializer
    {
        private GridInfo _Parent;
        public ColumnInfoDictionary(GridInfo Parent)
        {
            _Parent = Parent;
        }
        internal GridInfo Parent
        {
            get
            {
                return _Parent;
            }
        }
        /// <summary>
        /// value.Parent must be set so that the Width, Position, Visible and Fill setters reach the
        /// grid.
        /// </summary>
        public override void Add(string key, ColumnInfo value)
        {
            value.Parent = this;
            base.Add(key, value);
            this.NotifyChanged();
        }
        internal void NotifyChanged()
        {
            if (_Parent != null)
            {
                _Parent.NotifyChanged();
            }
        }
        public void GenericSerialize(TORTALIX.General.ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("Columns");
            foreach (KeyValuePair<string, ColumnInfo> ItemPair in this)
            {
                Serializer.NameValue("Key", ItemPair.Key);
                ItemPair.Value.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
        }
        /// <summary>
        /// Mirrors GridInfoDictionary.GenericDeSerialize: each ColumnInfo section needs a Key
        /// name-value before it, and reading the section consumes that key.
        /// </summary>
        public void GenericDeSerialize(TORTALIX.General.ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Columns");
            string CurKey = null;
            TORTALIX.General.ObjectGenericDeSerializerItem Item;
            Item = DeSerializer.PeekItem();
            while (Item.Type != TORTALIX.General.ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "ColumnInfo")
                        {
                            if (CurKey == null)
                            {
                                throw new TORTALIX.General.ObjectGenericDeSerializerException("Columns: missing Key");
                            }
                            // ColumnInfo reads its section before it has a parent, so its setters
                            // raise no notices while loading; Add then raises one for the whole
                            // entry.
                            this.Add(CurKey, new ColumnInfo(this, DeSerializer));
                            CurKey = null;
                        }
                        else
                        {
                            // Skip the item
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Key")
                        {
                            CurKey = Item.ValueAsString;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
    /// <summary>
    /// Layout settings for one column. A Width or Position of -1, or a null Visible or Fill, means
    /// the value is unset. Unset values are not written, so a loaded entry keeps them unset.
    /// </summary>
    public class ColumnInfo : TORTALIX.General.ISupportsObjectGenericSerializer
    {
        private ColumnInfoDictionary _Parent;
        /// <summary>
        /// -1 means no width has been recorded.
        /// </summary>
        private int _Width = -1;
        private int _Position = -1;
        /// <summary>
        /// null means not recorded, which is distinct from false.
        /// </summary>
        private bool? _Visible;
        private bool? _Fill;
        public ColumnInfo()
        {
        }
        public ColumnInfo(ColumnInfoDictionary Parent)
        {
            _Parent = Parent;
        }
        /// <summary>
        /// Reading happens before _Parent is set, so notices from the property setters go nowhere.
        /// </summary>
        public ColumnInfo(ColumnInfoDictionary Parent, TORTALIX.General.ObjectGenericDeSerializer DeSerializer)
        {
            this.GenericDeSerialize(DeSerializer);
            _Parent = Parent;
        }
        internal ColumnInfoDictionary Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }
        internal void NotifyChanged()
        {
            if (_Parent != null)
            {
                _Parent.NotifyChanged();
            }
        }

        /// <summary>
        /// Like the other three settings, assigning the current value again does nothing, so
        /// reapplying the same layout raises no notice; a real change calls NotifyChanged up to the
        /// form.
        /// </summary>
        public int Width
        {
            get
            {
                return _Width;
            }
            set
            {
                if (_Width != value)
                {
                    _Width = value;
                    NotifyChanged();
                }
            }
        }
        public int Position
        {
            get
            {
                return _Position;
            }
            set
            {
                if (_Position != value)
                {
                    _Position = value;
                    NotifyChanged();
                }
            }
        }
        public bool? Visible {
            get
            {
                return _Visible;
            }
            set
            {
                // The lifted comparison counts null against false as a change, so clearing a flag
                // back to null also notifies.
                if (_Visible != value)
                {
                    _Visible = value;
                    NotifyChanged();
                }
            }
        }
        public bool? Fill
        {
            get
            {
                return _Fill;
            }
            set
            {
                if (_Fill != value)
                {
                    _Fill = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Writes only recorded values. For example, Width 120 with everything else unset gives a
        /// ColumnInfo section with a single Width name-value of "120". bool? ToString writes "True"
        /// or "False", which bool.Parse reads back.
        /// </summary>
        public void GenericSerialize(TORTALIX.General.ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("ColumnInfo");
            if (Width != -1)
            {
                Serializer.NameValue("Width", Width.ToString());
            }
            if (Position != -1)
            {
                Serializer.NameValue("Position", Position.ToString());
            }
            if (Visible != null)
            {
                Serializer.NameValue("Visible", Visible.ToString());
            }
            if (Fill != null)
            {
                Serializer.NameValue("Fill", Fill.ToString());
            }
            Serializer.EndSection();
        }
        /// <summary>
        /// Sets values through the properties. Unknown names are ignored and nested sections are
        /// skipped. int.Parse and bool.Parse throw FormatException on malformed text, which aborts
        /// the whole load.
        /// </summary>
        public void GenericDeSerialize(TORTALIX.General.ObjectGenericDeSerializer DeSerializer)
        {
            TORTALIX.General.ObjectGenericDeSerializerItem Item;
            DeSerializer.ReadSectionStart("ColumnInfo");
            Item = DeSerializer.PeekItem();
            while (Item.Type != TORTALIX.General.ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.StartSection:
                        // Skip the item
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case TORTALIX.General.ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Width")
                        {
                            Width = int.Parse(Item.ValueAsString);
                        }
                        else if (Item.Name == "Position")
                        {
                            Position = int.Parse(Item.ValueAsString); ;
                        }
                        else if (Item.Name == "Visible")
                        {
                            Visible = bool.Parse(Item.ValueAsString);
                        }
                        else if (Item.Name == "Fill")
                        {
                            Fill = bool.Parse(Item.ValueAsString);
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }
    }
}
