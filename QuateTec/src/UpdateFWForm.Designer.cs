namespace QuateTec
{
    partial class UpdateFWForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.BurnButton = new System.Windows.Forms.Button();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.DoNotCloseProgram_label = new System.Windows.Forms.Label();
            this.Progress__richTextBox = new System.Windows.Forms.RichTextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.ProgressBarTimer = new System.Windows.Forms.Timer(this.components);
            this.StopCheckBox = new System.Windows.Forms.CheckBox();
            this.Clean_EEPROM__checkBox = new System.Windows.Forms.CheckBox();
            this.FW__groupBox = new System.Windows.Forms.GroupBox();
            this.OpenFileButton = new System.Windows.Forms.Button();
            this.Current_FW__label = new System.Windows.Forms.Label();
            this.Selected_File__label = new System.Windows.Forms.Label();
            this.statusStrip.SuspendLayout();
            this.FW__groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "s19";
            this.openFileDialog.Filter = "S-record files (*.s19)|*.s19";
            // 
            // BurnButton
            // 
            this.BurnButton.Enabled = false;
            this.BurnButton.Location = new System.Drawing.Point(637, 19);
            this.BurnButton.Name = "BurnButton";
            this.BurnButton.Size = new System.Drawing.Size(147, 45);
            this.BurnButton.TabIndex = 1;
            this.BurnButton.Text = "Burn";
            this.BurnButton.UseVisualStyleBackColor = true;
            this.BurnButton.Click += new System.EventHandler(this.BurnButton_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            this.statusStrip.Location = new System.Drawing.Point(0, 728);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(796, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(98, 17);
            this.toolStripStatusLabel1.Text = "Selected file: N/A";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(29, 17);
            this.toolStripStatusLabel2.Text = "N/A";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(57, 17);
            this.toolStripStatusLabel3.Text = "ExecTime";
            // 
            // DoNotCloseProgram_label
            // 
            this.DoNotCloseProgram_label.AutoSize = true;
            this.DoNotCloseProgram_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DoNotCloseProgram_label.ForeColor = System.Drawing.Color.Red;
            this.DoNotCloseProgram_label.Location = new System.Drawing.Point(194, 130);
            this.DoNotCloseProgram_label.Name = "DoNotCloseProgram_label";
            this.DoNotCloseProgram_label.Size = new System.Drawing.Size(408, 93);
            this.DoNotCloseProgram_label.TabIndex = 3;
            this.DoNotCloseProgram_label.Text = "     Do not close the Program.\r\nDo not power down the Encoder.\r\n  Wait for the proc" +
    "cess to finish.";
            this.DoNotCloseProgram_label.Visible = false;
            // 
            // Progress__richTextBox
            // 
            this.Progress__richTextBox.Location = new System.Drawing.Point(12, 276);
            this.Progress__richTextBox.Name = "Progress__richTextBox";
            this.Progress__richTextBox.ReadOnly = true;
            this.Progress__richTextBox.Size = new System.Drawing.Size(772, 441);
            this.Progress__richTextBox.TabIndex = 4;
            this.Progress__richTextBox.Text = "";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 240);
            this.progressBar1.Maximum = 99999;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(772, 23);
            this.progressBar1.TabIndex = 5;
            // 
            // ProgressBarTimer
            // 
            this.ProgressBarTimer.Interval = 1;
            // 
            // StopCheckBox
            // 
            this.StopCheckBox.AutoSize = true;
            this.StopCheckBox.Checked = true;
            this.StopCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.StopCheckBox.Location = new System.Drawing.Point(467, 47);
            this.StopCheckBox.Name = "StopCheckBox";
            this.StopCheckBox.Size = new System.Drawing.Size(138, 22);
            this.StopCheckBox.TabIndex = 6;
            this.StopCheckBox.Text = "Stop running FW";
            this.StopCheckBox.UseVisualStyleBackColor = true;
            // 
            // Clean_EEPROM__checkBox
            // 
            this.Clean_EEPROM__checkBox.AutoSize = true;
            this.Clean_EEPROM__checkBox.Location = new System.Drawing.Point(467, 19);
            this.Clean_EEPROM__checkBox.Name = "Clean_EEPROM__checkBox";
            this.Clean_EEPROM__checkBox.Size = new System.Drawing.Size(135, 22);
            this.Clean_EEPROM__checkBox.TabIndex = 7;
            this.Clean_EEPROM__checkBox.Text = "Clean EEPROM";
            this.Clean_EEPROM__checkBox.UseVisualStyleBackColor = true;
            // 
            // FW__groupBox
            // 
            this.FW__groupBox.Controls.Add(this.OpenFileButton);
            this.FW__groupBox.Location = new System.Drawing.Point(179, 12);
            this.FW__groupBox.Name = "FW__groupBox";
            this.FW__groupBox.Size = new System.Drawing.Size(257, 57);
            this.FW__groupBox.TabIndex = 12;
            this.FW__groupBox.TabStop = false;
            this.FW__groupBox.Text = "Desired FW";
            // 
            // OpenFileButton
            // 
            this.OpenFileButton.Location = new System.Drawing.Point(105, 20);
            this.OpenFileButton.Name = "OpenFileButton";
            this.OpenFileButton.Size = new System.Drawing.Size(143, 29);
            this.OpenFileButton.TabIndex = 52;
            this.OpenFileButton.Text = "Select FW file ...";
            this.OpenFileButton.UseVisualStyleBackColor = true;
            this.OpenFileButton.Click += new System.EventHandler(this.OpenFileButton_Click);
            // 
            // Current_FW__label
            // 
            this.Current_FW__label.AutoSize = true;
            this.Current_FW__label.Location = new System.Drawing.Point(12, 39);
            this.Current_FW__label.Name = "Current_FW__label";
            this.Current_FW__label.Size = new System.Drawing.Size(85, 18);
            this.Current_FW__label.TabIndex = 13;
            this.Current_FW__label.Text = "Current FW";
            // 
            // Selected_File__label
            // 
            this.Selected_File__label.AutoSize = true;
            this.Selected_File__label.Location = new System.Drawing.Point(12, 79);
            this.Selected_File__label.Name = "Selected_File__label";
            this.Selected_File__label.Size = new System.Drawing.Size(115, 18);
            this.Selected_File__label.TabIndex = 14;
            this.Selected_File__label.Text = "Selected file N/A";
            // 
            // UpdateFWForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(796, 750);
            this.Controls.Add(this.Selected_File__label);
            this.Controls.Add(this.Current_FW__label);
            this.Controls.Add(this.FW__groupBox);
            this.Controls.Add(this.Clean_EEPROM__checkBox);
            this.Controls.Add(this.StopCheckBox);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.DoNotCloseProgram_label);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.BurnButton);
            this.Controls.Add(this.Progress__richTextBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateFWForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update FW";
            this.Load += new System.EventHandler(this.UpdateFWForm_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.FW__groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button BurnButton;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label DoNotCloseProgram_label;
        private System.Windows.Forms.RichTextBox Progress__richTextBox;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Timer ProgressBarTimer;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.CheckBox StopCheckBox;
        private System.Windows.Forms.CheckBox Clean_EEPROM__checkBox;
        private System.Windows.Forms.GroupBox FW__groupBox;
        private System.Windows.Forms.Label Current_FW__label;
        private System.Windows.Forms.Label Selected_File__label;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.Button OpenFileButton;
    }
}
