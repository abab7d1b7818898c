using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Types that can be returned as formatting by IExtraBindingInfo.FieldDataTypeFormatting, so that the
	/// user interface can effectively format fields for display.
	/// </summary>
	public enum DataTypeFormatting
	{
		/// <summary>
		/// None means the user interface keeps its default internal type checking and formatting.
		/// </summary>
		None,
		Int,
		Decimal,
		Date,
		DateTime,
		Time,
		Rtf,
	}
}
