namespace QuateTec
{
    partial class AmplitudeCalibrationForm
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
            this.MeasurmentRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.FullRotationRadioButton = new System.Windows.Forms.RadioButton();
            this.SpecificRotationRadioButton = new System.Windows.Forms.RadioButton();
            this.Start__button = new System.Windows.Forms.Button();
            this.Turn__progressBar = new System.Windows.Forms.ProgressBar();
            this.Status__label = new System.Windows.Forms.Label();
            this.Result__label = new System.Windows.Forms.Label();
            this.Sampling__timer = new System.Windows.Forms.Timer(this.components);
            this.MeasurmentRangeGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MeasurmentRangeGroupBox
            // 
            this.MeasurmentRangeGroupBox.Controls.Add(this.FullRotationRadioButton);
            this.MeasurmentRangeGroupBox.Controls.Add(this.SpecificRotationRadioButton);
            this.MeasurmentRangeGroupBox.Location = new System.Drawing.Point(12, 12);
            this.MeasurmentRangeGroupBox.Name = "MeasurmentRangeGroupBox";
            this.MeasurmentRangeGroupBox.Size = new System.Drawing.Size(300, 84);
            this.MeasurmentRangeGroupBox.TabIndex = 0;
            this.MeasurmentRangeGroupBox.TabStop = false;
            this.MeasurmentRangeGroupBox.Text = "Measurement range";
            // 
            // FullRotationRadioButton
            // 
            this.FullRotationRadioButton.AutoSize = true;
            this.FullRotationRadioButton.Location = new System.Drawing.Point(16, 24);
            this.FullRotationRadioButton.Name = "FullRotationRadioButton";
            this.FullRotationRadioButton.Text = "Full turn";
            // 
            // SpecificRotationRadioButton
            // 
            this.SpecificRotationRadioButton.AutoSize = true;
            this.SpecificRotationRadioButton.Location = new System.Drawing.Point(16, 52);
            this.SpecificRotationRadioButton.Name = "SpecificRotationRadioButton";
            this.SpecificRotationRadioButton.Text = "Limited section";
            // 
            // Start__button
            // 
            this.Start__button.Location = new System.Drawing.Point(330, 24);
            this.Start__button.Name = "Start__button";
            this.Start__button.Size = new System.Drawing.Size(140, 50);
            this.Start__button.TabIndex = 1;
            this.Start__button.Text = "Start";
            this.Start__button.UseVisualStyleBackColor = true;
            this.Start__button.Click += new System.EventHandler(this.Start__button_Click);
            // 
            // Turn__progressBar
            // 
            this.Turn__progressBar.Location = new System.Drawing.Point(12, 108);
            this.Turn__progressBar.Name = "Turn__progressBar";
            this.Turn__progressBar.Size = new System.Drawing.Size(458, 23);
            // 
            // Status__label
            // 
            this.Status__label.AutoSize = true;
            this.Status__label.Location = new System.Drawing.Point(12, 142);
            this.Status__label.Name = "Status__label";
            this.Status__label.Text = "Click \"Start\", then turn the shaft";
            // 
            // Result__label
            // 
            this.Result__label.AutoSize = true;
            this.Result__label.Location = new System.Drawing.Point(12, 174);
            this.Result__label.Name = "Result__label";
            // 
            // Sampling__timer
            // 
            this.Sampling__timer.Interval = 10;
            // 
            // AmplitudeCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 280);
            this.Controls.Add(this.MeasurmentRangeGroupBox);
            this.Controls.Add(this.Start__button);
            this.Controls.Add(this.Turn__progressBar);
            this.Controls.Add(this.Status__label);
            this.Controls.Add(this.Result__label);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AmplitudeCalibrationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mechanical installation verification";
            this.Load += new System.EventHandler(this.AmplitudeCalibrationForm_Load);
            this.MeasurmentRangeGroupBox.ResumeLayout(false);
            this.MeasurmentRangeGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox MeasurmentRangeGroupBox;
        private System.Windows.Forms.RadioButton FullRotationRadioButton;
        private System.Windows.Forms.RadioButton SpecificRotationRadioButton;
        private System.Windows.Forms.Button Start__button;
        private System.Windows.Forms.ProgressBar Turn__progressBar;
        private System.Windows.Forms.Label Status__label;
        private System.Windows.Forms.Label Result__label;
        private System.Windows.Forms.Timer Sampling__timer;
    }
}
