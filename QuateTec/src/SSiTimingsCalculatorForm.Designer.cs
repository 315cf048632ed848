namespace QuateTec
{
    partial class SSiTimingsCalculatorForm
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
            this.labelClockFrequency = new System.Windows.Forms.Label();
            this.numericUpDownClockFrequency = new System.Windows.Forms.NumericUpDown();
            this.labelMessageLength = new System.Windows.Forms.Label();
            this.labelClockPeriod = new System.Windows.Forms.Label();
            this.labelMessageDuration = new System.Windows.Forms.Label();
            this.labelMinimalInterval = new System.Windows.Forms.Label();
            this.labelPositionBits = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownClockFrequency)).BeginInit();
            this.SuspendLayout();
            // 
            // labelClockFrequency
            // 
            this.labelClockFrequency.AutoSize = true;
            this.labelClockFrequency.Location = new System.Drawing.Point(12, 15);
            this.labelClockFrequency.Name = "labelClockFrequency";
            this.labelClockFrequency.Text = "Clock frequency [MHz]:";
            // 
            // numericUpDownClockFrequency
            // 
            this.numericUpDownClockFrequency.DecimalPlaces = 2;
            this.numericUpDownClockFrequency.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownClockFrequency.Location = new System.Drawing.Point(150, 12);
            this.numericUpDownClockFrequency.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numericUpDownClockFrequency.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.numericUpDownClockFrequency.Name = "numericUpDownClockFrequency";
            this.numericUpDownClockFrequency.Size = new System.Drawing.Size(70, 20);
            this.numericUpDownClockFrequency.TabIndex = 0;
            this.numericUpDownClockFrequency.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownClockFrequency.ValueChanged += new System.EventHandler(this.numericUpDownClockFrequency_ValueChanged);
            // 
            // labelMessageLength
            // 
            this.labelMessageLength.AutoSize = true;
            this.labelMessageLength.Location = new System.Drawing.Point(12, 45);
            this.labelMessageLength.Name = "labelMessageLength";
            // 
            // labelClockPeriod
            // 
            this.labelClockPeriod.AutoSize = true;
            this.labelClockPeriod.Location = new System.Drawing.Point(12, 68);
            this.labelClockPeriod.Name = "labelClockPeriod";
            // 
            // labelMessageDuration
            // 
            this.labelMessageDuration.AutoSize = true;
            this.labelMessageDuration.Location = new System.Drawing.Point(12, 91);
            this.labelMessageDuration.Name = "labelMessageDuration";
            // 
            // labelMinimalInterval
            // 
            this.labelMinimalInterval.AutoSize = true;
            this.labelMinimalInterval.Location = new System.Drawing.Point(12, 114);
            this.labelMinimalInterval.Name = "labelMinimalInterval";
            // 
            // labelPositionBits
            // 
            this.labelPositionBits.AutoSize = true;
            this.labelPositionBits.Font = new System.Drawing.Font("Courier New", 9F);
            this.labelPositionBits.Location = new System.Drawing.Point(12, 140);
            this.labelPositionBits.Name = "labelPositionBits";
            // 
            // SSiTimingsCalculatorForm
            // 
            this.ClientSize = new System.Drawing.Size(420, 170);
            this.Controls.Add(this.labelClockFrequency);
            this.Controls.Add(this.numericUpDownClockFrequency);
            this.Controls.Add(this.labelMessageLength);
            this.Controls.Add(this.labelClockPeriod);
            this.Controls.Add(this.labelMessageDuration);
            this.Controls.Add(this.labelMinimalInterval);
            this.Controls.Add(this.labelPositionBits);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SSiTimingsCalculatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SSi timings calculator";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownClockFrequency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelClockFrequency;
        private System.Windows.Forms.NumericUpDown numericUpDownClockFrequency;
        private System.Windows.Forms.Label labelMessageLength;
        private System.Windows.Forms.Label labelClockPeriod;
        private System.Windows.Forms.Label labelMessageDuration;
        private System.Windows.Forms.Label labelMinimalInterval;
        private System.Windows.Forms.Label labelPositionBits;
    }
}
