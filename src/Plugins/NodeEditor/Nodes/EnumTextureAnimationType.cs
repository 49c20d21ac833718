/*
 * Four texture animation modes numbered 0 to 3 in declaration order,
 * RandomStaticTexturePerParticle being 0.
 */
namespace Editor.Plugins.NodeEditor.Nodes
{
    enum EnumTextureAnimationType
    {
        RandomStaticTexturePerParticle,
        TextureAnimationPerParticle,
        SameTextureAnimation,
        StaticTexturePerParticle,
    }
}
