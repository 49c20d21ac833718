/*
 * Wraps a Lua table, userdata or function object in a DynamicObject so C# code using the dynamic
 * keyword can read and write members, index it, call it and enumerate it. Values going into Lua
 * pass through getLuaDynamic, which unwraps dynamic wrappers and turns arrays into object arrays.
 * Values coming back pass through createLuaDynamic, which wraps Lua objects again and turns a
 * one-element result array into its single value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq.Expressions;

namespace LuaInterface
{
    public class LuaTableDynamic : DynamicObject, IEnumerable
    {
        /// <summary>
        /// Declared dynamic so that indexer, Call, Equals and getUserData calls on it are resolved
        /// at run time against whatever Lua object the constructor received.
        /// </summary>
        public dynamic mLuaObject;

        public LuaTableDynamic(object table)
        {
            mLuaObject = table;
        }

        public override DynamicMetaObject GetMetaObject(Expression parameter)
        {
            return base.GetMetaObject(parameter);
        }

        public IEnumerator GetEnumerator()
        {
            // The enumerator gets the interpreter read from the wrapped object and this wrapper
            // itself.
            return new IterationLuaTableEnumerator(mLuaObject._Interpreter, this);
        }

        public override bool TryInvoke(InvokeBinder binder, object[] args, out object result)
        {
            // Each argument is unwrapped first, so a LuaTableDynamic argument reaches Lua as its
            // underlying object.
            object[] invokeArgs = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                invokeArgs[i] = getLuaDynamic(args[i]);
            }
            object ret = mLuaObject.Call(invokeArgs);
            result = createLuaDynamic(ret);
            return true;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Always reports success, so a member name is never rejected here; the caller gets
            // whatever the indexer yields, wrapped.
            object ret = mLuaObject[binder.Name];
            result = createLuaDynamic(ret);
            return true;
        }

        public object[] _CallSelf(object self, dynamic func, object[] args)
        {
            // Prepends self, so with args [a, b] the function receives [self, a, b]; the raw
            // result array is returned for the caller to wrap.
            object[] luaArgs = new object[args.Length+1];
            luaArgs[0] = self;
            for (int i=0;i<args.Length;i++)
            {
                luaArgs[i+1] = args[i];
            }
            return func._Interpreter.callFunction(func, luaArgs);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {            
            dynamic luaObject = this.mLuaObject[binder.Name];
            // A callable-looking member is called in method style with this table's unwrapped
            // object as its first argument. The reserved names below are checked only when the
            // member is not one of these types.
            if (luaObject is LuaFunction || luaObject is LuaTable || luaObject is LuaUserData)
            {
                object ret = _CallSelf(getLuaDynamic(this), luaObject, (object[])getLuaDynamic(args));
                result = createLuaDynamic(ret);
                return true;
            }
            else if (binder.Name == "Call")
            {
                object ret = mLuaObject.Call(getLuaDynamic(args));
                result = createLuaDynamic(ret);
                return true;
            }
            else if (binder.Name == "EqualsObject")
            {
                // A non-LuaTableDynamic argument becomes null through the "as" cast and is unequal.
                LuaTableDynamic anotherDynamic = args[0] as LuaTableDynamic;
                result = anotherDynamic != null && mLuaObject.Equals(anotherDynamic.mLuaObject);
                return true;
            }
            else if (binder.Name == "GetUserDataIntPtr")
            {
                result = mLuaObject.getUserData();
                return true;
            }
            else
            {
                result = null;
                // Returning false makes the runtime binder report the member call as failing.
                return false;
            }
        }
        public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
        {
            object[] indexValues = new object[indexes.Length];
            for (int i = 0; i < indexes.Length; i++)
            {
                indexValues[i] = this.mLuaObject[indexes[i]];
            }
            // With one index the result collapses to that single wrapped value; with two indexes
            // the caller gets an object array of two.
            result = createLuaDynamic(indexValues);
            return true;
        }
        public override bool TrySetIndex(SetIndexBinder binder, object[] indexes, object value)
        {
            for (int i = 0; i < indexes.Length; i++)
            {
                // The same value is stored under every index given.
                this.mLuaObject[indexes[i]] = getLuaDynamic(value);
            }
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this.mLuaObject[binder.Name] = getLuaDynamic(value);
            return true;
        }

        public static object getLuaDynamic(object obj)
        {
            // Arrays are rebuilt recursively as object arrays, so a nested int array becomes
            // object arrays of boxed ints.
            if (obj is Array)
            {
                Array objAry = (Array)obj;
                object[] objs = new object[objAry.Length];
                for (int i = 0; i < objAry.Length; i++)
                {
                    objs[i] = getLuaDynamic(objAry.GetValue(i));
                }
                return objs;
            }
            else if (obj is LuaTableDynamic)
            {
                return (obj as LuaTableDynamic).mLuaObject;
            }
            else if (obj is LuaFunctionDynamic)
            {
                return (obj as LuaFunctionDynamic).mLuaObject;
            }
            return obj;
        }

        public static object createLuaDynamic(object obj)
        {
            if (obj is Array)
            {
                Array objAry = (Array)obj;
                // A Lua result of one value, such as [table], comes back as a LuaTableDynamic
                // rather than an array; an empty array stays an empty object array.
                if (objAry.Length == 1)
                {
                    return createLuaDynamic(objAry.GetValue(0));
                }
                object[] objs = new object[objAry.Length];
                for (int i = 0; i < objAry.Length; i++)
                {
                    objs[i] = createLuaDynamic(objAry.GetValue(i));
                }
                return objs;
            }
            else if (obj is LuaTable)
            {
                return new LuaTableDynamic(obj);
            }
            else if (obj is LuaUserData)
            {
                return new LuaTableDynamic(obj);
            }
            else if (obj is LuaFunction)
            {
                return new LuaFunctionDynamic(obj as LuaFunction);
            }
            return obj;
        }
    }
}
