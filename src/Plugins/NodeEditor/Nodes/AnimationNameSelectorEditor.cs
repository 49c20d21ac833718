/*
 * Fills a property's dropdown with the animation names that the edited skeleton effect node's Lua
 * object reports, adds a leading entry with an empty value before them, and preselects whichever
 * entry matches the property's current value.
 */
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.NodeEditor.Nodes
{
    class AnimationNameSelectorEditor : ObjectSelectorEditor
    {
        protected override void FillTreeWithData(ObjectSelectorEditor.Selector theSel, ITypeDescriptorContext theCtx, IServiceProvider theProvider)
        {
            base.FillTreeWithData(theSel, theCtx, theProvider);

            theSel.Nodes.Add(new ObjectSelectorEditor.SelectorNode("(无)", ""));

            // The names come back as dynamic, so iterating them and comparing them are resolved at
            // runtime.
            dynamic names = (theCtx.Instance as SkeletonEffectNode).mLuaObject.getAnimationNames();
            if (names != null)
            {
                foreach (var name in names)
                {
                    ObjectSelectorEditor.SelectorNode node = new SelectorNode(name, name);
                    theSel.Nodes.Add(node);

                    // If the same name appears twice, each match replaces the selection, so the
                    // last one stays selected.
                    if (name == (string)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                        theSel.SelectedNode = node;
                }
            }
        }
    };
}
