/*
 * Lets a property grid edit a Color through a modal ColorValueEditorDialog opened at the mouse.
 * The Color is wrapped as an FColor going in, and turned back into a Color coming out. The
 * incoming value must be a Color, or the cast throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.EditorCore
{
    /// <summary>
    /// 颜色属性的编辑器, 用 ColorValueEditorDialog 编辑
    /// </summary>
    public class CustomColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //模式对话框样式
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ColorValueEditorDialog dlg = new ColorValueEditorDialog();
            //设置初始的颜色
            dlg.RGBColor = new FColor((Color)value);
            //在鼠标位置打开
            dlg.setAtMousePosition();
            // If the dialog is cancelled, the original value is returned unchanged, so the grid
            // keeps the old color.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                //返回选择的颜色
                value = dlg.RGBColor.toRGBA();
            }
            dlg.Dispose();
            return value;
        }
    }
}
