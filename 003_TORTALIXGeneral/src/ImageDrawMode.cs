/*
 * Drawing states for an image: normal, disabled or rollover.
 */
namespace TORTALIX.General
{
	public enum ImageDrawMode
	{
		Normal,
		Disabled,
		Rollover,
	}
}
