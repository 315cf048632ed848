namespace QuateTec
{
    partial class UpdateFWForm_QuadRaw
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.Current_FW__label = new System.Windows.Forms.Label();
            this.Applet__textBox = new System.Windows.Forms.TextBox();
            this.Applet__button = new System.Windows.Forms.Button();
            this.FW_File__textBox = new System.Windows.Forms.TextBox();
            this.FW_File__button = new System.Windows.Forms.Button();
            this.FasterBurn__checkBox = new System.Windows.Forms.CheckBox();
            this.BurnButton = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Status__label = new System.Windows.Forms.Label();
            this.Progress__richTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Binary files (*.bin)|*.bin|All files (*.*)|*.*";
            // 
            // Current_FW__label
            // 
            this.Current_FW__label.AutoSize = true;
            this.Current_FW__label.Location = new System.Drawing.Point(12, 15);
            this.Current_FW__label.Name = "Current_FW__label";
            this.Current_FW__label.Text = "Current FW";
            // 
            // Applet__textBox
            // 
            this.Applet__textBox.Location = new System.Drawing.Point(12, 48);
            this.Applet__textBox.Name = "Applet__textBox";
            this.Applet__textBox.Size = new System.Drawing.Size(560, 24);
            this.Applet__textBox.TabIndex = 0;
            this.Applet__textBox.TextChanged += new System.EventHandler(this.File__textBox_TextChanged);
            // 
            // Applet__button
            // 
            this.Applet__button.Location = new System.Drawing.Point(584, 44);
            this.Applet__button.Name = "Applet__button";
            this.Applet__button.Size = new System.Drawing.Size(200, 32);
            this.Applet__button.TabIndex = 1;
            this.Applet__button.Text = "Select flash applet ...";
            this.Applet__button.UseVisualStyleBackColor = true;
            this.Applet__button.Click += new System.EventHandler(this.Applet__button_Click);
            // 
            // FW_File__textBox
            // 
            this.FW_File__textBox.Location = new System.Drawing.Point(12, 88);
            this.FW_File__textBox.Name = "FW_File__textBox";
            this.FW_File__textBox.Size = new System.Drawing.Size(560, 24);
            this.FW_File__textBox.TabIndex = 2;
            this.FW_File__textBox.TextChanged += new System.EventHandler(this.File__textBox_TextChanged);
            // 
            // FW_File__button
            // 
            this.FW_File__button.Location = new System.Drawing.Point(584, 84);
            this.FW_File__button.Name = "FW_File__button";
            this.FW_File__button.Size = new System.Drawing.Size(200, 32);
            this.FW_File__button.TabIndex = 3;
            this.FW_File__button.Text = "Select FW file ...";
            this.FW_File__button.UseVisualStyleBackColor = true;
            this.FW_File__button.Click += new System.EventHandler(this.FW_File__button_Click);
            // 
            // FasterBurn__checkBox
            // 
            this.FasterBurn__checkBox.AutoSize = true;
            this.FasterBurn__checkBox.Location = new System.Drawing.Point(12, 130);
            this.FasterBurn__checkBox.Name = "FasterBurn__checkBox";
            this.FasterBurn__checkBox.TabIndex = 4;
            this.FasterBurn__checkBox.Text = "Faster burn (first 64 KiB of the image)";
            this.FasterBurn__checkBox.UseVisualStyleBackColor = true;
            // 
            // BurnButton
            // 
            this.BurnButton.Enabled = false;
            this.BurnButton.Location = new System.Drawing.Point(637, 124);
            this.BurnButton.Name = "BurnButton";
            this.BurnButton.Size = new System.Drawing.Size(147, 45);
            this.BurnButton.TabIndex = 5;
            this.BurnButton.Text = "Burn";
            this.BurnButton.UseVisualStyleBackColor = true;
            this.BurnButton.Click += new System.EventHandler(this.BurnButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 180);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(772, 23);
            // 
            // Status__label
            // 
            this.Status__label.AutoSize = true;
            this.Status__label.Location = new System.Drawing.Point(12, 212);
            this.Status__label.Name = "Status__label";
            this.Status__label.Text = "Select the flash applet and the FW file";
            // 
            // Progress__richTextBox
            // 
            this.Progress__richTextBox.Location = new System.Drawing.Point(12, 240);
            this.Progress__richTextBox.Name = "Progress__richTextBox";
            this.Progress__richTextBox.ReadOnly = true;
            this.Progress__richTextBox.Size = new System.Drawing.Size(772, 300);
            this.Progress__richTextBox.TabIndex = 6;
            this.Progress__richTextBox.Text = "";
            // 
            // UpdateFWForm_QuadRaw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 552);
            this.Controls.Add(this.Current_FW__label);
            this.Controls.Add(this.Applet__textBox);
            this.Controls.Add(this.Applet__button);
            this.Controls.Add(this.FW_File__textBox);
            this.Controls.Add(this.FW_File__button);
            this.Controls.Add(this.FasterBurn__checkBox);
            this.Controls.Add(this.BurnButton);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.Status__label);
            this.Controls.Add(this.Progress__richTextBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateFWForm_QuadRaw";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update FW";
            this.Load += new System.EventHandler(this.UpdateFWForm_QuadRaw_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Label Current_FW__label;
        private System.Windows.Forms.TextBox Applet__textBox;
        private System.Windows.Forms.Button Applet__button;
        private System.Windows.Forms.TextBox FW_File__textBox;
        private System.Windows.Forms.Button FW_File__button;
        private System.Windows.Forms.CheckBox FasterBurn__checkBox;
        private System.Windows.Forms.Button BurnButton;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label Status__label;
        private System.Windows.Forms.RichTextBox Progress__richTextBox;
    }
}
