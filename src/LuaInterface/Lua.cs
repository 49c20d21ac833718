using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    /// <summary>
    /// The interpreter: wraps a Lua state made by the engine and converts values between Lua and
    /// .NET. nil becomes null, a boolean bool, a number double, a string string, a table
    /// LuaTable, a function LuaFunction and a full userdata LuaUserData.
    /// </summary>
    public class Lua
    {
        internal KeraLua.Lua mState;
        LuaTable mGlobals;
        // Lua helpers for indexing, so that __index and __newindex errors are caught by pcall.
        LuaFunction mGetter;
        LuaFunction mSetter;
        // The C functions handed to Lua. Lua may still hold a replaced one, so none is dropped.
        List<KeraLua.LuaFunction> mFunctions = new List<KeraLua.LuaFunction>();
        // References given up by finalizers; they are freed on the next call from this thread.
        internal ConcurrentQueue<int> mDeadReferences = new ConcurrentQueue<int>();

        public Lua(IntPtr luaState)
        {
            mState = KeraLua.Lua.FromIntPtr(luaState);
            mState.Encoding = Encoding.UTF8;
            mState.PushGlobalTable();
            mGlobals = new LuaTable(mState.Ref(LuaRegistry.Index), this);
            mState.LoadString("return function(t, k) return t[k] end, function(t, k, v) t[k] = v end");
            mState.Call(0, 2);
            mSetter = new LuaFunction(mState.Ref(LuaRegistry.Index), this);
            mGetter = new LuaFunction(mState.Ref(LuaRegistry.Index), this);
        }

        /// <summary>
        /// Reads a global; a dotted path walks through the tables on the way.
        /// </summary>
        public object this[string path]
        {
            get
            {
                object obj = mGlobals;
                foreach (string name in path.Split('.'))
                {
                    LuaBase table = obj as LuaBase;
                    if (table == null)
                        return null;
                    obj = table[name];
                }
                return obj;
            }
        }

        /// <summary>
        /// Makes a Lua function that calls the instance method m on target, stores it at the global
        /// path and returns it. Registering the same path again replaces the function.
        /// </summary>
        public LuaFunction RegisterFunction(string path, object target, MethodBase m)
        {
            KeraLua.LuaFunction function = luaState => callMethod(KeraLua.Lua.FromIntPtr(luaState), target, m);
            mFunctions.Add(function);
            mState.PushCFunction(function);
            LuaFunction luaFunction = new LuaFunction(mState.Ref(LuaRegistry.Index), this);
            int dot = path.LastIndexOf('.');
            LuaBase table = dot < 0 ? mGlobals : (LuaBase)this[path.Substring(0, dot)];
            table[path.Substring(dot + 1)] = luaFunction;
            return luaFunction;
        }

        /// <summary>
        /// Calls a function, or a table or userdata with __call, in protected mode. Returns every
        /// result, or null when there is none; a Lua error throws LuaException.
        /// </summary>
        public object[] callFunction(object function, object[] args)
        {
            releaseDeadReferences();
            int oldTop = mState.GetTop();
            mState.CheckStack(args.Length + 1);
            push(mState, function);
            foreach (object arg in args)
                push(mState, arg);
            if (mState.PCall(args.Length, -1, 0) != LuaStatus.OK)
            {
                string message = mState.ToString(-1, false);
                mState.SetTop(oldTop);
                throw new LuaException(message);
            }
            int count = mState.GetTop() - oldTop;
            if (count == 0)
            {
                return null;
            }
            object[] results = new object[count];
            for (int i = 0; i < count; i++)
            {
                results[i] = toObject(mState, oldTop + i + 1);
            }
            mState.SetTop(oldTop);
            return results;
        }

        internal object getObject(LuaBase obj, object key)
        {
            return callFunction(mGetter, new object[] { obj, key })[0];
        }

        internal void setObject(LuaBase obj, object key, object value)
        {
            callFunction(mSetter, new object[] { obj, key, value });
        }

        internal bool rawEqual(LuaBase a, LuaBase b)
        {
            push(mState, a);
            push(mState, b);
            bool equal = mState.RawEqual(-1, -2);
            mState.Pop(2);
            return equal;
        }

        internal IntPtr toPointer(LuaBase obj, bool userData)
        {
            push(mState, obj);
            IntPtr pointer = userData ? mState.ToUserData(-1) : mState.ToPointer(-1);
            mState.Pop(1);
            return pointer;
        }

        void releaseDeadReferences()
        {
            int reference;
            while (mDeadReferences.TryDequeue(out reference))
                mState.Unref(LuaRegistry.Index, reference);
        }

        /// <summary>
        /// The body of every registered function: converts the Lua arguments to the parameter
        /// types, calls the method and pushes its result. A C# exception becomes a Lua error.
        /// </summary>
        int callMethod(KeraLua.Lua state, object target, MethodBase m)
        {
            string message;
            try
            {
                ParameterInfo[] parameters = m.GetParameters();
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    args[i] = toType(toObject(state, i + 1), parameters[i].ParameterType);
                }
                object ret = m.Invoke(target, args);
                if (m is MethodInfo && ((MethodInfo)m).ReturnType == typeof(void))
                    return 0;
                push(state, ret);
                return 1;
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                message = e.Message;
            }
            // Raised after the catch block is left: lua_error jumps back into Lua.
            state.PushString(message);
            return state.Error();
        }

        static object toType(object value, Type type)
        {
            if (value == null)
                return type.IsValueType ? System.Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, type);
        }

        internal object toObject(KeraLua.Lua state, int index)
        {
            switch (state.Type(index))
            {
                case LuaType.Boolean:
                    return state.ToBoolean(index);
                case LuaType.Number:
                    return state.ToNumber(index);
                case LuaType.String:
                    return state.ToString(index, false);
                case LuaType.LightUserData:
                    return state.ToUserData(index);
                case LuaType.Table:
                    return new LuaTable(reference(state, index), this);
                case LuaType.Function:
                    return new LuaFunction(reference(state, index), this);
                case LuaType.UserData:
                    return new LuaUserData(reference(state, index), this);
                default:
                    return null;
            }
        }

        static int reference(KeraLua.Lua state, int index)
        {
            state.PushCopy(index);
            return state.Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// Pushes a .NET value: integral types, enums and whole numbers as Lua integers, other
        /// numbers as floats, Lua objects by their reference; any other object as its text.
        /// </summary>
        internal static void push(KeraLua.Lua state, object o)
        {
            if (o == null)
                state.PushNil();
            else if (o is bool)
                state.PushBoolean((bool)o);
            else if (o is string)
                state.PushString((string)o);
            else if (o is LuaBase)
                state.RawGetInteger(LuaRegistry.Index, ((LuaBase)o)._Reference);
            else if (o is Enum || o is int || o is uint || o is long || o is ulong || o is short || o is ushort || o is byte || o is sbyte)
                state.PushInteger(Convert.ToInt64(o));
            else if (o is double || o is float || o is decimal)
            {
                // Numbers come to C# as double; a whole one goes back as an integer, so that a key
                // read from Lua (e.g. by next) finds its entry again.
                double d = Convert.ToDouble(o);
                if (Math.Floor(d) == d && Math.Abs(d) < 9.2e18)
                    state.PushInteger((long)d);
                else
                    state.PushNumber(d);
            }
            else
                state.PushString(o.ToString());
        }
    }
}
