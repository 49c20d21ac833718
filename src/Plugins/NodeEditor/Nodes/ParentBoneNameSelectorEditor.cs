/*
 * Fills a property-grid drop-down with the bone names of the model an effect node sits under, so a
 * parent bone can be picked from a list with the current one preselected.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Editor.Plugins.NodeEditor.Nodes
{  
    class ParentBoneNameSelectorEditor : ObjectSelectorEditor
    {       
        protected override void FillTreeWithData(Selector theSel, ITypeDescriptorContext theCtx, IServiceProvider theProvider)
        {    
            base.FillTreeWithData(theSel, theCtx, theProvider);         

            // This first entry carries an empty value, so choosing it leaves no bone name set.
            theSel.Nodes.Add(new SelectorNode("(无)", ""));

            EffectNode effectNode = theCtx.Instance as EffectNode;        

            dynamic parent = effectNode.mLuaObject.getParent();
            // When the direct parent is not a model, the parent of an attach-to-bone action found
            // on the node is used instead, if it has one.
            if (parent.ClassName != "ModelNode")
            {
                dynamic action = effectNode.findAction("AttachToBoneEffectAction");
                if (action != null && action.Parent != null)
                {
                    parent = action.Parent;
                }                
            }

            // If no model is found this way, the list holds only the empty entry.
            if (parent.ClassName == "ModelNode")
            {
                dynamic boneNames = parent.getBoneNames();
                if (boneNames != null)
                {
                    foreach (var v in boneNames)
                    {
                        SelectorNode node = new SelectorNode(v, v);
                        theSel.Nodes.Add(node);
                    
                        // A bone name equal to the property's current value becomes the selected
                        // node.
                        if (v == (string)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                        {
                            theSel.SelectedNode = node;
                        }
                    }
                }
            }          
        }
        

    }

}
