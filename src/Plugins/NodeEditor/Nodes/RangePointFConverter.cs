using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 区域类型转换类
    /// </summary>
    public class RangePointFConverter : ExpandableObjectConverter
    {

        public override bool CanConvertTo(ITypeDescriptorContext context, 
        System.Type destinationType)
        {

                // Every destination type is reported as convertible. Types other than string fall
                // through to the base converter in ConvertTo.
                return true;
        }
 
		///<summary>
        ///将 RangePointF  对象转换为指定类型。
        ///</summary>
        ///<returns>
        ///如果此转换成功，则为该指定类型的 RangePointF 对象；否则返回 NULL。
        ///</returns>
        ///<param name="context">提供类型说明信息 RangePointF 。</param>
        ///<param name="culture">用于当前区域性信息。</param>
        ///<param name="value">要转换的对象。</param>
        ///<param name="destinationType">要将 RangePointF 对象转换为的类型。</param>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {

            if (destinationType == typeof(string))
            {
                // The value is read late-bound. Any object exposing Width, Height, ScaleStart and
                // ScaleEnd is accepted, and a missing member throws at run time.
                dynamic vec4 = value;
                // Each value is formatted with the invariant culture, so a comma decimal separator
                // never splits the text into more than four parts.
                return vec4.Width.ToString(CultureInfo.InvariantCulture) + " , " + vec4.Height.ToString(CultureInfo.InvariantCulture) + " , " + vec4.ScaleStart.ToString(CultureInfo.InvariantCulture) + " , " + vec4.ScaleEnd.ToString(CultureInfo.InvariantCulture);
            }
            return base.ConvertTo(context, culture, value, destinationType);

        }
 
		///<summary>
        ///返回一个值，该值指示此转换器在测试其他版本时所需的已
        ///初始化对象的源类型的环境。
        ///</summary>
        ///<returns>
        ///true 如果此转换器可以执行转换；否则返回 false。
        ///</returns>
        ///<param name="context">格式化程序上下文。</param>
        ///<param name="sourceType">要从中转换的 "System.Type"。</param>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {

            if (sourceType == typeof(string))
            {

                return true;
            }
            return base.CanConvertFrom(context, sourceType);

        }

        ///<summary>
        ///返回将给定值转换为 RangePointF 类型后所得到的对象。
        ///</summary>
        ///<returns>
        ///创建的 RangePointF 对象。  
        ///</returns>
        ///<param name="context">格式化程序上下文。</param>
        ///<param name="value">要转换的值。</param>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {

            if (value is string)
            {
                try
                {
                    string v = (string)value;
                    // Empty entries are dropped, so "1,,2,3,4" still yields four values.
                    // Whitespace around each part is trimmed before parsing.
                    string[] vec = v.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // Any part that is missing or not a number makes Split, indexing or
                    // double.Parse throw, and the catch turns that into one ArgumentException
                    // naming the input. Parts beyond the fourth are ignored.
                    return new RangePointF(EditorGlobal.Singleton.global.cc.vec4.Call(double.Parse(vec[0].Trim(), CultureInfo.InvariantCulture),double.Parse(vec[1].Trim(), CultureInfo.InvariantCulture),double.Parse(vec[2].Trim(), CultureInfo.InvariantCulture),double.Parse(vec[3].Trim(), CultureInfo.InvariantCulture)));
                }
                catch
                {
                    throw new ArgumentException("无法将“" + ((string)value) + "”转换为 RangePointF 类型");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }       

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        ///<summary>
        ///RangePointF 是结构体, 展开后修改其中一项时用四个分量新建一个。
        ///</summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return new RangePointF { Width = (float)propertyValues["Width"], Height = (float)propertyValues["Height"], ScaleStart = (float)propertyValues["ScaleStart"], ScaleEnd = (float)propertyValues["ScaleEnd"] };
        }

    }
}
