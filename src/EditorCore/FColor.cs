/*
 * Float color that is converted to and from System.Drawing.Color by dividing or multiplying each
 * channel by 255.
 */
using System;
using System.Drawing;

namespace Editor.EditorCore
{
    /// <summary>
    /// 浮点颜色, r g b a 取值 0-1
    /// </summary>
    public struct FColor
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public FColor(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public FColor(Color color)
        {
            r = color.R / 255.0f;
            g = color.G / 255.0f;
            b = color.B / 255.0f;
            a = color.A / 255.0f;
        }

        /// <summary>
        /// 转换为 Color, 每个分量乘以255并限制在 0-255
        /// </summary>
        public Color toRGBA()
        {
            // FromArgb takes alpha first, so a is passed before r, g and b.
            return Color.FromArgb(toByte(a), toByte(r), toByte(g), toByte(b));
        }

        static int toByte(float value)
        {
            // Truncates and then clamps. For example, 0.5 gives 127, 1.2 gives 306 and is clamped
            // to 255, and -0.1 gives 0.
            return Math.Min(Math.Max((int)(value * 255), 0), 255);
        }
    }
}
