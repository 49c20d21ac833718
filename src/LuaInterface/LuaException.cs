using System;

namespace LuaInterface
{
    /// <summary>
    /// A Lua error raised while C# called into Lua; Message holds Lua's message.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }
}
