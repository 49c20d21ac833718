/*
 * Supplies a property-grid dropdown of sprite frame names for an ImageFile. After the base fill,
 * it adds a blank entry for clearing the property. If the 图片集 value is non-empty, it asks the
 * sprite frame cache for that file's frames, sorts them, adds a node for each and selects the one
 * equal to the property's current value.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Editor.Plugins.UIEditor.Widgets
{
    internal class PListSelectorEditor:
        System.ComponentModel.Design.ObjectSelectorEditor
    {
        protected override void FillTreeWithData(System.ComponentModel.Design.ObjectSelectorEditor.Selector theSel, System.ComponentModel.ITypeDescriptorContext theCtx, System.IServiceProvider theProvider)
        {
            base.FillTreeWithData(theSel, theCtx, theProvider);

            // 添加空节点, 用于清空属性
            theSel.Nodes.Add(new SelectorNode("", ""));


            // 类型绑定文件
            ImageFile cImageFile = theCtx.Instance as ImageFile;
            string strImageSet = cImageFile.图片集;

            // An empty 图片集 leaves only the blank node.
            if (strImageSet != "")
            {
                // 查找对应的Image组, 并且添加对应的Sprite
                dynamic cFrameNames = EditorGlobal.Singleton.@global.cc.SpriteFrameCache.getInstance().findSpriteFramesWithFile(strImageSet);
                // The set sorts the names and drops duplicates, so frames "b", "a", "a" become the
                // nodes "a", "b".
                SortedSet<string> cSet = new SortedSet<string>();
                foreach (dynamic strFrameName in cFrameNames)
                {
                    cSet.Add(strFrameName);
                }

                foreach (string strItem in cSet)
                {
                    SelectorNode cNode = new SelectorNode(strItem, strItem);
                    theSel.Nodes.Add(cNode);

                    // The property value is compared by exact string equality, so only a node with
                    // the identical name becomes selected.
                    if (strItem == (string)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                    {
                        theSel.SelectedNode = cNode;
                    }
                }
            }
        }

    }
}
