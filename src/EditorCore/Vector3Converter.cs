/*
 * Converts a Vector3 to and from comma-separated text for the property grid.
 * GetCreateInstanceSupported returns true, so when one expanded child is edited, the grid passes
 * all three child values to CreateInstance.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Editor.EditorCore
{
    /// <summary>
    /// Vector3 类型转换类
    /// </summary>
    public class Vector3Converter : ExpandableObjectConverter
    {
        ///<summary>
        ///将 Vector3 对象转换为 "X , Y , Z" 文本。
        ///</summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is Vector3)
            {
                Vector3 vec3 = (Vector3)value;
                // For example, (1, 2.5, 0) gives "1 , 2.5 , 0" when the culture uses a period as
                // the decimal mark.
                return vec3.X.ToString() + " , " + vec3.Y.ToString() + " , " + vec3.Z.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Accepting strings lets the user type the whole vector on the collapsed row.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        ///<summary>
        ///将 "X , Y , Z" 文本转换为 Vector3 对象。
        ///</summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    string v = (string)value;
                    // Empty pieces are dropped, so "1,,2,3" still yields 1, 2 and 3. Any pieces
                    // after the third are ignored.
                    string[] vec = v.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Fewer than three pieces, or a piece that is not a number, throws, and the
                    // catch below handles both cases.
                    return new Vector3(float.Parse(vec[0].Trim()), float.Parse(vec[1].Trim()), float.Parse(vec[2].Trim()));
                }
                catch
                {
                    throw new ArgumentException("无法将“" + ((string)value) + "”转换为 Vector3 类型");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        ///<summary>
        ///Vector3 是结构体, 展开后修改某个分量时用全部分量新建一个。
        ///</summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // The keys are the property names, and each cast expects a boxed float that matches
            // the property type.
            return new Vector3((float)propertyValues["X"], (float)propertyValues["Y"], (float)propertyValues["Z"]);
        }
    }
}
