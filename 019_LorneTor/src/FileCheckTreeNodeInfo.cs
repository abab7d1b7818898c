/*
 * Holds one file or folder entry of the check tree: its name and a three-way choice in which
 * Checked, UnChecked or neither is set. The setters keep the two flags mutually exclusive, and
 * NothingSet reports the state where neither applies. The entry is written to and read from a
 * generic serializer section named FileCheckTreeNodeInfo, and Clone copies it.
 */
namespace LorneTor;

using System;
using TORTALIX.General;

/// <summary>
/// Class to store a tree item in the FileCheckTree
/// </summary>
public class FileCheckTreeNodeInfo : ISupportsObjectGenericSerializer, ICloneable
{
    private string _FileName;
    private bool _Checked;
    private bool _UnChecked;

    // Constructors

    public FileCheckTreeNodeInfo()
    {
    }

    /// <summary>
    /// Only the name is given, so both flags start false and NothingSet is true.
    /// </summary>
    public FileCheckTreeNodeInfo(string FileName)
    {
        _FileName = FileName;
    }

    /// <summary>
    /// Expects the deserializer to be positioned at the start of this entry's section.
    /// </summary>
    public FileCheckTreeNodeInfo(ObjectGenericDeSerializer DeSerializer)
    {
        GenericDeSerialize(DeSerializer);
    }

    // Properties

    public string FileName
    {
        get { return _FileName; }
        set
        {
            _FileName = value;
        }
    }

    /// <summary>
    /// Setting true clears UnChecked. Setting false leaves UnChecked alone, so the two setters call
    /// each other at most once.
    /// </summary>
    public bool Checked
    {
        get { return _Checked; }
        set
        {
            _Checked = value;
            if (value)
            {
                UnChecked = false;
            }
        }
    }

    /// <summary>
    /// Mirrors Checked: setting true clears Checked, and setting false changes nothing else.
    /// </summary>
    public bool UnChecked
    {
        get { return _UnChecked; }
        set
        {
            _UnChecked = value;
            if (value)
            {
                Checked = false;
            }
        }
    }

    public bool NothingSet
    {
        get
        {
            return (!this.Checked && !this.UnChecked);
        }
    }

    // Methods

    public override string ToString()
    {
        return FileName;
    }

    public void GenericSerialize(ObjectGenericSerializer Serializer)
    {
        Serializer.StartSection("FileCheckTreeNodeInfo");

        Serializer.NameValue("FileName", FileName);
        // Flags are written as "True" or "False" through bool.ToString.
        Serializer.NameValue("Checked", Checked.ToString());
        Serializer.NameValue("UnChecked", UnChecked.ToString());

        Serializer.EndSection();
    }

    /// <summary>
    /// Deserializes the node info from the provided deserializer.
    /// </summary>
    /// <param name="DeSerializer">The deserializer to use for the deserialization process.</param>
    public void GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
    {
        DeSerializer.ReadSectionStart("FileCheckTreeNodeInfo");

        // Peeks each item until the section end. Unknown nested sections are skipped whole,
        // unknown names are ignored, and any other item type throws.
        for (ObjectGenericDeSerializerItem Item = DeSerializer.PeekItem(); Item.Type != ObjectGenericDeSerializerItemType.EndSection; Item = DeSerializer.PeekItem())
        {
            switch (Item.Type)
            {
                case ObjectGenericDeSerializerItemType.StartSection:
                    // Skip nested sections that we dont know about
                    DeSerializer.ReadItem();
                    DeSerializer.ReadPastEndSection();
                    break;
                case ObjectGenericDeSerializerItemType.NameValue:
                    Item = DeSerializer.ReadItem();
                    // File Name
                    if (Item.Name == "FileName")
                    {
                        this.FileName = Item.ValueAsString;
                    }
                    // Checked
                    else if (Item.Name == "Checked")
                    {
                        // Because a false value does not clear the other flag, reading
                        // Checked=False followed by UnChecked=True leaves only UnChecked set.
                        this.Checked = Item.ValueAsBool;
                    }
                    // UnChecked
                    else if (Item.Name == "UnChecked")
                    {
                        this.UnChecked = Item.ValueAsBool;
                    }
                    break;
                default:
                    throw new Exception("Invalid item type");
            }
        }

        // Read past the section end.
        DeSerializer.ReadItem();
    }

    /// <summary>
    /// Creates a copy of the node info.
    /// </summary>
    public object Clone()
    {
        // At most one flag is true, so assigning the false one after the true one never clears it,
        // whichever order the initializer uses.
        return new FileCheckTreeNodeInfo()
        {
            FileName = this.FileName,
            Checked = this.Checked,
            UnChecked = this.UnChecked
        };
    }
}
