using System;
using System.Drawing;

namespace TORTALIX.General
{
    //! Provides generic serialization and deserialization functions for fonts
    public static class FontSerializer
    {
        /// <summary>
        /// Serializes a font object to a serializer
        /// </summary>
        /// <param name="Serializer">The object to serialize to</param>
        /// <param name="Font">The font to serialzie</param>
        /// <param name="StoreStyle">If set the style of the font is stored seperately</param>
        /// <param name="StoreSize">If set the font size is stored seperately</param>
        public static void GenericSerialize(ObjectGenericSerializer Serializer, Font Font, bool StoreStyle, bool StoreSize)
        {
            Serializer.StartSection("Font");
            Serializer.NameValue("Name", Font.Name);
            if (StoreStyle)
                Serializer.NameValue("Style", ((int)Font.Style).ToString());
            if (StoreSize)
                Serializer.NameValue("Size", Font.Size.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Serializer.EndSection();
        }


        /// <summary>
        /// Creates a font from a deserializer
        /// </summary>
        /// <param name="DeSerializer">The deserializer to get the font from</param>
        /// <returns>The font object</returns>
        /// <exception cref="System.Exception">Thrown if no font name or font size was found</exception>
        public static Font GenericDeSerialize(ObjectGenericDeSerializer DeSerializer)
        {
            string FontName = null;
            // -1 marks "not found". Size is always required, so fonts saved with StoreSize false
            // cannot be loaded back.
            float FontSize = -1;
            int FontStyle = -1;
            ObjectGenericDeSerializerItem Item;

            DeSerializer.ReadSectionStart("Font");
            Item = DeSerializer.PeekItem();
            while (Item.Type != ObjectGenericDeSerializerItemType.EndSection)
            {
                switch (Item.Type)
                {
                    // Unknown nested sections are skipped so that extra data does not break
                    // loading.
                    case ObjectGenericDeSerializerItemType.StartSection:
                        DeSerializer.ReadItem();
                        DeSerializer.ReadPastEndSection();
                        break;
                    case ObjectGenericDeSerializerItemType.NameValue:
                        Item = DeSerializer.ReadItem();
                        if (Item.Name == "Name")
                            FontName = Item.Value.ToString();
                        else if (Item.Name == "Style")
                            FontStyle = int.Parse(Item.Value.ToString());
                        else if (Item.Name == "Size")
                        {
                            // Sizes are written with the invariant culture; a size saved earlier
                            // with the machine's culture, such as "9,75", still reads.
                            if (!float.TryParse(Item.Value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out FontSize))
                                FontSize = float.Parse(Item.Value.ToString());
                        }
                        break;
                    default:
                        throw new Exception("Invalid item type");
                }
                Item = DeSerializer.PeekItem();
            }
            DeSerializer.ReadEndSection();

            if (FontName == null)
                throw new Exception("No font name");
            if (FontSize == -1)
                throw new Exception("No font size");

            if (FontStyle > -1)
                return new Font(FontName, FontSize, (System.Drawing.FontStyle)FontStyle);
            else
                return new Font(FontName, FontSize);
        }
    }
}
