/*
 * Eleven find kinds, valued zero for None through ten for Advanced.
 */
namespace TorteNor
{
	public enum FindType
	{
		None,
		LeftToRight,
		RightToLeft,
		ModifiedOnBothSides,
		Delete,
		SpecialAttention,
		Unknown,
		OlderOverNewer,
		FileNameContains,
		DiffTextContains,
		Advanced
	}
}
