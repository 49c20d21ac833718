namespace Editor
{
    partial class EditorForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MaterialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CurveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAnimationClip = new System.Windows.Forms.ToolStripMenuItem();
            this.PauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.资源管理器ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uI资源ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出游戏所有资源ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mTimer = new System.Windows.Forms.Timer(this.components);
            this.imageListTreeItem = new System.Windows.Forms.ImageList(this.components);
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mTree = new MultiSelectTreeview.MultiSelectTreeview();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.mEditorPanel = new Editor.EditorView();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.mComboBoxCurveType = new System.Windows.Forms.ComboBox();
            this.mTimeline = new TimeBeam.Timeline();
            this.mPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.MousePosition = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.mPlayToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mStopToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripCameraType = new System.Windows.Forms.ToolStripComboBox();
            this.AlignLeft = new System.Windows.Forms.ToolStripButton();
            this.AlignCenter = new System.Windows.Forms.ToolStripButton();
            this.AlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AlignTop = new System.Windows.Forms.ToolStripButton();
            this.AlignMiddle = new System.Windows.Forms.ToolStripButton();
            this.AlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SameWidth = new System.Windows.Forms.ToolStripButton();
            this.SameHeight = new System.Windows.Forms.ToolStripButton();
            this.SameSize = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.SameHorzSpace = new System.Windows.Forms.ToolStripButton();
            this.AddHorzSpace = new System.Windows.Forms.ToolStripButton();
            this.SubHorzSpace = new System.Windows.Forms.ToolStripButton();
            this.NoHorzSpace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.SameVertSpace = new System.Windows.Forms.ToolStripButton();
            this.AddVertSpace = new System.Windows.Forms.ToolStripButton();
            this.SubVertSpace = new System.Windows.Forms.ToolStripButton();
            this.NoVertSpace = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.HorzCenter = new System.Windows.Forms.ToolStripButton();
            this.VertCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.MoveUp = new System.Windows.Forms.ToolStripButton();
            this.MoveDown = new System.Windows.Forms.ToolStripButton();
            this.MoveTop = new System.Windows.Forms.ToolStripButton();
            this.MoveBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.mStatusStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mMenuStrip
            // 
            this.mMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.EditToolStripMenuItem,
            this.资源管理器ToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mMenuStrip.Name = "mMenuStrip";
            this.mMenuStrip.Size = new System.Drawing.Size(1024, 25);
            this.mMenuStrip.TabIndex = 0;
            this.mMenuStrip.Text = "mMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator3,
            this.menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.fileToolStripMenuItem.Text = "文件";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newToolStripMenuItem.Text = "新建";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "打开";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveToolStripMenuItem.Text = "保存";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveAsToolStripMenuItem.Text = "另存为";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(180, 22);
            this.menuExit.Text = "退出";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SettingToolStripMenuItem,
            this.MaterialToolStripMenuItem,
            this.CurveToolStripMenuItem,
            this.ToolStripMenuItemAnimationClip,
            this.PauseToolStripMenuItem});
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.EditToolStripMenuItem.Text = "编辑";
            // 
            // SettingToolStripMenuItem
            // 
            this.SettingToolStripMenuItem.Name = "SettingToolStripMenuItem";
            this.SettingToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.SettingToolStripMenuItem.Text = "设置";
            this.SettingToolStripMenuItem.Click += new System.EventHandler(this.SettingToolStripMenuItem_Click);
            // 
            // MaterialToolStripMenuItem
            // 
            this.MaterialToolStripMenuItem.Name = "MaterialToolStripMenuItem";
            this.MaterialToolStripMenuItem.ShortcutKeyDisplayString = "F3";
            this.MaterialToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.MaterialToolStripMenuItem.Text = "材质编辑器";
            this.MaterialToolStripMenuItem.Click += new System.EventHandler(this.MaterialToolStripMenuItem_Click);
            // 
            // CurveToolStripMenuItem
            // 
            this.CurveToolStripMenuItem.Name = "CurveToolStripMenuItem";
            this.CurveToolStripMenuItem.ShortcutKeyDisplayString = "F2";
            this.CurveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.CurveToolStripMenuItem.Text = "曲线编辑器";
            this.CurveToolStripMenuItem.Click += new System.EventHandler(this.CurveToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemAnimationClip
            // 
            this.ToolStripMenuItemAnimationClip.Name = "ToolStripMenuItemAnimationClip";
            this.ToolStripMenuItemAnimationClip.ShortcutKeyDisplayString = "F1";
            this.ToolStripMenuItemAnimationClip.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItemAnimationClip.Text = "动画剪辑";
            this.ToolStripMenuItemAnimationClip.Click += new System.EventHandler(this.ToolStripMenuItemAnimationClip_Click);
            // 
            // PauseToolStripMenuItem
            // 
            this.PauseToolStripMenuItem.Name = "PauseToolStripMenuItem";
            this.PauseToolStripMenuItem.ShortcutKeyDisplayString = "Pause";
            this.PauseToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.PauseToolStripMenuItem.Text = "暂停";
            this.PauseToolStripMenuItem.Click += new System.EventHandler(this.PauseToolStripMenuItem_Click);
            // 
            // 资源管理器ToolStripMenuItem
            // 
            this.资源管理器ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uI资源ToolStripMenuItem,
            this.导出游戏所有资源ToolStripMenuItem});
            this.资源管理器ToolStripMenuItem.Name = "资源管理器ToolStripMenuItem";
            this.资源管理器ToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.资源管理器ToolStripMenuItem.Text = "资源管理器";
            // 
            // uI资源ToolStripMenuItem
            // 
            this.uI资源ToolStripMenuItem.Name = "uI资源ToolStripMenuItem";
            this.uI资源ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.uI资源ToolStripMenuItem.Text = "UI资源";
            this.uI资源ToolStripMenuItem.Click += new System.EventHandler(this.UI_Resource_MenuItem_Click);
            // 
            // 导出游戏所有资源ToolStripMenuItem
            // 
            this.导出游戏所有资源ToolStripMenuItem.Name = "导出游戏所有资源ToolStripMenuItem";
            this.导出游戏所有资源ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.导出游戏所有资源ToolStripMenuItem.Text = "导出游戏所有资源";
            this.导出游戏所有资源ToolStripMenuItem.Click += new System.EventHandler(this.导出游戏所有资源ToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 22);
            this.helpToolStripMenuItem.Text = "帮助";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "关于";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // mTimer
            // 
            this.mTimer.Enabled = true;
            this.mTimer.Interval = 30;
            this.mTimer.Tick += new System.EventHandler(this.TimerTick);
            // 
            // imageListTreeItem
            // 
            this.imageListTreeItem.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListTreeItem.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListTreeItem.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 50);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1024, 648);
            this.splitContainer1.SplitterDistance = 220;
            this.splitContainer1.TabIndex = 2;
            // 
            // mTree
            // 
            this.mTree.CheckBoxes = true;
            this.mTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTree.ImageList = this.imageListTreeItem;
            this.mTree.Location = new System.Drawing.Point(0, 0);
            this.mTree.Name = "mTree";
            this.mTree.Size = new System.Drawing.Size(220, 648);
            this.mTree.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.mPropertyGrid);
            this.splitContainer2.Size = new System.Drawing.Size(800, 648);
            this.splitContainer2.SplitterDistance = 540;
            this.splitContainer2.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.mEditorPanel);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer3.Size = new System.Drawing.Size(540, 648);
            this.splitContainer3.SplitterDistance = 460;
            this.splitContainer3.TabIndex = 0;
            // 
            // mEditorPanel
            // 
            this.mEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mEditorPanel.Location = new System.Drawing.Point(0, 0);
            this.mEditorPanel.Name = "mEditorPanel";
            this.mEditorPanel.Size = new System.Drawing.Size(540, 460);
            this.mEditorPanel.TabIndex = 0;
            this.mEditorPanel.Resize += new System.EventHandler(this.mEditorPanel_Resize);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.mComboBoxCurveType);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.mTimeline);
            this.splitContainer4.Size = new System.Drawing.Size(540, 184);
            this.splitContainer4.SplitterDistance = 150;
            this.splitContainer4.TabIndex = 0;
            // 
            // mComboBoxCurveType
            // 
            this.mComboBoxCurveType.Dock = System.Windows.Forms.DockStyle.Top;
            this.mComboBoxCurveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBoxCurveType.FormattingEnabled = true;
            this.mComboBoxCurveType.Location = new System.Drawing.Point(0, 0);
            this.mComboBoxCurveType.Name = "mComboBoxCurveType";
            this.mComboBoxCurveType.Size = new System.Drawing.Size(150, 20);
            this.mComboBoxCurveType.TabIndex = 0;
            // 
            // mTimeline
            // 
            this.mTimeline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTimeline.Location = new System.Drawing.Point(0, 0);
            this.mTimeline.Name = "mTimeline";
            this.mTimeline.Size = new System.Drawing.Size(386, 184);
            this.mTimeline.TabIndex = 0;
            // 
            // mPropertyGrid
            // 
            this.mPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.mPropertyGrid.Name = "mPropertyGrid";
            this.mPropertyGrid.Size = new System.Drawing.Size(256, 648);
            this.mPropertyGrid.TabIndex = 0;
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MousePosition});
            this.mStatusStrip.Location = new System.Drawing.Point(0, 698);
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.Size = new System.Drawing.Size(1024, 22);
            this.mStatusStrip.TabIndex = 3;
            this.mStatusStrip.Text = "mStatusStrip";
            // 
            // MousePosition
            // 
            this.MousePosition.Name = "MousePosition";
            this.MousePosition.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mPlayToolStripButton,
            this.mStopToolStripButton,
            this.toolStripButton1,
            this.toolStripCameraType,
            this.AlignLeft,
            this.AlignCenter,
            this.AlignRight,
            this.toolStripSeparator1,
            this.AlignTop,
            this.AlignMiddle,
            this.AlignBottom,
            this.toolStripSeparator2,
            this.SameWidth,
            this.SameHeight,
            this.SameSize,
            this.toolStripSeparator4,
            this.SameHorzSpace,
            this.AddHorzSpace,
            this.SubHorzSpace,
            this.NoHorzSpace,
            this.toolStripSeparator5,
            this.SameVertSpace,
            this.AddVertSpace,
            this.SubVertSpace,
            this.NoVertSpace,
            this.toolStripSeparator6,
            this.HorzCenter,
            this.VertCenter,
            this.toolStripSeparator7,
            this.MoveUp,
            this.MoveDown,
            this.MoveTop,
            this.MoveBottom,
            this.toolStripSeparator8});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1024, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // mPlayToolStripButton
            // 
            this.mPlayToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mPlayToolStripButton.Name = "mPlayToolStripButton";
            this.mPlayToolStripButton.Size = new System.Drawing.Size(36, 22);
            this.mPlayToolStripButton.Text = "播放";
            this.mPlayToolStripButton.Click += new System.EventHandler(this.mPlayToolStripButton_Click_1);
            // 
            // mStopToolStripButton
            // 
            this.mStopToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mStopToolStripButton.Name = "mStopToolStripButton";
            this.mStopToolStripButton.Size = new System.Drawing.Size(36, 22);
            this.mStopToolStripButton.Text = "停止";
            this.mStopToolStripButton.Click += new System.EventHandler(this.mStopToolStripButton_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton1.Text = "刷新";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButtonReload_Click);
            // 
            // toolStripCameraType
            // 
            this.toolStripCameraType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripCameraType.Items.AddRange(new object[] {
            "2D",
            "3D"});
            this.toolStripCameraType.Name = "toolStripCameraType";
            this.toolStripCameraType.Size = new System.Drawing.Size(75, 25);
            this.toolStripCameraType.SelectedIndexChanged += new System.EventHandler(this.toolStripCameraType_SelectedIndexChanged);
            // 
            // AlignLeft
            // 
            this.AlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignLeft.Name = "AlignLeft";
            this.AlignLeft.Size = new System.Drawing.Size(48, 22);
            this.AlignLeft.Text = "左对齐";
            this.AlignLeft.Click += new System.EventHandler(this.AlignLeft_Click);
            // 
            // AlignCenter
            // 
            this.AlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignCenter.Name = "AlignCenter";
            this.AlignCenter.Size = new System.Drawing.Size(60, 22);
            this.AlignCenter.Text = "居中对齐";
            this.AlignCenter.Click += new System.EventHandler(this.AlignCenter_Click);
            // 
            // AlignRight
            // 
            this.AlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignRight.Name = "AlignRight";
            this.AlignRight.Size = new System.Drawing.Size(48, 22);
            this.AlignRight.Text = "右对齐";
            this.AlignRight.Click += new System.EventHandler(this.AlignRight_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // AlignTop
            // 
            this.AlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignTop.Name = "AlignTop";
            this.AlignTop.Size = new System.Drawing.Size(48, 22);
            this.AlignTop.Text = "顶对齐";
            this.AlignTop.Click += new System.EventHandler(this.AlignTop_Click);
            // 
            // AlignMiddle
            // 
            this.AlignMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignMiddle.Name = "AlignMiddle";
            this.AlignMiddle.Size = new System.Drawing.Size(60, 22);
            this.AlignMiddle.Text = "中间对齐";
            this.AlignMiddle.Click += new System.EventHandler(this.AlignMiddle_Click);
            // 
            // AlignBottom
            // 
            this.AlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AlignBottom.Name = "AlignBottom";
            this.AlignBottom.Size = new System.Drawing.Size(48, 22);
            this.AlignBottom.Text = "底对齐";
            this.AlignBottom.Click += new System.EventHandler(this.AlignBottom_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // SameWidth
            // 
            this.SameWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SameWidth.Name = "SameWidth";
            this.SameWidth.Size = new System.Drawing.Size(36, 22);
            this.SameWidth.Text = "等宽";
            this.SameWidth.Click += new System.EventHandler(this.SameWidth_Click);
            // 
            // SameHeight
            // 
            this.SameHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SameHeight.Name = "SameHeight";
            this.SameHeight.Size = new System.Drawing.Size(36, 22);
            this.SameHeight.Text = "等高";
            this.SameHeight.Click += new System.EventHandler(this.SameHeight_Click);
            // 
            // SameSize
            // 
            this.SameSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SameSize.Name = "SameSize";
            this.SameSize.Size = new System.Drawing.Size(48, 22);
            this.SameSize.Text = "等大小";
            this.SameSize.Click += new System.EventHandler(this.SameSize_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // SameHorzSpace
            // 
            this.SameHorzSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SameHorzSpace.Name = "SameHorzSpace";
            this.SameHorzSpace.Size = new System.Drawing.Size(60, 22);
            this.SameHorzSpace.Text = "水平等距";
            this.SameHorzSpace.Click += new System.EventHandler(this.SameHorzSpace_Click);
            // 
            // AddHorzSpace
            // 
            this.AddHorzSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddHorzSpace.Name = "AddHorzSpace";
            this.AddHorzSpace.Size = new System.Drawing.Size(60, 22);
            this.AddHorzSpace.Text = "加水平距";
            this.AddHorzSpace.Click += new System.EventHandler(this.AddHorzSpace_Click);
            // 
            // SubHorzSpace
            // 
            this.SubHorzSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubHorzSpace.Name = "SubHorzSpace";
            this.SubHorzSpace.Size = new System.Drawing.Size(60, 22);
            this.SubHorzSpace.Text = "减水平距";
            this.SubHorzSpace.Click += new System.EventHandler(this.SubHorzSpace_Click);
            // 
            // NoHorzSpace
            // 
            this.NoHorzSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.NoHorzSpace.Name = "NoHorzSpace";
            this.NoHorzSpace.Size = new System.Drawing.Size(60, 22);
            this.NoHorzSpace.Text = "无水平距";
            this.NoHorzSpace.Click += new System.EventHandler(this.NoHorzSpace_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // SameVertSpace
            // 
            this.SameVertSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SameVertSpace.Name = "SameVertSpace";
            this.SameVertSpace.Size = new System.Drawing.Size(60, 22);
            this.SameVertSpace.Text = "垂直等距";
            this.SameVertSpace.Click += new System.EventHandler(this.SameVertSpace_Click);
            // 
            // AddVertSpace
            // 
            this.AddVertSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddVertSpace.Name = "AddVertSpace";
            this.AddVertSpace.Size = new System.Drawing.Size(60, 22);
            this.AddVertSpace.Text = "加垂直距";
            this.AddVertSpace.Click += new System.EventHandler(this.AddVertSpace_Click);
            // 
            // SubVertSpace
            // 
            this.SubVertSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SubVertSpace.Name = "SubVertSpace";
            this.SubVertSpace.Size = new System.Drawing.Size(60, 22);
            this.SubVertSpace.Text = "减垂直距";
            this.SubVertSpace.Click += new System.EventHandler(this.SubVertSpace_Click);
            // 
            // NoVertSpace
            // 
            this.NoVertSpace.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.NoVertSpace.Name = "NoVertSpace";
            this.NoVertSpace.Size = new System.Drawing.Size(60, 22);
            this.NoVertSpace.Text = "无垂直距";
            this.NoVertSpace.Click += new System.EventHandler(this.NoVertSpace_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // HorzCenter
            // 
            this.HorzCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.HorzCenter.Name = "HorzCenter";
            this.HorzCenter.Size = new System.Drawing.Size(60, 22);
            this.HorzCenter.Text = "水平居中";
            this.HorzCenter.Click += new System.EventHandler(this.HorzCenter_Click);
            // 
            // VertCenter
            // 
            this.VertCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.VertCenter.Name = "VertCenter";
            this.VertCenter.Size = new System.Drawing.Size(60, 22);
            this.VertCenter.Text = "垂直居中";
            this.VertCenter.Click += new System.EventHandler(this.VertCenter_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // MoveUp
            // 
            this.MoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MoveUp.Name = "MoveUp";
            this.MoveUp.Size = new System.Drawing.Size(36, 22);
            this.MoveUp.Text = "上移";
            this.MoveUp.Click += new System.EventHandler(this.MoveUp_Click);
            // 
            // MoveDown
            // 
            this.MoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MoveDown.Name = "MoveDown";
            this.MoveDown.Size = new System.Drawing.Size(36, 22);
            this.MoveDown.Text = "下移";
            this.MoveDown.Click += new System.EventHandler(this.MoveDown_Click);
            // 
            // MoveTop
            // 
            this.MoveTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MoveTop.Name = "MoveTop";
            this.MoveTop.Size = new System.Drawing.Size(36, 22);
            this.MoveTop.Text = "置顶";
            this.MoveTop.Click += new System.EventHandler(this.MoveTop_Click);
            // 
            // MoveBottom
            // 
            this.MoveBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MoveBottom.Name = "MoveBottom";
            this.MoveBottom.Size = new System.Drawing.Size(36, 22);
            this.MoveBottom.Text = "置底";
            this.MoveBottom.Click += new System.EventHandler(this.MoveBottom_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // EditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 720);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.mStatusStrip);
            this.Controls.Add(this.mMenuStrip);
            this.MainMenuStrip = this.mMenuStrip;
            this.Name = "EditorForm";
            this.Text = "手游编辑器";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditorFormFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EditorFormFormClosed);
            this.Load += new System.EventHandler(this.FormLoad);
            this.SizeChanged += new System.EventHandler(this.onSizeChanged);
            this.mMenuStrip.ResumeLayout(false);
            this.mMenuStrip.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            this.splitContainer4.ResumeLayout(false);
            this.mStatusStrip.ResumeLayout(false);
            this.mStatusStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
