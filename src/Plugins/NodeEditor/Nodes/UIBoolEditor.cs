/*
 * Property grid editor for bool values that opens no drop-down or dialog and only paints a
 * checkbox in the value's preview box, checked for true.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// bool 属性的编辑器, 在属性面板中画一个复选框
    /// </summary>
    public class UIBoolEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            // The unboxing throws when the value is null or not a bool, so the editor fits only
            // bool properties.
            ControlPaint.DrawCheckBox(e.Graphics, e.Bounds, (bool)e.Value ? ButtonState.Checked : ButtonState.Normal);
        }
    }
}
