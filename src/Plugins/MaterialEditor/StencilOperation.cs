/*
 * Stencil operations with fixed codes; ZERO alone is 0, the rest are hex values, so an int cast
 * yields these codes.
 */
namespace Editor.Plugins.MaterialEditor
{
    public enum StencilOperation
    {
        STENCIL_OP_KEEP = 0x1E00,
        STENCIL_OP_ZERO = 0,
        STENCIL_OP_REPLACE = 0x1E01,
        STENCIL_OP_INCR = 0x1E02,
        STENCIL_OP_DECR = 0x1E03,
        STENCIL_OP_INVERT = 0x150A,
        STENCIL_OP_INCR_WRAP = 0x8507,
        STENCIL_OP_DECR_WRAP = 0x8508
    };
}
