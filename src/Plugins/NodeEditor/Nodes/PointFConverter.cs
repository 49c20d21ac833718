/*
 * Type converter that lets a property grid show a PointF as the text "X , Y", parse such text
 * back, and expand the point into X and Y sub-items. Both directions use the invariant culture, so
 * a dot is the decimal separator whatever the user's locale. Because PointF is a struct, a change
 * to an expanded X or Y is applied by building a whole new point through CreateInstance.
 */
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace System.Drawing
{
    /// <summary>
    /// PointF 类型转换类, 文本为 "X , Y"
    /// </summary>
    public class PointFConverter : ExpandableObjectConverter
    {
        ///<summary>
        ///将 PointF 对象转换为 "X , Y" 文本。
        ///</summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is PointF)
            {
                PointF pt = (PointF)value;
                // For example PointF(1.5, 2) becomes "1.5 , 2".
                return pt.X.ToString(CultureInfo.InvariantCulture) + " , " + pt.Y.ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        ///<summary>
        ///将 "X , Y" 文本转换为 PointF 对象。
        ///</summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    string v = (string)value;
                    // Empty pieces are dropped before parsing: "1.5 , -2" splits into "1.5 " and "
                    // -2", which trim and parse to PointF(1.5, -2); any pieces after the second
                    // are ignored.
                    string[] vec = v.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    return new PointF(float.Parse(vec[0].Trim(), CultureInfo.InvariantCulture), float.Parse(vec[1].Trim(), CultureInfo.InvariantCulture));
                }
                catch
                {
                    // Any failure inside the try, such as fewer than two pieces or a piece that is
                    // not a number, surfaces as an ArgumentException quoting the whole text.
                    throw new ArgumentException("无法将“" + ((string)value) + "”转换为 PointF 类型");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            // Returning true makes the grid call CreateInstance with the sub-item values instead
            // of setting X or Y on a boxed copy.
            return true;
        }

        ///<summary>
        ///PointF 是结构体, 展开后修改 X 或 Y 时用两个分量新建一个。
        ///</summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // The casts expect boxed floats under the keys "X" and "Y".
            return new PointF((float)propertyValues["X"], (float)propertyValues["Y"]);
        }
    }
}
