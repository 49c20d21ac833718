namespace Editor.EditorCore.AnimationEditor
{
    partial class AnimationClipEditor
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
            this.mPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // mPropertyGrid
            // 
            this.mPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mPropertyGrid.Location = new System.Drawing.Point(0, 0);
            this.mPropertyGrid.Name = "mPropertyGrid";
            this.mPropertyGrid.Size = new System.Drawing.Size(304, 281);
            this.mPropertyGrid.TabIndex = 0;
            // 
            // AnimationClipEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 281);
            this.Controls.Add(this.mPropertyGrid);
            this.Name = "AnimationClipEditor";
            this.ShowInTaskbar = false;
            this.Text = "动画剪辑";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PropertyGrid mPropertyGrid;
    }
}
