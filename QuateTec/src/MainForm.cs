/*
 * Runs the main window that finds BlueBox and NanoMIC devices, connects an SSiNCP encoder through
 * the one chosen, and shows its setup-mode data. The constructor hooks the Factory DeviceAdded and
 * DeviceRemoved events and then starts AutoConnectAll on a task. The handlers marshal to the UI
 * thread to add devices to comboBox_Connections, select them, or tear the selection down.
 * Connection_backgroundWorker_DoWork builds Encoder from parentConnection off the UI thread, and
 * RunWorkerCompleted checks that encoder, fills the screen and starts SampleTimer. Encoder,
 * _NanoMIC, parentConnection and EncoderConnected are shared by every path. Before any of them is
 * disposed or nulled, both timers are stopped and Sample_backgroundWorker is drained.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;
using Infragistics.Win.UltraWinGauge;
using NetCom;
using NetCom.Parameters;

namespace QuateTec
{
    public partial class MainForm : Form
    {
        //----------------------------------------------------------
        // VLP_94_SG & VLP_94_SG_H & VLP_39_SG
        // 
        // safe decision to accept normalized_A, normalized_B
        // between 15-45%
        // i.e
        // normalized_A >= 0.15 && normalized_B >= 0.15
        // && 
        // normalized_A < 0.45 && normalized_B < 0.45
        // ----------
        // Amplitude_mV_1000 => range is 150-450 [mV]
        private const string NCP_Connect_Button_Connect = "Connect \nSetup Mode";
        /// <summary>
        /// Connect and Disconnect captions for the setup-mode button. The connect caption contains
        /// a newline, so it shows on two lines. RunWorkerCompleted switches the button to the
        /// Disconnect caption after a good connect.
        /// </summary>
        private const string NCP_Connect_Button_DisConnect = "Disconnect";
        private const string Operationalmode_Connect_Button_Connect = "Connect \nOperational Mode";
        private const string Operationalmode_Connect_Button_DisConnect = "Disconnect";
        private const short VLP_94_SG__Amplitude_Bound_MIN = 150;
        private const short VLP_94_SG__Amplitude_Bound_MAX = 450;
        public static double DummyRadius = 0;

        // ----------
        
        private Color CurrentGaugeCollor
        {
            get
            {
                return _CurrentGaugeCollor;
            }

            // Storing the colour also recolours the buttons through setButtonCollors.
            // RunWorkerCompleted assigns the property, not the backing field, so the buttons
            // follow whichever gauge palette it picks.
            set
            {
                _CurrentGaugeCollor = value;
                setButtonCollors(_CurrentGaugeCollor);
            }
        }

        // ---------------------------------------------
        // PRIVATES:
        private readonly NetCom.Factory.MIC_Type AllowedConnectionTypes = NetCom.Factory.MIC_Type.DALLEREL_BLUEBOX_M9 | NetCom.Factory.MIC_Type.NANOMIC;
        /// <summary>
        /// Major.minor text built in the constructor from the product version and shown in the
        /// window title.
        /// </summary>
        private string _Displayed_Version;
        /// <summary>
        /// Non-null only while the selected connection is a NanoMIC. Its null state switches
        /// MainForm_Load, NCP_Disconnect, the Ctrl+Alt key checks and the firmware checks in
        /// RunWorkerCompleted onto their non-NanoMIC paths.
        /// </summary>
        private NanoMIC _NanoMIC = null;
        /// <summary>
        /// The device chosen in the combo box. Connection_backgroundWorker_DoWork builds the
        /// encoder bridge from it, and removing the selected device disposes it and sets it to
        /// null.
        /// </summary>
        private IMIC_Communication parentConnection;
        /// <summary>
        /// Comes from the Manual_Port_Selection app setting. When it is true, a found device is
        /// only written into the combo text and the user connects with the button. Otherwise the
        /// first device that opens is connected without user action.
        /// </summary>
        private bool _Manual_Port_Selection;
        private string[] IdentifierFileLines = null;
        private CalibrationProfile _Customer_CalibrationProfile = null;

        // All life:
        private SSiNCP Encoder;

        // ---------------------------------------------
        // PRIVATES:
        private bool EncoderConnected;

        /// <summary>
        /// Holds Encoder.ErrorFlags__Occured_FromBegin as read at the end of a good connect. It
        /// starts at 0 before any encoder has connected.
        /// </summary>
        private uint _ErrorFlags__Occured_FromBegin__Previous = 0;

        /// <summary>
        /// The Evaluation Encoder Options item added to the Tools menu for EVL or INS encoders. It
        /// is null until then, and ReconnectButton_Click removes it and nulls it again on
        /// disconnect.
        /// </summary>
        private ToolStripMenuItem _CustomerCfg_ToolStripMenuItem = null;

        private bool _EncoderConnected_In_OperationalMode;

        private uint _SSI_ResolutionInHumanTerms = 0;

        private Constants.PROTOCOLS _Operational_Mode__Protocol;
        // The firmware of the encoder the clock and interval controls were shown for; they stay after Disconnect drops Encoder.
        private double _Operational_Mode__FirmwareVersion;
        private BiSS _BiSS = null;
        private SSi_CRC _SSi_CRC = null;

        /// <summary>
        /// Protocol, BIT, resolution and CRC settings filled by UpdateOperationalData and shown by
        /// setOperationalModeData_On_Form. One instance is reused, so every connect overwrites the
        /// fields that method sets.
        /// </summary>
        private OperationalModeConfig OperationalModeConfigData = new OperationalModeConfig();

        private long IllegalBISSFrames;
        private MultiTurn_Cfg? _MultiTurn_Cfg;
        private Color _CurrentGaugeCollor;

        private IContainer components;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private BackgroundWorker Connection_backgroundWorker;
        private MenuStrip menuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem CalibrationToolStripMenuItem;
        private ToolStripMenuItem setUZPToolStripMenuItem;
        private ToolStripMenuItem saveEncoderDataToolStripMenuItem;
        private GroupBox EncoderData_groupBox;
        private Label SNLabel;
        private Label SerialNo__Caption__label;
        private Label ResolutionLabel;
        private Label Resolution__Caption__label;
        private Label EncoderTypeLabel;
        private Label AbsPosCountsLabel;
        private Label Position_counts__Caption__label;
        private System.Windows.Forms.Timer SampleTimer;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private UltraGauge Radial_ultraGauge;
        private Label AbsPosDegreesLabel;
        private Label PositionUnits_label;
        private GroupBox BIT_status__groupBox;
        private PictureBox DallerelLogo_pictureBox;
        private Button ReconnectButton;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem signalAnalyzerToolStripMenuItem;
        private ToolStripMenuItem jitterTestToolStripMenuItem;
        private ToolStripMenuItem absolutePositionVerificationToolStripMenuItem;
        private ToolStripMenuItem calculatorsToolStripMenuItem;
        private ToolStripMenuItem unitsCalculatorToolStripMenuItem;
        private ToolStripMenuItem sSiTimingsCalculatorToolStripMenuItem;
        private ToolStripMenuItem resolutionsTableToolStripMenuItem;
        private ToolStripMenuItem absPosLoggerToolStripMenuItem;
        private ToolStripMenuItem showErrorFlagsToolStripMenuItem;
        private Label SignalAmplitude_mV__Caption__label;
        private Label EncoderFW_label;
        private Label FW__Caption__label;
        private ToolStripMenuItem restoreFactorySettingsToolStripMenuItem;
        private GroupBox Encoder_Mode__groupBox;
        private Button Operational_Mode__Start__button;
        private System.Windows.Forms.Timer Operational_Mode__timer;
        private Label label_Resolution;
        private Label Operational_Mode_SSiData__label;
        private ToolStripMenuItem openLogFolderToolStripMenuItem;
        private GroupBox groupBox1;
        private ComboBox comboBox_Connections;
        private UltraGauge Linear_ultraGauge;
        private GroupBox SetupMode_GroupBox;
        private Label label4;
        private BinaryDisplayControl.BitDisplay bitDisplay1;
        private Label label_BISS_Warn;
        private Label label_BISS_Err;
        private PictureBox pictureBox_BISS_Warn;
        private PictureBox pictureBox_BISS_Err;
        private PictureBox pictureBox_NCP_Err;
        private Button button_ErrorDetails;
        private Label label_ProtocolType_Value;
        private Label label_BISS_CRC;
        private PictureBox pictureBox_BISS_CRC;
        private Label label_ProtocolType;
        private Label label_Resolution_Value;
        private Label label1;
        private Button Auto_Calibration__button;
        private Button Parameters__button;
        private Button FullCalibrationButton;
        private Button MechInsVerifButton;
        private Label MT_revolutions__label;
        private Label MT_revolutions__Caption__label;
        private Label MT_resolution__label;
        private Label MT_resolution__Caption__label;
        private BackgroundWorker Sample_backgroundWorker;
        private Label LostTicks__label;
        private Label Operational_Mode__SSi_timeinterval__label;
        private Label Operational_Mode__Clock_Frequency__label;
        private ComboBox Operational_Mode__Clock_Frequency__comboBox;
        private NumericUpDown Operational_Mode__SSi_timeinterval__numericUpDown;

        /// <summary>
        /// Builds the window, sets the title, puts the GUI into the no-encoder state and only then
        /// starts device scanning. The Factory events are hooked before the scan begins, so every
        /// device the scan reports reaches the handlers.
        /// </summary>
        public MainForm()
        {
            this.InitializeComponent();

            // The wait cursor set here stays until MainForm_Load sets it back to the default.
            Cursor.Current = Cursors.WaitCursor;

            // Setup-mode sampling ticks every 80 ms and operational-mode polling every 40 ms.
            // CustomerCfg_ToolStripMenuItem_Click sleeps one SampleTimer interval after stopping
            // it.
            SampleTimer.Interval = 80;
            Operational_Mode__timer.Interval = 40;
            // The lost-ticks label starts hidden and empty.
            LostTicks__label.Visible = false;
            LostTicks__label.Text = null;

            // KeyPreview lets MainForm_KeyDown receive the Ctrl+Alt shortcuts before the focused
            // control gets them.
            KeyPreview = true;

            // Get Encoder Id codes file parameters
            this.DecryptIdentifiersFileAndSetIdentifierFileLines();

            string[] tmp_str = Application.ProductVersion.Split('.');
            this._Displayed_Version = string.Format("{0}.{1}",
            Convert.ToByte(tmp_str[0]), Convert.ToByte(tmp_str[1]));
            this.Text = Application.ProductName + " v" + this._Displayed_Version;
            // -----------------------------

            // Set height of SetupMode_GroupBox         
            int button_height = MechInsVerifButton.Size.Height;
            // The group box ends one spacing below a second button row under
            // FullCalibrationButton. For example, with 30 px buttons, MechInsVerifButton at Y=20
            // and FullCalibrationButton at Y=60, the gap is 60-(20+30)=10 and the height is
            // 60+2*30+2*10=140.
            int space_between_buttons = FullCalibrationButton.Location.Y - (MechInsVerifButton.Location.Y + button_height);
            int SetupMode_GroupBox__height = FullCalibrationButton.Location.Y + 2 * button_height + 2 * space_between_buttons;
            SetupMode_GroupBox.Size = new Size(SetupMode_GroupBox.Size.Width, SetupMode_GroupBox__height);
            // ------------------------------

            this.Auto_Calibration__button.Visible = this.Auto_Calibration__button.Enabled = false;

            // Init parameter strings so that no DivideByZeroExceptions happen with an nonexisting Encoder
            UpdateAbsPosUnits();
            // The form starts in the same no-encoder state that device removal, a failed connect
            // and a rejected encoder return it to.
            ChangeGUIToNoEncoderConnected();

            // Operational mode failure tips
            var Operational_Mode_Err_tooltip = new ToolTip();
            // Each of the three operational-mode status icons gets its own hover text: error,
            // warning and communication (CRC) failure.
            Operational_Mode_Err_tooltip.SetToolTip(this.pictureBox_BISS_Err, "Operational Mode Error");
            var Operational_Mode_Warn_tooltip = new ToolTip();
            Operational_Mode_Warn_tooltip.SetToolTip(this.pictureBox_BISS_Warn, "Operational Mode Warning");
            var Operational_Mode_CRC_tooltip = new ToolTip();
            Operational_Mode_CRC_tooltip.SetToolTip(this.pictureBox_BISS_CRC, "Communication Error");

            Factory.DeviceAdded += Factory_DeviceAdded;
            Factory.DeviceRemoved += Factory_DeviceRemoved;

            // Combo items are KeyValuePair<string, IMIC_Communication>. The list shows the Key,
            // which is the connection description, and both Factory handlers match devices by that
            // same text.
            this.comboBox_Connections.DisplayMember = "Key";
            this.comboBox_Connections.ValueMember = "Value";

            // For a missing setting, Convert.ToBoolean gets null and returns false, so automatic
            // connection is the default. Text other than True or False throws a FormatException
            // here, during construction.
            _Manual_Port_Selection = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Manual_Port_Selection"]);
            if (_Manual_Port_Selection)
            {
                // In manual mode the button stays disabled until Factory_DeviceAdded writes a
                // device into the combo text.
                this.ReconnectButton.Enabled = false;
            }

            // Scanning runs off the UI thread. The DeviceAdded and DeviceRemoved handlers
            // therefore marshal back with Invoke before they touch any control, which needs the
            // window handle.
            CreateHandle();
            // StartNew runs the scan on a thread-pool task, so the constructor returns without
            // waiting. Devices show up later through the two Factory events.
            Task.Factory.StartNew(() => {
                // Start scanning for all available connections (either from Factory devices array / or from serial COM).
                Factory.AutoConnectAll(AllowedConnectionTypes);
            });
        }

        /// <summary>
        /// Runs whenever device is removed from device list.
        /// Notes: this also run if device was just closed.
        /// In case selected device was removed: will close all connections (encoder/nanomic).
        /// </summary>
        private void Factory_DeviceRemoved(object sender, IMIC_Communication IMIC_Comm_device)
        {
            // Invoke runs the body on the UI thread and blocks the calling scan thread until the
            // combo box and the connections have been updated.
            this.Invoke(new MethodInvoker(delegate ()
            {
                if (this.comboBox_Connections.SelectedItem != null)
                {
                    // Everything is torn down only when the removed device is the one selected,
                    // matched by its description text.
                    if (((KeyValuePair<string, NetCom.IMIC_Communication>)this.comboBox_Connections.SelectedItem).Key == IMIC_Comm_device.getConnectionDescription())
                    {
                        #region Disconnect all connections
                        // Both timers stop first, so no new tick can reach Encoder, _NanoMIC or
                        // parentConnection after they are disposed and nulled below.
                        Operational_Mode__timer.Stop();
                        SampleTimer.Stop();
                        // IsBusy only clears once the worker's completion has been processed on
                        // this UI thread. DoEvents lets that happen, so without it this loop would
                        // never end.
                        while (Sample_backgroundWorker.IsBusy)
                        {
                            Application.DoEvents();
                        }

                        // Teardown runs in this order: encoder, then NanoMIC, then the parent
                        // connection. Each step is skipped when its field is already null.
                        if (Encoder != null)
                        {
                            Encoder.Disconnect();
                        }

                        if (_NanoMIC != null)
                        {
                            _NanoMIC.Dispose();
                        }

                        if (parentConnection != null)
                        {
                            parentConnection.Dispose();
                        }
                        Encoder = null;
                        _NanoMIC = null;
                        parentConnection = null;
                        ChangeGUIToNoEncoderConnected();
                        // Clearing the text also lets Factory_DeviceAdded, in manual mode, treat
                        // the combo as empty and write in the next device it finds.
                        this.comboBox_Connections.Text = "";
                        #endregion
                    }
                }
        
                // Items whose description matches the removed device are taken out of the list,
                // whether or not that device was selected.
                if (this.comboBox_Connections.Items != null && this.comboBox_Connections.Items.Count > 0)
                {
                    for (int i = 0; i < this.comboBox_Connections.Items.Count; i++)
                    {
                        if (((KeyValuePair<string, NetCom.IMIC_Communication>)this.comboBox_Connections.Items[i]).Key == IMIC_Comm_device.getConnectionDescription())
                        {
                            this.comboBox_Connections.Items.Remove(this.comboBox_Connections.Items[i]);
                            this.comboBox_Connections.Refresh();
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Runs whenever new device is added.
        /// In case comboBox is empty: will automatically select device and start communicating with it.
        /// </summary>
        private void Factory_DeviceAdded(object sender, IMIC_Communication IMIC_Comm_device)
        {
            this.Invoke(new MethodInvoker(delegate ()
            {
                // Duplicates are found by description text. The GetType checks below accept only
                // the exact BlueBox and NanoMIC classes, so subclasses and all other device types
                // are ignored.
                bool already_exist_in_list = false;

                // If the device is of an unsupported type, return
                if (!(IMIC_Comm_device.GetType() == typeof(BlueBox)) &&
                    !(IMIC_Comm_device.GetType() == typeof(NetCom.NanoMIC)))
                {
                    return;
                }

                // make sure new port is not already part of combobox items
                if (this.comboBox_Connections.Items != null && this.comboBox_Connections.Items.Count > 0)
                {
                    for (int i = 0; i < this.comboBox_Connections.Items.Count; i++)
                    {
                        if (((KeyValuePair<string, NetCom.IMIC_Communication>)this.comboBox_Connections.Items[i]).Key == IMIC_Comm_device.getConnectionDescription())
                        {
                            already_exist_in_list = true;
                        }
                    }
                }

                if (!already_exist_in_list)
                {
                    // The pair keeps the device object as its Value. ReconnectButton_Click later
                    // reads that Value as parentConnection.
                    this.comboBox_Connections.Items.Add(
                        new KeyValuePair<string, NetCom.IMIC_Communication>(
                            IMIC_Comm_device.getConnectionDescription(), IMIC_Comm_device));
                    this.comboBox_Connections.Refresh();
                }

                // Manual mode only writes the first device found into the empty combo text and
                // enables the button. Nothing is opened here.
                if (_Manual_Port_Selection)
                {
                    if (string.IsNullOrWhiteSpace(this.comboBox_Connections.Text))
                    {
                        this.comboBox_Connections.Text = IMIC_Comm_device.getConnectionDescription();
                        this.ReconnectButton.Enabled = true;
                    }
                }
                else
                {
                    // Automatic mode connects only while nothing is selected, so the first device
                    // that opens wins and later ones are only listed.
                    if (this.comboBox_Connections.SelectedItem == null)
                    {
                        try
                        {
                            // The device is selected only if its connection opens. Setting
                            // SelectedItem in code does not raise SelectionChangeCommitted, so the
                            // handler is called by hand to run the same code as a user choice. Any
                            // exception is swallowed, which leaves the device listed but not
                            // selected.
                            if (IMIC_Comm_device.OpenConnection())
                            {
                                this.comboBox_Connections.SelectedItem = this.comboBox_Connections.Items[this.comboBox_Connections.Items.Count - 1];
                                this.comboBox_Connections_SelectionChangeCommitted(null, EventArgs.Empty);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Service shortcuts that work only while both Ctrl and Alt are held. V shows build info, N
        /// runs the NanoMIC upgrader, F opens the firmware update form, R reveals Restore factory
        /// settings, and C opens custom configuration. F, R and N first need the random-password
        /// dialog to return OK.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Alt || !e.Control)
            {
                return;
            }

            if (e.KeyCode != Keys.F && e.KeyCode != Keys.R && e.KeyCode != Keys.N && e.KeyCode != Keys.C && e.KeyCode != Keys.V)
            {
                return;
            }

            if (e.KeyCode == Keys.V)
            {
                string sMessage;
                FileInfo fi = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
                // The build stamp is the executable's last write time, formatted as
                // year.month.day__hour.minute.second in 24-hour time.
                string dateModified = String.Format("{0:yyyy.MM.dd__HH.mm.ss}", fi.LastWriteTime);
                sMessage = "Build: " + dateModified +
                    "\n\nSW Version: " + System.Windows.Forms.Application.ProductVersion;

                if (Encoder != null)
                {
                    // The four firmware parts are added only when an encoder exists and its major
                    // number is not null.
                    if (Encoder.FirmwareMajorVersionNumber != null)
                        sMessage += String.Format("\n\nFW version: {0}.{1}.{2}.{3}", Encoder.FirmwareMajorVersionNumber,
                            Encoder.FirmwareMinorVersionNumber, Encoder.FirmwareRevisionVersionNumber
                            , Encoder.FirmwareBuildVersionNumber);
                }
                MessageBox.Show(sMessage, "Build Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (e.KeyCode != Keys.C)
            {
                using (var form = new EnterRandomPassword_Form())
                {
                    var result = form.ShowDialog();
                    if (result != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            // Sampling is stopped and drained, the GUI goes to the disconnected state and the
            // NanoMIC connection is closed before the upgrader opens. No sample can run while the
            // upgrader is open, and the timers are not started again here.
            if (e.KeyCode == Keys.N)
            {
                // Ctrl+Alt+N is for firmware upgrade:
                this.Operational_Mode__timer.Stop();
                this.SampleTimer.Stop();

                while (Sample_backgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();

                if (this._NanoMIC != null)
                {
                    this._NanoMIC.CloseConnection();
                }

                using (NanoMICUpgrader.UpgraderForm upgrader_Form = new NanoMICUpgrader.UpgraderForm())
                {
                    upgrader_Form.ShowDialog();
                }
            }
            else
            {
                // F and R are allowed when only a NanoMIC is present. C makes its own encoder
                // check below.
                if (!this.EncoderConnected)
                {
                    if(this._NanoMIC == null)
                    { 
                        MessageBox.Show("Encoder is not connected.");
                        return;
                    }
                }

                switch (e.KeyCode)
                {
                    case Keys.F:
                        {
                            Invoke__UpdateFW_Form();
                            break;
                        }
                    case Keys.R:
                        {
                            restoreFactorySettingsToolStripMenuItem.Visible = true;
                            restoreFactorySettingsToolStripMenuItem.Enabled = true;
                            MessageBox.Show("Now you may use \"Restore factory settings\" item from \"Calibration\" menu.\n\n" +
                                "Press OK to continue.");
                            break;
                        }
                    case Keys.C:
                        {
                            if (!EncoderConnected)
                            {
                                System.Windows.Forms.MessageBox.Show("Encoder is not connected.\n\nPlease press \"Connect\" button.\n" +
                                    "Wait until encoder will be connected.\n\n" +
                                    "After, press <Ctrl><Alt>C next time.", "Custom configuration",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                break;
                            }

                            // Custom configuration needs encoder firmware 4 or later; for example,
                            // firmware 3.8 is refused with a warning.
                            if (this.Encoder.FirmwareVersion < 4)
                            {
                                System.Windows.Forms.MessageBox.Show("Minimal firmware version must be 4.0.", "Custom configuration",
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                break;
                            }

                            // Calls the menu handler directly, so the dialog gets the same pause
                            // and resume of sampling as a menu click.
                            CustomerCfg_ToolStripMenuItem_Click(null, EventArgs.Empty);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// True only for the two listed firmware and identifier pairs together with the given first
        /// catalog postfix. Firmware is compared by exact double equality, so 4.1 matches and 4.15
        /// does not.
        /// </summary>
        private bool is__VLP_94_SG_S0(SSiNCP Encoder)
        {
            return  
                (((Encoder.FirmwareVersion == 4.1)
                && (Encoder.Identifier == 13509))
                ||
                ((Encoder.FirmwareVersion == 4.3)
                && (Encoder.Identifier == 262221)))
                && Encoder.Catalog_Num_Postfix__1 == 21296;
        }

        /// <summary>
        /// When a NanoMIC is already present, the mode group is shown but disabled. Otherwise it is
        /// hidden until ReconnectButton_Click shows it for a NanoMIC, and NCP_Disconnect enables it
        /// again.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // If Nanomic isnt connected, GroupBox must be hidden.
            // If Nanomic is connected, GroupBox must be shown.
            if (_NanoMIC != null)
            {
                this.Encoder_Mode__groupBox.Enabled = false;
            }
            else
            {
                this.Encoder_Mode__groupBox.Visible = false;
            }

            // All four clock and interval controls start hidden. RunWorkerCompleted shows them
            // only for a NanoMIC with encoder firmware 7 on a non-SSi protocol.
            Operational_Mode__Clock_Frequency__comboBox.Visible = Operational_Mode__Clock_Frequency__label.Visible = Operational_Mode__SSi_timeinterval__label.Visible = Operational_Mode__SSi_timeinterval__numericUpDown.Visible = false;

            // Ends the wait cursor set in the constructor.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Stops both timers and waits, pumping messages, until any running sample has finished, so
        /// no sample is left running while the form closes.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Operational_Mode__timer.Stop();
            this.SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy)
            {
                Application.DoEvents();
            }
        }

        // Timer tick:
        #region BACKGROUND WORKER -- THREAD IN SEPERATE
        private void Connection_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and reports success through e.Result. Every failure path
            // leaves Encoder null with a false result, so RunWorkerCompleted never gets a
            // half-connected encoder.
            try
            {
                // parentConnection must be set before the worker starts. If it is null, this line
                // throws and the catch reports false.
                Encoder = new SSiNCP(this.parentConnection.generateBridge());
                if (Encoder == null)
                {
                    Functions.Echo("backgroundWorker_DoWork() failed.");
                    e.Result = false;
                    return;
                }
 
                // If connection failed:
                if (!Encoder.Connect__RALROTRA(true))
                {
                    Functions.Echo("backgroundWorker_DoWork() failed.");
                    e.Result = false;
                    Encoder = null;
                    return;
                }
 
                Functions.Echo("The COM port opened to communicate with the encoder " + Encoder.EncoderConnDescription);

                e.Result = true;          //Inform the main thread that backgroundWorker_DoWork finished
            }
            catch (Exception exc)
            {
                Functions.Echo("backgroundWorker_DoWork() failed with exception " + exc.Message + ".");
                e.Result = false;
                Encoder = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread and finishes the connect. A failure offers a retry or a return to
        /// no-encoder mode. On success it checks the identifier, the identifiers file entry and the
        /// NanoMIC firmware, then fills the setup screen and starts sampling. Every DoWork path
        /// sets e.Result, so the cast has a value.
        /// </summary>
        private void Connection_backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e.Result (arguments passed from e.Result=result) is True or False according to the background worker status !!!
            if (!(bool)e.Result)                                           // fail to connect the encoder through the defined port
            {
                this.toolStripStatusLabel1.Text = "No Encoder detected!";  // Prompt message in bottom line of the window
                // there is an option to cancel connection - in case the encoder is not loaded
                if (MessageBox.Show("No Encoder detected! Connect an Encoder, or stop rotating the shaft and press OK to try again or press Cancel to continue without Encoder."
                    , "Error! No Encoder detected!", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                {
                    // to re connect encoder
                    this.ReconnectButton.Text = NCP_Connect_Button_Connect;
                    // OK resets the caption and calls NCP_Connect again, so the whole connect is
                    // repeated. Cancel re-enables the form in the no-encoder state.
                    NCP_Connect();
                }
                else
                {
                    this.Enabled = true;
                    ChangeGUIToNoEncoderConnected();
                }

                return;             //~~~~~~~~~~~~~~~ NO ENCODER DETECTED ~~~~~~~~~~~~~~~~
            }
            // The form is usable from here on, even if a check below rejects the encoder.
            this.Enabled = true;

                                                         // TRYING TO CONNECT ENCODER WAS SUCCESSFUL 
            if (Encoder.Identifier == 0)
            {
                // An identifier of 0 is rejected with a cabling message and the no-encoder GUI,
                // but the Encoder field itself is left set.
                ChangeGUIToNoEncoderConnected();
                MessageBox.Show("Check cabling or connectors"
                    , "Connection issue", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
 
            // A missing identifiers-file entry is fatal only for encoders without QR
            // auto-calibration. Those get the new-model message, and no sampling starts.
            bool enc_id_codes_file_was_opened = ReadDataFromIdentifiersFile(Encoder.Identifier);
            if (!enc_id_codes_file_was_opened)
            {
                if (!Encoder.QR__AutoCalibration__Supported)
                {
                    ChangeGUIToNoEncoderConnected();
                    MessageBox.Show("Encoder " + Encoder.MASTER_type + " is a new model of encoder." +
                          "\n\nSoftware update is required." +
                          "\n\n\nPlease install new version of Electric Encoder Explorer from Contoso site" +
                          "\nhttps://www.contoso.example/knowledge-hub/software-tool/" +
                          "\n\n\n                           Press OK to continue."
                          , "New model of encoder", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // For auto-calibration encoders the limits versions are compared, and the method is
            // told whether the file entry was found.
            if (Encoder.QR__AutoCalibration__Supported)
            {
                Compare__EncoderLimitsVersion__With__EIdentifiersLimitsVersion(enc_id_codes_file_was_opened);
            }

            this.Position_counts__Caption__label.Visible = true;

            this.SignalAmplitude_mV__Caption__label.Text = "Signal amplitude [mV]";

            if (_NanoMIC != null)
            {
                // Check NanoMIC firmware version
                NanoMicParameters nanomic_parameters;
                // The first three entries of this read are taken as NanoMIC firmware major, minor
                // and build.
                _NanoMIC.ReadParameters(3, 21, out nanomic_parameters);
                List<NanoMicParameter> nanomic_fw_version = (List<NanoMicParameter>)nanomic_parameters;
                int nanomic_fw_major = nanomic_fw_version[0].ValueAsInt;
                int nanomic_fw_minor = nanomic_fw_version[1].ValueAsInt;
                int nanomic_fw_build = nanomic_fw_version[2].ValueAsInt;
                // Encoder firmware exactly 7 needs NanoMIC firmware 2.1, with any build. NanoMIC
                // 2.0, for example, shows the message and ends the connect before
                // SetEncoderConnected(true) and before sampling starts.
                if (Encoder.FirmwareVersion == 7)
                {
                    if (nanomic_fw_major != 2 || nanomic_fw_minor != 1)
                    {
                        MessageBox.Show(string.Format("NanoMIC FW is {0}.{1}.\n\n", nanomic_fw_major, nanomic_fw_minor) +
                            string.Format("For encoder with FW {0}.{1}, NanoMIC FW must be 2.1", Encoder.FirmwareVersion, Encoder.FirmwareRevision));
                        return;
                    }
                }
            }

                // The palette depends on QuadRaw support. Assigning it through CurrentGaugeCollor
                // also recolours the buttons.
                if (!Encoder.QuadRaw_supported)
                {
                    CurrentGaugeCollor = GaugeColors.Set_preQuadRaw_Colors((RadialGauge)Radial_ultraGauge.Gauges[0]);
                }
                else
                {
                    CurrentGaugeCollor = GaugeColors.Set_QuadRaw_Colors((RadialGauge)Radial_ultraGauge.Gauges[0]);
                }               
                // Here the values to the Operational Mode parameters from the Encoder_info data will be displayed and also
                // BIT data will be updated

                UpdateOperationalData();
                // Only shows what UpdateOperationalData just stored, so the two calls must stay in
                // this order.
                setOperationalModeData_On_Form();

                this.Refresh();
                Enable__NCP_GUI();

                // The BIT line in the status bar changes only when BIT is enabled: red for a
                // non-zero ErrorFlags__Occured_LastTime, green for zero.
                if (Encoder.BITEnabled)
                {
                    if (Encoder.ErrorFlags__Occured_LastTime != 0)
                    {
                        this.toolStripStatusLabel2.Text = "BIT error status: detected BIT errors!";
                        this.toolStripStatusLabel2.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        this.toolStripStatusLabel2.Text = "BIT error status: not detected BIT errors.";
                        this.toolStripStatusLabel2.ForeColor = System.Drawing.Color.Green;
                    }
                }
                // ------------------------------------------------------------------

                // Encoder detected !!!
                toolStripStatusLabel1.Text = "Encoder detected on " + Encoder.EncoderConnDescription + ". SETUP MODE";
                SetEncoderConnected(true);
                if (Encoder.APMode == APMode.HighSpeed)
                {
                    Encoder.ChangeToCoarse();
                }
                else
                {
                    Encoder.ChangeToFine();
                }

                // On Connect, there is an update of most of the fields in the Setup screen:
                UpdateMainForm();

                Change_GUI_According_To_Encoder_Type();

                this.ReconnectButton.Text = NCP_Connect_Button_DisConnect;

                // Baseline of the accumulated error flags, taken at connect time.
                _ErrorFlags__Occured_FromBegin__Previous = Encoder.ErrorFlags__Occured_FromBegin;

                // The clock list is cleared on every connect and refilled only for a NanoMIC whose
                // encoder firmware casts to 7 and whose protocol is not SSi. The (int) cast makes
                // every 7.x firmware count.
                Operational_Mode__Clock_Frequency__comboBox.Items.Clear();
                bool nanomic_connected = false;
                    if (_NanoMIC != null && (int)Encoder.FirmwareVersion == 7 && (Constants.PROTOCOLS)Encoder.Protocol != Constants.PROTOCOLS.SSi)
                    {
                        nanomic_connected = true;
                        _Operational_Mode__FirmwareVersion = Encoder.FirmwareVersion;
                        // Fills choices from 0.1 upward in 0.1 steps, each shown with one decimal
                        // (0.1, 0.2, …), and selects 1.0 by default.
                        for (double i = 0.1; i <= 5; i = i + 0.1)
                        {
                            Operational_Mode__Clock_Frequency__comboBox.Items.Add(string.Format("{0:N1}", i));
                        }

                        Operational_Mode__Clock_Frequency__comboBox.Text = "1.0";
                    }
                #region Set Operational Mode - Form__BISS Advanced Settings__Group_of_Clock_Frequency
                // One flag shows or hides all four clock and interval controls together.
                Operational_Mode__SSi_timeinterval__label.Visible = Operational_Mode__SSi_timeinterval__numericUpDown.Visible =
                Operational_Mode__Clock_Frequency__label.Visible = Operational_Mode__Clock_Frequency__comboBox.Visible = nanomic_connected;
                #endregion



                #region Show Evaluation Items
                // The evaluation item appears when MASTER_type, or either catalog postfix as
                // rendered by Functions.num2str, contains EVL or INS. The second postfix is
                // checked only when it is non-zero. The item is kept so that ReconnectButton_Click
                // can remove it on disconnect.
                if (!String.IsNullOrWhiteSpace(this.Encoder.MASTER_type) && (this.Encoder.MASTER_type.Contains("EVL")|| Encoder.MASTER_type.Contains("INS")
                    || Functions.num2str(Encoder.Catalog_Num_Postfix__1).Contains("EVL") || Functions.num2str(Encoder.Catalog_Num_Postfix__1).Contains("INS")
                    || (Encoder.Catalog_Num_Postfix__2 != 0 && (Functions.num2str(Encoder.Catalog_Num_Postfix__2).Contains("EVL") || Functions.num2str(Encoder.Catalog_Num_Postfix__2).Contains("INS")))))
                {
                    _CustomerCfg_ToolStripMenuItem = new ToolStripMenuItem("Evaluation Encoder Options");
                    _CustomerCfg_ToolStripMenuItem.Click += CustomerCfg_ToolStripMenuItem_Click;
                    this.toolsToolStripMenuItem.DropDownItems.Add(_CustomerCfg_ToolStripMenuItem);
                }
                #endregion

            // Sampling starts only on this fully successful path. Every early return above skips
            // it.
            SampleTimer.Start();
        }

        /// <summary>
        /// Stops sampling and sleeps one interval (80 ms). Then it shows the dialog modally for the
        /// current Encoder, refreshes the setup screen after the dialog closes, and starts sampling
        /// again.
        /// </summary>
        private void CustomerCfg_ToolStripMenuItem_Click(object s, EventArgs args)
        {
            SampleTimer.Stop();
            System.Threading.Thread.Sleep(SampleTimer.Interval);

            using (FormCustomConfig form = new FormCustomConfig(Encoder))
            {                                   
                form.ShowDialog();
                UpdateMainForm();
            }

            SampleTimer.Start();
        }

        /// <summary>
        /// Copies BIT, protocol and single-turn bits from Encoder. Multiturn bits and the CRC bit
        /// count come only from QuadRaw encoders, so any other encoder keeps 0 and null. Multiturn
        /// bits are used only when Multiturn_Flags is present and its global-enable bit is set, and
        /// a missing CRC parameter gives null.
        /// </summary>
        private void UpdateOperationalData()  // single turn and multiturn statistics 
        {
            OperationalModeConfigData.IsBITEnabled = Encoder.BITEnabled;
            OperationalModeConfigData.EncoderProtocol = Encoder.Protocol;
            OperationalModeConfigData.Resolution_bits = (byte)Encoder.ResolutionInBits; // single turn resolution
            OperationalModeConfigData.MT_Resolution_bits = 0; // multiturn resolution is essential for BISS encoders with Qraw in terms of pulses count
            OperationalModeConfigData.CRC_bits = null;
            if (Encoder.QuadRaw_supported)
            {
                var value = Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");
                if (value != null)
                {
                    var mtcfg = new MultiTurn_Cfg((uint)value);
                    if (mtcfg.bit_00__GLOBAL_ENABLE)
                    {
                        OperationalModeConfigData.MT_Resolution_bits = mtcfg.MT_Resolution_bits;
                    }
                }
                OperationalModeConfigData.CRC_bits = (byte?)Encoder.QR__Get_Parameter__UINT("Number_of_CRC_bits");
            }
        }

        /// <summary>
        /// An undefined protocol number shows as its numeric value, because enum ToString falls
        /// back to the number.
        /// </summary>
        private void setOperationalModeData_On_Form() // this function update "Setup mode"           
        {
            label_ProtocolType_Value.Text =((Constants.PROTOCOLS)OperationalModeConfigData.EncoderProtocol).ToString();
            label_Resolution_Value.Text = OperationalModeConfigData.Resolution_bits.ToString();
        }

        /// <summary>
        /// One button toggles on EncoderConnected. Disconnect drains sampling, tears down the
        /// encoder and removes the evaluation menu item. Connect, in manual mode, takes the
        /// selected device as parentConnection and opens it, then calls NCP_Connect. The whole form
        /// is disabled while this runs.
        /// </summary>
        private void ReconnectButton_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            if (this.EncoderConnected)      // D I S C O N N E C T
            {
                this.ReconnectButton.Text = "Disconnecting ...";
                this.ReconnectButton.Update();                      // Change immediately the button for the user to see that the action is being performed

                this.SampleTimer.Stop();  // Stop sampling !!!
                // Same drain as on device removal: DoEvents lets the worker's completion run, so
                // IsBusy can clear before NCP_Disconnect.
                while (Sample_backgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                NCP_Disconnect();

                // The encoder is dropped after NCP_Disconnect, so the next connect builds a new
                // one.
                Encoder = null;

                if (_CustomerCfg_ToolStripMenuItem !=null)
                {
                    toolsToolStripMenuItem.DropDownItems.Remove(_CustomerCfg_ToolStripMenuItem);
                    _CustomerCfg_ToolStripMenuItem = null;
                }
            }
            else                            // C O N N E C T
            {
                this.ReconnectButton.Text = "Connecting ...";
                this.ReconnectButton.Update();                      // Change immediately the button for the user to see that the action is being performed
                this.comboBox_Connections.Enabled = false;

                // In automatic mode this block is skipped, and the current parentConnection is
                // used as it stands.
                if (this._Manual_Port_Selection)
                {
                    this.parentConnection = ((KeyValuePair<string, NetCom.IMIC_Communication>)this.comboBox_Connections.SelectedItem).Value;

                    // Choosing a NanoMIC shows the mode group box. Any other device hides it and
                    // clears _NanoMIC, which moves NCP_Disconnect onto its software-reset path.
                    if (this.parentConnection.GetType() == typeof(NetCom.NanoMIC))
                    {
                        this._NanoMIC = (NetCom.NanoMIC)this.parentConnection;
                        this._NanoMIC.OpenConnection();
                        this.Encoder_Mode__groupBox.Visible = true;
                    }
                    else
                    {
                        this._NanoMIC = null;
                        this.Encoder_Mode__groupBox.Visible = false;
                    }
                    this.parentConnection.OpenConnection();
                }

                NCP_Connect();             // CONNECT
            }
            // The form is re-enabled as soon as NCP_Connect returns.
            this.Enabled = true;
        }

        /// <summary>
        /// Throws if no encoder is connected, so callers check EncoderConnected first. Without a
        /// NanoMIC, an encoder with firmware 3.8 or later, or with BIT enabled, gets a software
        /// reset and a 2 s pause before Disconnect. With a NanoMIC, encoder power is switched off
        /// instead. For example, firmware 3.7 with BIT off and no NanoMIC skips the reset and
        /// pauses only the 1 s after Disconnect.
        /// </summary>
        private void NCP_Disconnect()
        {
            if (!EncoderConnected)
            {
                throw new Exception("BUG: NCP_Disconnect() has been called for already disconnected encoder");
            }

            Enabled = false;
            if (Encoder != null)
            {
                if (this._NanoMIC == null)
                { 
                    if (Encoder.FirmwareVersion >= 3.8 || Encoder.BITEnabled)
                    {
                        //Encoder SW reset:
                        { 
                            CommandStatus status;
                            string statusMessage;
                            uint value;
                            if (!Encoder.SpecialSoftwareReset_Only_QQQQQ(out status, out statusMessage, out value))
                            {
                                MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");//This is not supposed to happen.
                                // Close is only requested here; execution carries on through
                                // Disconnect and the GUI reset below.
                                Close();
                            }
                        }
                        Thread.Sleep(2000);
                    }
                }
                Encoder.Disconnect();
                Thread.Sleep(1000);
            }

            if (this._NanoMIC != null)
            {
                // Power is cut after the encoder disconnect and its 1 s pause, followed by another
                // 250 ms pause.
                _NanoMIC.setEncoderPower(0);
                Thread.Sleep(250);
            }

            ChangeGUIToNoEncoderConnected();
            // This re-enables the mode group that MainForm_Load disables when a NanoMIC is present
            // at load.
            Encoder_Mode__groupBox.Enabled = true;
            Enabled = true;
        }
        #endregion    BACKGROUND WORKER
    }
}
