/*
 * Holds one sync transform entry: the transformer Type, a one-way direction and string custom
 * settings, from which it lazily builds a SyncTransformer instance. Changes to the class or the
 * direction are passed up through NotifyChanged to the owning SyncTransforms, when there is one.
 * Setting the class or replacing the settings drops the cached instance, so the next
 * SyncTransformer read creates a new one and applies SetCustomParams to it. GetCustomSettings
 * copies edited parameters back from a live instance. GenericSerialize writes a "SyncTransform"
 * section that GenericDeSerialize reads back, skipping unknown nested sections and ignoring
 * unknown names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using TORTALIX.General;

namespace LorneTor
{
    public class SyncTransform : ICloneable
    {
        /// <summary>
        /// Starts as LeftToRight, and the Direction setter only accepts the two one-way values.
        /// </summary>
        private SyncDirectionType _Direction = SyncDirectionType.LeftToRight;
        /// <summary>
        /// Owning collection. It is null for a standalone transform, such as one returned by Clone,
        /// which does not copy it.
        /// </summary>
        private SyncTransforms _Parent;
        public SyncTransforms Parent
        {
            get { return _Parent; }
            set { this._Parent = value; }
        }

        /// <summary>
        /// Passes the change up to the owner. With no parent it does nothing, so changes to an
        /// unattached transform are not reported anywhere.
        /// </summary>
        public void NotifyChanged()
        {
            if (Parent == null) return;
            Parent.NotifyChanged();
        }

        private Type _SyncTransformerClass;
        public Type SyncTransformerClass
        {
            get { return _SyncTransformerClass; }
            set
            {
                // An equal value returns early, which keeps the cached instance and sends no
                // notification. Otherwise the cache is cleared before the new type is stored, so
                // the next SyncTransformer read builds an instance of the new type.
                if (this._SyncTransformerClass == value) return;
                ClearSyncTransformer();
                this._SyncTransformerClass = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// The text is the type's full name, then ", ", then the assembly's simple name (for
        /// example "Ns.T, Asm"). That is an assembly-qualified form, so Type.GetType in the setter
        /// can resolve what the getter wrote during deserialization.
        /// </summary>
        public string SyncTransformerClassText
        {
            get
            {
                return SyncTransformerClass.ToString() + ", " + new AssemblyName(SyncTransformerClass.Assembly.FullName).Name;
            }
            set
            {
                // A null or empty text clears the class, and with it the cached instance.
                if (value == null || value == String.Empty)
                {
                    SyncTransformerClass = null;
                    return;
                }
                SyncTransformerClass = Type.GetType(value);
                // The single-argument Type.GetType returns null for a name it cannot resolve. By
                // this point the class has already been set to null, clearing the cache and
                // notifying if it changed, before the exception is thrown.
                if (SyncTransformerClass == null)
                {
                    throw new Exception("Unknown sync transformer class \"" + value + "\"");
                }
            }
        }

        private SyncTransformer _SyncTransformer;
        /// <summary>
        /// Created on first read, and null when no class is set. Activator.CreateInstance needs a
        /// public parameterless constructor, and the cast throws if the type does not derive from
        /// SyncTransformer.
        /// </summary>
        public SyncTransformer SyncTransformer
        {
            get
            {
                if (_SyncTransformer == null)
                {
                    if (SyncTransformerClass == null)
                    {
                        return null;
                    }
                    this._SyncTransformer = (SyncTransformer)Activator.CreateInstance(SyncTransformerClass);
                    // The current settings are pushed in only when the instance is created. Later
                    // in-place edits to the dictionary do not reach an existing instance.
                    this._SyncTransformer.SetCustomParams(CustomSettings);
                }
                return this._SyncTransformer;
            }
        }

        /// <summary>
        /// Copies the parameters of an already created instance back into CustomSettings. It does
        /// nothing if no instance exists yet, and it notifies only when
        /// ObjectTools.DictionariesEqual reports a difference.
        /// </summary>
        public void GetCustomSettings()
        {
            if (_SyncTransformer == null) return;

            Dictionary<string, string> NewCustomSettings = _SyncTransformer.GetCustomParams();

            if (ObjectTools.DictionariesEqual(this.CustomSettings, NewCustomSettings)) return;

            // This goes through the setter, which clears the cached instance, so the next read
            // recreates it with the new settings applied.
            this.CustomSettings = NewCustomSettings;

            NotifyChanged();
        }

        public SyncDirectionType Direction
        {
            get { return _Direction; }
            set
            {
                if (this._Direction == value) return;
                // Any value other than the two one-way directions throws and leaves the stored
                // direction unchanged.
                if (value != SyncDirectionType.LeftToRight && value != SyncDirectionType.RightToLeft)
                {
                    throw new Exception("Direction must be one way");
                }
                this._Direction = value;
                NotifyChanged();
            }
        }

        /// <summary>
        /// When the requested direction equals the configured one, this gives the forward
        /// description, otherwise the reverse. For example, with Direction RightToLeft and
        /// LeftToRight requested, it returns ReverseActionDescription.
        /// </summary>
        public string ActionDescription(SyncDirectionType TransformDirection)
        {
            if (TransformDirection == this.Direction)
            {
                return this.SyncTransformer.ActionDescription;
            }
            else
            {
                return this.SyncTransformer.ReverseActionDescription;
            }
        }

        /// <summary>
        /// This only drops the reference. The next SyncTransformer read creates a fresh instance.
        /// </summary>
        private void ClearSyncTransformer()
        {
            this._SyncTransformer = null;
        }

        private Dictionary<string, string> _CustomSettings = new Dictionary<string, string>();
        /// <summary>
        /// The setter swaps the dictionary reference and clears the cached instance but sends no
        /// notification. Changing the returned dictionary in place neither clears the cache nor
        /// notifies.
        /// </summary>
        public Dictionary<string, string> CustomSettings
        {
            get { return _CustomSettings; }
            set
            {
                ClearSyncTransformer();
                this._CustomSettings = value;
            }
        }

        /// <summary>
        /// Writes the class text, then the direction as its enum name (read back with Enum.Parse),
        /// then an optional CustomSettings subsection.
        /// </summary>
        public void GenericSerialize(ObjectGenericSerializer Serializer)
        {
            Serializer.StartSection("SyncTransform");
            Serializer.NameValue("SyncTransformerClass", this.SyncTransformerClassText);
            Serializer.NameValue("Direction", this.Direction.ToString());
            SerializeCustomSettings(Serializer);
            Serializer.EndSection();
        }

        private void SerializeCustomSettings(ObjectGenericSerializer Serializer)
        {
            // An empty dictionary writes no subsection. On reading, a missing subsection leaves
            // the current settings as they are.
            if (this.CustomSettings.Count == 0) return;
            Serializer.StartSection("CustomSettings");
            foreach (KeyValuePair<string, string> pair in this.CustomSettings)
            {
                Serializer.NameValue(pair.Key, pair.Value);
            }
            Serializer.EndSection();
        }

        public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            // Each item is peeked before it is consumed, so a nested section can be handed to a
            // method that reads its own start marker.
            DeSerializer.ReadSectionStart("SyncTransform");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        if (Item.Name == "CustomSettings")
                        {
                            // DeSerializeCustomSettings reads the section's start and end itself,
                            // so the peeked item is not consumed here.
                            DeSerializeCustomSettings(DeSerializer);
                        }
                        else
                        {
                            // For an unknown nested section, its start is consumed and
                            // ReadPastEndSection moves beyond the rest of it.
                            DeSerializer.ReadItem();
                            DeSerializer.ReadPastEndSection();
                        }
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        // Names other than these two are read and then ignored.
                        if (Item.Name == "SyncTransformerClass")
                        {
                            // This goes through the property setter, so an unresolvable type name
                            // throws and stops the read.
                            SyncTransformerClassText = Item.ValueAsString;
                        }
                        else if (Item.Name == "Direction")
                        {
                            // Enum.Parse throws on an unknown name. A parsed value other than the
                            // two one-way directions throws in the Direction setter.
                            this.Direction = (SyncDirectionType)Enum.Parse(typeof(SyncDirectionType), Item.ValueAsString);
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        private void DeSerializeCustomSettings(ObjectGenericDeSerializer DeSerializer)
        {
            // The dictionary is cleared and filled in place instead of through the setter, so the
            // cached transformer is not cleared here.
            this.CustomSettings.Clear();

            DeSerializer.ReadSectionStart("CustomSettings");
            ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        // Dictionary.Add throws ArgumentException when a key appears twice.
                        this.CustomSettings.Add(Item.Name, Item.ValueAsString);
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();
        }

        /// <summary>
        /// Copies the class, the direction and the settings into the clone's own dictionary, so the
        /// clone can be edited on its own. Parent and the cached instance are not copied, so the
        /// clone builds its own transformer on first use.
        /// </summary>
        public object Clone()
        {
            SyncTransform Result = new SyncTransform();
            Result.SyncTransformerClass = this.SyncTransformerClass;
            Result.Direction = this.Direction;
            foreach (KeyValuePair<string, string> pair in this.CustomSettings)
            {
                Result.CustomSettings.Add(pair.Key, pair.Value);
            }
            return Result;
        }

        /// <summary>
        /// Returns an empty string when no class is set. Otherwise it gives "Transform: name,
        /// Actions: -&gt; X &lt;- Y", where X is the action for left to right. LeftToRight puts
        /// ActionDescription first and ReverseActionDescription second, and RightToLeft swaps them.
        /// </summary>
        public override string ToString()
        {
            if (this.SyncTransformer == null)
            {
                return string.Empty;
            }
            StringBuilder TextResult = new StringBuilder();
            TextResult.Append("Transform: " + this.SyncTransformer.TransformTypeName +
                                ", Actions: -> ");
            switch (this.Direction)
            {
                case SyncDirectionType.LeftToRight:
                    TextResult.Append(this.SyncTransformer.ActionDescription);
                    break;
                case SyncDirectionType.RightToLeft:
                    TextResult.Append(this.SyncTransformer.ReverseActionDescription);
                    break;
            }
            TextResult.Append(" <- ");
            switch (this.Direction)
            {
                case SyncDirectionType.LeftToRight:
                    TextResult.Append(this.SyncTransformer.ReverseActionDescription);
                    break;
                case SyncDirectionType.RightToLeft:
                    TextResult.Append(this.SyncTransformer.ActionDescription);
                    break;
            }
            // The Parameters line is added only when the transformer returns a non-null string.
            string ParamsString = this.SyncTransformer.ParamsToPublicString();
            if (ParamsString != null)
            {
                TextResult.AppendLine();
                TextResult.Append("  Parameters: " + ParamsString);
            }
            return TextResult.ToString();
        }
    }
}
