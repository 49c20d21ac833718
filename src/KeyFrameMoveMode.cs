/*
 * Directions a dragged keyframe may move in: both, horizontal only, or vertical only.
 */
namespace Editor
{
	public enum KeyFrameMoveMode
	{
		Double_dir = 0,
		Horizontal_dir = 1,
		Vertical_dir = 2,
	}
}
