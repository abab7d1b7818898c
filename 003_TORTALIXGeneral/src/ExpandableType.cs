/*
 * Directions in which something may expand: both, width or height.
 */
namespace TORTALIX.General
{
	public enum ExpandableType
	{
		Both,
		Width,
		Height,
	}
}
