namespace Editor.Plugins.SceneEditor
{
    partial class SceneSettingDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelSceneWidth = new System.Windows.Forms.Label();
            this.numericSceneWidth = new System.Windows.Forms.NumericUpDown();
            this.labelSceneHeight = new System.Windows.Forms.Label();
            this.numericSceneHeight = new System.Windows.Forms.NumericUpDown();
            this.labelTileWidth = new System.Windows.Forms.Label();
            this.numericTileWidth = new System.Windows.Forms.NumericUpDown();
            this.labelTileHeight = new System.Windows.Forms.Label();
            this.numericTileHeight = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericSceneWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSceneHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTileWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTileHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSceneWidth
            // 
            this.labelSceneWidth.AutoSize = true;
            this.labelSceneWidth.Location = new System.Drawing.Point(12, 19);
            this.labelSceneWidth.Name = "labelSceneWidth";
            this.labelSceneWidth.Size = new System.Drawing.Size(53, 12);
            this.labelSceneWidth.TabIndex = 0;
            this.labelSceneWidth.Text = "场景宽度";
            // 
            // numericSceneWidth
            // 
            this.numericSceneWidth.Location = new System.Drawing.Point(120, 15);
            this.numericSceneWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericSceneWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericSceneWidth.Name = "numericSceneWidth";
            this.numericSceneWidth.Size = new System.Drawing.Size(120, 21);
            this.numericSceneWidth.TabIndex = 1;
            this.numericSceneWidth.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // labelSceneHeight
            // 
            this.labelSceneHeight.AutoSize = true;
            this.labelSceneHeight.Location = new System.Drawing.Point(12, 49);
            this.labelSceneHeight.Name = "labelSceneHeight";
            this.labelSceneHeight.Size = new System.Drawing.Size(53, 12);
            this.labelSceneHeight.TabIndex = 2;
            this.labelSceneHeight.Text = "场景高度";
            // 
            // numericSceneHeight
            // 
            this.numericSceneHeight.Location = new System.Drawing.Point(120, 45);
            this.numericSceneHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericSceneHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericSceneHeight.Name = "numericSceneHeight";
            this.numericSceneHeight.Size = new System.Drawing.Size(120, 21);
            this.numericSceneHeight.TabIndex = 3;
            this.numericSceneHeight.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // labelTileWidth
            // 
            this.labelTileWidth.AutoSize = true;
            this.labelTileWidth.Location = new System.Drawing.Point(12, 79);
            this.labelTileWidth.Name = "labelTileWidth";
            this.labelTileWidth.Size = new System.Drawing.Size(53, 12);
            this.labelTileWidth.TabIndex = 4;
            this.labelTileWidth.Text = "格子宽度";
            // 
            // numericTileWidth
            // 
            this.numericTileWidth.Location = new System.Drawing.Point(120, 75);
            this.numericTileWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericTileWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericTileWidth.Name = "numericTileWidth";
            this.numericTileWidth.Size = new System.Drawing.Size(120, 21);
            this.numericTileWidth.TabIndex = 5;
            this.numericTileWidth.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            // 
            // labelTileHeight
            // 
            this.labelTileHeight.AutoSize = true;
            this.labelTileHeight.Location = new System.Drawing.Point(12, 109);
            this.labelTileHeight.Name = "labelTileHeight";
            this.labelTileHeight.Size = new System.Drawing.Size(53, 12);
            this.labelTileHeight.TabIndex = 6;
            this.labelTileHeight.Text = "格子高度";
            // 
            // numericTileHeight
            // 
            this.numericTileHeight.Location = new System.Drawing.Point(120, 105);
            this.numericTileHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericTileHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericTileHeight.Name = "numericTileHeight";
            this.numericTileHeight.Size = new System.Drawing.Size(120, 21);
            this.numericTileHeight.TabIndex = 7;
            this.numericTileHeight.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(84, 135);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(165, 135);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SceneSettingDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(254, 170);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.numericSceneWidth);
            this.Controls.Add(this.labelSceneWidth);
            this.Controls.Add(this.numericSceneHeight);
            this.Controls.Add(this.labelSceneHeight);
            this.Controls.Add(this.numericTileWidth);
            this.Controls.Add(this.labelTileWidth);
            this.Controls.Add(this.numericTileHeight);
            this.Controls.Add(this.labelTileHeight);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SceneSettingDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "场景设置";
            ((System.ComponentModel.ISupportInitialize)(this.numericSceneWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericSceneHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTileWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericTileHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelSceneWidth;
        private System.Windows.Forms.NumericUpDown numericSceneWidth;
        private System.Windows.Forms.Label labelSceneHeight;
        private System.Windows.Forms.NumericUpDown numericSceneHeight;
        private System.Windows.Forms.Label labelTileWidth;
        private System.Windows.Forms.NumericUpDown numericTileWidth;
        private System.Windows.Forms.Label labelTileHeight;
        private System.Windows.Forms.NumericUpDown numericTileHeight;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
