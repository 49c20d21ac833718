using System;

namespace LuaInterface
{
    /// <summary>
    /// hook event codes
    /// </summary>
    public enum EventCodes
    {
        LUA_HOOKCALL = 0,
        LUA_HOOKRET = 1,
        LUA_HOOKLINE = 2,
        LUA_HOOKCOUNT = 3,
        LUA_HOOKTAILRET = 4
    }

    /// <summary>
    /// different masks which can be combined with bitwise or (|)
    /// </summary>
    [Flags]
    public enum EventMasks
    {
        /// <summary>
        /// Each mask is one shifted by its event code; for example LINE is 1 shifted left by 2,
        /// which is 4.
        /// </summary>
        LUA_MASKCALL = (1 << (int)EventCodes.LUA_HOOKCALL),
        LUA_MASKRET = (1 << (int)EventCodes.LUA_HOOKRET),
        LUA_MASKLINE = (1 << (int)EventCodes.LUA_HOOKLINE),
        LUA_MASKCOUNT = (1 << (int)EventCodes.LUA_HOOKCOUNT),	
		/// <summary>
		/// MaxValue sets every non-sign bit, so it covers all masks.
		/// </summary>
		LUA_MASKALL = int.MaxValue
    }
}
