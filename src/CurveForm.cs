/*
 * Hosts a curve editing window with a tree of animated objects and their float properties on the
 * left and a CurveView on the right that draws and edits the curves picked there.
 * setAnimationTargets stores an object-to-property map and rebuilds the tree from it. Selecting
 * tree nodes turns the chosen leaves into CsCurve wrappers over each property's animation channel
 * and hands that list to the view. Toolbar controls push their settings into the view
 * (interpolation type, key move mode, tangent factor, typed frame and value) or into the curve
 * editor reached through EditorUI.Singleton (tangent mode, close notice). Interpolation names and
 * numbers are converted both ways through lookup tables in EditorGlobal.Singleton.global.cc.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Editor.EditorCore.CurveEditor;

namespace Editor
{
    public class CurveForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox mKeyTimeText;
        private System.Windows.Forms.TextBox mKeyValueText;
        private System.Windows.Forms.Label KeyTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox mInterpolationTypeCombox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private CurveView mCurveView;
        private MultiSelectTreeview.MultiSelectTreeview mCurveMultiSelectTreeview;
        private System.Windows.Forms.Button HelpButton;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.CheckBox SeparateCheckBox;
        private System.Windows.Forms.CheckBox ShareCheckBox;
        private System.Windows.Forms.TrackBar trackBarTangentFactor;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Diagnostics.Process process1;
        private System.Windows.Forms.Label label3;
        private System.Diagnostics.Process process2;
        private System.Windows.Forms.ComboBox mMoveMode;
        private System.Windows.Forms.Label label4;

        /// <summary>
        /// Maps each animated object to a map from curve display name to its property id and float
        /// index. setAnimationTargets replaces the whole map by reference, and updateAnimationTree
        /// reads it to build the tree.
        /// </summary>
        protected Dictionary<object, Dictionary<string, CurveFloatIndex>> mCurveNameToPropertyIDs = new Dictionary<object, Dictionary<string, CurveFloatIndex>>();

        public CurveForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the combo boxes at load time rather than in InitializeComponent, so the selections
        /// made below raise their SelectedIndexChanged handlers and push LINEAR and the first move
        /// mode into the view.
        /// </summary>
        private void CurveEditor_Load(object sender, EventArgs e)
        {
            mInterpolationTypeCombox.Items.Add("BEZIER");
            mInterpolationTypeCombox.Items.Add("HERMITE");
            mInterpolationTypeCombox.Items.Add("BSPLINE");
            mInterpolationTypeCombox.Items.Add("FLAT");
            mInterpolationTypeCombox.Items.Add("LINEAR");
            mInterpolationTypeCombox.Items.Add("SMOOTH");
            mInterpolationTypeCombox.Items.Add("STEP");
            mInterpolationTypeCombox.Items.Add("QUADRATIC_IN");
            mInterpolationTypeCombox.Items.Add("QUADRATIC_OUT");
            mInterpolationTypeCombox.Items.Add("QUADRATIC_IN_OUT");
            mInterpolationTypeCombox.Items.Add("QUADRATIC_OUT_IN");
            mInterpolationTypeCombox.Items.Add("CUBIC_IN");
            mInterpolationTypeCombox.Items.Add("CUBIC_OUT");
            mInterpolationTypeCombox.Items.Add("CUBIC_IN_OUT");
            mInterpolationTypeCombox.Items.Add("CUBIC_OUT_IN");
            mInterpolationTypeCombox.Items.Add("QUARTIC_IN");
            mInterpolationTypeCombox.Items.Add("QUARTIC_OUT");
            mInterpolationTypeCombox.Items.Add("QUARTIC_IN_OUT");
            mInterpolationTypeCombox.Items.Add("QUARTIC_OUT_IN");
            mInterpolationTypeCombox.Items.Add("QUINTIC_IN");
            mInterpolationTypeCombox.Items.Add("QUINTIC_OUT");
            mInterpolationTypeCombox.Items.Add("QUINTIC_IN_OUT");
            mInterpolationTypeCombox.Items.Add("QUINTIC_OUT_IN");
            mInterpolationTypeCombox.Items.Add("SINE_IN");
            mInterpolationTypeCombox.Items.Add("SINE_OUT");
            mInterpolationTypeCombox.Items.Add("SINE_IN_OUT");
            mInterpolationTypeCombox.Items.Add("SINE_OUT_IN");
            mInterpolationTypeCombox.Items.Add("EXPONENTIAL_IN");
            mInterpolationTypeCombox.Items.Add("EXPONENTIAL_OUT");
            mInterpolationTypeCombox.Items.Add("EXPONENTIAL_IN_OUT");
            mInterpolationTypeCombox.Items.Add("EXPONENTIAL_OUT_IN");
            mInterpolationTypeCombox.Items.Add("CIRCULAR_IN");
            mInterpolationTypeCombox.Items.Add("CIRCULAR_OUT");
            mInterpolationTypeCombox.Items.Add("CIRCULAR_IN_OUT");
            mInterpolationTypeCombox.Items.Add("CIRCULAR_OUT_IN");
            mInterpolationTypeCombox.Items.Add("ELASTIC_IN");
            mInterpolationTypeCombox.Items.Add("ELASTIC_OUT");
            mInterpolationTypeCombox.Items.Add("ELASTIC_IN_OUT");
            mInterpolationTypeCombox.Items.Add("ELASTIC_OUT_IN");
            mInterpolationTypeCombox.Items.Add("OVERSHOOT_IN");
            mInterpolationTypeCombox.Items.Add("OVERSHOOT_OUT");
            mInterpolationTypeCombox.Items.Add("OVERSHOOT_IN_OUT");
            mInterpolationTypeCombox.Items.Add("OVERSHOOT_OUT_IN");
            mInterpolationTypeCombox.Items.Add("BOUNCE_IN");
            mInterpolationTypeCombox.Items.Add("BOUNCE_OUT");
            mInterpolationTypeCombox.Items.Add("BOUNCE_IN_OUT");
            mInterpolationTypeCombox.Items.Add("BOUNCE_OUT_IN");

            // This selection runs mInterpolationTypeCombox_SelectedIndexChanged, so the lookup
            // table must hold the name used here.
            mInterpolationTypeCombox.SelectedItem = "LINEAR";

            mMoveMode.Items.Add("双向");
            mMoveMode.Items.Add("横向");
            mMoveMode.Items.Add("纵向");
            mMoveMode.SelectedItem = "双向";

            // The track bar stores the factor times 100 truncated to int, so 0.257 becomes 25; if
            // that differs from the current value, ValueChanged writes 0.25 back into the view.
            // WinForms rejects values outside the bar's 1 to 1000 range, so the factor must lie
            // between 0.01 and 10.
            trackBarTangentFactor.Value = (int)(TangentFactor * 100);
        }

        /// <summary>
        /// Converts the chosen name to its numeric interpolation type through the shared table and
        /// applies it in the view.
        /// </summary>
        private void mInterpolationTypeCombox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string type = mInterpolationTypeCombox.SelectedItem as string;
            double typeDouble = EditorGlobal.Singleton.global.cc.InterpolationType[type];

            mCurveView.setKeyFrameInterpolationType(typeDouble);
        }

        private void mMoveMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            string moveModeStr = mMoveMode.SelectedItem as string;

            // Any text other than the first two items, including a null selection, falls through
            // to Vertical_dir.
            KeyFrameMoveMode mm = KeyFrameMoveMode.Double_dir;
            if (moveModeStr == "双向")
            {
                mm = KeyFrameMoveMode.Double_dir;
            }
            else if (moveModeStr == "横向")
            {
                mm = KeyFrameMoveMode.Horizontal_dir;
            }
            else
            {
                mm = KeyFrameMoveMode.Vertical_dir;
            }

            mCurveView.setKeyFrameMoveMode(mm);
        }

        /// <summary>
        /// Shows a numeric interpolation type in the combo box. The handler is unhooked around the
        /// assignment so displaying a type does not call mCurveView.setKeyFrameInterpolationType
        /// again.
        /// </summary>
        public void setKeyFrameInterpolationType(double type)
        {
            object typeStr = EditorGlobal.Singleton.global.cc.InterpolationTypeByIndex[type];
            mInterpolationTypeCombox.SelectedIndexChanged -= mInterpolationTypeCombox_SelectedIndexChanged;
            mInterpolationTypeCombox.SelectedItem = typeStr;
            mInterpolationTypeCombox.SelectedIndexChanged += mInterpolationTypeCombox_SelectedIndexChanged;
        }

        /// <summary>
        /// Reads the same name-to-number table as the selection handler, so it returns what the
        /// view was last given from this box.
        /// </summary>
        public double getKeyFrameInterpolationType()
        {
            string type = mInterpolationTypeCombox.SelectedItem as string;

            return EditorGlobal.Singleton.global.cc.InterpolationType[type];
        }

        /// <summary>
        /// Formats both numbers with the current culture, which matches the float.TryParse calls in
        /// the key handlers below.
        /// </summary>
        public void setKeyFrameValue(float frame, float value)
        {
            mKeyTimeText.Text = frame.ToString();
            mKeyValueText.Text = value.ToString();
        }

        /// <summary>
        /// Only notifies the curve editor; the close is never cancelled here.
        /// </summary>
        private void CurveEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            EditorUI.Singleton.getCurveEditor().notifyCurveFormClosing();
        }

        /// <summary>
        /// Empties the tree and both text boxes; mCurveNameToPropertyIDs and the curves already
        /// given to the view are left as they are.
        /// </summary>
        public void clearAll()
        {
            mCurveMultiSelectTreeview.Nodes.Clear();
            mKeyTimeText.Text = "";
            mKeyValueText.Text = "";
        }

        /// <summary>
        /// Clears first so stale nodes and key text do not survive. Then the new map is stored and
        /// the tree is rebuilt from it.
        /// </summary>
        public void setAnimationTargets(Dictionary<object, Dictionary<string, CurveFloatIndex>> animationTargets)
        {
            clearAll();

            mCurveNameToPropertyIDs = animationTargets;

            updateAnimationTree();
        }

        private void addTreeNode(TreeNode parentNode, CurveNode curveNode)
        {
            TreeNode curveNodeNode = new TreeNode(curveNode.treeNodeName);
            curveNodeNode.Tag = curveNode;

            parentNode.Nodes.Add(curveNodeNode);
        }

        /// <summary>
        /// Builds three levels: a root whose Tag is null, one node per animated object tagged with
        /// that object, and one leaf per property tagged with a CurveNode.
        /// mCurveMultiSelectTreeview_AfterSelect depends on these Tag kinds to tell the levels
        /// apart.
        /// </summary>
        private void updateAnimationTree()
        {
            mCurveMultiSelectTreeview.Nodes.Clear();

            TreeNode animationRoot = new TreeNode("CurveAnimation");
            animationRoot.Tag = null;
            mCurveMultiSelectTreeview.Nodes.Add(animationRoot);

            foreach (var item in mCurveNameToPropertyIDs)
            {
                // The key is used through dynamic, so getName, getClassInfo, findChannel and
                // getAnimation are resolved at run time on whatever object the caller supplied.
                dynamic actorOrMaterial = item.Key;
                Dictionary<string, CurveFloatIndex> nameToPropertyId = item.Value;

                TreeNode objNode = new TreeNode(actorOrMaterial.getName == null ? actorOrMaterial.getClassInfo().getClassName() : actorOrMaterial.getName());
                objNode.Tag = actorOrMaterial;

                animationRoot.Nodes.Add(objNode);
                foreach (var item2 in nameToPropertyId)
                {
                    CurveNode curveNode = new CurveNode();
                    curveNode.treeNodeName = item2.Key;
                    curveNode.propertyId = item2.Value.propertyId;
                    curveNode.floatIndex = item2.Value.floatIndex;
                    // Each leaf binds to the channel for its property id in the animation named by
                    // the curve editor's default animation name, found once here rather than at
                    // selection time.
                    curveNode.animationChannel = actorOrMaterial.findChannel(actorOrMaterial.getAnimation(EditorUI.Singleton.getCurveEditor().getDefaultAnimationName()), actorOrMaterial, item2.Value.propertyId);
                    curveNode.color = Color.Blue;
                    addTreeNode(objNode, curveNode);
                }
            }

            mCurveMultiSelectTreeview.ExpandAll();
        }

        /// <summary>
        /// Rebuilds the full curve list from every selected node on each selection change, and the
        /// view receives a new list each time. For example, selecting object A (with leaves x and
        /// y) and also leaf x gives two curves, x and y, not three.
        /// </summary>
        private void mCurveMultiSelectTreeview_AfterSelect(object sender, TreeViewEventArgs e)
        {
            List<CsCurve> csCurves = new List<CsCurve>();

            foreach (TreeNode node in mCurveMultiSelectTreeview.SelectedNodes)
            {
                // The root has a null Tag, so selecting it adds nothing, not even its descendants.
                if (node.Tag != null)
                {
                    if (node.Tag is CurveNode)
                    {
                        // A leaf whose parent object is also selected is skipped, because the
                        // parent branch below already adds every one of its leaves.
                        if (!mCurveMultiSelectTreeview.SelectedNodes.Contains(node.Parent))
                        {
                            CurveNode curveNode = node.Tag as CurveNode;
                            CsCurve curve = new CsCurve() { floatIndex = curveNode.floatIndex, color = curveNode.color, operater = new AnimationChannelOperater(curveNode.animationChannel) };
                            csCurves.Add(curve);
                        }
                    }
                    else
                    {
                        // An object node adds all of its property leaves, whether they are
                        // selected or not.
                        foreach (TreeNode subNode in node.Nodes)
                        {
                            CurveNode curveNode = subNode.Tag as CurveNode;
                            CsCurve curve = new CsCurve() { floatIndex = curveNode.floatIndex, color = curveNode.color, operater = new AnimationChannelOperater(curveNode.animationChannel) };
                            csCurves.Add(curve);
                        }
                    }
                }
            }

            mCurveView.setCsCurves(csCurves);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            // Shows a fixed modal help text; no editor state changes.
            MessageBox.Show("\r\n" +
                "Ctrl + 鼠标中键  = 添加KeyFrame(在曲线上点击) \r\n" +
                "Alt  + 鼠标中键  = 删除KeyFrame \r\n" +
                "Alt  + 鼠标右键  = 左右缩放窗口 （鼠标左右移动）\r\n" +
                "Alt  + 鼠标左键  = 上下缩放窗口 （鼠标上下移动） \r\n" +
                "鼠标左键         = 选中并移动KeyFrame \r\n" +
                "鼠标左键按住拖曳 = 移动窗口 \r\n" +
                " \r\n" +
                "通过“鼠标左键”选中某个曲线的点后，点击\"曲线插值形式:Spline插值\"按钮 \r\n" +
                "可以变换整条曲线为Spline插值 而后可以对每个点进行手柄 \r\n" +
                "编辑和针对每个点修改插值形式 \r\n " , "曲线操作帮助");
        }

        /// <summary>
        /// Only checking a box sets its mode and unchecks the other box; the other box's handler,
        /// raised by that uncheck, then does nothing.
        /// </summary>
        private void ShareCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!ShareCheckBox.Checked) return;
            EditorUI.Singleton.getCurveEditor().TagentOperaterMode = TagentMode.TM_Share;
            SeparateCheckBox.Checked = false;
        }

        private void SeparateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!SeparateCheckBox.Checked) return;
            EditorUI.Singleton.getCurveEditor().TagentOperaterMode = TagentMode.TM_Separate;
            ShareCheckBox.Checked = false;
        }

        private void CurveForm_Shown(object sender, EventArgs e)
        {
            // Mirrors the curve editor's current tangent mode in the check boxes when the form
            // first appears. Checking a box runs its handler, which writes the same mode back and
            // unchecks the other box. Any other mode leaves both boxes as they are.
            var tangentMode = EditorUI.Singleton.getCurveEditor().TagentOperaterMode;

            switch (tangentMode)
            {
                case TagentMode.TM_Separate:
                    SeparateCheckBox.Checked = true;
                    break;
                case TagentMode.TM_Share:
                    ShareCheckBox.Checked = true;
                    break;
                default:
                    break;
            }
        }

        private void mKeyValueText_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // An empty box means 0. Parsing uses the current culture, the same one
                    // setKeyFrameValue formats with, and any other non-numeric text is ignored.
                    float val = 0f;
                    if (mKeyValueText.Text.Length > 0 && !float.TryParse(mKeyValueText.Text, out val))
                        break;
                    mCurveView.setKeyFrameValue(val);
                    break;
                default:
                    break;
            }
        }

        private void mKeyTimeText_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // An empty box means frame 0. Non-numeric text is ignored.
                    float val = 0f;
                    if (mKeyTimeText.Text.Length > 0 && !float.TryParse(mKeyTimeText.Text, out val))
                        break;
                    mCurveView.setKeyFrameTime(val);
                    break;
                default:
                    break;
            }
        }

        public int getFramePerCell()
        {
            return mCurveView.getFramePerCell();
        }

        /// <summary>
        /// Reads and writes go straight to the view; the form keeps no copy of its own.
        /// </summary>
        public float TangentFactor
        {
            get
            {
                return mCurveView.getTangentFactor();
            }
            set
            {
                mCurveView.setTangentFactor(value);
            }
        }

        /// <summary>
        /// Maps the integer bar position to a factor by dividing by 100, so position 150 gives 1.5
        /// and the bar's range 1 to 1000 gives 0.01 to 10.
        /// </summary>
        private void trackBarTangentFactor_ValueChanged(object sender, EventArgs e)
        {
            TangentFactor = trackBarTangentFactor.Value / 100.0f;

            // Refresh repaints the form at once, and Invalidate(true) also marks every child
            // control, including the curve view, for repainting.
            this.Refresh();
            this.Invalidate(true);
        }

        /// <summary>
        /// Disposes the designer's component container along with the form, only on the explicit
        /// disposing path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and wires every control, including all event handlers used above. The
        /// tree's SelectedNodes list is loaded from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveForm));
            this.mKeyTimeText = new System.Windows.Forms.TextBox();
            this.mKeyValueText = new System.Windows.Forms.TextBox();
            this.KeyTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.mInterpolationTypeCombox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mCurveMultiSelectTreeview = new MultiSelectTreeview.MultiSelectTreeview();
            this.mCurveView = new Editor.CurveView();
            this.HelpButton = new System.Windows.Forms.Button();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.保存ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.SeparateCheckBox = new System.Windows.Forms.CheckBox();
            this.ShareCheckBox = new System.Windows.Forms.CheckBox();
            this.trackBarTangentFactor = new System.Windows.Forms.TrackBar();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.process1 = new System.Diagnostics.Process();
            this.process2 = new System.Diagnostics.Process();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.mMoveMode = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTangentFactor)).BeginInit();
            this.SuspendLayout();
            // 
            // mKeyTimeText
            // 
            this.mKeyTimeText.Location = new System.Drawing.Point(256, 3);
            this.mKeyTimeText.Name = "mKeyTimeText";
            this.mKeyTimeText.Size = new System.Drawing.Size(62, 21);
            this.mKeyTimeText.TabIndex = 5;
            this.mKeyTimeText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mKeyTimeText_KeyDown);
            // 
            // mKeyValueText
            // 
            this.mKeyValueText.Location = new System.Drawing.Point(348, 3);
            this.mKeyValueText.Name = "mKeyValueText";
            this.mKeyValueText.Size = new System.Drawing.Size(74, 21);
            this.mKeyValueText.TabIndex = 6;
            this.mKeyValueText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mKeyValueText_KeyDown);
            // 
            // KeyTime
            // 
            this.KeyTime.AutoSize = true;
            this.KeyTime.Location = new System.Drawing.Point(234, 6);
            this.KeyTime.Name = "KeyTime";
            this.KeyTime.Size = new System.Drawing.Size(17, 12);
            this.KeyTime.TabIndex = 7;
            this.KeyTime.Text = "帧";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(326, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "值";
            // 
            // mInterpolationTypeCombox
            // 
            this.mInterpolationTypeCombox.FormattingEnabled = true;
            this.mInterpolationTypeCombox.Location = new System.Drawing.Point(489, 4);
            this.mInterpolationTypeCombox.Name = "mInterpolationTypeCombox";
            this.mInterpolationTypeCombox.Size = new System.Drawing.Size(119, 20);
            this.mInterpolationTypeCombox.TabIndex = 9;
            this.mInterpolationTypeCombox.SelectedIndexChanged += new System.EventHandler(this.mInterpolationTypeCombox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(432, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "插值方式";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mCurveMultiSelectTreeview);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.mCurveView);
            this.splitContainer1.Size = new System.Drawing.Size(1033, 604);
            this.splitContainer1.SplitterDistance = 283;
            this.splitContainer1.TabIndex = 11;
            // 
            // mCurveMultiSelectTreeview
            // 
            this.mCurveMultiSelectTreeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCurveMultiSelectTreeview.Location = new System.Drawing.Point(0, 0);
            this.mCurveMultiSelectTreeview.Name = "mCurveMultiSelectTreeview";
            this.mCurveMultiSelectTreeview.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("mCurveMultiSelectTreeview.SelectedNodes")));
            this.mCurveMultiSelectTreeview.Size = new System.Drawing.Size(283, 604);
            this.mCurveMultiSelectTreeview.TabIndex = 0;
            this.mCurveMultiSelectTreeview.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mCurveMultiSelectTreeview_AfterSelect);
            // 
            // mCurveView
            // 
            this.mCurveView.AutoSize = true;
            this.mCurveView.BackColor = System.Drawing.Color.Gray;
            this.mCurveView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mCurveView.Location = new System.Drawing.Point(0, 0);
            this.mCurveView.Name = "mCurveView";
            this.mCurveView.Size = new System.Drawing.Size(746, 604);
            this.mCurveView.TabIndex = 0;
            // 
            // HelpButton
            // 
            this.HelpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("HelpButton.BackgroundImage")));
            this.HelpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.HelpButton.Location = new System.Drawing.Point(676, 1);
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new System.Drawing.Size(24, 24);
            this.HelpButton.TabIndex = 12;
            this.HelpButton.UseVisualStyleBackColor = true;
            this.HelpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存ToolStripMenuItem});
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // 保存ToolStripMenuItem
            // 
            this.保存ToolStripMenuItem.Name = "保存ToolStripMenuItem";
            this.保存ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.保存ToolStripMenuItem.Text = "保存";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1033, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // SeparateCheckBox
            // 
            this.SeparateCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.SeparateCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.SeparateCheckBox.BackgroundImage = global::Editor.Properties.Resources.Tagent_1;
            this.SeparateCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SeparateCheckBox.Location = new System.Drawing.Point(616, 1);
            this.SeparateCheckBox.Name = "SeparateCheckBox";
            this.SeparateCheckBox.Size = new System.Drawing.Size(24, 24);
            this.SeparateCheckBox.TabIndex = 13;
            this.SeparateCheckBox.UseVisualStyleBackColor = false;
            this.SeparateCheckBox.CheckedChanged += new System.EventHandler(this.SeparateCheckBox_CheckedChanged);
            // 
            // ShareCheckBox
            // 
            this.ShareCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.ShareCheckBox.BackgroundImage = global::Editor.Properties.Resources.Tagent_2;
            this.ShareCheckBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ShareCheckBox.Location = new System.Drawing.Point(646, 1);
            this.ShareCheckBox.Name = "ShareCheckBox";
            this.ShareCheckBox.Size = new System.Drawing.Size(24, 24);
            this.ShareCheckBox.TabIndex = 14;
            this.ShareCheckBox.UseVisualStyleBackColor = true;
            this.ShareCheckBox.CheckedChanged += new System.EventHandler(this.ShareCheckBox_CheckedChanged);
            // 
            // trackBarTangentFactor
            // 
            this.trackBarTangentFactor.AutoSize = false;
            this.trackBarTangentFactor.LargeChange = 1;
            this.trackBarTangentFactor.Location = new System.Drawing.Point(769, 2);
            this.trackBarTangentFactor.Maximum = 1000;
            this.trackBarTangentFactor.Minimum = 1;
            this.trackBarTangentFactor.Name = "trackBarTangentFactor";
            this.trackBarTangentFactor.Size = new System.Drawing.Size(261, 20);
            this.trackBarTangentFactor.TabIndex = 15;
            this.trackBarTangentFactor.Value = 1;
            this.trackBarTangentFactor.ValueChanged += new System.EventHandler(this.trackBarTangentFactor_ValueChanged);
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // process2
            // 
            this.process2.StartInfo.Domain = "";
            this.process2.StartInfo.LoadUserProfile = false;
            this.process2.StartInfo.Password = null;
            this.process2.StartInfo.StandardErrorEncoding = null;
            this.process2.StartInfo.StandardOutputEncoding = null;
            this.process2.StartInfo.UserName = "";
            this.process2.SynchronizingObject = this;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(710, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "旋转强度";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(57, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 16;
            this.label4.Text = "关键帧移动方式";
            // 
            // mMoveMode
            // 
            this.mMoveMode.FormattingEnabled = true;
            this.mMoveMode.Location = new System.Drawing.Point(151, 2);
            this.mMoveMode.Name = "mMoveMode";
            this.mMoveMode.Size = new System.Drawing.Size(68, 20);
            this.mMoveMode.TabIndex = 17;
            this.mMoveMode.SelectedIndexChanged += new System.EventHandler(this.mMoveMode_SelectedIndexChanged);
            // 
            // CurveForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1033, 628);
            this.Controls.Add(this.mMoveMode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.trackBarTangentFactor);
            this.Controls.Add(this.ShareCheckBox);
            this.Controls.Add(this.SeparateCheckBox);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.mInterpolationTypeCombox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.KeyTime);
            this.Controls.Add(this.mKeyValueText);
            this.Controls.Add(this.mKeyTimeText);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "CurveForm";
            this.Text = "CurveForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CurveEditor_FormClosing);
            this.Load += new System.EventHandler(this.CurveEditor_Load);
            this.Shown += new System.EventHandler(this.CurveForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTangentFactor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
