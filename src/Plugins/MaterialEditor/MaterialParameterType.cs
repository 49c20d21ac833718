/*
 * Kinds of material parameter: vectors of 2, 3 or 4 components, or a float.
 */
namespace Editor.Plugins.MaterialEditor
{
    public enum MaterialParameterType
    {
        VECTOR2,
        VECTOR3,
        VECTOR4,
        FLOAT
    }
}
