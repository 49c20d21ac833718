namespace LuaInterface
{
    /// <summary>
    /// Marks a class as being a Lua-generated class, so that the
    /// Lua class wrapper's finalizer is called when an object is collected.
    /// </summary>
    public interface ILuaGeneratedType
    {
        /// <summary>
        /// Returns the Lua table that backs a generated object.
        /// </summary>
        LuaTable __luaInterface_getLuaTable();
    }
}
