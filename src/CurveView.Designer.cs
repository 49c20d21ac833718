namespace Editor
{
    partial class CurveView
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
            // 
            // CurveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.DoubleBuffered = true;
            this.Name = "CurveView";
            this.Size = new System.Drawing.Size(300, 300);
            this.Load += new System.EventHandler(this.CurveView_Load);
            this.SizeChanged += new System.EventHandler(this.CurveView_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CurveView_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CurveView_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CurveView_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CurveView_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
