using Syncfusion.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace QuateTec
{
    public partial class FormCustomConfig : Form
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
            Syncfusion.Windows.Forms.MetroColorTable metroColorTable1 = new Syncfusion.Windows.Forms.MetroColorTable();
            this.SSi__radioButton = new System.Windows.Forms.RadioButton();
            this.BiSS__radioButton = new System.Windows.Forms.RadioButton();
            this.Apply__button = new System.Windows.Forms.Button();
            this.Restore_Factory_Defaults__button = new System.Windows.Forms.Button();
            this.SW_Multi_turn_Enabled___checkBox = new System.Windows.Forms.CheckBox();
            this.MT_Resolution_Bit__numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.Resolution_Bit__comboBox = new System.Windows.Forms.ComboBox();
            this.BIT__checkBox = new System.Windows.Forms.CheckBox();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelWorkingFrequency = new System.Windows.Forms.Panel();
            this.WorkingFrequency__label = new System.Windows.Forms.Label();
            this.WorkingFrequency__comboBox = new System.Windows.Forms.ComboBox();
            this.panelTitleWorkingFrequency = new System.Windows.Forms.Panel();
            this.labelTitleWorkingFrequency = new System.Windows.Forms.Label();
            this.panelFilter = new System.Windows.Forms.Panel();
            this.Filter_Help__button = new System.Windows.Forms.Button();
            this.Filter_Cutoff__label = new System.Windows.Forms.Label();
            this.Filter__multiColumnComboBox = new Syncfusion.Windows.Forms.Tools.MultiColumnComboBox();
            this.panelTitleFilter = new System.Windows.Forms.Panel();
            this.labelTitleFilter = new System.Windows.Forms.Label();
            this.panelBitMapTitle = new System.Windows.Forms.Panel();
            this.checkBoxMappingView = new System.Windows.Forms.CheckBox();
            this.labelBitMap = new System.Windows.Forms.Label();
            this.panelBitMap = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.panelProtocol = new System.Windows.Forms.Panel();
            this.panelTitleProtocol = new System.Windows.Forms.Panel();
            this.labelTitleProtocol = new System.Windows.Forms.Label();
            this.panelResolution = new System.Windows.Forms.Panel();
            this.panelTitleShaftTurn = new System.Windows.Forms.Panel();
            this.labelTitleShaftiTurn = new System.Windows.Forms.Label();
            this.panelTitleResolution = new System.Windows.Forms.Panel();
            this.labelTitleResolution = new System.Windows.Forms.Label();
            this.panelShaftTurn = new System.Windows.Forms.Panel();
            this.panelTitleBIT = new System.Windows.Forms.Panel();
            this.labelTitleBIT = new System.Windows.Forms.Label();
            this.panelBIT = new System.Windows.Forms.Panel();
            this.panelMainShadow = new System.Windows.Forms.Panel();
            this.panelStatusIndicator = new System.Windows.Forms.Panel();
            this.labelStatusIndicator = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.Refresh__button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.MT_Resolution_Bit__numericUpDown)).BeginInit();
            this.panelMain.SuspendLayout();
            this.panelWorkingFrequency.SuspendLayout();
            this.panelTitleWorkingFrequency.SuspendLayout();
            this.panelFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Filter__multiColumnComboBox)).BeginInit();
            this.panelTitleFilter.SuspendLayout();
            this.panelBitMapTitle.SuspendLayout();
            this.panelBitMap.SuspendLayout();
            this.panelProtocol.SuspendLayout();
            this.panelTitleProtocol.SuspendLayout();
            this.panelResolution.SuspendLayout();
            this.panelTitleShaftTurn.SuspendLayout();
            this.panelTitleResolution.SuspendLayout();
            this.panelShaftTurn.SuspendLayout();
            this.panelTitleBIT.SuspendLayout();
            this.panelBIT.SuspendLayout();
            this.panelStatusIndicator.SuspendLayout();
            this.SuspendLayout();
            // 
            // SSi__radioButton
            // 
            this.SSi__radioButton.AutoSize = true;
            this.SSi__radioButton.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.SSi__radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SSi__radioButton.Location = new System.Drawing.Point(43, 15);
            this.SSi__radioButton.Name = "SSi__radioButton";
            this.SSi__radioButton.Size = new System.Drawing.Size(44, 19);

            this.SSi__radioButton.TabIndex = 6;
            this.SSi__radioButton.TabStop = true;
            this.SSi__radioButton.Text = "SSi";
            this.SSi__radioButton.UseVisualStyleBackColor = false;
            // 
            // BiSS__radioButton
            // 
            this.BiSS__radioButton.AutoSize = true;
            this.BiSS__radioButton.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.BiSS__radioButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BiSS__radioButton.Location = new System.Drawing.Point(124, 14);
            this.BiSS__radioButton.Name = "BiSS__radioButton";
            this.BiSS__radioButton.Size = new System.Drawing.Size(52, 19);
            this.BiSS__radioButton.TabIndex = 7;
            this.BiSS__radioButton.TabStop = true;
            this.BiSS__radioButton.Text = "BiSS";
            this.BiSS__radioButton.UseVisualStyleBackColor = false;
            this.BiSS__radioButton.CheckedChanged += new System.EventHandler(this.BiSS__radioButton_CheckedChanged);
            // 
            // Apply__button
            // 
            this.Apply__button.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.Apply__button.Location = new System.Drawing.Point(413, 459);
            this.Apply__button.Name = "Apply__button";
            this.Apply__button.Size = new System.Drawing.Size(100, 26);
            this.Apply__button.TabIndex = 25;
            this.Apply__button.Text = "Apply Changes";
            this.Apply__button.UseVisualStyleBackColor = true;
            this.Apply__button.Click += new System.EventHandler(this.Apply__button_Click);
            // 
            // Restore_Factory_Defaults__button
            // 
            this.Restore_Factory_Defaults__button.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Restore_Factory_Defaults__button.Location = new System.Drawing.Point(306, 459);
            this.Restore_Factory_Defaults__button.Name = "Restore_Factory_Defaults__button";
            this.Restore_Factory_Defaults__button.Size = new System.Drawing.Size(100, 26);
            this.Restore_Factory_Defaults__button.TabIndex = 26;
            this.Restore_Factory_Defaults__button.Text = "Restore Default";
            this.Restore_Factory_Defaults__button.UseVisualStyleBackColor = true;
            this.Restore_Factory_Defaults__button.Click += new System.EventHandler(this.Restore_Factory_Defaults__button_Click);
            // 
            // SW_Multi_turn_Enabled___checkBox
            // 
            this.SW_Multi_turn_Enabled___checkBox.AutoSize = true;
            this.SW_Multi_turn_Enabled___checkBox.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.SW_Multi_turn_Enabled___checkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SW_Multi_turn_Enabled___checkBox.Location = new System.Drawing.Point(39, 10);
            this.SW_Multi_turn_Enabled___checkBox.Name = "SW_Multi_turn_Enabled___checkBox";
            this.SW_Multi_turn_Enabled___checkBox.Size = new System.Drawing.Size(103, 19);
            this.SW_Multi_turn_Enabled___checkBox.TabIndex = 13;
            this.SW_Multi_turn_Enabled___checkBox.Text = "Software Type";
            this.SW_Multi_turn_Enabled___checkBox.UseVisualStyleBackColor = false;
            this.SW_Multi_turn_Enabled___checkBox.CheckedChanged += new System.EventHandler(this.SW_Multi_turn_Enabled___checkBox_CheckedChanged);
            // 
            // MT_Resolution_Bit__numericUpDown
            // 
            this.MT_Resolution_Bit__numericUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MT_Resolution_Bit__numericUpDown.Location = new System.Drawing.Point(129, 36);
            this.MT_Resolution_Bit__numericUpDown.Name = "MT_Resolution_Bit__numericUpDown";
            this.MT_Resolution_Bit__numericUpDown.Size = new System.Drawing.Size(57, 21);
            this.MT_Resolution_Bit__numericUpDown.TabIndex = 14;
            this.MT_Resolution_Bit__numericUpDown.ValueChanged += new System.EventHandler(this.MT_Resolution_BIT__numericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(36, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 15);
            this.label1.TabIndex = 15;
            this.label1.Text = "Resolution [bit]";
            // 
            // Resolution_Bit__comboBox
            // 
            this.Resolution_Bit__comboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Resolution_Bit__comboBox.FormattingEnabled = true;
            this.Resolution_Bit__comboBox.Location = new System.Drawing.Point(42, 10);
            this.Resolution_Bit__comboBox.Name = "Resolution_Bit__comboBox";
            this.Resolution_Bit__comboBox.Size = new System.Drawing.Size(127, 23);
            this.Resolution_Bit__comboBox.TabIndex = 10;
            this.Resolution_Bit__comboBox.SelectedIndexChanged += new System.EventHandler(this.Resolution_Bit__comboBox_SelectedIndexChanged);
            // 
            // BIT__checkBox
            // 
            this.BIT__checkBox.AutoSize = true;
            this.BIT__checkBox.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.BIT__checkBox.Location = new System.Drawing.Point(101, 25);
            this.BIT__checkBox.Name = "BIT__checkBox";
            this.BIT__checkBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.BIT__checkBox.Size = new System.Drawing.Size(15, 14);
            this.BIT__checkBox.TabIndex = 18;
            this.BIT__checkBox.UseVisualStyleBackColor = false;
            this.BIT__checkBox.CheckedChanged += new System.EventHandler(this.BIT__checkBox_CheckedChanged);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMain.Controls.Add(this.panelWorkingFrequency);
            this.panelMain.Controls.Add(this.panelTitleWorkingFrequency);
            this.panelMain.Controls.Add(this.panelFilter);
            this.panelMain.Controls.Add(this.panelTitleFilter);
            this.panelMain.Controls.Add(this.panelBitMapTitle);
            this.panelMain.Controls.Add(this.panelBitMap);
            this.panelMain.Controls.Add(this.panelProtocol);
            this.panelMain.Controls.Add(this.panelTitleProtocol);
            this.panelMain.Controls.Add(this.panelResolution);
            this.panelMain.Controls.Add(this.panelTitleShaftTurn);
            this.panelMain.Controls.Add(this.panelTitleResolution);
            this.panelMain.Controls.Add(this.panelShaftTurn);
            this.panelMain.Controls.Add(this.panelTitleBIT);
            this.panelMain.Controls.Add(this.panelBIT);
            this.panelMain.Location = new System.Drawing.Point(15, 9);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(496, 418);
            this.panelMain.TabIndex = 27;
            // 
            // panelWorkingFrequency
            // 
            this.panelWorkingFrequency.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelWorkingFrequency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWorkingFrequency.Controls.Add(this.WorkingFrequency__label);
            this.panelWorkingFrequency.Controls.Add(this.WorkingFrequency__comboBox);
            this.panelWorkingFrequency.Location = new System.Drawing.Point(21, 348);
            this.panelWorkingFrequency.Name = "panelWorkingFrequency";
            this.panelWorkingFrequency.Size = new System.Drawing.Size(215, 47);
            this.panelWorkingFrequency.TabIndex = 13;
            // 
            // WorkingFrequency__label
            // 
            this.WorkingFrequency__label.AutoSize = true;
            this.WorkingFrequency__label.Location = new System.Drawing.Point(130, 16);
            this.WorkingFrequency__label.Name = "WorkingFrequency__label";
            this.WorkingFrequency__label.Size = new System.Drawing.Size(32, 13);
            this.WorkingFrequency__label.TabIndex = 30;
            this.WorkingFrequency__label.Text = "[kHz]";
            // 
            // WorkingFrequency__comboBox
            // 
            this.WorkingFrequency__comboBox.FormattingEnabled = true;
            this.WorkingFrequency__comboBox.Location = new System.Drawing.Point(66, 12);
            this.WorkingFrequency__comboBox.Name = "WorkingFrequency__comboBox";
            this.WorkingFrequency__comboBox.Size = new System.Drawing.Size(59, 21);
            this.WorkingFrequency__comboBox.TabIndex = 31;
            this.WorkingFrequency__comboBox.SelectedIndexChanged += new System.EventHandler(this.WorkingFrequency__comboBox_SelectedIndexChanged);
            // 
            // panelTitleWorkingFrequency
            // 
            this.panelTitleWorkingFrequency.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleWorkingFrequency.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleWorkingFrequency.Controls.Add(this.labelTitleWorkingFrequency);
            this.panelTitleWorkingFrequency.Location = new System.Drawing.Point(21, 325);
            this.panelTitleWorkingFrequency.Name = "panelTitleWorkingFrequency";
            this.panelTitleWorkingFrequency.Size = new System.Drawing.Size(215, 24);
            this.panelTitleWorkingFrequency.TabIndex = 12;
            // 
            // labelTitleWorkingFrequency
            // 
            this.labelTitleWorkingFrequency.AutoSize = true;
            this.labelTitleWorkingFrequency.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleWorkingFrequency.Location = new System.Drawing.Point(53, 3);
            this.labelTitleWorkingFrequency.Name = "labelTitleWorkingFrequency";
            this.labelTitleWorkingFrequency.Size = new System.Drawing.Size(120, 15);
            this.labelTitleWorkingFrequency.TabIndex = 0;
            this.labelTitleWorkingFrequency.Text = "Working Frequency";
            // 
            // panelFilter
            // 
            this.panelFilter.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelFilter.Controls.Add(this.Filter_Help__button);
            this.panelFilter.Controls.Add(this.Filter_Cutoff__label);
            this.panelFilter.Controls.Add(this.Filter__multiColumnComboBox);
            this.panelFilter.Location = new System.Drawing.Point(254, 348);
            this.panelFilter.Name = "panelFilter";
            this.panelFilter.Size = new System.Drawing.Size(223, 47);
            this.panelFilter.TabIndex = 11;
            // 
            // Filter_Help__button
            // 
            this.Filter_Help__button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.Filter_Help__button.Location = new System.Drawing.Point(194, 11);
            this.Filter_Help__button.Name = "Filter_Help__button";
            this.Filter_Help__button.Size = new System.Drawing.Size(24, 23);
            this.Filter_Help__button.TabIndex = 36;
            this.Filter_Help__button.Text = "?";
            this.Filter_Help__button.UseVisualStyleBackColor = true;
            this.Filter_Help__button.Click += new System.EventHandler(this.Filter_Help__button_Click);
            // 
            // Filter_Cutoff__label
            // 
            this.Filter_Cutoff__label.AutoSize = true;
            this.Filter_Cutoff__label.Location = new System.Drawing.Point(7, 16);
            this.Filter_Cutoff__label.Name = "Filter_Cutoff__label";
            this.Filter_Cutoff__label.Size = new System.Drawing.Size(53, 13);
            this.Filter_Cutoff__label.TabIndex = 35;
            this.Filter_Cutoff__label.Text = "BW [kHz]";
            // 
            // Filter__multiColumnComboBox
            // 
            this.Filter__multiColumnComboBox.AllowFiltering = false;
            this.Filter__multiColumnComboBox.Filter = null;
            this.Filter__multiColumnComboBox.Location = new System.Drawing.Point(74, 12);
            this.Filter__multiColumnComboBox.MetroColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(165)))), ((int)(((byte)(220)))));
            this.Filter__multiColumnComboBox.Name = "Filter__multiColumnComboBox";
            this.Filter__multiColumnComboBox.ScrollMetroColorTable = metroColorTable1;
            this.Filter__multiColumnComboBox.SelectedIndex = -1;
            this.Filter__multiColumnComboBox.Size = new System.Drawing.Size(105, 21);
            this.Filter__multiColumnComboBox.TabIndex = 34;
            this.Filter__multiColumnComboBox.SelectedIndexChanged += new System.EventHandler(this.Filter__multiColumnComboBox__SelectedIndexChanged);
            // 
            // panelTitleFilter
            // 
            this.panelTitleFilter.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleFilter.Controls.Add(this.labelTitleFilter);
            this.panelTitleFilter.Location = new System.Drawing.Point(254, 325);
            this.panelTitleFilter.Name = "panelTitleFilter";
            this.panelTitleFilter.Size = new System.Drawing.Size(223, 24);
            this.panelTitleFilter.TabIndex = 10;
            // 
            // labelTitleFilter
            // 
            this.labelTitleFilter.AutoSize = true;
            this.labelTitleFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleFilter.Location = new System.Drawing.Point(56, 3);
            this.labelTitleFilter.Name = "labelTitleFilter";
            this.labelTitleFilter.Size = new System.Drawing.Size(114, 15);
            this.labelTitleFilter.TabIndex = 0;
            this.labelTitleFilter.Text = "Encoder Bandwidth";
            this.labelTitleFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panelBitMapTitle
            // 
            this.panelBitMapTitle.BackColor = System.Drawing.SystemColors.Window;
            this.panelBitMapTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelBitMapTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBitMapTitle.Controls.Add(this.checkBoxMappingView);
            this.panelBitMapTitle.Controls.Add(this.labelBitMap);
            this.panelBitMapTitle.Location = new System.Drawing.Point(21, 203);
            this.panelBitMapTitle.Name = "panelBitMapTitle";
            this.panelBitMapTitle.Size = new System.Drawing.Size(456, 24);
            this.panelBitMapTitle.TabIndex = 9;
            // 
            // checkBoxMappingView
            // 
            this.checkBoxMappingView.AutoSize = true;
            this.checkBoxMappingView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxMappingView.Location = new System.Drawing.Point(346, 3);
            this.checkBoxMappingView.Name = "checkBoxMappingView";
            this.checkBoxMappingView.Size = new System.Drawing.Size(104, 19);
            this.checkBoxMappingView.TabIndex = 2;
            this.checkBoxMappingView.Text = "Mapping View";
            this.checkBoxMappingView.UseVisualStyleBackColor = true;
            this.checkBoxMappingView.CheckedChanged += new System.EventHandler(this.checkBoxMappingView_CheckedChanged);
            // 
            // labelBitMap
            // 
            this.labelBitMap.AutoSize = true;
            this.labelBitMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelBitMap.Location = new System.Drawing.Point(195, 2);
            this.labelBitMap.Name = "labelBitMap";
            this.labelBitMap.Size = new System.Drawing.Size(49, 15);
            this.labelBitMap.TabIndex = 0;
            this.labelBitMap.Text = "Bit Map";
            // 
            // panelBitMap
            // 
            this.panelBitMap.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelBitMap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBitMap.Controls.Add(this.label2);
            this.panelBitMap.Location = new System.Drawing.Point(21, 225);
            this.panelBitMap.Name = "panelBitMap";
            this.panelBitMap.Size = new System.Drawing.Size(456, 65);
            this.panelBitMap.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(26, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Definitions:";
            // 
            // panelProtocol
            // 
            this.panelProtocol.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelProtocol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelProtocol.Controls.Add(this.SSi__radioButton);
            this.panelProtocol.Controls.Add(this.BiSS__radioButton);
            this.panelProtocol.Location = new System.Drawing.Point(21, 40);
            this.panelProtocol.Name = "panelProtocol";
            this.panelProtocol.Size = new System.Drawing.Size(215, 47);
            this.panelProtocol.TabIndex = 7;
            // 
            // panelTitleProtocol
            // 
            this.panelTitleProtocol.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleProtocol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleProtocol.Controls.Add(this.labelTitleProtocol);
            this.panelTitleProtocol.Location = new System.Drawing.Point(21, 17);
            this.panelTitleProtocol.Name = "panelTitleProtocol";
            this.panelTitleProtocol.Size = new System.Drawing.Size(215, 24);
            this.panelTitleProtocol.TabIndex = 6;
            // 
            // labelTitleProtocol
            // 
            this.labelTitleProtocol.AutoSize = true;
            this.labelTitleProtocol.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleProtocol.Location = new System.Drawing.Point(81, 3);
            this.labelTitleProtocol.Name = "labelTitleProtocol";
            this.labelTitleProtocol.Size = new System.Drawing.Size(52, 15);
            this.labelTitleProtocol.TabIndex = 0;
            this.labelTitleProtocol.Text = "Protocol";
            // 
            // panelResolution
            // 
            this.panelResolution.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelResolution.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelResolution.Controls.Add(this.Resolution_Bit__comboBox);
            this.panelResolution.Location = new System.Drawing.Point(262, 40);
            this.panelResolution.Name = "panelResolution";
            this.panelResolution.Size = new System.Drawing.Size(215, 47);
            this.panelResolution.TabIndex = 5;
            // 
            // panelTitleShaftTurn
            // 
            this.panelTitleShaftTurn.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleShaftTurn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleShaftTurn.Controls.Add(this.labelTitleShaftiTurn);
            this.panelTitleShaftTurn.Location = new System.Drawing.Point(21, 101);
            this.panelTitleShaftTurn.Name = "panelTitleShaftTurn";
            this.panelTitleShaftTurn.Size = new System.Drawing.Size(215, 24);
            this.panelTitleShaftTurn.TabIndex = 4;
            // 
            // labelTitleShaftiTurn
            // 
            this.labelTitleShaftiTurn.AutoSize = true;
            this.labelTitleShaftiTurn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleShaftiTurn.Location = new System.Drawing.Point(79, 3);
            this.labelTitleShaftiTurn.Name = "labelTitleShaftiTurn";
            this.labelTitleShaftiTurn.Size = new System.Drawing.Size(64, 15);
            this.labelTitleShaftiTurn.TabIndex = 0;
            this.labelTitleShaftiTurn.Text = "Shaft-Turn";
            // 
            // panelTitleResolution
            // 
            this.panelTitleResolution.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleResolution.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleResolution.Controls.Add(this.labelTitleResolution);
            this.panelTitleResolution.Location = new System.Drawing.Point(262, 17);
            this.panelTitleResolution.Name = "panelTitleResolution";
            this.panelTitleResolution.Size = new System.Drawing.Size(215, 24);
            this.panelTitleResolution.TabIndex = 4;
            // 
            // labelTitleResolution
            // 
            this.labelTitleResolution.AutoSize = true;
            this.labelTitleResolution.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleResolution.Location = new System.Drawing.Point(66, 3);
            this.labelTitleResolution.Name = "labelTitleResolution";
            this.labelTitleResolution.Size = new System.Drawing.Size(88, 15);
            this.labelTitleResolution.TabIndex = 0;
            this.labelTitleResolution.Text = "Resolution [bit]";
            // 
            // panelShaftTurn
            // 
            this.panelShaftTurn.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelShaftTurn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelShaftTurn.Controls.Add(this.SW_Multi_turn_Enabled___checkBox);
            this.panelShaftTurn.Controls.Add(this.label1);
            this.panelShaftTurn.Controls.Add(this.MT_Resolution_Bit__numericUpDown);
            this.panelShaftTurn.Location = new System.Drawing.Point(21, 123);
            this.panelShaftTurn.Name = "panelShaftTurn";
            this.panelShaftTurn.Size = new System.Drawing.Size(215, 67);
            this.panelShaftTurn.TabIndex = 5;
            // 
            // panelTitleBIT
            // 
            this.panelTitleBIT.BackColor = System.Drawing.SystemColors.Window;
            this.panelTitleBIT.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelTitleBIT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelTitleBIT.Controls.Add(this.labelTitleBIT);
            this.panelTitleBIT.Location = new System.Drawing.Point(262, 101);
            this.panelTitleBIT.Name = "panelTitleBIT";
            this.panelTitleBIT.Size = new System.Drawing.Size(215, 24);
            this.panelTitleBIT.TabIndex = 1;
            // 
            // labelTitleBIT
            // 
            this.labelTitleBIT.AutoSize = true;
            this.labelTitleBIT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitleBIT.Location = new System.Drawing.Point(96, 4);
            this.labelTitleBIT.Name = "labelTitleBIT";
            this.labelTitleBIT.Size = new System.Drawing.Size(25, 15);
            this.labelTitleBIT.TabIndex = 0;
            this.labelTitleBIT.Text = "BIT";
            // 
            // panelBIT
            // 
            this.panelBIT.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panelBIT.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelBIT.Controls.Add(this.BIT__checkBox);
            this.panelBIT.Location = new System.Drawing.Point(262, 123);
            this.panelBIT.Name = "panelBIT";
            this.panelBIT.Size = new System.Drawing.Size(215, 67);
            this.panelBIT.TabIndex = 0;
            // 
            // panelMainShadow
            // 
            this.panelMainShadow.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panelMainShadow.Location = new System.Drawing.Point(18, 12);
            this.panelMainShadow.Name = "panelMainShadow";
            this.panelMainShadow.Size = new System.Drawing.Size(496, 418);
            this.panelMainShadow.TabIndex = 28;
            // 
            // panelStatusIndicator
            // 
            this.panelStatusIndicator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelStatusIndicator.Controls.Add(this.labelStatusIndicator);
            this.panelStatusIndicator.Location = new System.Drawing.Point(60, 459);
            this.panelStatusIndicator.Name = "panelStatusIndicator";
            this.panelStatusIndicator.Size = new System.Drawing.Size(81, 22);
            this.panelStatusIndicator.TabIndex = 19;
            // 
            // labelStatusIndicator
            // 
            this.labelStatusIndicator.AutoSize = true;
            this.labelStatusIndicator.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.labelStatusIndicator.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelStatusIndicator.Location = new System.Drawing.Point(3, 3);
            this.labelStatusIndicator.Name = "labelStatusIndicator";
            this.labelStatusIndicator.Size = new System.Drawing.Size(0, 15);
            this.labelStatusIndicator.TabIndex = 0;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(15, 462);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(44, 15);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "Status:";
            // 
            // Refresh__button
            // 
            this.Refresh__button.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Refresh__button.Location = new System.Drawing.Point(199, 459);
            this.Refresh__button.Name = "Refresh__button";
            this.Refresh__button.Size = new System.Drawing.Size(100, 26);
            this.Refresh__button.TabIndex = 29;
            this.Refresh__button.Text = "Refresh";
            this.Refresh__button.UseVisualStyleBackColor = true;
            this.Refresh__button.Click += new System.EventHandler(this.Refresh__button_Click);
            // 
            // FormCustomConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(530, 505);
            this.Controls.Add(this.Refresh__button);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.panelStatusIndicator);
            this.Controls.Add(this.Restore_Factory_Defaults__button);
            this.Controls.Add(this.Apply__button);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelMainShadow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCustomConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Custom Configuration";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.MT_Resolution_Bit__numericUpDown)).EndInit();
            this.panelMain.ResumeLayout(false);
            this.panelWorkingFrequency.ResumeLayout(false);
            this.panelWorkingFrequency.PerformLayout();
            this.panelTitleWorkingFrequency.ResumeLayout(false);
            this.panelTitleWorkingFrequency.PerformLayout();
            this.panelFilter.ResumeLayout(false);
            this.panelFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Filter__multiColumnComboBox)).EndInit();
            this.panelTitleFilter.ResumeLayout(false);
            this.panelTitleFilter.PerformLayout();
            this.panelBitMapTitle.ResumeLayout(false);
            this.panelBitMapTitle.PerformLayout();
            this.panelBitMap.ResumeLayout(false);
            this.panelBitMap.PerformLayout();
            this.panelProtocol.ResumeLayout(false);
            this.panelProtocol.PerformLayout();
            this.panelTitleProtocol.ResumeLayout(false);
            this.panelTitleProtocol.PerformLayout();
            this.panelResolution.ResumeLayout(false);
            this.panelTitleShaftTurn.ResumeLayout(false);
            this.panelTitleShaftTurn.PerformLayout();
            this.panelTitleResolution.ResumeLayout(false);
            this.panelTitleResolution.PerformLayout();
            this.panelShaftTurn.ResumeLayout(false);
            this.panelShaftTurn.PerformLayout();
            this.panelTitleBIT.ResumeLayout(false);
            this.panelTitleBIT.PerformLayout();
            this.panelBIT.ResumeLayout(false);
            this.panelBIT.PerformLayout();
            this.panelStatusIndicator.ResumeLayout(false);
            this.panelStatusIndicator.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private RadioButton SSi__radioButton;
        private RadioButton BiSS__radioButton;
        private Button Apply__button;
        private Button Restore_Factory_Defaults__button;
        private CheckBox SW_Multi_turn_Enabled___checkBox;
        private NumericUpDown MT_Resolution_Bit__numericUpDown;
        private Label label1;
        private ComboBox Resolution_Bit__comboBox;
        private CheckBox BIT__checkBox;
        private Panel panelMain;
        private Panel panelMainShadow;
        private Panel panelBIT;
        private Panel panelTitleBIT;
        private Label labelTitleBIT;
        private Panel panelTitleShaftTurn;
        private Label labelTitleShaftiTurn;
        private Panel panelShaftTurn;
        private Panel panelResolution;
        private Panel panelTitleResolution;
        private Label labelTitleResolution;
        private Panel panelProtocol;
        private Panel panelTitleProtocol;
        private Label labelTitleProtocol;
        private Panel panelStatusIndicator;
        private Label labelStatusIndicator;
        private Label labelStatus;
        private Panel panelBitMapTitle;
        private Label labelBitMap;
        private Panel panelBitMap;
        private Label label2;
        private CheckBox checkBoxMappingView;
        private Button Refresh__button;
        private Label WorkingFrequency__label;
        private ComboBox WorkingFrequency__comboBox;
        private Panel panelFilter;
        private Panel panelTitleFilter;
        private Label labelTitleFilter;
        private Panel panelWorkingFrequency;
        private Panel panelTitleWorkingFrequency;
        private Label labelTitleWorkingFrequency;
        private Syncfusion.Windows.Forms.Tools.MultiColumnComboBox Filter__multiColumnComboBox;
        private Label Filter_Cutoff__label;
        private Button Filter_Help__button;
    }
}
