/*
 * Holds a Lua table by registry reference, indexed through LuaBase.
 */
namespace LuaInterface
{
    public class LuaTable : LuaBase
    {
        internal LuaTable(int reference, Lua interpreter) : base(reference, interpreter)
        {
        }
    }
}
