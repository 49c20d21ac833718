using System;

namespace LuaInterface
{
    /// <summary>
    /// A full userdata; the engine objects (nodes, tracks, animations) arrive as these.
    /// </summary>
    public class LuaUserData : LuaBase
    {
        internal LuaUserData(int reference, Lua interpreter) : base(reference, interpreter)
        {
        }

        public IntPtr getUserData()
        {
            return _Interpreter.toPointer(this, true);
        }
    }
}
