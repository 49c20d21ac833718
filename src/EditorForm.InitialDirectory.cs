/*
 * Gives the editor form one static initial-directory string, shared by every instance.
 */
using System.Windows.Forms;
using LuaInterface;

namespace Editor
{
    public partial class EditorForm:Form
    {

        private static string _InitialDirectory = "";
    }
}
