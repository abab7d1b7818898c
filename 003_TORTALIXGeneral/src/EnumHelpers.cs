using System;
using System.Collections.Generic;
using System.Reflection;

namespace TORTALIX.General
{
	public class EnumValueAttribute : Attribute
	{
		private string _NiceText;
		private string _Notes;
		public EnumValueAttribute(string NiceText = null, string Notes = null)
		{
			_NiceText = NiceText;
			_Notes = Notes;
		}

		public string NiceText
		{
			get { return _NiceText; }
			set { _NiceText = value; }
		}


		public string Notes
		{
			get { return _Notes; }
			set { _Notes = value; }
		}
	}

	public class EnumList : List<EnumListItem>
	{
        /// <summary>
        /// Obtains an information item for a specified enum
        /// </summary>
        /// <param name="EnumItem">The enum item to get information on</param>
        /// <param name="NiceText">The text which is displayed in user interfaces</param>
        /// <returns>An enum list item for the specified enum</returns>
		public static EnumListItem GetItem(object EnumItem, string NiceText = null)
		{
			EnumValueAttribute EnumValueInfo = null;
			string Text = EnumItem.ToString();
			// GetField works from the name ToString returns. A value with no named member, or a
			// combination of flags, has no field, and this line then throws
			// NullReferenceException.
			var Attrs = EnumItem.GetType().GetField(Text).GetCustomAttributes(typeof(EnumValueAttribute), false);
			if (Attrs.Length > 0)
				EnumValueInfo = (EnumValueAttribute)Attrs[0];
			if (NiceText == null)
			{
				if ((EnumValueInfo != null) && !String.IsNullOrEmpty(EnumValueInfo.NiceText))
					NiceText = EnumValueInfo.NiceText;
				else
					NiceText = StrTools.IdentifierToNiceName(Text, true);
			}
			string Notes = null;
			if (EnumValueInfo != null)
				Notes = EnumValueInfo.Notes;

			// Convert.ToInt32 throws OverflowException for enum values outside the int range.
			return new EnumListItem(EnumItem, Convert.ToInt32(EnumItem), Text, NiceText, Notes);
        }
	}

    
    /// <summary>
    /// Representation of an enumerated type, in a list box
    /// </summary>
    public class EnumList<T> : EnumList
        where T : struct, IConvertible
    {
        public EnumList()
        {
            GenerateList(null);
        }


        public EnumList(string[] NiceTexts)
        {
            GenerateList(NiceTexts);
        }


        /// <summary>
        /// This populates the "list" with all the values of the enumreated type.
        /// </summary>
        /// <param name="NiceTexts">If NiceTexts is specified then items are taken from this array to use as the nicetext</param>
        /// <remarks>If an attribute exists for the enum item that specifies a nice text it is used. Otherwise,
        /// a nice name made from the identifier is used.</remarks>
        private void GenerateList(string[] NiceTexts)
        {
            if (!typeof(T).IsEnum)
                throw new ArgumentException("T must be an enumerated type");

            int Index = 0;
            // NiceTexts is matched to values in Enum.GetValues order, which sorts by underlying
            // value, not by declaration order. Missing entries fall back to the attribute or the
            // identifier.
            foreach (T EnumItem in Enum.GetValues(typeof(T)))
            {
                string NiceText = null;
                if ((NiceTexts != null) && (NiceTexts.Length > Index))
                    NiceText = NiceTexts[Index];
                Add(EnumList.GetItem(EnumItem, NiceText));
                Index++;
            }
        }


        public void InsertBlankItem(string NiceText)
		{
			// The blank item has a null EnumValue and an ordinal of -1, so callers can tell it
			// apart from real values.
			Insert(0, new EnumListItem(null, -1, string.Empty, NiceText, null));
		}


		public void InsertBlankItem()
		{
			InsertBlankItem(string.Empty);
		}
	}


	public class EnumListItem
	{
		private object _EnumValue;
		private int _OrdinalValue;
		private string _Text;
		private string _NiceText;
		private string _Notes;

		public EnumListItem(object EnumValue, int OrdinalValue, string Text, string NiceText, string Notes)
		{
			_EnumValue = EnumValue;
			_OrdinalValue = OrdinalValue;
			_Text = Text;
			_NiceText = NiceText;
			_Notes = Notes;
		}


		public object EnumValue
		{
			get { return _EnumValue; }
		}

		public int OrdinalValue
		{
			get { return _OrdinalValue; }
		}

		public string Text
		{
			get { return _Text; }
		}

		public string NiceText
		{
			get { return _NiceText; }
		}

		public string Notes
		{
			get { return _Notes; }
		}
	}
}
