/*
 * Links a node-editor property object to a script-side rotate-by-direction affector, which is
 * either handed to the constructor or built by CreateLuaObject.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Editor.Plugins.NodeEditor.Nodes
{
    /// <summary>
    /// 按照碎片运动方向旋转发射器
    /// </summary>
    [DefaultProperty("RotateByDirectionAffector")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class RotateByDirectionAffector : ParticleAffector
    {

        #region Constructors

        public RotateByDirectionAffector() : base()
        {
        }

        /// <summary>
        /// Wraps an already existing script object; a later CreateLuaObject call replaces it.
        /// </summary>
        public RotateByDirectionAffector(object luaObject) : base()
        {
            mLuaObject = luaObject;
        }


        ~RotateByDirectionAffector()
        {

        }
        #endregion Constructors


        #region Methods

        /// <summary>
        /// The create call takes no arguments, so none of this object's values reach the new script
        /// object.
        /// </summary>
        public override void CreateLuaObject()
        {

            //像这种情况三个重要参数都只有一个参数，可以直接这样写
           mLuaObject = EditorGlobal.Singleton.global.cc.RotateByDirectionAffector.create();
        }

        #endregion Methods

    }
}
