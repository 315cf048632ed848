namespace QuateTec.EEE_C__Auto_Calibration
{
    partial class AutoCalibration_Form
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Abort__button = new System.Windows.Forms.Button();
            Result__button = new System.Windows.Forms.Button();
            LANLEBEX_MAA__label = new System.Windows.Forms.Label();
            Status__label = new System.Windows.Forms.Label();
            NoiseTest__label = new System.Windows.Forms.Label();
            Start__button = new System.Windows.Forms.Button();
            FormLoad_Blinky__timer = new System.Windows.Forms.Timer(components);
            Accuracy_calibration__label = new System.Windows.Forms.Label();
            DebugMsg__label = new System.Windows.Forms.Label();
            Calibration__backgroundWorker = new System.ComponentModel.BackgroundWorker();
            GUI__timer = new System.Windows.Forms.Timer(components);
            Accuracy_calibration__pictureBox = new System.Windows.Forms.PictureBox();
            LANLEBEX_MAA__pictureBox = new System.Windows.Forms.PictureBox();
            NoiseTest__pictureBox = new System.Windows.Forms.PictureBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            MeasurmentRangeGroupBox = new System.Windows.Forms.GroupBox();
            SpecificRotationRadioButton = new System.Windows.Forms.RadioButton();
            FullRotationRadioButton = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)Accuracy_calibration__pictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LANLEBEX_MAA__pictureBox).BeginInit();
            ((System.ComponentModel.ISupportInitialize)NoiseTest__pictureBox).BeginInit();
            groupBox1.SuspendLayout();
            MeasurmentRangeGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // Abort__button
            // 
            Abort__button.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            Abort__button.Location = new System.Drawing.Point(174, 322);
            Abort__button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Abort__button.Name = "Abort__button";
            Abort__button.Size = new System.Drawing.Size(143, 32);
            Abort__button.TabIndex = 1;
            Abort__button.Text = "Abort";
            Abort__button.UseVisualStyleBackColor = true;
            Abort__button.Click += Abort__button_Click;
            // 
            // Result__button
            // 
            Result__button.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            Result__button.Location = new System.Drawing.Point(336, 322);
            Result__button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Result__button.Name = "Result__button";
            Result__button.Size = new System.Drawing.Size(143, 32);
            Result__button.TabIndex = 2;
            Result__button.Text = "View data";
            Result__button.UseVisualStyleBackColor = true;
            Result__button.Click += Calibration_Result__button_Click;
            // 
            // LANLEBEX_MAA__label
            // 
            LANLEBEX_MAA__label.AutoSize = true;
            LANLEBEX_MAA__label.Font = new System.Drawing.Font("Calibri", 14.25F);
            LANLEBEX_MAA__label.Location = new System.Drawing.Point(51, 245);
            LANLEBEX_MAA__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            LANLEBEX_MAA__label.Name = "LANLEBEX_MAA__label";
            LANLEBEX_MAA__label.Size = new System.Drawing.Size(117, 23);
            LANLEBEX_MAA__label.TabIndex = 22;
            LANLEBEX_MAA__label.Text = "AP calibration";
            // 
            // Status__label
            // 
            Status__label.AutoSize = true;
            Status__label.Font = new System.Drawing.Font("Calibri", 14.25F, System.Drawing.FontStyle.Bold);
            Status__label.Location = new System.Drawing.Point(7, 22);
            Status__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Status__label.Name = "Status__label";
            Status__label.Size = new System.Drawing.Size(89, 23);
            Status__label.TabIndex = 33;
            Status__label.Text = "Messages";
            Status__label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // NoiseTest__label
            // 
            NoiseTest__label.AutoSize = true;
            NoiseTest__label.Font = new System.Drawing.Font("Calibri", 14.25F);
            NoiseTest__label.Location = new System.Drawing.Point(51, 137);
            NoiseTest__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            NoiseTest__label.Name = "NoiseTest__label";
            NoiseTest__label.Size = new System.Drawing.Size(81, 23);
            NoiseTest__label.TabIndex = 34;
            NoiseTest__label.Text = "Jitter test";
            // 
            // Start__button
            // 
            Start__button.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Bold);
            Start__button.Location = new System.Drawing.Point(12, 322);
            Start__button.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            Start__button.Name = "Start__button";
            Start__button.Size = new System.Drawing.Size(143, 32);
            Start__button.TabIndex = 36;
            Start__button.Text = "Start";
            Start__button.UseVisualStyleBackColor = true;
            Start__button.Click += Start__button_Click;
            // 
            // FormLoad_Blinky__timer
            // 
            FormLoad_Blinky__timer.Interval = 500;
            FormLoad_Blinky__timer.Tick += FormLoad_Blinky__timer_Tick;
            // 
            // Accuracy_calibration__label
            // 
            Accuracy_calibration__label.AutoSize = true;
            Accuracy_calibration__label.Font = new System.Drawing.Font("Calibri", 14.25F);
            Accuracy_calibration__label.Location = new System.Drawing.Point(51, 189);
            Accuracy_calibration__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            Accuracy_calibration__label.Name = "Accuracy_calibration__label";
            Accuracy_calibration__label.Size = new System.Drawing.Size(151, 23);
            Accuracy_calibration__label.TabIndex = 37;
            Accuracy_calibration__label.Text = "Offsets calibration";
            // 
            // DebugMsg__label
            // 
            DebugMsg__label.AutoSize = true;
            DebugMsg__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            DebugMsg__label.Location = new System.Drawing.Point(12, 300);
            DebugMsg__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            DebugMsg__label.Name = "DebugMsg__label";
            DebugMsg__label.Size = new System.Drawing.Size(89, 13);
            DebugMsg__label.TabIndex = 39;
            DebugMsg__label.Text = "Debug messages";
            // 
            // Calibration__backgroundWorker
            // 
            Calibration__backgroundWorker.DoWork += Calibration__backgroundWorker_DoWork;
            Calibration__backgroundWorker.RunWorkerCompleted += Calibration__backgroundWorker_RunWorkerCompleted;
            // 
            // GUI__timer
            // 
            GUI__timer.Interval = 500;
            GUI__timer.Tick += GUI__timer_Tick;
            // 
            // Accuracy_calibration__pictureBox
            // 
            Accuracy_calibration__pictureBox.Location = new System.Drawing.Point(12, 184);
            Accuracy_calibration__pictureBox.Name = "Accuracy_calibration__pictureBox";
            Accuracy_calibration__pictureBox.Size = new System.Drawing.Size(27, 33);
            Accuracy_calibration__pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            Accuracy_calibration__pictureBox.TabIndex = 42;
            Accuracy_calibration__pictureBox.TabStop = false;
            // 
            // LANLEBEX_MAA__pictureBox
            // 
            LANLEBEX_MAA__pictureBox.Location = new System.Drawing.Point(12, 240);
            LANLEBEX_MAA__pictureBox.Name = "LANLEBEX_MAA__pictureBox";
            LANLEBEX_MAA__pictureBox.Size = new System.Drawing.Size(27, 33);
            LANLEBEX_MAA__pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            LANLEBEX_MAA__pictureBox.TabIndex = 43;
            LANLEBEX_MAA__pictureBox.TabStop = false;
            // 
            // NoiseTest__pictureBox
            // 
            NoiseTest__pictureBox.Location = new System.Drawing.Point(12, 132);
            NoiseTest__pictureBox.Name = "NoiseTest__pictureBox";
            NoiseTest__pictureBox.Size = new System.Drawing.Size(27, 33);
            NoiseTest__pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            NoiseTest__pictureBox.TabIndex = 40;
            NoiseTest__pictureBox.TabStop = false;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(Status__label);
            groupBox1.Location = new System.Drawing.Point(12, 12);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(469, 100);
            groupBox1.TabIndex = 44;
            groupBox1.TabStop = false;
            // 
            // MeasurmentRangeGroupBox
            // 
            MeasurmentRangeGroupBox.Controls.Add(SpecificRotationRadioButton);
            MeasurmentRangeGroupBox.Controls.Add(FullRotationRadioButton);
            MeasurmentRangeGroupBox.Font = new System.Drawing.Font("Calibri", 14.25F);
            MeasurmentRangeGroupBox.Location = new System.Drawing.Point(257, 126);
            MeasurmentRangeGroupBox.Margin = new System.Windows.Forms.Padding(4);
            MeasurmentRangeGroupBox.Name = "MeasurmentRangeGroupBox";
            MeasurmentRangeGroupBox.Padding = new System.Windows.Forms.Padding(4);
            MeasurmentRangeGroupBox.Size = new System.Drawing.Size(222, 82);
            MeasurmentRangeGroupBox.TabIndex = 66;
            MeasurmentRangeGroupBox.TabStop = false;
            MeasurmentRangeGroupBox.Text = "Measurement range";
            // 
            // SpecificRotationRadioButton
            // 
            SpecificRotationRadioButton.AutoSize = true;
            SpecificRotationRadioButton.Location = new System.Drawing.Point(7, 52);
            SpecificRotationRadioButton.Name = "SpecificRotationRadioButton";
            SpecificRotationRadioButton.Size = new System.Drawing.Size(144, 27);
            SpecificRotationRadioButton.TabIndex = 28;
            SpecificRotationRadioButton.Text = "Limited section";
            SpecificRotationRadioButton.UseVisualStyleBackColor = true;
            SpecificRotationRadioButton.CheckedChanged += SpecificRotationRadioButton_CheckedChanged;
            // 
            // FullRotationRadioButton
            // 
            FullRotationRadioButton.AutoSize = true;
            FullRotationRadioButton.Checked = true;
            FullRotationRadioButton.Location = new System.Drawing.Point(7, 24);
            FullRotationRadioButton.Name = "FullRotationRadioButton";
            FullRotationRadioButton.Size = new System.Drawing.Size(212, 27);
            FullRotationRadioButton.TabIndex = 27;
            FullRotationRadioButton.TabStop = true;
            FullRotationRadioButton.Text = "Full mechanical rotation";
            FullRotationRadioButton.UseVisualStyleBackColor = true;
            FullRotationRadioButton.CheckedChanged += FullRotationRadioButton_CheckedChanged;
            // 
            // AutoCalibration_Form
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 18F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            ClientSize = new System.Drawing.Size(492, 368);
            Controls.Add(MeasurmentRangeGroupBox);
            Controls.Add(NoiseTest__pictureBox);
            Controls.Add(LANLEBEX_MAA__pictureBox);
            Controls.Add(Accuracy_calibration__pictureBox);
            Controls.Add(groupBox1);
            Controls.Add(DebugMsg__label);
            Controls.Add(Accuracy_calibration__label);
            Controls.Add(Start__button);
            Controls.Add(NoiseTest__label);
            Controls.Add(LANLEBEX_MAA__label);
            Controls.Add(Result__button);
            Controls.Add(Abort__button);
            Font = new System.Drawing.Font("Calibri", 11.25F);
            Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AutoCalibration_Form";
            Text = "Auto-calibration";
            FormClosing += AutoCalibration_Form_FormClosing;
            Load += AutoCalibration_Form_Load;
            ((System.ComponentModel.ISupportInitialize)Accuracy_calibration__pictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)LANLEBEX_MAA__pictureBox).EndInit();
            ((System.ComponentModel.ISupportInitialize)NoiseTest__pictureBox).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            MeasurmentRangeGroupBox.ResumeLayout(false);
            MeasurmentRangeGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.Windows.Forms.Button Abort__button;
        private System.Windows.Forms.Button Result__button;
        private System.Windows.Forms.Label LANLEBEX_MAA__label;
        private System.Windows.Forms.Label Status__label;
        private System.Windows.Forms.Label NoiseTest__label;
        private System.Windows.Forms.Button Start__button;
        private System.Windows.Forms.Timer FormLoad_Blinky__timer;
        private System.Windows.Forms.Label Accuracy_calibration__label;
        private System.Windows.Forms.Label DebugMsg__label;
        private System.ComponentModel.BackgroundWorker Calibration__backgroundWorker;
        private System.Windows.Forms.Timer GUI__timer;
        private System.Windows.Forms.PictureBox Accuracy_calibration__pictureBox;
        private System.Windows.Forms.PictureBox LANLEBEX_MAA__pictureBox;
        private System.Windows.Forms.PictureBox NoiseTest__pictureBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton SpecificRotationRadioButton;
        private System.Windows.Forms.RadioButton FullRotationRadioButton;
        private System.Windows.Forms.GroupBox MeasurmentRangeGroupBox;
    }
}
