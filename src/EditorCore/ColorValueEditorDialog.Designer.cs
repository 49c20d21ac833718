namespace Editor.EditorCore
{
    partial class ColorValueEditorDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.advance_groupbox = new System.Windows.Forms.GroupBox();
            this.HEX_textbox = new System.Windows.Forms.TextBox();
            this.A_textbox = new System.Windows.Forms.TextBox();
            this.Hex_label = new System.Windows.Forms.Label();
            this.A_label = new System.Windows.Forms.Label();
            this.V_textbox = new System.Windows.Forms.TextBox();
            this.B_textbox = new System.Windows.Forms.TextBox();
            this.V_label = new System.Windows.Forms.Label();
            this.B_label = new System.Windows.Forms.Label();
            this.S_textbox = new System.Windows.Forms.TextBox();
            this.G_textbox = new System.Windows.Forms.TextBox();
            this.S_label = new System.Windows.Forms.Label();
            this.G_label = new System.Windows.Forms.Label();
            this.H_textbox = new System.Windows.Forms.TextBox();
            this.H_label = new System.Windows.Forms.Label();
            this.R_textbox = new System.Windows.Forms.TextBox();
            this.R_label = new System.Windows.Forms.Label();
            this.ok_button = new System.Windows.Forms.Button();
            this.cencel_button = new System.Windows.Forms.Button();
            this.eyedrop_checkbox = new System.Windows.Forms.CheckBox();
            this.advance_groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // advance_groupbox
            // 
            this.advance_groupbox.Controls.Add(this.HEX_textbox);
            this.advance_groupbox.Controls.Add(this.A_textbox);
            this.advance_groupbox.Controls.Add(this.Hex_label);
            this.advance_groupbox.Controls.Add(this.A_label);
            this.advance_groupbox.Controls.Add(this.V_textbox);
            this.advance_groupbox.Controls.Add(this.B_textbox);
            this.advance_groupbox.Controls.Add(this.V_label);
            this.advance_groupbox.Controls.Add(this.B_label);
            this.advance_groupbox.Controls.Add(this.S_textbox);
            this.advance_groupbox.Controls.Add(this.G_textbox);
            this.advance_groupbox.Controls.Add(this.S_label);
            this.advance_groupbox.Controls.Add(this.G_label);
            this.advance_groupbox.Controls.Add(this.H_textbox);
            this.advance_groupbox.Controls.Add(this.H_label);
            this.advance_groupbox.Controls.Add(this.R_textbox);
            this.advance_groupbox.Controls.Add(this.R_label);
            this.advance_groupbox.Location = new System.Drawing.Point(12, 235);
            this.advance_groupbox.Name = "advance_groupbox";
            this.advance_groupbox.Size = new System.Drawing.Size(181, 101);
            this.advance_groupbox.TabIndex = 2;
            this.advance_groupbox.TabStop = false;
            this.advance_groupbox.Text = "Advance";
            // 
            // HEX_textbox
            // 
            this.HEX_textbox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.HEX_textbox.Location = new System.Drawing.Point(103, 74);
            this.HEX_textbox.MaxLength = 8;
            this.HEX_textbox.Name = "HEX_textbox";
            this.HEX_textbox.Size = new System.Drawing.Size(67, 21);
            this.HEX_textbox.TabIndex = 7;
            this.HEX_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.HEX_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Hex_textbox_keydown);
            this.HEX_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Hex_textbox_keypress);
            this.HEX_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.HEX_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.Hex_textbox_validating);
            // 
            // A_textbox
            // 
            this.A_textbox.Location = new System.Drawing.Point(29, 74);
            this.A_textbox.Name = "A_textbox";
            this.A_textbox.Size = new System.Drawing.Size(33, 21);
            this.A_textbox.TabIndex = 3;
            this.A_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.A_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RGBA_textbox_keydown);
            this.A_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.A_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.A_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.RGBA_textbox_validating);
            // 
            // Hex_label
            // 
            this.Hex_label.AutoSize = true;
            this.Hex_label.Location = new System.Drawing.Point(65, 77);
            this.Hex_label.Name = "Hex_label";
            this.Hex_label.Size = new System.Drawing.Size(32, 15);
            this.Hex_label.TabIndex = 0;
            this.Hex_label.Text = "HEX";
            // 
            // A_label
            // 
            this.A_label.AutoSize = true;
            this.A_label.Location = new System.Drawing.Point(9, 77);
            this.A_label.Name = "A_label";
            this.A_label.Size = new System.Drawing.Size(14, 15);
            this.A_label.TabIndex = 0;
            this.A_label.Text = "A";
            // 
            // V_textbox
            // 
            this.V_textbox.Location = new System.Drawing.Point(103, 56);
            this.V_textbox.Name = "V_textbox";
            this.V_textbox.Size = new System.Drawing.Size(36, 21);
            this.V_textbox.TabIndex = 6;
            this.V_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.V_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HSV_textbox_keydown);
            this.V_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.V_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.V_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.HSV_textbox_validating);
            // 
            // B_textbox
            // 
            this.B_textbox.Location = new System.Drawing.Point(29, 56);
            this.B_textbox.Name = "B_textbox";
            this.B_textbox.Size = new System.Drawing.Size(33, 21);
            this.B_textbox.TabIndex = 2;
            this.B_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.B_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RGBA_textbox_keydown);
            this.B_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.B_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.B_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.RGBA_textbox_validating);
            // 
            // V_label
            // 
            this.V_label.AutoSize = true;
            this.V_label.Location = new System.Drawing.Point(83, 59);
            this.V_label.Name = "V_label";
            this.V_label.Size = new System.Drawing.Size(14, 15);
            this.V_label.TabIndex = 0;
            this.V_label.Text = "V";
            // 
            // B_label
            // 
            this.B_label.AutoSize = true;
            this.B_label.Location = new System.Drawing.Point(8, 59);
            this.B_label.Name = "B_label";
            this.B_label.Size = new System.Drawing.Size(15, 15);
            this.B_label.TabIndex = 0;
            this.B_label.Text = "B";
            // 
            // S_textbox
            // 
            this.S_textbox.Location = new System.Drawing.Point(103, 38);
            this.S_textbox.Name = "S_textbox";
            this.S_textbox.Size = new System.Drawing.Size(36, 21);
            this.S_textbox.TabIndex = 5;
            this.S_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.S_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HSV_textbox_keydown);
            this.S_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.S_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.S_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.HSV_textbox_validating);
            // 
            // G_textbox
            // 
            this.G_textbox.Location = new System.Drawing.Point(29, 38);
            this.G_textbox.Name = "G_textbox";
            this.G_textbox.Size = new System.Drawing.Size(33, 21);
            this.G_textbox.TabIndex = 1;
            this.G_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.G_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RGBA_textbox_keydown);
            this.G_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.G_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.G_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.RGBA_textbox_validating);
            // 
            // S_label
            // 
            this.S_label.AutoSize = true;
            this.S_label.Location = new System.Drawing.Point(82, 41);
            this.S_label.Name = "S_label";
            this.S_label.Size = new System.Drawing.Size(15, 15);
            this.S_label.TabIndex = 0;
            this.S_label.Text = "S";
            // 
            // G_label
            // 
            this.G_label.AutoSize = true;
            this.G_label.Location = new System.Drawing.Point(7, 41);
            this.G_label.Name = "G_label";
            this.G_label.Size = new System.Drawing.Size(16, 15);
            this.G_label.TabIndex = 0;
            this.G_label.Text = "G";
            // 
            // H_textbox
            // 
            this.H_textbox.Location = new System.Drawing.Point(103, 20);
            this.H_textbox.Name = "H_textbox";
            this.H_textbox.Size = new System.Drawing.Size(36, 21);
            this.H_textbox.TabIndex = 4;
            this.H_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.H_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HSV_textbox_keydown);
            this.H_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.H_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.H_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.HSV_textbox_validating);
            // 
            // H_label
            // 
            this.H_label.AutoSize = true;
            this.H_label.Location = new System.Drawing.Point(81, 23);
            this.H_label.Name = "H_label";
            this.H_label.Size = new System.Drawing.Size(16, 15);
            this.H_label.TabIndex = 0;
            this.H_label.Text = "H";
            // 
            // R_textbox
            // 
            this.R_textbox.AcceptsTab = true;
            this.R_textbox.Location = new System.Drawing.Point(29, 20);
            this.R_textbox.Name = "R_textbox";
            this.R_textbox.Size = new System.Drawing.Size(33, 21);
            this.R_textbox.TabIndex = 0;
            this.R_textbox.Enter += new System.EventHandler(this.textbox_enter);
            this.R_textbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RGBA_textbox_keydown);
            this.R_textbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RGBAHSV_textbox_keypress);
            this.R_textbox.Leave += new System.EventHandler(this.textbox_leave);
            this.R_textbox.Validating += new System.ComponentModel.CancelEventHandler(this.RGBA_textbox_validating);
            // 
            // R_label
            // 
            this.R_label.AutoSize = true;
            this.R_label.Location = new System.Drawing.Point(7, 23);
            this.R_label.Name = "R_label";
            this.R_label.Size = new System.Drawing.Size(16, 15);
            this.R_label.TabIndex = 0;
            this.R_label.Text = "R";
            // 
            // ok_button
            // 
            this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_button.Location = new System.Drawing.Point(24, 342);
            this.ok_button.Name = "ok_button";
            this.ok_button.Size = new System.Drawing.Size(75, 23);
            this.ok_button.TabIndex = 0;
            this.ok_button.Text = "OK";
            this.ok_button.UseVisualStyleBackColor = true;
            // 
            // cencel_button
            // 
            this.cencel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cencel_button.Location = new System.Drawing.Point(105, 342);
            this.cencel_button.Name = "cencel_button";
            this.cencel_button.Size = new System.Drawing.Size(75, 23);
            this.cencel_button.TabIndex = 1;
            this.cencel_button.Text = "Cencel";
            this.cencel_button.UseVisualStyleBackColor = true;
            // 
            // eyedrop_checkbox
            // 
            this.eyedrop_checkbox.Appearance = System.Windows.Forms.Appearance.Button;
            this.eyedrop_checkbox.Location = new System.Drawing.Point(159, 121);
            this.eyedrop_checkbox.Name = "eyedrop_checkbox";
            this.eyedrop_checkbox.Size = new System.Drawing.Size(42, 28);
            this.eyedrop_checkbox.TabIndex = 3;
            this.eyedrop_checkbox.Text = "吸管";
            this.eyedrop_checkbox.UseVisualStyleBackColor = true;
            this.eyedrop_checkbox.Click += new System.EventHandler(this.eyedrop_checkbox_Click);
            // 
            // ColorValueEditorDialog
            // 
            this.AcceptButton = this.ok_button;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cencel_button;
            this.ClientSize = new System.Drawing.Size(211, 373);
            this.Controls.Add(this.eyedrop_checkbox);
            this.Controls.Add(this.cencel_button);
            this.Controls.Add(this.ok_button);
            this.Controls.Add(this.advance_groupbox);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorValueEditorDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "选择颜色";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColorValueEditorDialog_FormClosing);
            this.Load += new System.EventHandler(this.ColorValueEditorDialog_Load);
            this.Shown += new System.EventHandler(this.ColorValueEditorDialog_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorValueEditorDialog_Paint);
            this.Leave += new System.EventHandler(this.ColorValueEditorDialog_Leave);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ColorValueEditorDialog_MouseClick);
            this.MouseCaptureChanged += new System.EventHandler(this.ColorValueEditorDialog_MouseCaptureChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColorValueEditorDialog_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorValueEditorDialog_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColorValueEditorDialog_MouseUp);
            this.advance_groupbox.ResumeLayout(false);
            this.advance_groupbox.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox advance_groupbox;
        private System.Windows.Forms.TextBox R_textbox;
        private System.Windows.Forms.Label R_label;
        private System.Windows.Forms.TextBox HEX_textbox;
        private System.Windows.Forms.TextBox A_textbox;
        private System.Windows.Forms.Label Hex_label;
        private System.Windows.Forms.Label A_label;
        private System.Windows.Forms.TextBox V_textbox;
        private System.Windows.Forms.TextBox B_textbox;
        private System.Windows.Forms.Label V_label;
        private System.Windows.Forms.Label B_label;
        private System.Windows.Forms.TextBox S_textbox;
        private System.Windows.Forms.TextBox G_textbox;
        private System.Windows.Forms.Label S_label;
        private System.Windows.Forms.Label G_label;
        private System.Windows.Forms.TextBox H_textbox;
        private System.Windows.Forms.Label H_label;
        private System.Windows.Forms.Button ok_button;
        private System.Windows.Forms.Button cencel_button;
        private System.Windows.Forms.CheckBox eyedrop_checkbox;
    }
}
