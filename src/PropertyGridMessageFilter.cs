using System.Linq;
using System.Windows.Forms;

namespace Editor
{
    public class PropertyGridMessageFilter : IMessageFilter
    {
        public Control Control;
        public MouseEventHandler MouseUp;

        public PropertyGridMessageFilter(Control c, MouseEventHandler meh)
        {
            Control = c;
            MouseUp = meh;
        }

        //
        // Summary:
        //     Filters out a message before it is dispatched.
        //
        // Parameters:
        //   m:
        //     The message to be dispatched. You cannot modify this message.
        //
        // Returns:
        //     true to filter the message and stop it from being dispatched; false to allow the
        //     message to continue to the next filter or control.
        public bool PreFilterMessage(ref Message m)
        {
            // Only messages for this control's own handle are reported; a disposed control is
            // skipped before Handle is read.
            if (!Control.IsDisposed
                && m.HWnd == Control.Handle
                && MouseUp != null)
            {
                MouseButtons button = MouseButtons.None;
                switch (m.Msg)
                {
                    case 0x0202://WM_LBUTTONUP
                        button = MouseButtons.Left;
                        break;
                    case 0x0205://WM_RBUTTONUP
                        button = MouseButtons.Right;
                        break;
                }
                if (button != MouseButtons.None)
                {
                    // LParam packs client x in the low word and y in the high word; e.g.
                    // 0x00320014 gives x 20, y 50. Click count is always 1.
                    MouseEventArgs e = new MouseEventArgs(button, 1, m.LParam.ToInt32() & 0xFFFF, m.LParam.ToInt32() >> 16, 0);
                    MouseUp(Control, e);
                }
            }
            // Always false, so the control still receives the message after the handler runs.
            return false;
        }
    }
}
