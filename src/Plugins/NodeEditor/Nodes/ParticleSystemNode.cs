/*
 * Exposes a Lua effect object's particle system as an editable property. Each read builds a new
 * ParticleSystem wrapper around the Lua value, and each write passes the wrapper's Lua object to
 * setRenderComponent.
 */
using System;
using System.ComponentModel;

namespace Editor.Plugins.NodeEditor.Nodes
{
    class ParticleSystemNode:EffectNode
    {
        public ParticleSystemNode():
            base()
        {

        }

        public ParticleSystemNode(dynamic lua,dynamic luaObject)
        {
            mLua = lua;
            mLuaObject = luaObject;
        }

        [Description("ParticleSystem"), Category("ParticleSystemNode")]
        public ParticleSystem ParticleSystem
        {
            get
            {
                try
                {
                    return new ParticleSystem(mLuaObject.getParticleSystem());

                }
                catch (System.Exception e)
                {
                    // A failed read is reported in a message box and yields null.
                    System.Windows.Forms.MessageBox.Show(e.Message);
                    return null;
                }
            }

            set
            {
                mLuaObject.setRenderComponent(value.getLuaObject());
            }
        }
    }
}
