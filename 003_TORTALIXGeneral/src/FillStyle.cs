/*
 * Ways to fill a shape: solid, two gradient kinds, or shiny.
 */
namespace TORTALIX.General
{
	public enum FillStyle
	{
		Solid,
		GradientLinear,
		GradientPath,
		Shiny,
	}
}
