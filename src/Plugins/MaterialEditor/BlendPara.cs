/*
 * Blend factors that carry fixed hex codes rather than ordinals; an int cast yields the code, and
 * the declaration order differs from the numeric order.
 */
namespace Editor.Plugins.MaterialEditor
{
	public enum BlendPara
	{
		BLEND_ZERO = 0x0000,
		BLEND_ONE = 0x0001,
		BLEND_SRC_COLOR = 0x0300,
		BLEND_ONE_MINUS_SRC_COLOR = 0x0301,
		BLEND_DST_COLOR = 0x0306,
		BLEND_ONE_MINUS_DST_COLOR = 0x0307,
		BLEND_SRC_ALPHA = 0x0302,
		BLEND_ONE_MINUS_SRC_ALPHA = 0x0303,
		BLEND_DST_ALPHA = 0x0304,
		BLEND_ONE_MINUS_DST_ALPHA = 0x0305,
		BLEND_CONSTANT_ALPHA = 0x8003,
		BLEND_ONE_MINUS_CONSTANT_ALPHA = 0x8004,
		BLEND_SRC_ALPHA_SATURATE = 0x0308
	}
}
