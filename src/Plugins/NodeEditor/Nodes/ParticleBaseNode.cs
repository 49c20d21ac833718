using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using DynamicTypeDescriptor;
using LuaInterface;
using Editor.Plugins.MaterialEditor;
namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// Implicit values: VERTEX is 0 and TEXCOORD is 1.
    /// </summary>
    enum RotationType
    {
        BBR_VERTEX,
        BBR_TEXCOORD
    }

    /// <summary>
    /// The nine anchor cells are listed row by row from the top-left, giving indices 0 to 8.
    /// </summary>
    enum BillboardOrigin
    {
        左上,
        上中,
        右上,
        左中,
        中间,
        右中,
        左下,
        下中,
        右下
    }

    /// <summary>
    /// Order sets the implicit values 0 to 3; reordering members changes stored data.
    /// </summary>
    enum EnumTextureAnimationType
    {
        RandomStaticTexturePerParticle,
        TextureAnimationPerParticle,
        SameTextureAnimation,
        StaticTexturePerParticle,
    }
}
