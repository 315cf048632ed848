namespace QuateTec
{
    partial class Calibration_Step_Form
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
            this.components = new System.ComponentModel.Container();
            this.Start__button = new System.Windows.Forms.Button();
            this.Apply__button = new System.Windows.Forms.Button();
            this.Cancel__button = new System.Windows.Forms.Button();
            this.Turn__progressBar = new System.Windows.Forms.ProgressBar();
            this.Status__label = new System.Windows.Forms.Label();
            this.Result__label = new System.Windows.Forms.Label();
            this.Sampling__timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Start__button
            // 
            this.Start__button.Location = new System.Drawing.Point(12, 12);
            this.Start__button.Name = "Start__button";
            this.Start__button.Size = new System.Drawing.Size(140, 50);
            this.Start__button.TabIndex = 0;
            this.Start__button.Text = "Start";
            this.Start__button.UseVisualStyleBackColor = true;
            this.Start__button.Click += new System.EventHandler(this.Start__button_Click);
            // 
            // Apply__button
            // 
            this.Apply__button.Enabled = false;
            this.Apply__button.Location = new System.Drawing.Point(166, 12);
            this.Apply__button.Name = "Apply__button";
            this.Apply__button.Size = new System.Drawing.Size(210, 50);
            this.Apply__button.TabIndex = 1;
            this.Apply__button.Text = "Apply";
            this.Apply__button.UseVisualStyleBackColor = true;
            this.Apply__button.Click += new System.EventHandler(this.Apply__button_Click);
            // 
            // Cancel__button
            // 
            this.Cancel__button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel__button.Location = new System.Drawing.Point(390, 12);
            this.Cancel__button.Name = "Cancel__button";
            this.Cancel__button.Size = new System.Drawing.Size(140, 50);
            this.Cancel__button.TabIndex = 2;
            this.Cancel__button.Text = "Cancel";
            this.Cancel__button.UseVisualStyleBackColor = true;
            // 
            // Turn__progressBar
            // 
            this.Turn__progressBar.Location = new System.Drawing.Point(12, 76);
            this.Turn__progressBar.Name = "Turn__progressBar";
            this.Turn__progressBar.Size = new System.Drawing.Size(518, 23);
            // 
            // Status__label
            // 
            this.Status__label.AutoSize = true;
            this.Status__label.Location = new System.Drawing.Point(12, 110);
            this.Status__label.Name = "Status__label";
            this.Status__label.Text = "Click \"Start\", then turn the shaft";
            // 
            // Result__label
            // 
            this.Result__label.AutoSize = true;
            this.Result__label.Location = new System.Drawing.Point(12, 142);
            this.Result__label.Name = "Result__label";
            // 
            // Sampling__timer
            // 
            this.Sampling__timer.Interval = 10;
            // 
            // Calibration_Step_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel__button;
            this.ClientSize = new System.Drawing.Size(600, 250);
            this.Controls.Add(this.Start__button);
            this.Controls.Add(this.Apply__button);
            this.Controls.Add(this.Cancel__button);
            this.Controls.Add(this.Turn__progressBar);
            this.Controls.Add(this.Status__label);
            this.Controls.Add(this.Result__label);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Calibration_Step_Form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button Start__button;
        private System.Windows.Forms.Button Apply__button;
        private System.Windows.Forms.Button Cancel__button;
        private System.Windows.Forms.ProgressBar Turn__progressBar;
        private System.Windows.Forms.Label Status__label;
        private System.Windows.Forms.Label Result__label;
        private System.Windows.Forms.Timer Sampling__timer;
    }
}
