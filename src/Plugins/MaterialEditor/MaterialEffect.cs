/*
 * Contract that exposes an object's Lua material through a read-only property.
 */
namespace Editor.Plugins.MaterialEditor
{
    public interface MaterialEffect
    {
        object LuaMaterial
        {
            get;
        }
    }
}
