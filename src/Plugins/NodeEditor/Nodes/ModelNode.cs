/*
 * Exposes a model's settings to a property grid. Each property forwards its get and set to the
 * scripting object given to the constructor and holds no state of its own. Setting the loop flag
 * or the default animation also restarts playback, so the edit shows at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing.Design;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [DefaultProperty("ModelNode")]

    public class ModelNode : EffectNode
    {
        /// <summary>
        /// Both arguments are stored as given. Every property calls into the second one, so it must
        /// be set before any property is read or written.
        /// </summary>
        public ModelNode(object lua, object luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        public ModelNode()
        {

        }

        /// <summary>
        /// The dialog filter limits the file picker to .gpb files, with a catch-all entry as
        /// fallback.
        /// </summary>
        [UIFilenameEditor.FileDialogFilterAttribute("模型文件(*.gpb)|*.gpb|*.*|*.*")]
        [Description("模型文件")]
        [Editor(typeof(UIFilenameEditor), typeof(UITypeEditor))]
        [Category("ModelNode")]
        public string MeshFile { get { return mLuaObject.getMeshFile(); } set { mLuaObject.setMeshFile(value); } }

        [Editor(typeof(ModelNameSelectorEditor), typeof(UITypeEditor))]
        [Category("ModelNode")]
        [Description("默认播放的动画")]
        public string CollisionMeshName { get { return mLuaObject.getCollisionMeshName(); } set { mLuaObject.setCollisionMeshName(value); } }

        [Category("ModelNode")]
        [Description("默认播放的动画是否自动循环")]
        public bool DefaultAnimationLoop
        {
            // The cast assumes the script returns a boolean; any other value throws
            // InvalidCastException.
            get { return (bool)mLuaObject.isDefaultAnimationLoop(); }
            set {
                mLuaObject.setDefaultAnimationLoop(value);

                // Replays the default clip using the flag read back from the script rather than
                // value, so playback follows what the script actually stored.
                mLuaObject.playAnimation(mLuaObject.getDefaultAnimation(), mLuaObject.isDefaultAnimationLoop());
            }
        }


        [Description("使用公共材质")]
        [Category("ModelNode")]
        public bool 共享材质
        {
            get { return (bool)mLuaObject.isUseSharedMaterial(); }
            set
            {
                mLuaObject.setUseSharedMaterial(value);
            }
        }


        [Description("是否设置碰撞体")]
        [Editor(typeof(ModelAnimationNameSelectorEditor), typeof(UITypeEditor))]
        [Category("ModelNode")]
        public string DefaultAnimation {
            get { return mLuaObject.getDefaultAnimation(); }
            set {

                IEnumerable names = mLuaObject.getAnimationNames();

                // Every clip is stopped before the new default is set, so the old default cannot
                // keep playing alongside the new one. A model without a name list has no clips.
                foreach (object name in names ?? new object[0])
                {
                    mLuaObject.getAnimationClip(name).stop();
                }

                mLuaObject.setDefaultAnimation(value);
                // Reads the default back after setting it, so the clip that plays is the one the
                // script kept, with the current loop flag.
                mLuaObject.playAnimation(mLuaObject.getDefaultAnimation(), mLuaObject.isDefaultAnimationLoop());
            }
        }
    }
}
