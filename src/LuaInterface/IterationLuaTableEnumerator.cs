/*
 * Walks a Lua table's values by calling Lua's pairs once and then stepping the iterator it
 * returns, the way a generic for does: pairs holds the function, state and control key.
 */
using System.Collections;

namespace LuaInterface
{
    public class IterationLuaTableEnumerator : IEnumerator
    {
        LuaInterface.Lua lua;
        object mLuaObject;
        object value;
        dynamic pairs;

        internal IterationLuaTableEnumerator(LuaInterface.Lua lua, object luaObject)
        {
            this.lua = lua;
            this.mLuaObject = luaObject;

            LuaFunction p = lua["pairs"] as LuaFunction;
            // pairs returns three values, so indexes 0 to 2 below are function, state and control.
            pairs = LuaTableDynamic.createLuaDynamic(p.Call(LuaTableDynamic.getLuaDynamic((dynamic)luaObject)));
        }

        public void Dispose()
        {
        }

        public bool MoveNext()
        {
            var nextVals = pairs[0].Call(pairs[1], pairs[2]);
            // A nil key ends the iteration, as in Lua's generic for.
            if (nextVals == null || nextVals[0] == null) return false;
            // Without saving the key, every call would restart from the first entry.
            pairs[2] = nextVals[0];
            this.value = nextVals[1];
            return true;
        }

        object IEnumerator.Current
        {
            get
            {
                return value;
            }
        }

        public void Reset()
        {
            value = null;
            // A nil control value makes the next call start again from the first entry.
            pairs[2] = null;
        }
    }
}
