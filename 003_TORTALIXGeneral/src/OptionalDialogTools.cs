/*
 * Remembers the answers users gave to optional dialogs, keyed by message text, in the settings
 * file OptionalDialogs.xml, and lets the host replace that storage through three static events.
 * StoreDialog and DialogStored each raise their event first and use the local store only if no
 * handler sets Handled; ResetDialogs does the same before clearing all entries. Keys come from the
 * message with its marked variable parts removed, so messages that differ only in those parts
 * share one entry. The settings object, its dictionary and each entry are linked by parent
 * references so a changed result marks the settings as changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
namespace TORTALIX.General
{
    public static class OptionalDialogTools
    {
        #region NonStaticText
        /// <summary>
        /// Surround text to be excluded from hashing and persisting with these strings
        /// </summary>
        private const string NonStaticStart = "<<<";
        private const string NonStaticEnd = ">>>";
        /// <summary>
        /// Wraps text in the markers; RemoveNonStaticText drops it from the key while
        /// RemoveNonStaticWrappers keeps it for display.
        /// </summary>
        public static string NonStaticText(string Text)
        {
            return NonStaticStart + Text + NonStaticEnd;
        }
        public static string RemoveNonStaticWrappers(string Text)
        {
            // Keeps the wrapped text and removes only the markers, so Delete <<<5>>> files becomes
            // Delete 5 files.
            return Text.Replace(NonStaticStart, string.Empty).Replace(NonStaticEnd, string.Empty);
        }
        public static string RemoveNonStaticText(string Text)
        {
            // The lazy pattern removes each marked span on its own, across line breaks too, so
            // Delete <<<5>>> files becomes Delete  files with both spaces kept; the markers hold
            // no regex metacharacters.
            return Regex.Replace(Text, NonStaticStart + @"(.|\r|\n)*?" + NonStaticEnd, string.Empty);
        }
        #endregion
        #region DialogSettingsStore
        private static SettingsStore<AppOptionalDialogSettings> _DialogSettingsStore;
        internal static SettingsStore<AppOptionalDialogSettings> DialogSettingsStore
        {
            get
            {
                // Created and loaded on first use, then cached for the rest of the process.
                if (_DialogSettingsStore == null)
                {
                    _DialogSettingsStore = new SettingsStore<AppOptionalDialogSettings>(SettingsStoreLocation.UserApplicationLevel, "OptionalDialogs.xml");
                    // A load failure is ignored, and the store is still cached and used.
                    try
                    {
                        _DialogSettingsStore.Load(true);
                    }
                    catch (Exception)
                    {
                        // Failed to load - corrupt file?  Ignore it.
                    }
                }
                return _DialogSettingsStore;
            }
        }
        #endregion
        #region ResetAllDialogs
        /// <summary>
        /// Reset all dialogs so that all will be shown again
        /// </summary>
        public static void ResetAllDialogs()
        {
            // Clears and saves at once without raising the reset event, unlike ResetDialogs.
            DialogSettingsStore.Settings.Dialogs.Clear();
            DialogSettingsStore.Save();
        }
        #endregion
        #region MakeMessageKey
        /// <summary>
        /// Create key from message
        /// </summary>
        private static string MakeMessageKey(string Message)
        {
            Message = RemoveNonStaticText(Message);
            // Short keys are the stripped message itself; longer ones keep its first 100
            // characters and append the Crc32 of the whole stripped message, so a 250-character
            // message gives 100 characters plus its checksum.
            if (Message.Length < 101)
            {
                return Message;
            }
            return Message.Substring(0, 100) + Crc32.StringToCrc32(Message);
        }
        #endregion
        #region StoreDialog
        /// <summary>
        /// Store a dialog result
        /// </summary>
        public static void StoreDialog(string Message, OptionalDialogResultType Result)
        {
            // A handler that sets Handled takes over storage entirely and nothing is written
            // locally.
            OptionalDialogResultEventArgs e = new OptionalDialogResultEventArgs(Message, Result);
            OnOptionalDialogResultSave(e);
            if (e.Handled)
            {
                return;
            }
            OptionalDialogInfo OptionalDialogInfo;
            string Key = MakeMessageKey(Message);
            // Creates the entry on first use; adding it through the dictionary sets its parent so
            // the Result change below is passed upward.
            if (!DialogSettingsStore.Settings.Dialogs.TryGetValue(Key, out OptionalDialogInfo))
            {
                OptionalDialogInfo = new OptionalDialogInfo();
                DialogSettingsStore.Settings.Dialogs.Add(Key, OptionalDialogInfo);
            }
            OptionalDialogInfo.Result = Result;
            // The write is skipped when the store reports no change; the Result setter raises no
            // notification for an unchanged value.
            if (DialogSettingsStore.Changed)
            {
                DialogSettingsStore.Save();
            }
        }
        public static void StoreOptionalDialog(string Message)
        {
            // Records a plain acknowledgement as the Ok result.
            StoreDialog(Message, OptionalDialogResultType.Ok);
        }
        #endregion
        #region DialogStored

        public static bool DialogStored(string Message, out OptionalDialogResultType Result)
        {
            // Handlers may answer from their own storage by setting Handled and Result; Result
            // starts as None.
            OptionalDialogResultEventArgs e = new OptionalDialogResultEventArgs(Message, OptionalDialogResultType.None);
            OnOptionalDialogResultLoad(e);
            if (e.Handled)
            {
                Result = e.Result;
                // Either way an entry whose result is None counts as not stored.
                return Result != OptionalDialogResultType.None;
            }
            OptionalDialogInfo OptionalDialogInfo;
            if (DialogSettingsStore.Settings.Dialogs.TryGetValue(MakeMessageKey(Message), out OptionalDialogInfo))
            {
                Result = OptionalDialogInfo.Result;
                return Result != OptionalDialogResultType.None;
            }
            // The out parameter must be set on every path; None here matches the false return.
            Result = OptionalDialogResultType.None;
            return false;
        }

        /// DialogStored - same as above but ignore result
        public static bool DialogStored(string Message)
        {
            OptionalDialogResultType Result;
            return DialogStored(Message, out Result);
        }
        #endregion
        #region ResetDialogs
        /// <summary>
        /// Reset dialogs so that they will be shown again
        /// </summary>
        public static void ResetDialogs()
        {
            // The reset event carries an empty message since it applies to every dialog.
            OptionalDialogResultEventArgs e = new OptionalDialogResultEventArgs(string.Empty, OptionalDialogResultType.None);
            OnOptionalDialogResultReset(e);
            if (e.Handled)
            {
                return;
            }
            ResetAllDialogs();
        }
        #endregion
        #region Load Save Reset
        #region OptionalDialogResultLoadEventHandler
        public delegate void OptionalDialogResultLoadEventHandler(object Sender, OptionalDialogResultEventArgs e);
        #endregion
        #region OnOptionalDialogResultLoad
        private static void OnOptionalDialogResultLoad(OptionalDialogResultEventArgs e)
        {
            if (OptionalDialogResultLoad != null)
            {
                // Static events have no instance, so handlers receive null as Sender.
                OptionalDialogResultLoad(null, e);
            }
        }
        #endregion
        public static event OptionalDialogResultLoadEventHandler OptionalDialogResultLoad;
        #region OptionalDialogResultSaveEventHandler
        public delegate void OptionalDialogResultSaveEventHandler(object Sender, OptionalDialogResultEventArgs e);
        #endregion
        #region OnOptionalDialogResultSave
        private static void OnOptionalDialogResultSave(OptionalDialogResultEventArgs e)
        {
            if (OptionalDialogResultSave != null)
            {
                OptionalDialogResultSave(null, e);
            }
        }
        #endregion
        public static event OptionalDialogResultSaveEventHandler OptionalDialogResultSave;
        #region OptionalDialogResultResetEventHandler
        public delegate void OptionalDialogResultResetEventHandler(object Sender, OptionalDialogResultEventArgs e);
        #endregion
        #region OnOptionalDialogResultReset
        private static void OnOptionalDialogResultReset(OptionalDialogResultEventArgs e)
        {
            if (OptionalDialogResultReset != null)
            {
                OptionalDialogResultReset(null, e);
            }
        }
        #endregion
        public static event OptionalDialogResultResetEventHandler OptionalDialogResultReset;
        #endregion
    }
    #region OptionalDialogResultEventArgs
    public class OptionalDialogResultEventArgs : EventArgs
    {
        private string _Message;
        private OptionalDialogResultType _Result;
        /// <summary>
        /// Handled tells the raising method that a handler took over and its own store must be
        /// skipped; Result is both input and output for the load event.
        /// </summary>
        private bool _Handled;
        #region Constructor
        public OptionalDialogResultEventArgs(string Message, OptionalDialogResultType Result)
        {
            _Message = Message;
            _Result = Result;
        }
        #endregion
        #region Properties
        public string Message
        {
            get
            {
                return _Message;
            }
        }
        public OptionalDialogResultType Result
        {
            get
            {
                return _Result;
            }
            set
            {
                _Result = value;
            }
        }
        public bool Handled
        {
            get
            {
                return _Handled;
            }
            set
            {
                _Handled = value;
            }
        }
        #endregion
    }
    #endregion
    #region AppOptionalDialogSettings
    /// <summary>
    /// The root application optional dialog settings object
    /// </summary>
    public class AppOptionalDialogSettings : SettingsObjectBase, ISupportsObjectGenericSerializer
    {
        #region Constructor
        public AppOptionalDialogSettings()
        {
            // The dictionary gets this object as parent so entry changes can set Changed here.
            _Dialogs = new OptionalDialogDictionary(this);
        }
        #endregion
        #region "Class Variables"
        private OptionalDialogDictionary _Dialogs;
        #endregion
        #region Properties
        public OptionalDialogDictionary Dialogs
        {
            get
            {
                return _Dialogs;
            }
        }
        #endregion
        internal void NotifyChanged()
        {
            // Changed comes from SettingsObjectBase; setting it is how dictionary and entry edits
            // mark the settings as modified.
            Changed = true;
        }
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("AppOptionalDialogSettings");
            _Dialogs.GenericSerialize(Serializer);
            Serializer.EndSection();
        }
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("AppOptionalDialogSettings");
            // Only a Dialogs section is read; other sections are skipped whole and loose
            // name-values are read and dropped, so files with extra content still load.
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "Dialogs")
                        {
                            Dialogs.GenericDeSerialize(DeSerializer);
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }
    }
    #endregion
    #region OptionalDialogList
    public class OptionalDialogDictionary : AdvancedDictionary<string, OptionalDialogInfo>, ISupportsObjectGenericSerializer
    {
        #region Constructor
        public OptionalDialogDictionary(AppOptionalDialogSettings Parent)
        {
            _Parent = Parent;
        }
        #endregion
        #region "Class Variables"
        private AppOptionalDialogSettings _Parent;
        #endregion
        #region Properties
        internal AppOptionalDialogSettings Parent
        {
            get
            {
                return _Parent;
            }
        }
        #endregion
        /// <summary>
        /// Every change the base dictionary reports is forwarded to the settings object.
        /// </summary>
        protected override void OnChanged()
        {
            base.OnChanged();
            NotifyChanged();
        }
        public override void Add(string key, OptionalDialogInfo value)
        {
            // Setting the parent before adding lets later Result changes on the entry reach the
            // settings object.
            value.Parent = this;
            base.Add(key, value);
        }
        internal void NotifyChanged()
        {
            if (_Parent != null)
            {
                _Parent.NotifyChanged();
            }
        }
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("Dialogs");
            // Each entry is written as a Key value followed directly by its OptionalDialogInfo
            // section; GenericDeSerialize depends on that order.
            foreach (KeyValuePair<string,OptionalDialogInfo> Item in this)
            {
                Serializer.NameValue("Key", Item.Key);
                Item.Value.GenericSerialize(Serializer);
            }
            Serializer.EndSection();
        }
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("Dialogs");
            string CurrentKey = null;
            // CurrentKey pairs the latest Key value with the next OptionalDialogInfo section and
            // is cleared after use, so a section with no Key before it throws, and a Key with no
            // section is replaced by the next Key.
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "OptionalDialogInfo")
                        {
                            if (CurrentKey == null)
                            {
                                throw new ObjectGenericDeSerializerException("Dialogs: missing Key");
                            }
                            // Added through this.Add, so the entry's parent is set.
                            this.Add(CurrentKey, new OptionalDialogInfo(this, DeSerializer));
                            CurrentKey = null;
                        }
                        else
                        {
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "Key":
                                CurrentKey = Item.ValueAsString;
                                break;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }
    }
    #endregion
    #region OptionalDialogInfo
    /// <summary>
    /// The settings for a optional dialog
    /// </summary>
    public class OptionalDialogInfo : ISupportsObjectGenericSerializer
    {
        #region Constructors
        public OptionalDialogInfo()
        {
        }
        public OptionalDialogInfo(OptionalDialogDictionary Parent, ObjectGenericDeSerializer DeSerializer)
        {
            // Deserializes before the parent is set, so the Result assigned while loading does not
            // mark the settings as changed.
            GenericDeSerialize(DeSerializer);
            _Parent = Parent;
        }
        #endregion
        #region "Class Variables"
        private OptionalDialogDictionary _Parent;
        private OptionalDialogResultType _Result;
        #endregion
        #region Properties
        internal OptionalDialogDictionary Parent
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
        public OptionalDialogResultType Result
        {
            get
            {
                return _Result;
            }
            set
            {
                // Assigning the current value does nothing, so no change is reported.
                if (_Result == value)
                {
                    return;
                }
                _Result = value;
                NotifyChanged();
            }
        }
        #endregion
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("OptionalDialogInfo");
            // Stored as the enum member's name, which GenericDeSerialize parses back.
            Serializer.NameValue("Result", Result.ToString());
            Serializer.EndSection();
        }
        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            DeSerializer.ReadSectionStart("OptionalDialogInfo");
            for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        switch (Item.Name)
                        {
                            case "Result":
                                // Enum.Parse throws for a name that is not a member of
                                // OptionalDialogResultType; other value names in the section are
                                // ignored.
                                Result = (OptionalDialogResultType)(Enum.Parse(typeof(OptionalDialogResultType), Item.ValueAsString));
                                break;
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
            }
            DeSerializer.ReadEndSection();
        }
    }
    #endregion
}
