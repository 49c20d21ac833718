/*
 * Exposes an effect object, held through dynamic Lua bindings, as editable property-grid values
 * whose getters and setters forward to methods on mLuaObject. Attached actions are looked up by
 * class name with findAction, which the enable and bone properties build on. Rotation settings go
 * through getAction, which falls back to a detached, cached action when none is attached, so those
 * fields stay readable before rotation is enabled. The bone property adds, restarts or removes its
 * action, then has the action's parent run its delayed functions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultPropertyAttribute("EffectNode")]
    public class EffectNode : Node
    {
        /// <summary>
        /// Actions created by getAction for class names the effect lacks, keyed by class name;
        /// nothing here adds them to mLuaObject.
        /// </summary>
        protected Dictionary<string, dynamic> mTempActions = new Dictionary<string, dynamic>();

        public EffectNode() : base() { }
        /// <summary>
        /// Stores both Lua handles in the inherited fields the properties below call into; the
        /// parameterless constructor leaves them as the base sets them.
        /// </summary>
        public EffectNode(dynamic lua, dynamic luaObject) : base()
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Category("EffectNode")]
        [Description("开始播放的延迟时间（单位秒）")]
        public float StartTime
        {
            get
            {                
                // The cast converts the number returned through the dynamic call to float.
                return (float)mLuaObject.getStartTime();
            }
            set
            {
                mLuaObject.setStartTime(value);
            }
        }

        [Category("EffectNode")]
        [Description("光效持续生命周期, -1表示无限长")]
        public float Duration
        {
            get
            {
                // Duration maps to the object's time-to-play value; per the description, -1 means
                // unlimited.
                return (float)mLuaObject.getTimeToPlay();
            }
            set
            {
                mLuaObject.setTimeToPlay(value);
            }
        }

        [Category("EffectNode")]
        [Description("是否自动播放光效的曲线动画")]
        public bool AutoPlayCurve
        {
            get
            {
                return mLuaObject.isAutoPlayCurve();
            }
            set
            {
                mLuaObject.setAutoPlayCurve(value);
            }
        }

        [Category("EffectNode")]
        [Description("加入到场景中是否自动播放")]
        public bool AutoPlay
        {
            get
            {
                return mLuaObject.isAutoPlay();
            }
            set
            {
                mLuaObject.setAutoPlay(value);
            }
        }
        public bool hasAction(string actionClassName)
        {
            return findAction(actionClassName) != null;
        }
        public dynamic findAction(string actionClassName)
        {
            var list = mLuaObject.getActions();
            // Linear scan in list order: the first action whose ClassName matches is returned, and
            // null when nothing matches or the list is empty.
            foreach (var action in list)
            {
                if (action.ClassName == actionClassName) {
                    return action;
                }
            }
            return null;
        }
        dynamic getAction(string actionClassName)
        {
            dynamic action = findAction(actionClassName);
            if (action != null)
            {
                return action;
            }
            // Second lookup: a detached action made earlier for this class name, so repeated reads
            // reuse one object instead of creating a new one each time.
            if (mTempActions.TryGetValue(actionClassName, out action)){
                return action;
            }
            // Last resort: create the action through the Lua class table indexed by name, retain
            // it so the dictionary holds its own reference, and cache it without adding it to the
            // effect.
            action = mLua.cc[actionClassName].create();
            action.retain();
            mTempActions.Add(actionClassName, action);
            return action;
        }

        dynamic getRotationAction() {            
            return getAction("RotationEffectAction");
        }

        [Category("RotationEffectAction")]
        [Description("是否有旋转动画")]
        public bool EnableRotationAction {
            get {
                return hasAction("RotationEffectAction");
            }
            set {
                // Only two cases change anything: absent plus true adds a newly created action
                // (not the cached temporary one), and present plus false removes it; otherwise
                // nothing happens, so no duplicate is added.
                var action = findAction("RotationEffectAction");
                if (action == null) {
                    if (value) {    // 有旋转动画
                        mLuaObject.addAction(mLua.cc.RotationEffectAction.create());
                    }
                } else if (!value) {
                    // 删除旋转动画
                    mLuaObject.removeAction(action);
                }
            }
        }

        [Category("RotationEffectAction")]
        [Description("旋转速度，每秒转多少圈")]        
        public float RoundPerSecond
        {
            get
            {
                // With no rotation action attached, this and the other rotation properties use the
                // detached action from getAction instead of failing.
                return (float)getRotationAction().getRoundPerSeconds();
            }
            set
            {
                getRotationAction().setRoundPerSeconds(value);
            }
        }

        [Category("RotationEffectAction")]
        [Description("转多少圈，-1表示无限")]        
        public float Rounds
        {
            get
            {
                return (float)getRotationAction().getRounds();
            }
            set
            {
                getRotationAction().setRounds(value);
            }
        }

        [Category("RotationEffectAction")]
        [Description("是否反方向旋转")]
        public bool Reverse
        {
            get
            {
                return getRotationAction().isReverse();
            }
            set
            {
                getRotationAction().setReverse(value);
            }
        }


        /// <summary>
        /// An empty string means no bone attachment; the getter returns it when the action is
        /// absent, and the setter treats it as a request to detach.
        /// </summary>
        [Category("骨点挂接")]
        [Description("绑定到父节点（必须是SkeletonEffectNode）的骨头上")]
        [Editor(typeof(ParentBoneNameSelectorEditor),typeof(UITypeEditor))]
        public string AttachToBone
        {
            get
            {
                var action = findAction("AttachToBoneEffectAction");
                if (action != null) {                    
                    return action.getBoneName();
                }
                return "";
            }
            set {
                if (value != "")
                {
                    var action = findAction("AttachToBoneEffectAction");
                    if (action == null)
                    {
                        action = mLua.cc.AttachToBoneEffectAction.create();
                        mLuaObject.addAction(action);
                    }
                    action.setBoneName(value);
                    // Stop then run restarts the action after its bone name changes, whether it
                    // was just created or reused.
                    action.stopAction();
                    action.runAction();

                    // After the restart, the action's parent, if it has one, runs its delayed
                    // functions.
                    var target = action.getParent();
                    if (target != null) {
                        target._runDelayFunctions();
                    }
                }
                else
                {

                    var action = findAction("AttachToBoneEffectAction");
                    if (action != null) {
                        // The parent is read before the action is stopped, and its delayed
                        // functions run before removeAction detaches the action.
                        var target = action.getParent();
                        action.stopAction();
                        if (target != null)
                        {
                            target._runDelayFunctions();
                        }
                        mLuaObject.removeAction(action);
                    }
                }
            }
        }
    }
}
