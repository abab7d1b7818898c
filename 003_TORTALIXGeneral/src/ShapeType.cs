/*
 * Shapes that can be drawn: rectangles, an ellipse, or one edge line.
 */
namespace TORTALIX.General
{
	public enum ShapeType
	{
		Rectangle,
		RoundedRectangle,
		Elipse,
		LineTop,
		LineBottom,
		LineLeft,
		LineRight,
	}
}
