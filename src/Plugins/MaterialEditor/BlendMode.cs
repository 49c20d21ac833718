/*
 * Four material blend modes, numbered 0 to 3, from plain replace to multiply.
 */
namespace Editor.Plugins.MaterialEditor
{
    public enum BlendMode
    {
        BLEND_REPLACE = 0, //完全替代背景，不混合
        BLEND_TRANSPARENT = 1, //传统透明，使用透明通道
        BLEND_ADDITIVE = 2, //叠加混合
        BLEND_MULTIPLIED = 3, //相乘混合
    }//
}
