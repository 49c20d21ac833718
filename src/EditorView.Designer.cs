namespace Editor
{
    partial class EditorView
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EditorView";
            this.Load += new System.EventHandler(this.EditorView_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditorView_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.view_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.view_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
