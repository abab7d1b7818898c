using System;

namespace TORTALIX.General
{
    public abstract class ObjectGenericDeSerializer
    {
        /// <summary>
        /// The value of the 'Depth' property.
        /// </summary>
        int _Depth;

        /// <summary>
        /// Read the next item from the serialized data
        /// </summary>
        /// <returns>The next item</returns>
        protected abstract ObjectGenericDeSerializerItem OnReadItem();

        /// <summary>
        /// Read the next item from the serialized data
        /// </summary>
        /// <returns>The next item</returns>
        protected abstract ObjectGenericDeSerializerItem OnPeekItem();

        /// <summary>
        /// Get the AtEnd property.
        /// </summary>
        /// <returns>
        /// The value of the AtEnd property.
        /// </returns>
        protected abstract bool GetAtEnd();

        /// <summary>
        /// The nest depth in the serialized data
        /// </summary>
        public int Depth
        {
            get { return _Depth; }
        }

        /// <summary>
        /// Read the next item from the serialized data
        /// </summary>
        /// <returns>The next item</returns>
        public ObjectGenericDeSerializerItem ReadItem()
        {
            // The end check runs before the read, so a subclass's OnReadItem is never called past
            // the data.
            if (AtEnd) {
                throw new ObjectGenericDeSerializerException("Trying to read beyond the end of data");
            }

            ObjectGenericDeSerializerItem Item = OnReadItem();
            switch (Item.Type) {
                // Depth goes up and down with every section read through ReadItem; PeekItem never
                // changes it.
                case ObjectGenericDeSerializerItemType.StartSection: _Depth++; break;
                case ObjectGenericDeSerializerItemType.EndSection: _Depth--; break;
            }
            return Item;
        }

        /// <summary>
        /// Read the next item from the serialized data without moving on
        /// to the next item
        /// </summary>
        /// <returns>The next item</returns>
        public ObjectGenericDeSerializerItem PeekItem()
        {
            if (AtEnd) {
                throw new ObjectGenericDeSerializerException(
                    "Trying to read beyond the end of data");
            }

            return OnPeekItem();
        }

        /// <summary>
        /// Whether or not there is nore data to read
        /// </summary>
        public bool AtEnd
        {
            get { return GetAtEnd(); }
        }

        /// <summary>
        /// Read to a section start, get the name of the section
        /// </summary>
        /// <param name="Name">
        /// The expected name of the section
        /// </param>
        /// <returns>
        /// The name of the section just read
        /// </returns>
        public string ReadSectionStart(string Name = null)
        {
            ObjectGenericDeSerializerItem Item = ReadItem();
            if (Item.Type != ObjectGenericDeSerializerItemType.StartSection) {
                // The same message is used when the item is not a section start and when the name
                // differs.
                throw new ObjectGenericDeSerializerException("Expected section start \"" + Name + "\"");
            }

            if (Name != null && Item.Name != Name) {
                throw new ObjectGenericDeSerializerException("Expected section start \"" + Name + "\"");
            }

            return Item.Name;
        }

        /// <summary>
        /// Read to an end section
        /// </summary>
        public void ReadEndSection()
        {
            ObjectGenericDeSerializerItem Item = ReadItem();
            if (Item.Type != ObjectGenericDeSerializerItemType.EndSection) {
                throw new ObjectGenericDeSerializerException("Expected end section");
            }
        }

        /// <summary>
        /// Basically skip over a section until the end section is found
        /// Pass over any sub-sections
        /// </summary>
        public void ReadPastEndSection()
        {
            // Counts nested sections so that only the end matching the current level stops the
            // loop.
            int SectionDepth = 0;
            // The end item that stops the loop is itself consumed; reading past the data throws.
            for (ObjectGenericDeSerializerItem Item = ReadItem();
                    SectionDepth > 0 || Item.Type != ObjectGenericDeSerializerItemType.EndSection;
                    Item = ReadItem()) {
                switch (Item.Type) {
                    case ObjectGenericDeSerializerItemType.StartSection: SectionDepth++; break;
                    case ObjectGenericDeSerializerItemType.EndSection: SectionDepth--; break;
                }
            }
        }
    }
}
