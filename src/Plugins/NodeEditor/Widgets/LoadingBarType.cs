/*
 * Loading bar directions: LoadingBarTypeLeft is 0 and LoadingBarTypeRight is 1.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;

using LuaInterface;

namespace Editor.Plugins.NodeEditor.Widgets
{
    public enum LoadingBarType
    {
        LoadingBarTypeLeft,
        LoadingBarTypeRight
    }
}
