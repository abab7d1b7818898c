using System;

namespace TORTALIX.General
{
	/// <summary>
	/// Options for StrTools number parsing. AllowAllSymbols skips currency symbols, group
	/// separators and spaces instead of rejecting them.
	/// </summary>
	[Flags]
	public enum NumberParseFlags
	{
		None = 0,
		AllowAllSymbols = 1,
	}
}
