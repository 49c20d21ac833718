/*
 * Adds the binding-source property shared by derived tracks, mapping between Binder and the
 * integer the script object stores.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    class BaseTrack : Track
    {
        public BaseTrack()
            : base()
        {
           
        }
        [Category("BaseTrack"), Description("绑定源信息类型")]
        public Binder BindSource
        {
            get
            {

                return (Binder)mLuaObject.getBindSource();
            }
            set
            {

                // The cast to int means the script side receives a plain number.
                mLuaObject.setBindSource((int)(value));
                
            }
        }

      

    }
}
