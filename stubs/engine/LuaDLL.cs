// Stand-in for the native engine's entry points (the renderer host that made the Lua state and
// ran the editor's scripts): startCC makes the Lua state with KeraLua, gives it the __newuserdata
// helper and runs engine.lua from the program's folder; updateCC runs one frame; stopCC closes it.
// It draws nothing.
using System;
using System.IO;
using System.Text;
using KeraLua;

namespace Lua52
{
    public static class LuaDLL
    {
        // Kept here so that the state and the helper's delegate are never collected.
        static KeraLua.Lua mLua;
        static KeraLua.LuaFunction mNewUserData = newUserData;

        public static IntPtr startCC(IntPtr hwnd)
        {
            mLua = new KeraLua.Lua();
            mLua.Encoding = Encoding.UTF8;
            mLua.Register("__newuserdata", mNewUserData);
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            mLua.GetGlobal("package");
            mLua.PushString(Path.Combine(folder, "?.lua"));
            mLua.SetField(-2, "path");
            mLua.Pop(1);
            if (mLua.DoFile(Path.Combine(folder, "engine.lua")))
            {
                throw new LuaInterface.LuaException(mLua.ToString(-1, false));
            }
            mLua.SetTop(0);
            return mLua.Handle;
        }

        /// <summary>
        /// One frame: calls the global app_update() when the scripts define it.
        /// </summary>
        public static void updateCC()
        {
            if (mLua.GetGlobal("app_update") != LuaType.Function)
            {
                mLua.Pop(1);
                return;
            }
            if (mLua.PCall(0, 0, 0) != LuaStatus.OK)
            {
                string message = mLua.ToString(-1, false);
                mLua.Pop(1);
                throw new LuaInterface.LuaException(message);
            }
        }

        public static void stopCC()
        {
            mLua.Close();
            mLua = null;
        }

        /// <summary>
        /// __newuserdata(mt): a new full userdata, without payload, whose metatable is the table mt.
        /// </summary>
        static int newUserData(IntPtr luaState)
        {
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(luaState);
            lua.NewUserData(0);
            lua.PushCopy(1);
            lua.SetMetaTable(-2);
            return 1;
        }
    }
}
