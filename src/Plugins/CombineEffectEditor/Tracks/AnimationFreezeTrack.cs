/*
 * Exposes a Lua-side freeze track to a property editor: TimeToFreeze reads and writes straight
 * through the wrapped Lua object, holding no state of its own.
 */
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class AnimationFreezeTrack : BaseTrack
    {
        public AnimationFreezeTrack(dynamic luaObject)
        {
            mLuaObject = luaObject;
        }

        [System.ComponentModel.Description("冻结多久，单位是秒，-1表示无限")]
        [System.ComponentModel.Category("AnimationFreezeTrack")]
        public float TimeToFreeze
        {
            get { return (float)mLuaObject.getTimeToFreeze(); }
            set { mLuaObject.setTimeToFreeze(value); }
        }
    }
}
