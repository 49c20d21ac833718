using System.Dynamic;

namespace LuaInterface
{
    /// <summary>
    /// The dynamic face of a Lua function, made by LuaTableDynamic.createLuaDynamic. f(args) and
    /// f.Call(args) both make a plain call (no self); wrapped arguments are unwrapped and the
    /// results wrapped: one value comes back bare, several as object[], none as null.
    /// </summary>
    public class LuaFunctionDynamic : DynamicObject
    {
        public dynamic mLuaObject;

        public LuaFunctionDynamic(LuaFunction f)
        {
            mLuaObject = f;
        }

        public override bool TryInvoke(InvokeBinder binder, object[] args, out object result)
        {
            object ret = mLuaObject.Call((object[])LuaTableDynamic.getLuaDynamic(args));
            result = LuaTableDynamic.createLuaDynamic(ret);
            return true;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            if (binder.Name == "Call")
            {
                return TryInvoke(null, args, out result);
            }
            result = null;
            return false;
        }
    }
}
