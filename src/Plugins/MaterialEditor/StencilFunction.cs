/*
 * Stencil comparison functions with fixed hex codes from 0x0200 to 0x0207; the listing order
 * differs from the code order.
 */
namespace Editor.Plugins.MaterialEditor
{
    public enum StencilFunction
    {
        STENCIL_NEVER = 0x0200,
        STENCIL_ALWAYS = 0x0207,
        STENCIL_LESS = 0x0201,
        STENCIL_LEQUAL = 0x0203,
        STENCIL_EQUAL = 0x0202,
        STENCIL_GREATER = 0x0204,
        STENCIL_GEQUAL = 0x0206,
        STENCIL_NOTEQUAL= 0x0205,
    };
}
