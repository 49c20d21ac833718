/*
 * Exposes a shake effect's rate, range and repeat count as property-grid fields. Each read and
 * write goes straight to the script object passed to the constructor. Nothing is cached here, so
 * the grid shows whatever that object currently reports.
 */
using Editor.EditorCore;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Editor.Plugins.NodeEditor.Nodes;
using System.Windows.Forms;
namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class NodeShakeTrack : BaseTrack
    {
        public NodeShakeTrack(object luaObject)
        {
            mLuaObject = luaObject;
        }

        [Description("频率 每秒多少次"), Category("NodeShakeTrack")]
        public float Rate
        {
            get { return (float)mLuaObject.getRate();
            }
            set { mLuaObject.setRate(value);

            }

        }
        [Description("振动幅度"),Category("NodeShakeTrack")]
        public Vector3 Range
        {
            get {
                // Range is converted between the editor's Vector3 and the script-side vector type
                // through the global editor singleton, in both directions.
                return EditorGlobal.Singleton.toVector3(mLuaObject.getRange());
            }
            set {
                mLuaObject.setRange(EditorGlobal.Singleton.toCCVector3(value));
            }
        }
        [Description("震动多少次，-1表示无限"), Category("NodeShakeTrack")]
        public int Times
        {
            get {
                return (int)(mLuaObject.getShakeCount());

            }
            set { mLuaObject.setShakeCount(value); }

        }
    }
}
