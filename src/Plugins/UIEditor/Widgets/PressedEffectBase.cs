/*
 * Lets a property grid switch one kind of pressed effect on and off on a target node, working
 * through dynamic script objects. The boolean property adds or removes an effect whose class name
 * equals mClassName. When another effect is already present, the two are wrapped in a
 * MultiPressedEffect group, and the group is unwrapped again once it shrinks to one child or none.
 * The getter and getEffect search the node's current effect the same way, either as the sole
 * effect or among a group's direct children. mTargetNode and mLua must be set before the property
 * or getEffect is used.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Editor.Plugins.UIEditor.Widgets
{
    [DefaultProperty("ScalePressedEffect")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PressedEffectBase
    {
        /// <summary>
        /// Compared against each effect's ClassName, and used as the key into mLua.cc to create new
        /// effects of this kind.
        /// </summary>
        protected String mClassName;

        protected Object mLuaObject;

        /// <summary>
        /// Script environment root; createEffect reads constructors from its cc table.
        /// </summary>
        protected dynamic mLua;
        /// <summary>
        /// Node whose pressed effect is read and replaced by every member here.
        /// </summary>
        protected dynamic mTargetNode;

        public PressedEffectBase()
        {
            
        }

        [CategoryAttribute("效果"), Description("")]
        public  bool 启用
        {
            set
            {
                if (value)
                {
                    dynamic effect = mTargetNode.getPressedEffect();
                    if (effect==null)
                    {
                        mTargetNode.setPressedEffect(createEffect());
                    }
                    else
                    {
                        // This kind is already the sole effect, so nothing is added and no
                        // duplicate appears.
                        if (effect.ClassName == mClassName)
                        {
                            return;
                        }

                        if (effect.ClassName == "MultiPressedEffect")
                        {
                            for (int i = 0; i < effect.getEffectCount(); i++)
                            {
                                dynamic eff = effect.getEffect(i);
                                if (eff.ClassName == mClassName)
                                {
                                    return;
                                }
                            }

                            // The group lacks this kind, so the new effect is appended to that
                            // group in place.
                            effect.addEffect(createEffect());
                        }
                        else
                        {
                            // A single effect of another kind is wrapped with the new one, e.g.
                            // existing effect A becomes the group [A, new], which replaces A on
                            // the node.
                            dynamic mpe = mLua.cc.MultiPressedEffect.create();
                            mpe.addEffect(effect);
                            mpe.addEffect(createEffect());
                            mTargetNode.setPressedEffect(mpe);
                        }

                    }
                }
                else
                {
                    dynamic effect = mTargetNode.getPressedEffect();
                    
                    if (effect == null)
                    {
                    }
                    else if(effect.ClassName == mClassName)
                    {
                        mTargetNode.setPressedEffect(null);
                    }
                    else if (effect.ClassName == "MultiPressedEffect")
                    {
                        for (int i = 0; i < effect.getEffectCount(); i++)
                        {
                            dynamic eff = effect.getEffect(i);
                            if (eff.ClassName == mClassName)
                            {
                                // Only the first child with this class name is removed; a group
                                // left with one child or none is then collapsed below.
                                effect.removeEffect(eff);
                                break;
                            }
                        }

                        // This collapse also runs when no child matched, so a one-child group is
                        // unwrapped even if nothing was removed.
                        if (effect.getEffectCount() == 0)
                        {
                            mTargetNode.setPressedEffect(null);
                        }
                        else if(effect.getEffectCount() == 1)
                        {
                            mTargetNode.setPressedEffect(effect.getEffect(0));
                        }
                        
                    }
                }
            }

            // True only when this kind is the sole effect or a direct child of a group; children
            // of nested groups are not searched.
            get
            {
                dynamic effect = mTargetNode.getPressedEffect();

                if (effect == null)
                {

                }
                else if (effect.ClassName == mClassName)
                {
                    return true;
                }
                else if (effect.ClassName == "MultiPressedEffect")
                {
                    for (int i = 0; i < effect.getEffectCount(); i++)
                    {
                        dynamic eff = effect.getEffect(i);
                        if (eff.ClassName == mClassName)
                        {
                            return true;
                        }
                    }

                }
                return false;
                

            }

            
        }

        

        /// <summary>
        /// Returns the node's existing instance of this kind so edits reach it; otherwise returns a
        /// fresh effect that is not set on the node.
        /// </summary>
        protected dynamic getEffect()
        {
            dynamic effect = mTargetNode.getPressedEffect();

            if (effect == null)
            {
                return createEffect();
            }
                
            else if (effect.ClassName == mClassName)
            {
                return effect;
            }
            else if (effect.ClassName == "MultiPressedEffect")
            {
                for (int i = 0; i < effect.getEffectCount(); i++)
                {
                    dynamic eff = effect.getEffect(i);
                    if (eff.ClassName == mClassName)
                    {
                        return eff;
                    }
                }

            }
            return createEffect();

            
        }

        private dynamic createEffect()
        {
            // Looks up the constructor table by class name at run time.
            return mLua.cc[mClassName].create();
        }

    }

}
