/*
 * Base wrapper that shows a scripted particle affector in the property grid, expanded inline by
 * ExpandableObjectConverter. Active reads and writes the scripted object's activation flag on
 * every access, so no state is cached here.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.NodeEditor.Nodes
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [DefaultProperty("ParticleAffector")]
    class ParticleAffector
    {
        public dynamic mLuaObject;

        public ParticleAffector()
        {
            
        }
        ~ParticleAffector()
        {

        }

        /// <summary>
        /// Does nothing here. AffectorCollectionEditor calls it right after construction and then
        /// uses mLuaObject.
        /// </summary>
        public virtual void CreateLuaObject()
        {
        }

        public override string ToString()
        {
            return mLuaObject.ClassName;
        }

        [Description("影响器是否起效")]
        [Category("ParticleAffector")]
        public bool Active
        {
            get
            {
                return mLuaObject.isActivate();
            }
            set
            {
                mLuaObject.setActivate(value);
            }
        }
    }
}
