using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;

namespace LuaInterface
{
    /*
     * Iterable Lua object wrapper, takes advantage of the IEnumerable interface
     * of C#, which allows us to use a foreach statement to iterate the object
     */
    public class IterationLuaTableKeyEnumerator : IEnumerator<string>
    {
        /*
         * Constructor, takes the Lua state and the Lua object we'll be iterating
         * as parameters
         */
        internal IterationLuaTableKeyEnumerator(Lua lua, object luaObject)
        {
            this.lua = lua;
            mLuaObject = luaObject;

            // Lua iteration uses the pairs() function, which returns an
            // iterator, we'll need to store this object and use it
            LuaFunction luaFunction = (lua["pairs"] as LuaFunction);
            // pairs() returns the generic-for triple: iterator function, state (the table) and
            // initial control value. They are kept as entries 0, 1 and 2.
            pairs = LuaTableDynamic.createLuaDynamic(luaFunction.Call(LuaTableDynamic.getLuaDynamic((dynamic)luaObject)));
        }
        public void Dispose()
        {

        }

        /*
         * This function calls the pairs iterator function, to check whether
         * we reached the end of the iteration, or have more keys to iterate
         */
        public bool MoveNext()
        {
            // Follows the Lua generic-for protocol: call the iterator with the state and the last
            // key to get the next key/value pair.
            dynamic retValues = pairs[0].Call(pairs[1], pairs[2]);
            // A nil first result means the table has no more keys.
            if (retValues == null || retValues[0] == null)
            {
                return false;
            }
            else
            {
                // The key just returned becomes the next control value. Without this update, every
                // call would yield the same first pair.
                pairs[2] = retValues[0];
                this.value = retValues[1];
                // Keys are exposed as text, so a number key becomes its text, e.g. 1 gives "1".
                this.key = Convert.ToString(retValues[0], CultureInfo.InvariantCulture);
            }

            return true;
        }

        public void Reset()
        {
            value = null;
            // A nil control value makes the next call start again from the first entry.
            pairs[2] = null;
            key = null;
        }

        object IEnumerator.Current => key;

        string IEnumerator<string>.Current => key;

        private Lua lua;
        // A reference to the Lua object we're iterating
        private object mLuaObject;
        // Store the current key and value
        private string key;
        private dynamic value;
        private dynamic pairs;
    }
}
