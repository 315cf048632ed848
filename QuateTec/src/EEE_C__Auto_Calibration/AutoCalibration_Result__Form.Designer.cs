namespace QuateTec.EEE_C__Auto_Calibration
{
    partial class AutoCalibration_Result__Form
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
            this.Results_groupBox = new System.Windows.Forms.GroupBox();
            this.MAA_title__label = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.LANLEBEXAfterLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.LANLEBEXBeforeLabel = new System.Windows.Forms.Label();
            this.MAAAfterLabel = new System.Windows.Forms.Label();
            this.MAABeforeLabel = new System.Windows.Forms.Label();
            this.Offsets_groupBox = new System.Windows.Forms.GroupBox();
            this.MediumCosineAfterLabel = new System.Windows.Forms.Label();
            this.FineCosineAfterLabel = new System.Windows.Forms.Label();
            this.FineSineAfterLabel = new System.Windows.Forms.Label();
            this.MediumSineAfterLabel = new System.Windows.Forms.Label();
            this.FineCosineBeforeLabel = new System.Windows.Forms.Label();
            this.MediumCosineOffsetTitle_label = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.MediumSineBeforeLabel = new System.Windows.Forms.Label();
            this.MediumSineOffsetTitle_label = new System.Windows.Forms.Label();
            this.FineSineBeforeLabel = new System.Windows.Forms.Label();
            this.MediumCosineBeforeLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.CoarseCosineAfterLabel = new System.Windows.Forms.Label();
            this.After_label = new System.Windows.Forms.Label();
            this.Before_label = new System.Windows.Forms.Label();
            this.CoarseSineAfterLabel = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.CoarseSineBeforeLabel = new System.Windows.Forms.Label();
            this.CoarseCosineBeforeLabel = new System.Windows.Forms.Label();
            this.Results_groupBox.SuspendLayout();
            this.Offsets_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Results_groupBox
            // 
            this.Results_groupBox.Controls.Add(this.MAA_title__label);
            this.Results_groupBox.Controls.Add(this.label13);
            this.Results_groupBox.Controls.Add(this.LANLEBEXAfterLabel);
            this.Results_groupBox.Controls.Add(this.label11);
            this.Results_groupBox.Controls.Add(this.label12);
            this.Results_groupBox.Controls.Add(this.LANLEBEXBeforeLabel);
            this.Results_groupBox.Controls.Add(this.MAAAfterLabel);
            this.Results_groupBox.Controls.Add(this.MAABeforeLabel);
            this.Results_groupBox.Location = new System.Drawing.Point(13, 316);
            this.Results_groupBox.Name = "Results_groupBox";
            this.Results_groupBox.Size = new System.Drawing.Size(479, 122);
            this.Results_groupBox.TabIndex = 32;
            this.Results_groupBox.TabStop = false;
            this.Results_groupBox.Text = "LANLEBEX  [electrical degrees]";
            // 
            // MAA_title__label
            // 
            this.MAA_title__label.AutoSize = true;
            this.MAA_title__label.Enabled = false;
            this.MAA_title__label.Location = new System.Drawing.Point(7, 84);
            this.MAA_title__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MAA_title__label.Name = "MAA_title__label";
            this.MAA_title__label.Size = new System.Drawing.Size(39, 18);
            this.MAA_title__label.TabIndex = 47;
            this.MAA_title__label.Text = "MAA";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 47);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 18);
            this.label13.TabIndex = 46;
            this.label13.Text = "LANLEBEX";
            // 
            // LANLEBEXAfterLabel
            // 
            this.LANLEBEXAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.LANLEBEXAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LANLEBEXAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.LANLEBEXAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.LANLEBEXAfterLabel.Location = new System.Drawing.Point(339, 42);
            this.LANLEBEXAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.LANLEBEXAfterLabel.Name = "LANLEBEXAfterLabel";
            this.LANLEBEXAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.LANLEBEXAfterLabel.TabIndex = 25;
            this.LANLEBEXAfterLabel.Text = "N/A";
            this.LANLEBEXAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(348, 20);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(109, 18);
            this.label11.TabIndex = 24;
            this.label11.Text = "After calibration";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(206, 20);
            this.label12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(123, 18);
            this.label12.TabIndex = 23;
            this.label12.Text = "Before calibration";
            // 
            // LANLEBEXBeforeLabel
            // 
            this.LANLEBEXBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.LANLEBEXBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LANLEBEXBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.LANLEBEXBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.LANLEBEXBeforeLabel.Location = new System.Drawing.Point(204, 42);
            this.LANLEBEXBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.LANLEBEXBeforeLabel.Name = "LANLEBEXBeforeLabel";
            this.LANLEBEXBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.LANLEBEXBeforeLabel.TabIndex = 22;
            this.LANLEBEXBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MAAAfterLabel
            // 
            this.MAAAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MAAAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MAAAfterLabel.Enabled = false;
            this.MAAAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MAAAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MAAAfterLabel.Location = new System.Drawing.Point(339, 79);
            this.MAAAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MAAAfterLabel.Name = "MAAAfterLabel";
            this.MAAAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.MAAAfterLabel.TabIndex = 45;
            this.MAAAfterLabel.Text = "N/A";
            this.MAAAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MAABeforeLabel
            // 
            this.MAABeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MAABeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MAABeforeLabel.Enabled = false;
            this.MAABeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MAABeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MAABeforeLabel.Location = new System.Drawing.Point(204, 79);
            this.MAABeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MAABeforeLabel.Name = "MAABeforeLabel";
            this.MAABeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.MAABeforeLabel.TabIndex = 42;
            this.MAABeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Offsets_groupBox
            // 
            this.Offsets_groupBox.Controls.Add(this.MediumCosineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.FineCosineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.FineSineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.MediumSineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.FineCosineBeforeLabel);
            this.Offsets_groupBox.Controls.Add(this.MediumCosineOffsetTitle_label);
            this.Offsets_groupBox.Controls.Add(this.label7);
            this.Offsets_groupBox.Controls.Add(this.MediumSineBeforeLabel);
            this.Offsets_groupBox.Controls.Add(this.MediumSineOffsetTitle_label);
            this.Offsets_groupBox.Controls.Add(this.FineSineBeforeLabel);
            this.Offsets_groupBox.Controls.Add(this.MediumCosineBeforeLabel);
            this.Offsets_groupBox.Controls.Add(this.label8);
            this.Offsets_groupBox.Controls.Add(this.CoarseCosineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.After_label);
            this.Offsets_groupBox.Controls.Add(this.Before_label);
            this.Offsets_groupBox.Controls.Add(this.CoarseSineAfterLabel);
            this.Offsets_groupBox.Controls.Add(this.label9);
            this.Offsets_groupBox.Controls.Add(this.label10);
            this.Offsets_groupBox.Controls.Add(this.CoarseSineBeforeLabel);
            this.Offsets_groupBox.Controls.Add(this.CoarseCosineBeforeLabel);
            this.Offsets_groupBox.Location = new System.Drawing.Point(13, 21);
            this.Offsets_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Offsets_groupBox.Name = "Offsets_groupBox";
            this.Offsets_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Offsets_groupBox.Size = new System.Drawing.Size(479, 268);
            this.Offsets_groupBox.TabIndex = 33;
            this.Offsets_groupBox.TabStop = false;
            this.Offsets_groupBox.Text = "Offsets [mV]";
            // 
            // MediumCosineAfterLabel
            // 
            this.MediumCosineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumCosineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumCosineAfterLabel.Enabled = false;
            this.MediumCosineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumCosineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumCosineAfterLabel.Location = new System.Drawing.Point(344, 151);
            this.MediumCosineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumCosineAfterLabel.Name = "MediumCosineAfterLabel";
            this.MediumCosineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.MediumCosineAfterLabel.TabIndex = 22;
            this.MediumCosineAfterLabel.Text = "N/A";
            this.MediumCosineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FineCosineAfterLabel
            // 
            this.FineCosineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineCosineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineCosineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineCosineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineCosineAfterLabel.Location = new System.Drawing.Point(344, 77);
            this.FineCosineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineCosineAfterLabel.Name = "FineCosineAfterLabel";
            this.FineCosineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.FineCosineAfterLabel.TabIndex = 22;
            this.FineCosineAfterLabel.Text = "N/A";
            this.FineCosineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FineSineAfterLabel
            // 
            this.FineSineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineSineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineSineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineSineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineSineAfterLabel.Location = new System.Drawing.Point(344, 40);
            this.FineSineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineSineAfterLabel.Name = "FineSineAfterLabel";
            this.FineSineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.FineSineAfterLabel.TabIndex = 21;
            this.FineSineAfterLabel.Text = "N/A";
            this.FineSineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MediumSineAfterLabel
            // 
            this.MediumSineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumSineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumSineAfterLabel.Enabled = false;
            this.MediumSineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumSineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumSineAfterLabel.Location = new System.Drawing.Point(344, 114);
            this.MediumSineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumSineAfterLabel.Name = "MediumSineAfterLabel";
            this.MediumSineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.MediumSineAfterLabel.TabIndex = 21;
            this.MediumSineAfterLabel.Text = "N/A";
            this.MediumSineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FineCosineBeforeLabel
            // 
            this.FineCosineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineCosineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineCosineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineCosineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineCosineBeforeLabel.Location = new System.Drawing.Point(209, 77);
            this.FineCosineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineCosineBeforeLabel.Name = "FineCosineBeforeLabel";
            this.FineCosineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.FineCosineBeforeLabel.TabIndex = 12;
            this.FineCosineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MediumCosineOffsetTitle_label
            // 
            this.MediumCosineOffsetTitle_label.AutoSize = true;
            this.MediumCosineOffsetTitle_label.Location = new System.Drawing.Point(8, 156);
            this.MediumCosineOffsetTitle_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MediumCosineOffsetTitle_label.Name = "MediumCosineOffsetTitle_label";
            this.MediumCosineOffsetTitle_label.Size = new System.Drawing.Size(150, 18);
            this.MediumCosineOffsetTitle_label.TabIndex = 14;
            this.MediumCosineOffsetTitle_label.Text = "Medium cosine offset";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 81);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(125, 18);
            this.label7.TabIndex = 14;
            this.label7.Text = "Fine cosine offset";
            // 
            // MediumSineBeforeLabel
            // 
            this.MediumSineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumSineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumSineBeforeLabel.Enabled = false;
            this.MediumSineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumSineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumSineBeforeLabel.Location = new System.Drawing.Point(209, 114);
            this.MediumSineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumSineBeforeLabel.Name = "MediumSineBeforeLabel";
            this.MediumSineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.MediumSineBeforeLabel.TabIndex = 11;
            this.MediumSineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MediumSineOffsetTitle_label
            // 
            this.MediumSineOffsetTitle_label.AutoSize = true;
            this.MediumSineOffsetTitle_label.Location = new System.Drawing.Point(8, 119);
            this.MediumSineOffsetTitle_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MediumSineOffsetTitle_label.Name = "MediumSineOffsetTitle_label";
            this.MediumSineOffsetTitle_label.Size = new System.Drawing.Size(133, 18);
            this.MediumSineOffsetTitle_label.TabIndex = 13;
            this.MediumSineOffsetTitle_label.Text = "Medium sine offset";
            // 
            // FineSineBeforeLabel
            // 
            this.FineSineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineSineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineSineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineSineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineSineBeforeLabel.Location = new System.Drawing.Point(209, 40);
            this.FineSineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineSineBeforeLabel.Name = "FineSineBeforeLabel";
            this.FineSineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.FineSineBeforeLabel.TabIndex = 11;
            this.FineSineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MediumCosineBeforeLabel
            // 
            this.MediumCosineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumCosineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumCosineBeforeLabel.Enabled = false;
            this.MediumCosineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumCosineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumCosineBeforeLabel.Location = new System.Drawing.Point(209, 151);
            this.MediumCosineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumCosineBeforeLabel.Name = "MediumCosineBeforeLabel";
            this.MediumCosineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.MediumCosineBeforeLabel.TabIndex = 12;
            this.MediumCosineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 44);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(108, 18);
            this.label8.TabIndex = 13;
            this.label8.Text = "Fine sine offset";
            // 
            // CoarseCosineAfterLabel
            // 
            this.CoarseCosineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseCosineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseCosineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseCosineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseCosineAfterLabel.Location = new System.Drawing.Point(344, 225);
            this.CoarseCosineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseCosineAfterLabel.Name = "CoarseCosineAfterLabel";
            this.CoarseCosineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.CoarseCosineAfterLabel.TabIndex = 24;
            this.CoarseCosineAfterLabel.Text = "N/A";
            this.CoarseCosineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // After_label
            // 
            this.After_label.AutoSize = true;
            this.After_label.Location = new System.Drawing.Point(388, 18);
            this.After_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.After_label.Name = "After_label";
            this.After_label.Size = new System.Drawing.Size(38, 18);
            this.After_label.TabIndex = 16;
            this.After_label.Text = "After";
            // 
            // Before_label
            // 
            this.Before_label.AutoSize = true;
            this.Before_label.Location = new System.Drawing.Point(246, 18);
            this.Before_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Before_label.Name = "Before_label";
            this.Before_label.Size = new System.Drawing.Size(52, 18);
            this.Before_label.TabIndex = 15;
            this.Before_label.Text = "Before";
            // 
            // CoarseSineAfterLabel
            // 
            this.CoarseSineAfterLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseSineAfterLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseSineAfterLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseSineAfterLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseSineAfterLabel.Location = new System.Drawing.Point(344, 188);
            this.CoarseSineAfterLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseSineAfterLabel.Name = "CoarseSineAfterLabel";
            this.CoarseSineAfterLabel.Size = new System.Drawing.Size(127, 29);
            this.CoarseSineAfterLabel.TabIndex = 23;
            this.CoarseSineAfterLabel.Text = "N/A";
            this.CoarseSineAfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 229);
            this.label9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(146, 18);
            this.label9.TabIndex = 20;
            this.label9.Text = "Coarse cosine offset";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 192);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(129, 18);
            this.label10.TabIndex = 19;
            this.label10.Text = "Coarse sine offset";
            // 
            // CoarseSineBeforeLabel
            // 
            this.CoarseSineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseSineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseSineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseSineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseSineBeforeLabel.Location = new System.Drawing.Point(209, 188);
            this.CoarseSineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseSineBeforeLabel.Name = "CoarseSineBeforeLabel";
            this.CoarseSineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.CoarseSineBeforeLabel.TabIndex = 17;
            this.CoarseSineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CoarseCosineBeforeLabel
            // 
            this.CoarseCosineBeforeLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseCosineBeforeLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseCosineBeforeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseCosineBeforeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseCosineBeforeLabel.Location = new System.Drawing.Point(209, 225);
            this.CoarseCosineBeforeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseCosineBeforeLabel.Name = "CoarseCosineBeforeLabel";
            this.CoarseCosineBeforeLabel.Size = new System.Drawing.Size(127, 29);
            this.CoarseCosineBeforeLabel.TabIndex = 18;
            this.CoarseCosineBeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // AutoCalibration_Result__Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 450);
            this.Controls.Add(this.Offsets_groupBox);
            this.Controls.Add(this.Results_groupBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AutoCalibration_Result__Form";
            this.Text = "Auto-calibration result";
            this.Load += new System.EventHandler(this.AutoCalibration_Result__Form_Load);
            this.Results_groupBox.ResumeLayout(false);
            this.Results_groupBox.PerformLayout();
            this.Offsets_groupBox.ResumeLayout(false);
            this.Offsets_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox Results_groupBox;
        private System.Windows.Forms.Label MAA_title__label;
        private System.Windows.Forms.Label label13;
        internal System.Windows.Forms.Label LANLEBEXAfterLabel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        internal System.Windows.Forms.Label LANLEBEXBeforeLabel;
        internal System.Windows.Forms.Label MAAAfterLabel;
        internal System.Windows.Forms.Label MAABeforeLabel;
        private System.Windows.Forms.GroupBox Offsets_groupBox;
        internal System.Windows.Forms.Label MediumCosineAfterLabel;
        internal System.Windows.Forms.Label FineCosineAfterLabel;
        internal System.Windows.Forms.Label FineSineAfterLabel;
        internal System.Windows.Forms.Label MediumSineAfterLabel;
        internal System.Windows.Forms.Label FineCosineBeforeLabel;
        private System.Windows.Forms.Label MediumCosineOffsetTitle_label;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Label MediumSineBeforeLabel;
        private System.Windows.Forms.Label MediumSineOffsetTitle_label;
        internal System.Windows.Forms.Label FineSineBeforeLabel;
        internal System.Windows.Forms.Label MediumCosineBeforeLabel;
        private System.Windows.Forms.Label label8;
        internal System.Windows.Forms.Label CoarseCosineAfterLabel;
        private System.Windows.Forms.Label After_label;
        private System.Windows.Forms.Label Before_label;
        internal System.Windows.Forms.Label CoarseSineAfterLabel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        internal System.Windows.Forms.Label CoarseSineBeforeLabel;
        internal System.Windows.Forms.Label CoarseCosineBeforeLabel;
    }
}
