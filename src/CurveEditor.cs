/*
 * Keeps at most one CurveForm window open and passes curve-editing calls to it. showCurveForm
 * collects animation targets from the selected tree nodes. setAnimationTargets opens the form if
 * needed and gives it, for each target, a map from curve display name to property id and component
 * index, built by getCurveNamePropertys. The forwarding methods either do nothing or return a
 * fallback value while no form is open. notifyCurveFormClosing clears the reference, so the next
 * call creates a fresh form. The default animation name is looked up once and then reused.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Editor.Plugins.NodeEditor.Nodes;

namespace Editor
{
    public class CurveEditor
    {
        /// <summary>
        /// Null while no window is open; setAnimationTargets assigns it and notifyCurveFormClosing
        /// clears it.
        /// </summary>
        private CurveForm mCurveEditor = null;
        private string mDefaultAnimationName = "";
        private TagentMode mTagentMode = TagentMode.TM_Share;

        /// <summary>
        /// Clearing the reference makes the next setAnimationTargets build and show a new form
        /// instead of calling into a closed one.
        /// </summary>
        public void notifyCurveFormClosing()
        {
            mCurveEditor = null;
        }

        public string getDefaultAnimationName()
        {
            // The lookup runs again on every call for as long as the stored name is still empty.
            if (mDefaultAnimationName.Length <= 0)
                mDefaultAnimationName = EditorGlobal.Singleton.@global.cc.AnimationUtils.getDefaultAnimationName();

            return mDefaultAnimationName;
        }

        /// <summary>
        /// Returns true only when the target has an animation under the default name and that
        /// animation holds a channel for PropertyId on this target; a null target gives false.
        /// </summary>
        public bool hasCurveInAnimationTarget(dynamic animationTarget, int PropertyId)
        {
            if (animationTarget == null)
                return false;

            dynamic animation = animationTarget.getAnimation(getDefaultAnimationName());
            if (animation != null && animation.findChannel(animationTarget, PropertyId) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Keys the result by the target's key object, and takes property ids from the runtime type
        /// of the target's value. Entries whose key or value is null, or whose key has no default
        /// animation, are left out. A target that has the animation but no matching channels still
        /// gets an empty map.
        /// </summary>
        private Dictionary<dynamic, Dictionary<string, CurveFloatIndex>> getCurveNamePropertys(Dictionary<dynamic, dynamic> animationTargets)
        {
            Dictionary<dynamic, Dictionary<string, CurveFloatIndex>> curveDict = new Dictionary<dynamic, Dictionary<string, CurveFloatIndex>>();
            foreach (var target in animationTargets)
            {
                dynamic key = target.Key;
                dynamic value = target.Value;
                if (key != null && value != null && key.getAnimation(getDefaultAnimationName()) != null)
                {
                    Dictionary<int, string> propertyIdNames = AnimationEditor.buildPropertyIdNames(value.GetType());
                    Dictionary<string, CurveFloatIndex> namePropertys = new Dictionary<string, CurveFloatIndex>();
                    foreach (var property in propertyIdNames)
                    {
                        if (hasCurveInAnimationTarget(key, property.Key))
                        {
                            int count = (int)key.getAnimationPropertyComponentCount(property.Key);
                            // Multi-component properties get one entry per component, numbered
                            // from 1: a property named "Position" with count 3 yields
                            // "Position_1", "Position_2" and "Position_3" with floatIndex 0, 1 and
                            // 2. A count of 0 or 1 gives a single unsuffixed entry with floatIndex
                            // 0.
                            if (count > 1)
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    CurveFloatIndex curveInfo = default(CurveFloatIndex);
                                    curveInfo.propertyId = property.Key;
                                    curveInfo.floatIndex = i;
                                    // Writing by indexer means an entry with the same name,
                                    // produced later, replaces the earlier one.
                                    namePropertys[property.Value + "_" + (i + 1).ToString()] = curveInfo;
                                }
                            }
                            else
                            {
                                CurveFloatIndex curveInfo = default(CurveFloatIndex);
                                curveInfo.propertyId = property.Key;
                                curveInfo.floatIndex = 0;
                                namePropertys[property.Value] = curveInfo;
                            }
                        }

                    }
                    curveDict[key] = namePropertys;
                }
            }
            return curveDict;
        }

        public void setAnimationTargets(Dictionary<dynamic, dynamic> animationTargets)
        {
            if (mCurveEditor == null)
            {
                // Only the first call, or the first after the form reports closing, creates and
                // shows the window.
                mCurveEditor = new CurveForm();
                mCurveEditor.Show();
            }
            Dictionary<dynamic, Dictionary<string, CurveFloatIndex>> curveNameProperty = getCurveNamePropertys(animationTargets);
            mCurveEditor.setAnimationTargets(curveNameProperty);
        }

        public void setKeyFrameInterpolationType(double type)
        {
            // Ignored while no form is open.
            if (mCurveEditor == null)
                return;
            mCurveEditor.setKeyFrameInterpolationType(type);
        }

        public double getKeyFrameInterpolationType()
        {
            if (mCurveEditor != null)
                return mCurveEditor.getKeyFrameInterpolationType();

            // Fallback returned when no form is open.
            return 0.0;
        }

        public void setKeyFrameValue(float frame, float value)
        {
            if (mCurveEditor == null)
                return;
            mCurveEditor.setKeyFrameValue(frame, value);

        }

        public void showCurveForm()
        {
            // Keys are tags or mLuaObject values; adding the same key twice keeps only the last
            // value, so each object appears once.
            Dictionary<dynamic, dynamic> animationTargets = new Dictionary<dynamic, dynamic>();
            foreach (TreeNode node in EditorUI.Singleton.tree.SelectedNodes)
            {
                if (node.Tag != null)
                {
                    dynamic nodeTag = node.Tag;
                    dynamic nodeCSObject = EditorUI.Singleton.mainForm.getCurrentPlugin().createCSObject(nodeTag);
                    // Nodes and transforms are animated directly; any other object is searched for
                    // public Node or Transform properties, and each one that is set is keyed by its
                    // mLuaObject.
                    if (nodeCSObject is Editor.Plugins.NodeEditor.Nodes.Node || nodeCSObject is Editor.Plugins.NodeEditor.Nodes.Transform)
                    {
                        if (nodeTag != null && nodeCSObject != null)
                            animationTargets[nodeTag] = nodeCSObject;
                    }
                    else
                    {
                        // Matching uses exact type equality, so a property declared as a subtype
                        // of Node or Transform is not picked up.
                        System.Reflection.PropertyInfo[] properties = nodeCSObject.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                        foreach (System.Reflection.PropertyInfo info in properties)
                        {
                            if (info.PropertyType == typeof(Node))
                            {
                                dynamic node1 = info.GetValue(nodeCSObject, null) as Node;
                                if (node1 != null)
                                    animationTargets[node1.mLuaObject] = node1;
                            }
                            else if (info.PropertyType == typeof(Editor.Plugins.NodeEditor.Nodes.Transform))
                            {
                                dynamic node1 = info.GetValue(nodeCSObject, null) as Editor.Plugins.NodeEditor.Nodes.Transform;
                                if (node1 != null)
                                    animationTargets[node1.mLuaObject] = node1;
                            }
                        }
                    }
                }
            }
            // Called even when nothing matched, which still opens the form with an empty target
            // map.
            setAnimationTargets(animationTargets);
        }

        public TagentMode TagentOperaterMode
        {
            get { return mTagentMode; }
            set { mTagentMode = value; }
        }

        public int getFramePerCell()
        {
            if (mCurveEditor != null)
                return mCurveEditor.getFramePerCell();

            // Without a form, one frame per cell is assumed.
            return 1;
        }

        /// <summary>
        /// Reads and writes go straight to the open form's TangentFactor.
        /// </summary>
        public float TangentFactor
        {
            get { return mCurveEditor.TangentFactor; }
            set { mCurveEditor.TangentFactor = value; }
        }
    }
}
