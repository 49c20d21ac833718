/*
 * Lists a ModelNode's animation names as drop-down choices for one of its properties. An "(无)"
 * entry holding an empty string comes first, then one entry per name that shows and stores that
 * name, and the entry matching the current value is selected.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System;

namespace Editor.Plugins.NodeEditor.Nodes
{
    class ModelAnimationNameSelectorEditor : ObjectSelectorEditor
    {
        protected override void FillTreeWithData(Selector theSel, System.ComponentModel.ITypeDescriptorContext theCtx, IServiceProvider theProvider)
        {
            base.FillTreeWithData(theSel, theCtx, theProvider);

            //首先添加一个"(无)"作为空值
            theSel.Nodes.Add(new SelectorNode("(无)", ""));

            ModelNode modelNode = theCtx.Instance as ModelNode;
            // If the Lua object returns null, the "(无)" entry is the only choice.
            var animationNames = modelNode.mLuaObject.getAnimationNames();

            //创建名字列表
            if ((animationNames != null))
            {
                foreach (var animationName in animationNames)
                {
                    SelectorNode sel = new SelectorNode(animationName, animationName);
                    theSel.Nodes.Add(sel);

                    //是当前选中值的话就高亮
                    if (animationName == (String)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                    {
                        // If names repeat, the last match stays selected; the "(无)" entry is never
                        // selected by this loop.
                        theSel.SelectedNode = sel;
                    }
                }            
            }

            
        }



    }
}
