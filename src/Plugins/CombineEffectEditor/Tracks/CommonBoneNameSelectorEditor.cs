/*
 * Supplies a property-grid dropdown for choosing a bone name from a fixed list. It does this by
 * overriding the tree-filling step of the framework's ObjectSelectorEditor. Each node pairs a
 * display label with the bone identifier that gets stored as the property value.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Editor.Plugins.CombineEffectEditor.Tracks
{
    /// <summary>
    /// The selector is used through the base class, so this class only decides which entries appear
    /// and in what order.
    /// </summary>
    public class CommonBoneNameSelectorEditor : ObjectSelectorEditor
    {
        /// <summary>
        /// The base editor calls this each time the dropdown is built, so the list is rebuilt from
        /// these hard-coded entries on every open.
        /// </summary>
        protected override void FillTreeWithData(Selector theSel, ITypeDescriptorContext theCtx, System.IServiceProvider theProvider)
        {
            // The base runs first so that these nodes are added after whatever setup the base does
            // to the selector.
            base.FillTreeWithData(theSel, theCtx, theProvider);
            // The first entry stores an empty string rather than a bone name, which lets the user
            // choose no bone at all.
            theSel.Nodes.Add(new SelectorNode("(无)", ""));
            // The first argument is what the user sees and the second is the value written back.
            theSel.Nodes.Add(new SelectorNode("臀部b_Pelvis", "b_Pelvis"));
            theSel.Nodes.Add(new SelectorNode("脊柱b_Spine", "b_Spine"));
            theSel.Nodes.Add(new SelectorNode("脖子b_Neck", "b_Neck"));
            theSel.Nodes.Add(new SelectorNode("头b_Head", "b_Head"));
            theSel.Nodes.Add(new SelectorNode("左肩膀b_LeftClavicle", "b_LeftClavicle"));
            theSel.Nodes.Add(new SelectorNode("左上臂b_LeftArm", "b_LeftArm"));
            theSel.Nodes.Add(new SelectorNode("左下臂b_LeftForearm", "b_LeftForearm"));
            theSel.Nodes.Add(new SelectorNode("左手b_LeftHand", "b_LeftHand"));
            theSel.Nodes.Add(new SelectorNode("左手大拇指b_LeftThumb1", "b_LeftThumb1"));
            theSel.Nodes.Add(new SelectorNode("左手食指b_LeftIndex1", "b_LeftIndex1"));
            theSel.Nodes.Add(new SelectorNode("左手中指b_LeftMiddle1", "b_LeftMiddle1"));
            theSel.Nodes.Add(new SelectorNode("左手无名指b_LeftRing1", "b_LeftRing1"));
            theSel.Nodes.Add(new SelectorNode("左手小拇指b_LeftPinky1", "b_LeftPinky1"));
            theSel.Nodes.Add(new SelectorNode("左大腿b_LeftLegUpper", "b_LeftLegUpper"));
            theSel.Nodes.Add(new SelectorNode("左小腿b_LeftLeg", "b_LeftLeg"));
            theSel.Nodes.Add(new SelectorNode("左脚b_LeftAnkle", "b_LeftAnkle"));
            theSel.Nodes.Add(new SelectorNode("左前脚b_LeftToe", "b_LeftToe"));

            // The right-side entries mirror the left-side group in the same order.
            theSel.Nodes.Add(new SelectorNode("右肩膀b_RightClavicle", "b_RightClavicle"));
            theSel.Nodes.Add(new SelectorNode("右上臂b_RightArm", "b_RightArm"));
            theSel.Nodes.Add(new SelectorNode("右下臂b_RightForearm", "b_RightForearm"));
            theSel.Nodes.Add(new SelectorNode("右手b_RightHand", "b_RightHand"));
            theSel.Nodes.Add(new SelectorNode("右手大拇指b_RightThumb1", "b_RightThumb1"));
            theSel.Nodes.Add(new SelectorNode("右手食指b_RightIndex1", "b_RightIndex1"));
            theSel.Nodes.Add(new SelectorNode("右手中指b_RightMiddle1", "b_RightMiddle1"));
            theSel.Nodes.Add(new SelectorNode("右手无名指b_RightRing1", "b_RightRing1"));
            theSel.Nodes.Add(new SelectorNode("右手小拇指b_RightPinky1", "b_RightPinky1"));
            theSel.Nodes.Add(new SelectorNode("右大腿b_RightLegUpper", "b_RightLegUpper"));
            theSel.Nodes.Add(new SelectorNode("右小腿b_RightLeg", "b_RightLeg"));
            theSel.Nodes.Add(new SelectorNode("右脚b_RightAnkle", "b_RightAnkle"));
            theSel.Nodes.Add(new SelectorNode("右前脚b_RightToe", "b_RightToe"));

            // These are extra attachment points that are not part of the limb chains.
            theSel.Nodes.Add(new SelectorNode("根骨骼b_Root", "b_Root"));
            theSel.Nodes.Add(new SelectorNode("头顶文字b_Name", "b_Name"));
            theSel.Nodes.Add(new SelectorNode("胸部b_Chest", "b_Chest"));
            theSel.Nodes.Add(new SelectorNode("影子挂载b_Down", "b_Down"));

            // The weapon entries come last, after the body and attachment bones.
            theSel.Nodes.Add(new SelectorNode("左手武器b_Lweapon", "b_Lweapon"));
            theSel.Nodes.Add(new SelectorNode("右手武器b_Rweapon", "b_Rweapon"));
        }
    }
}
