/*
 * Exposes a Lua object as an IEnumerable<string>, handing the stored Lua instance and object to a
 * new IterationLuaTableKeyEnumerator on every enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaTableEnumerable : IEnumerable<string>
    {
        private Lua mLua;
        private dynamic mLuaObject;

        public LuaTableEnumerable(Lua lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        {
            return new IterationLuaTableKeyEnumerator(mLua, mLuaObject);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic path reuses the generic one, so both hand back the same enumerator
            // type.
            return ((IEnumerable<string>)this).GetEnumerator();
        }
    }
}
