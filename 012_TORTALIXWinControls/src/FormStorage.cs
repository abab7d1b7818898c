/*
 * Persists each form's window position, size, parameter string and grid settings in the store file
 * Forms.xml at user application level, which is loaded on first access. The AppFormSettings root
 * holds a FormInfoDictionary keyed by form type. Each FormInfo there holds a FormDimensions and an
 * optional GridInfoDictionary. An edit travels up the Parent links, from FormDimensions to
 * FormInfo to FormInfoDictionary to AppFormSettings, and ends by setting Changed on the root.
 * Serialization writes nested sections in that same order, and each GenericDeSerialize reads its
 * own section and skips unknown sections and names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TORTALIX.General;

namespace TORTALIX.WinControls
    {
    public class FormStorage
        {
        /// <summary>
        /// Created and loaded by the FormsSettingsStore getter on first use, then kept for the rest
        /// of the process.
        /// </summary>
        private static SettingsStore<AppFormSettings> _FormsSettingsStore;

        public static SettingsStore<AppFormSettings> FormsSettingsStore
            {
            get
                {
                if (_FormsSettingsStore == null)
                    {
                    _FormsSettingsStore = new SettingsStore<AppFormSettings>(SettingsStoreLocation.UserApplicationLevel, "Forms.xml");
                    try
                        {
                        // The field is set before loading, so if Load fails the warning appears
                        // once and later calls reuse the same store without retrying the load.
                        _FormsSettingsStore.Load(true);
                        }
                    catch (Exception ex)
                        {
                        Prompt.Warning($"The settings for all windows could not be loaded because of the following error.  The settings will be reset to the defaults.\r\n\r\n{ex.Message}");
                        }
                    }
                return _FormsSettingsStore;
                }
            }

        public static void ResetAllForms()
            {
            // After this, the next GetFormSaveInfo call for any form finds no entry, so it either
            // returns null or creates a fresh one, depending on CanCreate.
            FormsSettingsStore.Settings.Forms.Clear();
            FormsSettingsStore.Save();
            }

        public static FormInfo GetFormSaveInfo(Form Form, bool CanCreate)
            {
            // The key is the namespace plus the type name, for example
            // "TORTALIX.WinControls.FindDialog". All instances of one form class share a single
            // entry.
            string name = Form.GetType().Namespace + "." + Form.GetType().Name;
            if (!FormsSettingsStore.Settings.Forms.TryGetValue(name, out var FormSaveInfo))
                {
                // With CanCreate false a caller can test for saved settings without adding an
                // entry. With true, a new FormInfo with unset (-1) dimensions is added through
                // FormInfoDictionary.Add, which links its Parent so that later edits reach the
                // root.
                if (!CanCreate)
                    return null;
                else
                    {
                    FormSaveInfo = new FormInfo();
                    FormsSettingsStore.Settings.Forms.Add(name, FormSaveInfo);
                    }
                }
            return FormSaveInfo;
            }
        }

    /// <summary>
    /// Root object of the store; it owns the forms dictionary and the Changed flag that nested
    /// edits end by setting.
    /// </summary>
    public class AppFormSettings : SettingsObjectBase, ISupportsObjectGenericSerializer
        {
        private FormInfoDictionary _Forms;

        public AppFormSettings()
            {
            _Forms = new FormInfoDictionary(this);
            }

        public FormInfoDictionary Forms
            {
            get {return _Forms;}
            }

        internal void NotifyChanged()
            {
            Changed = true;
            }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
            {
            Serializer.StartSection("AppFormSettings");
            _Forms.GenericSerialize(Serializer);
            Serializer.EndSection();
            }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
            {
            DeSerializer.ReadSectionStart("AppFormSettings");
            // Each pass peeks before reading so that the Forms handler can consume its own section
            // start. The loop stops at this section's end marker, which ReadEndSection then
            // consumes.
            for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
                {
                switch (item.Type)
                    {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (item.Name == "Forms")
                            _Forms.GenericDeSerialize(DeSerializer);
                        else
                            {
                            // An unknown section is skipped whole: ReadItem consumes its start and
                            // ReadPastEndSection the rest of it.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                            }
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        // Name-value pairs at this level are read and discarded.
                        item = DeSerializer.ReadItem();
                        break;

                    default:
                        // Any other item type aborts the load with an exception.
                        throw new Exception("Invalid item type");
                    }
                }
            DeSerializer.ReadEndSection();
            }
        }

    /// <summary>
    /// Maps form keys to FormInfo entries and relays changes, both from its entries and from its
    /// own contents, up to the owning AppFormSettings.
    /// </summary>
    public class FormInfoDictionary : AdvancedDictionary<string, FormInfo>, ISupportsObjectGenericSerializer
        {
        private AppFormSettings _Parent;

        public FormInfoDictionary(AppFormSettings Parent)
            {
            _Parent = Parent;
            }
        
        internal AppFormSettings Parent
            {
            get {return _Parent;}
            }

        protected override void OnChanged()
            {
            base.OnChanged();
            // Whenever the base dictionary reports a change, the root is marked changed as well.
            NotifyChanged();
            }

        public override void Add(string key, FormInfo value)
            {
            // Setting Parent here links the entry into the change chain, so edits to it mark the
            // settings changed.
            value.Parent = this;
            base.Add(key, value);
            }

        internal void NotifyChanged()
            {
            if (_Parent != null)
                _Parent.NotifyChanged();
            }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
            {
            Serializer.StartSection("Forms");
            // Each entry is written as a Key name-value directly followed by its FormInfo section,
            // the pairing that GenericDeSerialize expects.
            using (IEnumerator<KeyValuePair<string, FormInfo>> e = GetEnumerator())
                {
                while (e.MoveNext())
                    {
                    KeyValuePair<string, FormInfo> f = e.Current;
                    Serializer.NameValue("Key", f.Key);
                    f.Value.GenericSerialize(Serializer);
                    }
                }
            Serializer.EndSection();
            }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
            {
            DeSerializer.ReadSectionStart("Forms");
            // key carries the latest Key value to the next FormInfo section. It is reset after
            // each use, so every FormInfo section needs its own preceding Key, and a section
            // without one throws.
            string key = null;
            for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
                {
                switch (item.Type)
                    {
                    case ObjectGenericDeSerializerItemType.StartSection:           
                        if (item.Name == "FormInfo")
                            {
                            if (key == null)
                                throw new ObjectGenericDeSerializerException("Forms: missing Key");
                            Add(key, new FormInfo(this, DeSerializer));
                            key = null;
                            }
                        else
                            {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                            }
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        item = DeSerializer.ReadItem();
                        // Name-values other than Key are read and ignored.
                        if (item.Name == "Key")
                            key = item.ValueAsString;
                        break;

                    default:
                        throw new Exception("Invalid item type");
                    }
                }
            DeSerializer.ReadEndSection();
            }
        }

    /// <summary>
    /// Saved state for one form type: a parameters string, the dimensions and per-grid settings,
    /// with NotifyChanged passing edits on to the owning dictionary.
    /// </summary>
    public class FormInfo : ISupportsObjectGenericSerializer
        {
        private FormInfoDictionary _Parent;
        private FormDimensions     _Dimensions;
        private GridInfoDictionary _Grids;
        private string             _Parameters = String.Empty;

        public FormInfo()
            {_Dimensions = new FormDimensions(this);}

        /// <summary>
        /// Parent is assigned only after GenericDeSerialize, so the setters that run during loading
        /// find no parent, and loading alone does not mark the settings changed.
        /// </summary>
        public FormInfo(FormInfoDictionary Parent, ObjectGenericDeSerializer DeSerializer)
            {
            _Dimensions = new FormDimensions(this);
            GenericDeSerialize(DeSerializer);
            _Parent = Parent;
            }

        internal FormInfoDictionary Parent
            {
            get {return _Parent;}
            set {_Parent = value;}
            }

        internal void NotifyChanged()
            {
            if (_Parent != null)
                _Parent.NotifyChanged();
            }

        public FormDimensions Dimensions
            {
            get {return _Dimensions;}
            }

        /// <summary>
        /// Created on first access; forms that never touch grids keep it null and serialize with no
        /// Grids section.
        /// </summary>
        public GridInfoDictionary Grids
            {
            get
                {
                if (_Grids == null)
                    _Grids = new GridInfoDictionary(this);
                return _Grids;
                }
            }

        /// <summary>
        /// Going through Grids, this also creates the empty dictionary if it did not exist.
        /// </summary>
        public bool GridSaveInfoExists(string GridName)
            {
            return Grids.ContainsKey(GridName);
            }

        public GridInfo GetGridSaveInfo(string GridName)
            {
            // Returns the existing GridInfo or adds a new one under GridName, so the result is
            // never null.
            if (!Grids.TryGetValue(GridName, out var GridSaveInfo))
                {
                GridSaveInfo = new GridInfo();
                Grids.Add(GridName, GridSaveInfo);
                }
            return GridSaveInfo;
            }

        public string Parameters
            {
            get {return _Parameters;}
            set
                {
                // Equal values return early, so assigning the same string again does not mark the
                // settings changed.
                if (_Parameters == value)
                    return;
                _Parameters = value;
                NotifyChanged();
                }
            }

        public void GenericSerialize(ObjectGenericSerializer Serializer)
            {
            Serializer.StartSection("FormInfo");

            // Empty parameters are omitted and load back as String.Empty, the field's initial
            // value.
            if (Parameters != String.Empty) 
                Serializer.NameValue("Parameters", Parameters);
            
            _Dimensions.GenericSerialize(Serializer);
            
            // Grids is written only when it exists and holds at least one entry.
            if (_Grids != null && _Grids.Count > 0) 
                _Grids.GenericSerialize(Serializer);
            
            Serializer.EndSection();
            }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
            {
            DeSerializer.ReadSectionStart("FormInfo");
            for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
                {
                switch (item.Type)
                    {
                    case ObjectGenericDeSerializerItemType.StartSection:        
                        if (item.Name == "FormDimensions")
                            Dimensions.GenericDeSerialize(DeSerializer);
                        else if (item.Name == "Grids")
                            Grids.GenericDeSerialize(DeSerializer);
                        else
                            {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                            }
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        item = DeSerializer.ReadItem();
                        if (item.Name == "Parameters")
                            Parameters = item.ValueAsString;                    
                        break;

                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
            }
        }

    /// <summary>
    /// Window position and size for one form; -1 in Left, Top, Width or Height means no value has
    /// been stored. Each setter notifies the parent only when its value actually changes.
    /// </summary>
    public class FormDimensions : ISupportsObjectGenericSerializer
        {
        private FormInfo         _Parent;
        private int              _Left   = -1;
        private int              _Top    = -1;
        private int              _Width  = -1;
        private int              _Height = -1;
        private bool             _Maximized;

        public FormDimensions()
            {}
       
        public FormDimensions(FormInfo Parent)
            {_Parent = Parent;}
        
        internal FormInfo Parent
            {
            get {return _Parent;}
            }

        private void NotifyChanged()
            {
            if (_Parent != null)
                _Parent.NotifyChanged();
            }

        public int Left
            {
            get {return _Left;}
            set
                {
                if (_Left == value)
                    return;
                _Left = value;
                NotifyChanged();
                }
            }

        public int Top
            {
            get {return _Top;}
            set
                {
                if (_Top == value)
                    return;
                _Top = value;
                NotifyChanged();
                }
            }

        public int Width
            {
            get {return _Width;}
            set
                {
                if (_Width == value)
                    return;
                _Width = value;
                NotifyChanged();
                }
            }

        public int Height
            {
            get {return _Height;}
            set
                {
                if (_Height == value)
                    return;
                _Height = value;
                NotifyChanged();
                }
            }
       
        public bool Maximized
            {
            get {return _Maximized;}
            set
                {
                if (_Maximized == value)
                    return;
                _Maximized = value;
                NotifyChanged();
                }
            }
        
        public void GenericSerialize(ObjectGenericSerializer Serializer)
            {
            Serializer.StartSection("FormDimensions");

            // A -1 value and a false Maximized are omitted, and on load the fields then keep their
            // initial -1 and false.
            if (Left != -1) 
                Serializer.NameValue("Left", Left.ToString());           
            
            if (Top != -1)
                Serializer.NameValue("Top", Top.ToString());
            
            if (Width != -1)
                Serializer.NameValue("Width", Width.ToString());
            
            if (Height != -1)
                Serializer.NameValue("Height", Height.ToString());
            
            if (Maximized)
                Serializer.NameValue("Maximized", Maximized.ToString());

            Serializer.EndSection();
            }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
            {
            DeSerializer.ReadSectionStart("FormDimensions");
            for (ObjectGenericDeSerializerItem item = DeSerializer.PeekItem(); item.Type != ObjectGenericDeSerializerItemType.EndSection; item = DeSerializer.PeekItem())
                {
                switch (item.Type)
                    {
                    // Nested sections are not expected here and are skipped whole.
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;

                    case ObjectGenericDeSerializerItemType.NameValue:
                        item = DeSerializer.ReadItem();
                        // Int32.Parse and Boolean.Parse throw FormatException on malformed text,
                        // which leaves this method; unknown names are ignored. Maximized is
                        // written as "True", which Boolean.Parse accepts.
                        if (item.Name == "Left")
                            Left = Int32.Parse(item.ValueAsString);                       
                        else if (item.Name == "Top")
                            Top = Int32.Parse(item.ValueAsString);
                        else if (item.Name == "Width")
                            Width = Int32.Parse(item.ValueAsString);
                        else if (item.Name == "Height")
                            Height = Int32.Parse(item.ValueAsString);
                        else if (item.Name == "Maximized")
                            Maximized = Boolean.Parse(item.ValueAsString);
                        break;

                    default:
                        throw new Exception("Invalid item type");
                    }
                }
            DeSerializer.ReadEndSection();
            }
        }
    }
