namespace QuateTec
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.UltraGauge.Resources.RadialGauge radialGauge1 = new Infragistics.UltraGauge.Resources.RadialGauge();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement1 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.StrokeElement strokeElement1 = new Infragistics.UltraGauge.Resources.StrokeElement();
            Infragistics.UltraGauge.Resources.RadialGaugeScale radialGaugeScale1 = new Infragistics.UltraGauge.Resources.RadialGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis1 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement2 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement3 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.RadialGaugeNeedle radialGaugeNeedle1 = new Infragistics.UltraGauge.Resources.RadialGaugeNeedle();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement4 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.LinearGauge linearGauge1 = new Infragistics.UltraGauge.Resources.LinearGauge();
            Infragistics.UltraGauge.Resources.LinearGaugeScale linearGaugeScale1 = new Infragistics.UltraGauge.Resources.LinearGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis2 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement5 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.LinearGaugeScale linearGaugeScale2 = new Infragistics.UltraGauge.Resources.LinearGaugeScale();
            Infragistics.UltraGauge.Resources.NumericAxis numericAxis3 = new Infragistics.UltraGauge.Resources.NumericAxis();
            Infragistics.UltraGauge.Resources.LinearGaugeBarMarker linearGaugeBarMarker1 = new Infragistics.UltraGauge.Resources.LinearGaugeBarMarker();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement6 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.LinearGaugeNeedle linearGaugeNeedle1 = new Infragistics.UltraGauge.Resources.LinearGaugeNeedle();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement7 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            Infragistics.UltraGauge.Resources.LinearGaugeNeedle linearGaugeNeedle2 = new Infragistics.UltraGauge.Resources.LinearGaugeNeedle();
            Infragistics.UltraGauge.Resources.SolidFillBrushElement solidFillBrushElement8 = new Infragistics.UltraGauge.Resources.SolidFillBrushElement();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.Connection_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.Sample_backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.SampleTimer = new System.Windows.Forms.Timer(this.components);
            this.Operational_Mode__timer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveEncoderDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CalibrationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUZPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreFactorySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signalAnalyzerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jitterTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.absolutePositionVerificationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.absPosLoggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showErrorFlagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calculatorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unitsCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sSiTimingsCalculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resolutionsTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBox_Connections = new System.Windows.Forms.ComboBox();
            this.SetupMode_GroupBox = new System.Windows.Forms.GroupBox();
            this.ReconnectButton = new System.Windows.Forms.Button();
            this.MechInsVerifButton = new System.Windows.Forms.Button();
            this.FullCalibrationButton = new System.Windows.Forms.Button();
            this.Auto_Calibration__button = new System.Windows.Forms.Button();
            this.Parameters__button = new System.Windows.Forms.Button();
            this.Encoder_Mode__groupBox = new System.Windows.Forms.GroupBox();
            this.Operational_Mode__Start__button = new System.Windows.Forms.Button();
            this.label_ProtocolType = new System.Windows.Forms.Label();
            this.label_ProtocolType_Value = new System.Windows.Forms.Label();
            this.label_Resolution = new System.Windows.Forms.Label();
            this.label_Resolution_Value = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Operational_Mode__Clock_Frequency__label = new System.Windows.Forms.Label();
            this.Operational_Mode__Clock_Frequency__comboBox = new System.Windows.Forms.ComboBox();
            this.Operational_Mode__SSi_timeinterval__label = new System.Windows.Forms.Label();
            this.Operational_Mode__SSi_timeinterval__numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.pictureBox_BISS_Err = new System.Windows.Forms.PictureBox();
            this.label_BISS_Err = new System.Windows.Forms.Label();
            this.pictureBox_BISS_Warn = new System.Windows.Forms.PictureBox();
            this.label_BISS_Warn = new System.Windows.Forms.Label();
            this.pictureBox_BISS_CRC = new System.Windows.Forms.PictureBox();
            this.label_BISS_CRC = new System.Windows.Forms.Label();
            this.EncoderData_groupBox = new System.Windows.Forms.GroupBox();
            this.EncoderTypeLabel = new System.Windows.Forms.Label();
            this.Resolution__Caption__label = new System.Windows.Forms.Label();
            this.ResolutionLabel = new System.Windows.Forms.Label();
            this.MT_resolution__Caption__label = new System.Windows.Forms.Label();
            this.MT_resolution__label = new System.Windows.Forms.Label();
            this.SerialNo__Caption__label = new System.Windows.Forms.Label();
            this.SNLabel = new System.Windows.Forms.Label();
            this.FW__Caption__label = new System.Windows.Forms.Label();
            this.EncoderFW_label = new System.Windows.Forms.Label();
            this.BIT_status__groupBox = new System.Windows.Forms.GroupBox();
            this.pictureBox_NCP_Err = new System.Windows.Forms.PictureBox();
            this.button_ErrorDetails = new System.Windows.Forms.Button();
            this.Position_counts__Caption__label = new System.Windows.Forms.Label();
            this.AbsPosCountsLabel = new System.Windows.Forms.Label();
            this.PositionUnits_label = new System.Windows.Forms.Label();
            this.AbsPosDegreesLabel = new System.Windows.Forms.Label();
            this.MT_revolutions__Caption__label = new System.Windows.Forms.Label();
            this.MT_revolutions__label = new System.Windows.Forms.Label();
            this.LostTicks__label = new System.Windows.Forms.Label();
            this.SignalAmplitude_mV__Caption__label = new System.Windows.Forms.Label();
            this.Operational_Mode_SSiData__label = new System.Windows.Forms.Label();
            this.Linear_ultraGauge = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.bitDisplay1 = new BinaryDisplayControl.BitDisplay();
            this.Radial_ultraGauge = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.DallerelLogo_pictureBox = new System.Windows.Forms.PictureBox();
            this.statusStrip.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SetupMode_GroupBox.SuspendLayout();
            this.Encoder_Mode__groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Operational_Mode__SSi_timeinterval__numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_Err)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_Warn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_CRC)).BeginInit();
            this.EncoderData_groupBox.SuspendLayout();
            this.BIT_status__groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_NCP_Err)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DallerelLogo_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip.Location = new System.Drawing.Point(0, 508);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(892, 22);
            this.statusStrip.TabIndex = 10;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // Connection_backgroundWorker
            // 
            this.Connection_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Connection_backgroundWorker_DoWork);
            this.Connection_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Connection_backgroundWorker_RunWorkerCompleted);
            // 
            // Sample_backgroundWorker
            // 
            this.Sample_backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Sample_backgroundWorker_DoWork);
            this.Sample_backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Sample_backgroundWorker_RunWorkerCompleted);
            // 
            // SampleTimer
            // 
            this.SampleTimer.Tick += new System.EventHandler(this.SampleTimer_Tick);
            // 
            // Operational_Mode__timer
            // 
            this.Operational_Mode__timer.Tick += new System.EventHandler(this.Operational_Mode__timer_Tick);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.CalibrationToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.calculatorsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(892, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveEncoderDataToolStripMenuItem,
            this.openLogFolderToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveEncoderDataToolStripMenuItem
            // 
            this.saveEncoderDataToolStripMenuItem.Name = "saveEncoderDataToolStripMenuItem";
            this.saveEncoderDataToolStripMenuItem.Text = "Save encoder data";
            this.saveEncoderDataToolStripMenuItem.Click += new System.EventHandler(this.saveEncoderDataToolStripMenuItem_Click);
            // 
            // openLogFolderToolStripMenuItem
            // 
            this.openLogFolderToolStripMenuItem.Name = "openLogFolderToolStripMenuItem";
            this.openLogFolderToolStripMenuItem.Text = "Open log folder";
            this.openLogFolderToolStripMenuItem.Click += new System.EventHandler(this.openLogFolderToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // CalibrationToolStripMenuItem
            // 
            this.CalibrationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setUZPToolStripMenuItem,
            this.restoreFactorySettingsToolStripMenuItem});
            this.CalibrationToolStripMenuItem.Name = "CalibrationToolStripMenuItem";
            this.CalibrationToolStripMenuItem.Text = "&Calibration";
            // 
            // setUZPToolStripMenuItem
            // 
            this.setUZPToolStripMenuItem.Name = "setUZPToolStripMenuItem";
            this.setUZPToolStripMenuItem.Text = "Set UZP";
            this.setUZPToolStripMenuItem.Click += new System.EventHandler(this.setUZPToolStripMenuItem_Click);
            // 
            // restoreFactorySettingsToolStripMenuItem
            // 
            this.restoreFactorySettingsToolStripMenuItem.Enabled = false;
            this.restoreFactorySettingsToolStripMenuItem.Name = "restoreFactorySettingsToolStripMenuItem";
            this.restoreFactorySettingsToolStripMenuItem.Text = "Restore factory settings";
            this.restoreFactorySettingsToolStripMenuItem.Visible = false;
            this.restoreFactorySettingsToolStripMenuItem.Click += new System.EventHandler(this.loadFactoryDefaultsToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.signalAnalyzerToolStripMenuItem,
            this.jitterTestToolStripMenuItem,
            this.absolutePositionVerificationToolStripMenuItem,
            this.absPosLoggerToolStripMenuItem,
            this.showErrorFlagsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // signalAnalyzerToolStripMenuItem
            // 
            this.signalAnalyzerToolStripMenuItem.Name = "signalAnalyzerToolStripMenuItem";
            this.signalAnalyzerToolStripMenuItem.Text = "Signal analyzer";
            this.signalAnalyzerToolStripMenuItem.Click += new System.EventHandler(this.signalAnalyzerToolStripMenuItem_Click);
            // 
            // jitterTestToolStripMenuItem
            // 
            this.jitterTestToolStripMenuItem.Name = "jitterTestToolStripMenuItem";
            this.jitterTestToolStripMenuItem.Text = "Jitter test";
            this.jitterTestToolStripMenuItem.Click += new System.EventHandler(this.jitterTestToolStripMenuItem_Click);
            // 
            // absolutePositionVerificationToolStripMenuItem
            // 
            this.absolutePositionVerificationToolStripMenuItem.Name = "absolutePositionVerificationToolStripMenuItem";
            this.absolutePositionVerificationToolStripMenuItem.Text = "Absolute position verification";
            this.absolutePositionVerificationToolStripMenuItem.Click += new System.EventHandler(this.absolutePositionVerificationToolStripMenuItem_Click);
            // 
            // absPosLoggerToolStripMenuItem
            // 
            this.absPosLoggerToolStripMenuItem.Name = "absPosLoggerToolStripMenuItem";
            this.absPosLoggerToolStripMenuItem.Text = "Position logger";
            this.absPosLoggerToolStripMenuItem.Click += new System.EventHandler(this.absPosLoggerToolStripMenuItem_Click);
            // 
            // showErrorFlagsToolStripMenuItem
            // 
            this.showErrorFlagsToolStripMenuItem.Name = "showErrorFlagsToolStripMenuItem";
            this.showErrorFlagsToolStripMenuItem.Text = "Error flags";
            this.showErrorFlagsToolStripMenuItem.Click += new System.EventHandler(this.showErrorFlagsToolStripMenuItem_Click);
            // 
            // calculatorsToolStripMenuItem
            // 
            this.calculatorsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.unitsCalculatorToolStripMenuItem,
            this.sSiTimingsCalculatorToolStripMenuItem,
            this.resolutionsTableToolStripMenuItem});
            this.calculatorsToolStripMenuItem.Name = "calculatorsToolStripMenuItem";
            this.calculatorsToolStripMenuItem.Text = "C&alculators";
            // 
            // unitsCalculatorToolStripMenuItem
            // 
            this.unitsCalculatorToolStripMenuItem.Name = "unitsCalculatorToolStripMenuItem";
            this.unitsCalculatorToolStripMenuItem.Text = "Units calculator";
            this.unitsCalculatorToolStripMenuItem.Click += new System.EventHandler(this.unitsCalculatorToolStripMenuItem_Click);
            // 
            // sSiTimingsCalculatorToolStripMenuItem
            // 
            this.sSiTimingsCalculatorToolStripMenuItem.Name = "sSiTimingsCalculatorToolStripMenuItem";
            this.sSiTimingsCalculatorToolStripMenuItem.Text = "SSi timings calculator";
            this.sSiTimingsCalculatorToolStripMenuItem.Click += new System.EventHandler(this.sSiTimingsCalculatorToolStripMenuItem_Click);
            // 
            // resolutionsTableToolStripMenuItem
            // 
            this.resolutionsTableToolStripMenuItem.Name = "resolutionsTableToolStripMenuItem";
            this.resolutionsTableToolStripMenuItem.Text = "Resolutions table";
            this.resolutionsTableToolStripMenuItem.Click += new System.EventHandler(this.resolutionsTableToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBox_Connections);
            this.groupBox1.Location = new System.Drawing.Point(12, 32);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 56);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 25);
            this.label4.Name = "label4";
            this.label4.Text = "Interface:";
            // 
            // comboBox_Connections
            // 
            this.comboBox_Connections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Connections.Location = new System.Drawing.Point(70, 22);
            this.comboBox_Connections.Name = "comboBox_Connections";
            this.comboBox_Connections.Size = new System.Drawing.Size(200, 21);
            this.comboBox_Connections.TabIndex = 0;
            this.comboBox_Connections.SelectionChangeCommitted += new System.EventHandler(this.comboBox_Connections_SelectionChangeCommitted);
            // 
            // SetupMode_GroupBox
            // 
            this.SetupMode_GroupBox.Controls.Add(this.ReconnectButton);
            this.SetupMode_GroupBox.Controls.Add(this.MechInsVerifButton);
            this.SetupMode_GroupBox.Controls.Add(this.FullCalibrationButton);
            this.SetupMode_GroupBox.Controls.Add(this.Auto_Calibration__button);
            this.SetupMode_GroupBox.Controls.Add(this.Parameters__button);
            this.SetupMode_GroupBox.Location = new System.Drawing.Point(12, 94);
            this.SetupMode_GroupBox.Name = "SetupMode_GroupBox";
            this.SetupMode_GroupBox.Size = new System.Drawing.Size(280, 172);
            this.SetupMode_GroupBox.TabIndex = 2;
            this.SetupMode_GroupBox.TabStop = false;
            this.SetupMode_GroupBox.Text = "Setup Mode";
            // 
            // ReconnectButton
            // 
            this.ReconnectButton.Location = new System.Drawing.Point(10, 20);
            this.ReconnectButton.Name = "ReconnectButton";
            this.ReconnectButton.Size = new System.Drawing.Size(260, 38);
            this.ReconnectButton.TabIndex = 0;
            this.ReconnectButton.Click += new System.EventHandler(this.ReconnectButton_Click);
            this.ReconnectButton.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            // 
            // MechInsVerifButton
            // 
            this.MechInsVerifButton.Location = new System.Drawing.Point(10, 64);
            this.MechInsVerifButton.Name = "MechInsVerifButton";
            this.MechInsVerifButton.Size = new System.Drawing.Size(260, 30);
            this.MechInsVerifButton.TabIndex = 1;
            this.MechInsVerifButton.Text = "Mechanical installation verification";
            this.MechInsVerifButton.Click += new System.EventHandler(this.MechInsVerifButton_Click);
            // 
            // FullCalibrationButton
            // 
            this.FullCalibrationButton.Location = new System.Drawing.Point(10, 100);
            this.FullCalibrationButton.Name = "FullCalibrationButton";
            this.FullCalibrationButton.Size = new System.Drawing.Size(260, 30);
            this.FullCalibrationButton.TabIndex = 2;
            this.FullCalibrationButton.Text = "Full calibration";
            this.FullCalibrationButton.Click += new System.EventHandler(this.FullCalibrationButton_Click);
            // 
            // Auto_Calibration__button
            // 
            this.Auto_Calibration__button.Location = new System.Drawing.Point(10, 136);
            this.Auto_Calibration__button.Name = "Auto_Calibration__button";
            this.Auto_Calibration__button.Size = new System.Drawing.Size(260, 30);
            this.Auto_Calibration__button.TabIndex = 3;
            this.Auto_Calibration__button.Text = "Auto-calibration";
            this.Auto_Calibration__button.Click += new System.EventHandler(this.Auto_Calibration__button_Click);
            // 
            // Parameters__button
            // 
            this.Parameters__button.Location = new System.Drawing.Point(10, 136);
            this.Parameters__button.Name = "Parameters__button";
            this.Parameters__button.Size = new System.Drawing.Size(260, 30);
            this.Parameters__button.TabIndex = 4;
            this.Parameters__button.Text = "Parameters";
            this.Parameters__button.Click += new System.EventHandler(this.Parameters__button_Click);
            // 
            // Encoder_Mode__groupBox
            // 
            this.Encoder_Mode__groupBox.Controls.Add(this.Operational_Mode__Start__button);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_ProtocolType);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_ProtocolType_Value);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_Resolution);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_Resolution_Value);
            this.Encoder_Mode__groupBox.Controls.Add(this.label1);
            this.Encoder_Mode__groupBox.Controls.Add(this.Operational_Mode__Clock_Frequency__label);
            this.Encoder_Mode__groupBox.Controls.Add(this.Operational_Mode__Clock_Frequency__comboBox);
            this.Encoder_Mode__groupBox.Controls.Add(this.Operational_Mode__SSi_timeinterval__label);
            this.Encoder_Mode__groupBox.Controls.Add(this.Operational_Mode__SSi_timeinterval__numericUpDown);
            this.Encoder_Mode__groupBox.Controls.Add(this.pictureBox_BISS_Err);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_BISS_Err);
            this.Encoder_Mode__groupBox.Controls.Add(this.pictureBox_BISS_Warn);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_BISS_Warn);
            this.Encoder_Mode__groupBox.Controls.Add(this.pictureBox_BISS_CRC);
            this.Encoder_Mode__groupBox.Controls.Add(this.label_BISS_CRC);
            this.Encoder_Mode__groupBox.Location = new System.Drawing.Point(12, 308);
            this.Encoder_Mode__groupBox.Name = "Encoder_Mode__groupBox";
            this.Encoder_Mode__groupBox.Size = new System.Drawing.Size(280, 190);
            this.Encoder_Mode__groupBox.TabIndex = 3;
            this.Encoder_Mode__groupBox.TabStop = false;
            this.Encoder_Mode__groupBox.Text = "Operational Mode";
            // 
            // Operational_Mode__Start__button
            // 
            this.Operational_Mode__Start__button.Location = new System.Drawing.Point(10, 20);
            this.Operational_Mode__Start__button.Name = "Operational_Mode__Start__button";
            this.Operational_Mode__Start__button.Size = new System.Drawing.Size(260, 38);
            this.Operational_Mode__Start__button.TabIndex = 0;
            this.Operational_Mode__Start__button.Click += new System.EventHandler(this.Operational_Mode__Start__button_Click);
            this.Operational_Mode__Start__button.EnabledChanged += new System.EventHandler(this.Button_EnabledChanged);
            // 
            // label_ProtocolType
            // 
            this.label_ProtocolType.AutoSize = true;
            this.label_ProtocolType.Location = new System.Drawing.Point(10, 66);
            this.label_ProtocolType.Name = "label_ProtocolType";
            this.label_ProtocolType.Text = "Protocol:";
            // 
            // label_ProtocolType_Value
            // 
            this.label_ProtocolType_Value.AutoSize = true;
            this.label_ProtocolType_Value.Location = new System.Drawing.Point(120, 66);
            this.label_ProtocolType_Value.Name = "label_ProtocolType_Value";
            // 
            // label_Resolution
            // 
            this.label_Resolution.AutoSize = true;
            this.label_Resolution.Location = new System.Drawing.Point(10, 86);
            this.label_Resolution.Name = "label_Resolution";
            this.label_Resolution.Text = "Resolution:";
            // 
            // label_Resolution_Value
            // 
            this.label_Resolution_Value.AutoSize = true;
            this.label_Resolution_Value.Location = new System.Drawing.Point(120, 86);
            this.label_Resolution_Value.Name = "label_Resolution_Value";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(150, 86);
            this.label1.Name = "label1";
            this.label1.Text = "bits";
            // 
            // Operational_Mode__Clock_Frequency__label
            // 
            this.Operational_Mode__Clock_Frequency__label.AutoSize = true;
            this.Operational_Mode__Clock_Frequency__label.Location = new System.Drawing.Point(10, 110);
            this.Operational_Mode__Clock_Frequency__label.Name = "Operational_Mode__Clock_Frequency__label";
            this.Operational_Mode__Clock_Frequency__label.Text = "Clock frequency [MHz]:";
            // 
            // Operational_Mode__Clock_Frequency__comboBox
            // 
            this.Operational_Mode__Clock_Frequency__comboBox.Location = new System.Drawing.Point(170, 107);
            this.Operational_Mode__Clock_Frequency__comboBox.Name = "Operational_Mode__Clock_Frequency__comboBox";
            this.Operational_Mode__Clock_Frequency__comboBox.Size = new System.Drawing.Size(70, 21);
            this.Operational_Mode__Clock_Frequency__comboBox.TabIndex = 1;
            this.Operational_Mode__Clock_Frequency__comboBox.SelectedIndexChanged += new System.EventHandler(this.Operational_Mode__Clock_Frequency__comboBox_SelectedIndexChanged);
            // 
            // Operational_Mode__SSi_timeinterval__label
            // 
            this.Operational_Mode__SSi_timeinterval__label.AutoSize = true;
            this.Operational_Mode__SSi_timeinterval__label.Location = new System.Drawing.Point(10, 136);
            this.Operational_Mode__SSi_timeinterval__label.Name = "Operational_Mode__SSi_timeinterval__label";
            this.Operational_Mode__SSi_timeinterval__label.Text = "SSi time interval [µs]:";
            // 
            // Operational_Mode__SSi_timeinterval__numericUpDown
            // 
            this.Operational_Mode__SSi_timeinterval__numericUpDown.Location = new System.Drawing.Point(170, 134);
            this.Operational_Mode__SSi_timeinterval__numericUpDown.Maximum = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            this.Operational_Mode__SSi_timeinterval__numericUpDown.Name = "Operational_Mode__SSi_timeinterval__numericUpDown";
            this.Operational_Mode__SSi_timeinterval__numericUpDown.Size = new System.Drawing.Size(70, 20);
            this.Operational_Mode__SSi_timeinterval__numericUpDown.TabIndex = 2;
            this.Operational_Mode__SSi_timeinterval__numericUpDown.ValueChanged += new System.EventHandler(this.Operational_Mode__SSi_timeinterval__numericUpDown_ValueChanged);
            // 
            // pictureBox_BISS_Err
            // 
            this.pictureBox_BISS_Err.InitialImage = global::QuateTec.Properties.Resources.Gray;
            this.pictureBox_BISS_Err.Location = new System.Drawing.Point(10, 164);
            this.pictureBox_BISS_Err.Name = "pictureBox_BISS_Err";
            this.pictureBox_BISS_Err.Size = new System.Drawing.Size(16, 16);
            this.pictureBox_BISS_Err.TabStop = false;
            this.pictureBox_BISS_Err.EnabledChanged += new System.EventHandler(this.pictureBox_EnabledChanged);
            // 
            // label_BISS_Err
            // 
            this.label_BISS_Err.AutoSize = true;
            this.label_BISS_Err.Location = new System.Drawing.Point(30, 165);
            this.label_BISS_Err.Name = "label_BISS_Err";
            this.label_BISS_Err.Text = "Error";
            // 
            // pictureBox_BISS_Warn
            // 
            this.pictureBox_BISS_Warn.InitialImage = global::QuateTec.Properties.Resources.Gray;
            this.pictureBox_BISS_Warn.Location = new System.Drawing.Point(100, 164);
            this.pictureBox_BISS_Warn.Name = "pictureBox_BISS_Warn";
            this.pictureBox_BISS_Warn.Size = new System.Drawing.Size(16, 16);
            this.pictureBox_BISS_Warn.TabStop = false;
            this.pictureBox_BISS_Warn.EnabledChanged += new System.EventHandler(this.pictureBox_EnabledChanged);
            // 
            // label_BISS_Warn
            // 
            this.label_BISS_Warn.AutoSize = true;
            this.label_BISS_Warn.Location = new System.Drawing.Point(120, 165);
            this.label_BISS_Warn.Name = "label_BISS_Warn";
            this.label_BISS_Warn.Text = "Warning";
            // 
            // pictureBox_BISS_CRC
            // 
            this.pictureBox_BISS_CRC.InitialImage = global::QuateTec.Properties.Resources.Gray;
            this.pictureBox_BISS_CRC.Location = new System.Drawing.Point(190, 164);
            this.pictureBox_BISS_CRC.Name = "pictureBox_BISS_CRC";
            this.pictureBox_BISS_CRC.Size = new System.Drawing.Size(16, 16);
            this.pictureBox_BISS_CRC.TabStop = false;
            this.pictureBox_BISS_CRC.EnabledChanged += new System.EventHandler(this.pictureBox_EnabledChanged);
            // 
            // label_BISS_CRC
            // 
            this.label_BISS_CRC.AutoSize = true;
            this.label_BISS_CRC.Location = new System.Drawing.Point(210, 165);
            this.label_BISS_CRC.Name = "label_BISS_CRC";
            this.label_BISS_CRC.Text = "CRC";
            // 
            // EncoderData_groupBox
            // 
            this.EncoderData_groupBox.Controls.Add(this.EncoderTypeLabel);
            this.EncoderData_groupBox.Controls.Add(this.Resolution__Caption__label);
            this.EncoderData_groupBox.Controls.Add(this.ResolutionLabel);
            this.EncoderData_groupBox.Controls.Add(this.MT_resolution__Caption__label);
            this.EncoderData_groupBox.Controls.Add(this.MT_resolution__label);
            this.EncoderData_groupBox.Controls.Add(this.SerialNo__Caption__label);
            this.EncoderData_groupBox.Controls.Add(this.SNLabel);
            this.EncoderData_groupBox.Controls.Add(this.FW__Caption__label);
            this.EncoderData_groupBox.Controls.Add(this.EncoderFW_label);
            this.EncoderData_groupBox.Location = new System.Drawing.Point(300, 32);
            this.EncoderData_groupBox.Name = "EncoderData_groupBox";
            this.EncoderData_groupBox.Size = new System.Drawing.Size(330, 92);
            this.EncoderData_groupBox.TabIndex = 4;
            this.EncoderData_groupBox.TabStop = false;
            this.EncoderData_groupBox.Text = "Encoder";
            // 
            // EncoderTypeLabel
            // 
            this.EncoderTypeLabel.AutoSize = true;
            this.EncoderTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.EncoderTypeLabel.Location = new System.Drawing.Point(10, 20);
            this.EncoderTypeLabel.Name = "EncoderTypeLabel";
            // 
            // Resolution__Caption__label
            // 
            this.Resolution__Caption__label.AutoSize = true;
            this.Resolution__Caption__label.Location = new System.Drawing.Point(10, 48);
            this.Resolution__Caption__label.Name = "Resolution__Caption__label";
            this.Resolution__Caption__label.Text = "Resolution:";
            // 
            // ResolutionLabel
            // 
            this.ResolutionLabel.AutoSize = true;
            this.ResolutionLabel.Location = new System.Drawing.Point(100, 48);
            this.ResolutionLabel.Name = "ResolutionLabel";
            // 
            // MT_resolution__Caption__label
            // 
            this.MT_resolution__Caption__label.AutoSize = true;
            this.MT_resolution__Caption__label.Location = new System.Drawing.Point(10, 70);
            this.MT_resolution__Caption__label.Name = "MT_resolution__Caption__label";
            this.MT_resolution__Caption__label.Text = "MT resolution:";
            // 
            // MT_resolution__label
            // 
            this.MT_resolution__label.AutoSize = true;
            this.MT_resolution__label.Location = new System.Drawing.Point(100, 70);
            this.MT_resolution__label.Name = "MT_resolution__label";
            // 
            // SerialNo__Caption__label
            // 
            this.SerialNo__Caption__label.AutoSize = true;
            this.SerialNo__Caption__label.Location = new System.Drawing.Point(10, 70);
            this.SerialNo__Caption__label.Name = "SerialNo__Caption__label";
            this.SerialNo__Caption__label.Text = "Serial number:";
            // 
            // SNLabel
            // 
            this.SNLabel.AutoSize = true;
            this.SNLabel.Location = new System.Drawing.Point(100, 70);
            this.SNLabel.Name = "SNLabel";
            // 
            // FW__Caption__label
            // 
            this.FW__Caption__label.AutoSize = true;
            this.FW__Caption__label.Location = new System.Drawing.Point(220, 70);
            this.FW__Caption__label.Name = "FW__Caption__label";
            this.FW__Caption__label.Text = "FW:";
            // 
            // EncoderFW_label
            // 
            this.EncoderFW_label.AutoSize = true;
            this.EncoderFW_label.Location = new System.Drawing.Point(260, 70);
            this.EncoderFW_label.Name = "EncoderFW_label";
            // 
            // BIT_status__groupBox
            // 
            this.BIT_status__groupBox.Controls.Add(this.pictureBox_NCP_Err);
            this.BIT_status__groupBox.Controls.Add(this.button_ErrorDetails);
            this.BIT_status__groupBox.Location = new System.Drawing.Point(300, 152);
            this.BIT_status__groupBox.Name = "BIT_status__groupBox";
            this.BIT_status__groupBox.Size = new System.Drawing.Size(330, 52);
            this.BIT_status__groupBox.TabIndex = 5;
            this.BIT_status__groupBox.TabStop = false;
            this.BIT_status__groupBox.Text = "BIT status";
            // 
            // pictureBox_NCP_Err
            // 
            this.pictureBox_NCP_Err.InitialImage = global::QuateTec.Properties.Resources.Gray;
            this.pictureBox_NCP_Err.Location = new System.Drawing.Point(10, 24);
            this.pictureBox_NCP_Err.Name = "pictureBox_NCP_Err";
            this.pictureBox_NCP_Err.Size = new System.Drawing.Size(16, 16);
            this.pictureBox_NCP_Err.TabStop = false;
            this.pictureBox_NCP_Err.EnabledChanged += new System.EventHandler(this.pictureBox_EnabledChanged);
            // 
            // button_ErrorDetails
            // 
            this.button_ErrorDetails.Location = new System.Drawing.Point(210, 18);
            this.button_ErrorDetails.Name = "button_ErrorDetails";
            this.button_ErrorDetails.Size = new System.Drawing.Size(110, 26);
            this.button_ErrorDetails.TabIndex = 0;
            this.button_ErrorDetails.Text = "Error details";
            this.button_ErrorDetails.Click += new System.EventHandler(this.button_ErrorDetails_Click);
            // 
            // Position_counts__Caption__label
            // 
            this.Position_counts__Caption__label.AutoSize = true;
            this.Position_counts__Caption__label.Location = new System.Drawing.Point(300, 214);
            this.Position_counts__Caption__label.Name = "Position_counts__Caption__label";
            this.Position_counts__Caption__label.Text = "Position [counts]";
            // 
            // AbsPosCountsLabel
            // 
            this.AbsPosCountsLabel.AutoSize = true;
            this.AbsPosCountsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.AbsPosCountsLabel.Location = new System.Drawing.Point(300, 232);
            this.AbsPosCountsLabel.Name = "AbsPosCountsLabel";
            // 
            // PositionUnits_label
            // 
            this.PositionUnits_label.AutoSize = true;
            this.PositionUnits_label.Location = new System.Drawing.Point(470, 214);
            this.PositionUnits_label.Name = "PositionUnits_label";
            // 
            // AbsPosDegreesLabel
            // 
            this.AbsPosDegreesLabel.AutoSize = true;
            this.AbsPosDegreesLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.AbsPosDegreesLabel.Location = new System.Drawing.Point(470, 232);
            this.AbsPosDegreesLabel.Name = "AbsPosDegreesLabel";
            // 
            // MT_revolutions__Caption__label
            // 
            this.MT_revolutions__Caption__label.AutoSize = true;
            this.MT_revolutions__Caption__label.Location = new System.Drawing.Point(300, 276);
            this.MT_revolutions__Caption__label.Name = "MT_revolutions__Caption__label";
            this.MT_revolutions__Caption__label.Text = "Revolutions";
            // 
            // MT_revolutions__label
            // 
            this.MT_revolutions__label.AutoSize = true;
            this.MT_revolutions__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold);
            this.MT_revolutions__label.Location = new System.Drawing.Point(300, 294);
            this.MT_revolutions__label.Name = "MT_revolutions__label";
            // 
            // LostTicks__label
            // 
            this.LostTicks__label.AutoSize = true;
            this.LostTicks__label.Location = new System.Drawing.Point(470, 276);
            this.LostTicks__label.Name = "LostTicks__label";
            // 
            // SignalAmplitude_mV__Caption__label
            // 
            this.SignalAmplitude_mV__Caption__label.AutoSize = true;
            this.SignalAmplitude_mV__Caption__label.Location = new System.Drawing.Point(300, 340);
            this.SignalAmplitude_mV__Caption__label.Name = "SignalAmplitude_mV__Caption__label";
            this.SignalAmplitude_mV__Caption__label.Text = "Signal amplitude [mV]";
            // 
            // Operational_Mode_SSiData__label
            // 
            this.Operational_Mode_SSiData__label.AutoSize = true;
            this.Operational_Mode_SSiData__label.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold);
            this.Operational_Mode_SSiData__label.Location = new System.Drawing.Point(470, 340);
            this.Operational_Mode_SSiData__label.Name = "Operational_Mode_SSiData__label";
            this.Operational_Mode_SSiData__label.Text = "0x00000000";
            this.Operational_Mode_SSiData__label.Visible = false;
            // 
            // Linear_ultraGauge
            // 
            numericAxis2.EndValue = 1000D;
            linearGaugeScale1.Axes.Add(numericAxis2);
            solidFillBrushElement5.Color = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(64)))), ((int)(((byte)(66)))));
            linearGaugeScale1.EndExtent = 95D;
            linearGaugeScale1.Labels.BrushElements.Add(solidFillBrushElement5);
            linearGaugeScale1.Labels.Extent = 85D;
            linearGaugeScale1.Labels.Frequency = 100D;
            linearGaugeScale1.MajorTickmarks.StartExtent = 60D;
            linearGaugeScale1.MajorTickmarks.EndExtent = 70D;
            linearGaugeScale1.MajorTickmarks.Frequency = 100D;
            numericAxis3.EndValue = 1000D;
            linearGaugeScale2.Axes.Add(numericAxis3);
            linearGaugeScale2.EndExtent = 95D;
            solidFillBrushElement6.Color = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(188)))), ((int)(((byte)(222)))));
            linearGaugeBarMarker1.BrushElements.Add(solidFillBrushElement6);
            linearGaugeBarMarker1.OuterExtent = 55D;
            solidFillBrushElement7.Color = System.Drawing.Color.Red;
            linearGaugeNeedle1.BrushElements.Add(solidFillBrushElement7);
            linearGaugeNeedle1.EndExtent = 70D;
            solidFillBrushElement8.Color = System.Drawing.Color.Red;
            linearGaugeNeedle2.BrushElements.Add(solidFillBrushElement8);
            linearGaugeNeedle2.EndExtent = 70D;
            linearGaugeScale2.Markers.Add(linearGaugeBarMarker1);
            linearGaugeScale2.Markers.Add(linearGaugeNeedle1);
            linearGaugeScale2.Markers.Add(linearGaugeNeedle2);
            linearGauge1.Scales.Add(linearGaugeScale1);
            linearGauge1.Scales.Add(linearGaugeScale2);
            this.Linear_ultraGauge.Gauges.Add(linearGauge1);
            this.Linear_ultraGauge.Location = new System.Drawing.Point(300, 358);
            this.Linear_ultraGauge.Name = "Linear_ultraGauge";
            this.Linear_ultraGauge.Size = new System.Drawing.Size(580, 60);
            this.Linear_ultraGauge.TabIndex = 6;
            // 
            // bitDisplay1
            // 
            this.bitDisplay1.Location = new System.Drawing.Point(300, 358);
            this.bitDisplay1.Name = "bitDisplay1";
            this.bitDisplay1.Size = new System.Drawing.Size(580, 60);
            this.bitDisplay1.TabIndex = 7;
            this.bitDisplay1.Visible = false;
            // 
            // Radial_ultraGauge
            // 
            solidFillBrushElement1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(215)))), ((int)(((byte)(45)))));
            radialGauge1.Dial.BrushElements.Add(solidFillBrushElement1);
            radialGauge1.OverDial.Shadow.StrokeElement = strokeElement1;
            numericAxis1.EndValue = 360D;
            radialGaugeScale1.Axes.Add(numericAxis1);
            radialGaugeScale1.StartAngle = -90D;
            radialGaugeScale1.EndAngle = 270D;
            solidFillBrushElement2.Color = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(64)))), ((int)(((byte)(66)))));
            radialGaugeScale1.Labels.BrushElements.Add(solidFillBrushElement2);
            radialGaugeScale1.Labels.Extent = 70D;
            radialGaugeScale1.Labels.Frequency = 30D;
            solidFillBrushElement3.Color = System.Drawing.Color.White;
            radialGaugeScale1.MajorTickmarks.BrushElements.Add(solidFillBrushElement3);
            radialGaugeScale1.MajorTickmarks.StartExtent = 80D;
            radialGaugeScale1.MajorTickmarks.EndExtent = 90D;
            radialGaugeScale1.MajorTickmarks.Frequency = 30D;
            solidFillBrushElement4.Color = System.Drawing.Color.Black;
            radialGaugeNeedle1.BrushElements.Add(solidFillBrushElement4);
            radialGaugeNeedle1.EndExtent = 80D;
            radialGaugeNeedle1.StartWidth = 5D;
            radialGaugeNeedle1.MidWidth = 3D;
            radialGaugeNeedle1.WidthMeasure = Infragistics.UltraGauge.Resources.Measure.Percent;
            radialGaugeScale1.Markers.Add(radialGaugeNeedle1);
            radialGauge1.Scales.Add(radialGaugeScale1);
            this.Radial_ultraGauge.Gauges.Add(radialGauge1);
            this.Radial_ultraGauge.Location = new System.Drawing.Point(640, 82);
            this.Radial_ultraGauge.Name = "Radial_ultraGauge";
            this.Radial_ultraGauge.Size = new System.Drawing.Size(240, 240);
            this.Radial_ultraGauge.TabIndex = 8;
            // 
            // DallerelLogo_pictureBox
            // 
            this.DallerelLogo_pictureBox.Image = global::QuateTec.Properties.Resources.Logo;
            this.DallerelLogo_pictureBox.Location = new System.Drawing.Point(700, 32);
            this.DallerelLogo_pictureBox.Name = "DallerelLogo_pictureBox";
            this.DallerelLogo_pictureBox.Size = new System.Drawing.Size(120, 40);
            this.DallerelLogo_pictureBox.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 530);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.SetupMode_GroupBox);
            this.Controls.Add(this.Encoder_Mode__groupBox);
            this.Controls.Add(this.EncoderData_groupBox);
            this.Controls.Add(this.BIT_status__groupBox);
            this.Controls.Add(this.Position_counts__Caption__label);
            this.Controls.Add(this.AbsPosCountsLabel);
            this.Controls.Add(this.PositionUnits_label);
            this.Controls.Add(this.AbsPosDegreesLabel);
            this.Controls.Add(this.MT_revolutions__Caption__label);
            this.Controls.Add(this.MT_revolutions__label);
            this.Controls.Add(this.LostTicks__label);
            this.Controls.Add(this.SignalAmplitude_mV__Caption__label);
            this.Controls.Add(this.Operational_Mode_SSiData__label);
            this.Controls.Add(this.Linear_ultraGauge);
            this.Controls.Add(this.bitDisplay1);
            this.Controls.Add(this.Radial_ultraGauge);
            this.Controls.Add(this.DallerelLogo_pictureBox);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::QuateTec.Properties.Resources.Dallerel_Icon;
            this.MainMenuStrip = this.menuStrip;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.SetupMode_GroupBox.ResumeLayout(false);
            this.Encoder_Mode__groupBox.ResumeLayout(false);
            this.Encoder_Mode__groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Operational_Mode__SSi_timeinterval__numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_Err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_Warn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_BISS_CRC)).EndInit();
            this.EncoderData_groupBox.ResumeLayout(false);
            this.EncoderData_groupBox.PerformLayout();
            this.BIT_status__groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_NCP_Err)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DallerelLogo_pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
