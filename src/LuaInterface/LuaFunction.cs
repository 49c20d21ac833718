/*
 * Holds a Lua function by registry reference; LuaBase.Call invokes it.
 */
namespace LuaInterface
{
    public class LuaFunction : LuaBase
    {
        internal LuaFunction(int reference, Lua interpreter) : base(reference, interpreter)
        {
        }
    }
}
