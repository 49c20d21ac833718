/*
 * Internal Lua-bridge types: a class type with nested return-type arrays, per-argument extraction
 * settings, and a delegate that reads a value at a stack position.
 */
using System;

namespace LuaInterface
{
    struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

    #region "ExtractValue"

    delegate object ExtractValue(IntPtr luaState, int stackPos);

    #endregion
}
