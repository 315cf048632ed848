namespace QuateTec
{
    partial class AngleCalculatorForm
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
            this.labelResolution = new System.Windows.Forms.Label();
            this.numericUpDownResolutionBits = new System.Windows.Forms.NumericUpDown();
            this.labelAngle = new System.Windows.Forms.Label();
            this.textBoxAngle = new System.Windows.Forms.TextBox();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.buttonConvert = new System.Windows.Forms.Button();
            this.labelDegrees = new System.Windows.Forms.Label();
            this.labelRadians = new System.Windows.Forms.Label();
            this.labelCounts = new System.Windows.Forms.Label();
            this.labelMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResolutionBits)).BeginInit();
            this.SuspendLayout();
            // 
            // labelResolution
            // 
            this.labelResolution.AutoSize = true;
            this.labelResolution.Location = new System.Drawing.Point(12, 15);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Text = "Resolution [bits]:";
            // 
            // numericUpDownResolutionBits
            // 
            this.numericUpDownResolutionBits.Location = new System.Drawing.Point(120, 12);
            this.numericUpDownResolutionBits.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDownResolutionBits.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownResolutionBits.Name = "numericUpDownResolutionBits";
            this.numericUpDownResolutionBits.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownResolutionBits.TabIndex = 0;
            this.numericUpDownResolutionBits.Value = new decimal(new int[] { 20, 0, 0, 0 });
            // 
            // labelAngle
            // 
            this.labelAngle.AutoSize = true;
            this.labelAngle.Location = new System.Drawing.Point(12, 45);
            this.labelAngle.Name = "labelAngle";
            this.labelAngle.Text = "Angle:";
            // 
            // textBoxAngle
            // 
            this.textBoxAngle.Location = new System.Drawing.Point(120, 42);
            this.textBoxAngle.Name = "textBoxAngle";
            this.textBoxAngle.Size = new System.Drawing.Size(120, 20);
            this.textBoxAngle.TabIndex = 1;
            // 
            // comboBoxUnit
            // 
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.Items.AddRange(new object[] { "Degrees", "Radians", "Counts" });
            this.comboBoxUnit.Location = new System.Drawing.Point(250, 42);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(90, 21);
            this.comboBoxUnit.TabIndex = 2;
            // 
            // buttonConvert
            // 
            this.buttonConvert.Location = new System.Drawing.Point(265, 72);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(75, 25);
            this.buttonConvert.TabIndex = 3;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // labelDegrees
            // 
            this.labelDegrees.AutoSize = true;
            this.labelDegrees.Location = new System.Drawing.Point(12, 105);
            this.labelDegrees.Name = "labelDegrees";
            // 
            // labelRadians
            // 
            this.labelRadians.AutoSize = true;
            this.labelRadians.Location = new System.Drawing.Point(12, 128);
            this.labelRadians.Name = "labelRadians";
            // 
            // labelCounts
            // 
            this.labelCounts.AutoSize = true;
            this.labelCounts.Location = new System.Drawing.Point(12, 151);
            this.labelCounts.Name = "labelCounts";
            // 
            // labelMessage
            // 
            this.labelMessage.ForeColor = System.Drawing.Color.Red;
            this.labelMessage.Location = new System.Drawing.Point(12, 174);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(328, 40);
            // 
            // AngleCalculatorForm
            // 
            this.AcceptButton = this.buttonConvert;
            this.ClientSize = new System.Drawing.Size(352, 222);
            this.Controls.Add(this.labelResolution);
            this.Controls.Add(this.numericUpDownResolutionBits);
            this.Controls.Add(this.labelAngle);
            this.Controls.Add(this.textBoxAngle);
            this.Controls.Add(this.comboBoxUnit);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.labelDegrees);
            this.Controls.Add(this.labelRadians);
            this.Controls.Add(this.labelCounts);
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AngleCalculatorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Units calculator";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResolutionBits)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.NumericUpDown numericUpDownResolutionBits;
        private System.Windows.Forms.Label labelAngle;
        private System.Windows.Forms.TextBox textBoxAngle;
        private System.Windows.Forms.ComboBox comboBoxUnit;
        private System.Windows.Forms.Button buttonConvert;
        private System.Windows.Forms.Label labelDegrees;
        private System.Windows.Forms.Label labelRadians;
        private System.Windows.Forms.Label labelCounts;
        private System.Windows.Forms.Label labelMessage;
    }
}
