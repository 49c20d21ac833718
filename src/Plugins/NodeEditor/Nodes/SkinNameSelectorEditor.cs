/*
 * Drop-down selector that lists the skin names of the SkeletonEffectNode being edited, read from
 * its Lua object's getSkinNames, after a leading "(无)" entry. It preselects the name equal to the
 * property's current value.
 */
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor.Plugins.NodeEditor.Nodes
{
    class SkinNameSelectorEditor : ObjectSelectorEditor
    {
        protected override void FillTreeWithData(ObjectSelectorEditor.Selector theSel, ITypeDescriptorContext theCtx, IServiceProvider theProvider)
        {
            base.FillTreeWithData(theSel, theCtx, theProvider);

            theSel.Nodes.Add(new ObjectSelectorEditor.SelectorNode("(无)", ""));

            // The cast expects the edited instance to be a SkeletonEffectNode; for any other
            // instance it gives null and the call throws.
            dynamic names = (theCtx.Instance as SkeletonEffectNode).mLuaObject.getSkinNames();
            if (names != null)
            {
                foreach (var name in names)
                {
                    ObjectSelectorEditor.SelectorNode node = new SelectorNode(name, name);
                    theSel.Nodes.Add(node);

                    // Each name is compared with the property's current value, and the last match
                    // becomes the selected node.
                    if (name == (string)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                        theSel.SelectedNode = node;
                }
            }
        }
    };
}
