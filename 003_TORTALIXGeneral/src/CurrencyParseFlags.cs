using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Options for StrTools.ParseCurrency. HandleNegativeCurrencyFormats accepts a negative amount in
	/// brackets, with a trailing minus or with "CR", besides a leading minus.
	/// </summary>
	[Flags]
	public enum CurrencyParseFlags
	{
		None = 0,
		HandleNegativeCurrencyFormats = 1,
	}
}
