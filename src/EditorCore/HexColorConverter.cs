/*
 * Replaces the default Color text in a property grid with a hex string that ColorHelper formats
 * and parses through FColor. Any other type or direction is handed to the ColorConverter base.
 */
using System.ComponentModel;
using System.Globalization;
using Editor.EditorCore;

namespace System.Drawing
{
    /// <summary>
    /// 颜色类型转换类, 文本为 AARRGGBB 十六进制
    /// </summary>
    public class HexColorConverter : ColorConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Color)
            {
                // The Color is wrapped as an FColor first, because the ColorHelper call takes the
                // float form.
                return ColorHelper.convertRGBtoHexString(new FColor((Color)value));
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    // The parsed float color is turned back into a Color, and toRGBA clamps each
                    // channel to 0-255.
                    return ColorHelper.convertHexStringtoRGB((string)value).toRGBA();
                }
                catch
                {
                    // Any parse failure is rethrown as an ArgumentException whose message quotes
                    // the input text.
                    throw new ArgumentException("无法将“" + ((string)value) + "”转换为 Color 类型");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
