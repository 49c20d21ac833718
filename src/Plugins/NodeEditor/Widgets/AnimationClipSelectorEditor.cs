/*
 * Lists the clip IDs of the effect's default animation as choices in a property dropdown, with a
 * leading blank entry, and preselects the clip that matches the property's current value. The
 * effect comes from the EffectButton being edited.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace Editor.Plugins.NodeEditor.Widgets
{
    class AnimationClipSelectorEditor : ObjectSelectorEditor
    {
        protected override void FillTreeWithData(Selector theSel,
            System.ComponentModel.ITypeDescriptorContext theCtx, IServiceProvider theProvider)
        {
            base.FillTreeWithData(theSel, theCtx, theProvider);
            // The blank node is added before the early returns, so the dropdown still offers one
            // empty choice when there is no effect or animation.
            theSel.Nodes.Add(new SelectorNode("", ""));

            EffectButton button = theCtx.Instance as EffectButton;

            var effect = button.mLuaObject.getEffectNode().getEffectInstance();

            if (effect == null)
            {
                return;
            }


            var ani = effect.getAnimation(EditorGlobal.Singleton.DefaultAnimationName);

            if (ani == null)
            {
                return;
            }

            for (int i = 0; i < (int)ani.getClipCount(); i++)
            {
                var clip = ani.getClipByIndex(i);

                var clipId = clip.getId();
                var item = new SelectorNode(clipId, clipId);
                theSel.Nodes.Add(item);

                // If clips share an ID, the last match stays selected.
                if (clipId == (string)theCtx.PropertyDescriptor.GetValue(theCtx.Instance))
                {
                    theSel.SelectedNode = item;
                }
            }
        }
    }
}
