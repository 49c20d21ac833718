/*
 * Edits a colour property in a PropertyGrid through a modal ColorDialog. GetEditStyle offers the
 * dialog only for a writable property with an instance behind it. EditValue seeds the dialog from
 * the value's r, g and b members and, on OK, replaces the value with the result of the global Lua
 * ccc3 function called with the chosen channels.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;

namespace Editor
{
    public class UIColor3BEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //判断context是否有效
            if (context != null && context.Instance != null)
            {
                if (!context.PropertyDescriptor.IsReadOnly)
                {
                    //选择相应的编辑器样式，这里是模式对话框样式
                    return UITypeEditorEditStyle.Modal;
                }
            }
            return UITypeEditorEditStyle.None;
        }
        [RefreshProperties(RefreshProperties.All)]//当属性值发生改变时，刷新整个PropertyGrid控件
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(provider, value);
            }
            ColorDialog dialog = new ColorDialog();

            //设置初始的颜色
            dynamic color3b = value;
            int alp = 255;
            // Alpha is fixed at 255 because the value has only r, g and b; FromArgb throws if any
            // channel falls outside 0 to 255.
            dialog.Color = System.Drawing.Color.FromArgb(alp, (int)color3b.r, (int)color3b.g, (int)color3b.b);
            

            // On cancel the incoming value is returned as it came in.
            DialogResult resView = dialog.ShowDialog();
            if (resView == DialogResult.OK)
            {
                //返回select颜色
                value = EditorGlobal.Singleton.global.ccc3.Call(dialog.Color.R, dialog.Color.G, dialog.Color.B);
            }
            dialog.Dispose();
            return value;
        }
    }
}
