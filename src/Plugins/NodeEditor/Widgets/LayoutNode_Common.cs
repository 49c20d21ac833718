using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;

using LuaInterface;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.NodeEditor.Widgets
{ 
    /// <summary>
    /// Values follow the order, so STENCIL is 0.
    /// </summary>
    public enum LayoutClippingType
    {
        LAYOUT_CLIPPING_STENCIL,
        LAYOUT_CLIPPING_SCISSOR,
        LAYOUT_CLIPPING_FORCEDONTCLIPPING
    }
    public enum LayoutBackGroundColorType
    {
        无颜色,
        单色,
        渐变色
    }

    /// <summary>
    /// Order matters: the two free linear layouts come last, as 4 and 5.
    /// </summary>
    public enum LayoutType
    {
        绝对布局,
        线性纵向,
        线性横向,
        相对布局,
        线性横向自由,
        线性纵向自由,
    }

    enum LayoutParameterType
    {
        LAYOUT_PARAMETER_NONE,
        LAYOUT_PARAMETER_LINEAR,
        LAYOUT_PARAMETER_RELATIVE
    }

    /// <summary>
    /// NONE is 0; the other members follow from 1 in declaration order.
    /// </summary>
    public enum LinearGravity
    {
        NONE = 0,
        纵向左对齐 ,
        横向上对齐 ,
        纵向右对齐 ,
        横向下对齐 ,
        横向居中 ,
        纵向居中 
    }

    /// <summary>
    /// NONE is 0, so the nine positions run from 1 to 9, row by row.
    /// </summary>
    public enum RelativeAlign
    {
        NONE,     
        上左,     
        上中,     
        上右,     
        中左,     
        中间,     
        中右,     
        下左,     
        下中,     
        下右,     
    }
}
