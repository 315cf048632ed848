using QuateTec.QR__AutoCalibration;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTec.EEE_C__Auto_Calibration
{
    public partial class AutoCalibration_Form : Form
    {
        #region Class members
        /// <summary>
        /// This must be set before the form is shown, because Load and Reset_Class_data_members
        /// read it directly.
        /// </summary>
        internal SSiNCP Encoder { private get; set; }

        /// <summary>
        /// This is set true only by the background worker when the encoder reports FINISH. It is
        /// reset to false in Load and on every Start click.
        /// </summary>
        internal Boolean Calibration_Succeed { get; private set; }

        internal CalibrationProfile CalibrationProfile { private get; set; }

        /// <summary>
        /// This is considered only when the encoder supports flags 02; otherwise the range group
        /// box is hidden.
        /// </summary>
        internal Boolean Set_LimitedSection_AsDefault { private get; set; }

        /// <summary>
        /// The temporary limits are sent only when Fine or Coarse is non-null; otherwise none are
        /// sent.
        /// </summary>
        internal UInt32? Temporary_Jitter_Limit__Fine { private get; set; }

        internal UInt32? Temporary_Jitter_Limit__Medium { private get; set; }

        internal UInt32? Temporary_Jitter_Limit__Coarse { private get; set; }


        private const String str__MAKE_SURE_SHAFT_IS_STANDING_STILL = "Make sure shaft is standing still then click \"Start\"";
        private const String str__ROTATE_SHAFT_CONTINUOUSLY = "Rotate the shaft continuously";
        private const String str__WAIT_UNTIL_RESET = "Wait until encoder is reset...";
        private const String str__CALIBRATION_WAS_CANCELLED = "Calibration aborted by user";
        private const String str__COLLECTING_FAILURE_DATA = "Collecting failure data ...";

        /// <summary>
        /// This is the pause between polls, in milliseconds. With the 1000-pass limits it gives the
        /// roughly 100 s timeouts.
        /// </summary>
        private const Int32 _Polling_Frequency = 100; // Millisec

        /// <summary>
        /// Images are loaded with Image.FromFile, so the relative name resolves against the
        /// process's current directory.
        /// </summary>
        private const String _X_image = "Red_X.png";
        private const String _V_image = "Green_V.png";

        private QR__AutoCalibrator _AutoCalibrator;

        private AUTO_CALIBRATION_FLAGS _AutoCalibration_Cfg;
        /// <summary>
        /// This is set when the user closes the window mid-run. It tells
        /// Display_Calibration_Result_and_Status to close the form once the cancelled run has been
        /// handled.
        /// </summary>
        private Boolean _Form_Was_Closed__By__button_with_X;
        private Boolean _Calibration_Cancelled_By_User;
        /// <summary>
        /// This is true after a run has started. The next Start ("Restart") click then only returns
        /// the form to its ready state.
        /// </summary>
        private Boolean _Restore__MAKE_SURE_SHAFT_IS_STANDING_STILL;

        private AUTO_CALIBRATION_STEP _Current_Step;
        private AUTO_CALIBRATION_STATUS _Status__Of__Current_Step;
        /// <summary>
        /// This is filled only after an uncancelled failure and is handed to Recommendation_Form.
        /// </summary>
        private Byte[] _Detail_data__Of__Current_step;

        private readonly Color _Failed_Color;
        private readonly Color _Succeed_Color;
        private readonly Color _Start_Calibration__button__Original_ForeColor;
        private readonly Color _Status__label__Original_ForeColor;
        private readonly Color _Step__label__Original_ForeColor;

        /*
         * Variables used ONLY for the AutoCalibration_Result__Form form. 
         */
        private Int32 _Fine_Sine_offset_Before,
            _Fine_Cosine_offset_Before,
            _Medium_Sine_offset_Before,
            _Medium_Cosine_offset_Before,
            _Coarse_Sine_offset_Before,
            _Coarse_Cosine_offset_Before,
            _LANLEBEX_Before,
            _MAA_Before;
        #endregion Class memmbers.


        /*
         * Class constructor
         */
        public AutoCalibration_Form()
        {
            InitializeComponent();

            DebugMsg__label.Visible = false;

            FormLoad_Blinky__timer.Interval = 500;
            GUI__timer.Interval = 500;

            FormBorderStyle = FormBorderStyle.Fixed3D;
            ShowIcon = false;
            ShowInTaskbar = false;

            NoiseTest__pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            Accuracy_calibration__pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            LANLEBEX_MAA__pictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            _Failed_Color = Color.Red;
            _Succeed_Color = Color.Green;

            _Start_Calibration__button__Original_ForeColor = Start__button.ForeColor;
            _Status__label__Original_ForeColor = Status__label.ForeColor;
            _Step__label__Original_ForeColor = NoiseTest__label.ForeColor; // All steps have the same label-color before blinking, so the first step serves as a reference.
        }

        /*
         * Form-event: Before form opens
         */
        private void AutoCalibration_Form_Load(object sender, EventArgs e)
        {
            _AutoCalibrator = new QR__AutoCalibrator(Encoder);

            // This must be built before the radio buttons are set below, because their
            // CheckedChanged handlers call Update_AutoCalibration_Flag_2, which reads it.
            _AutoCalibration_Cfg = new AUTO_CALIBRATION_FLAGS(Encoder.QR__AutoCalibration_Flags);

            if (Encoder.QR__AUTO_CALIBRATION_FLAGS__02__Supported == true)
            {
                if (Set_LimitedSection_AsDefault == true)
                {
                    // Checking this button raises CheckedChanged, which calls
                    // Update_AutoCalibration_Flag_2. Load can therefore burn new flags to the
                    // encoder and reset it before the form is shown. The write is skipped when the
                    // computed flags already match the encoder's.
                    SpecificRotationRadioButton.Checked = true;
                }
                else
                {
                    if (Encoder.QR__AutoCalibration_Flags__02 == 0)
                    {
                        // The designer already checks this button, so this assignment raises no
                        // CheckedChanged event and sends nothing.
                        FullRotationRadioButton.Checked = true;
                    }
                    else
                    {
                        SpecificRotationRadioButton.Checked = true;
                    }
                }
            }
            else
            {
                MeasurmentRangeGroupBox.Enabled = MeasurmentRangeGroupBox.Visible = false;
            }

            // Amplitude bits 4–6 count toward the jitter row here, although their steps report on
            // the offsets row.
            NoiseTest__label.Enabled = NoiseTest__label.Visible = (_AutoCalibration_Cfg.bit_01__FINE_JITTER_TEST_EN == true
                                                                   || _AutoCalibration_Cfg.bit_02__MEDIUM_JITTER_TEST_EN == true
                                                                   || _AutoCalibration_Cfg.bit_03__COARSE_JITTER_TEST_EN == true
                                                                   || _AutoCalibration_Cfg.bit_04__FINE_AMP_EN == true
                                                                   || _AutoCalibration_Cfg.bit_05__MEDIUM_AMP_EN == true
                                                                   || _AutoCalibration_Cfg.bit_06__COARSE_AMP_EN == true);

            Accuracy_calibration__label.Enabled = Accuracy_calibration__label.Visible = _AutoCalibration_Cfg.bit_07__FINE_OFFSETS_EN == true
                                                                                         || _AutoCalibration_Cfg.bit_08__MEDIUM_OFFSETS_EN == true
                                                                                         || _AutoCalibration_Cfg.bit_09__COARSE_OFFSETS_EN == true;

            LANLEBEX_MAA__label.Visible = _AutoCalibration_Cfg.bit_10__LANLEBEX_MAA_EN == true;

            Abort__button.Enabled = false;

            // This also snapshots the encoder's offsets, LANLEBEX and MAA as the before-values for the
            // result view.
            Reset_Class_data_members();

            Reset_GUI();

            // The text is set after Reset_GUI, which clears the status text.
            Status__label.Text = str__MAKE_SURE_SHAFT_IS_STANDING_STILL;
            Set__StatusLabel_Location__In_Center();

            FormLoad_Blinky__timer.Start(); // Blinking effect on Start button from this point and on.
        }

        /*
         * Form-event: Form is being closed
         */
        private void AutoCalibration_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            /*
             * User tried to close the form while Calibration is in progress.
             * This is allowed and will cause the calibration to cancel send a cancel command to FW.
             */
            if (Start__button.Enabled == false) // Calibration is not complete
            {
                _Form_Was_Closed__By__button_with_X = true;
                _Calibration_Cancelled_By_User = true;
                // This keeps the form open while the polling loops see the cancel flag. Once the
                // run ends, Display_Calibration_Result_and_Status closes the form itself because
                // _Form_Was_Closed__By__button_with_X is set.
                e.Cancel = true;
            }
        }

        /*
         * Timer-event: Blinking left side of start button
         */
        private void FormLoad_Blinky__timer_Tick(object sender, EventArgs e)
        {
            // This toggles between the original colour and the system Control colour, which is the
            // form background, so the text vanishes every other tick. At 500 ms per tick, one
            // blink takes 1 s.
            Start__button.ForeColor = _Start_Calibration__button__Original_ForeColor == Start__button.ForeColor ? Color.FromName("Control") : _Start_Calibration__button__Original_ForeColor;
        }

        /*
         * Blinking left side of label
         */
        private void Blink_Label(Label Label)
        {
            // This is the same toggle for a step label. The label can be left in either state when
            // blinking stops, so callers reset ForeColor afterwards.
            Label.ForeColor = Label.ForeColor == _Step__label__Original_ForeColor ? Color.FromName("Control") : _Step__label__Original_ForeColor;
        }

        /*
         * Reset values before User starts a new auto-calibration.
         */
        private void Reset_Class_data_members()
        {
            Calibration_Succeed = false;
            _Calibration_Cancelled_By_User = false;

            _Detail_data__Of__Current_step = null;

            _Current_Step = AUTO_CALIBRATION_STEP.INITIALIZATION;
            _Status__Of__Current_Step = AUTO_CALIBRATION_STATUS.UNKNOWN;

            /*
             * Vars used for the AutoCalibration_Result__Form form.
             */
            _Fine_Sine_offset_Before = Encoder.FineSineOffset;
            _Fine_Cosine_offset_Before = Encoder.FineCosineOffset;
            _Medium_Sine_offset_Before = Encoder.MediumSineOffset;
            _Medium_Cosine_offset_Before = Encoder.MediumCosineOffset;
            _Coarse_Sine_offset_Before = Encoder.CoarseSineOffset;
            _Coarse_Cosine_offset_Before = Encoder.CoarseCosineOffset;
            _LANLEBEX_Before = Encoder.LANLEBEX;
            _MAA_Before = Encoder.MAA;
        }

        /*
         * Set GUI as when form opens for the 1st time
         */
        private void Reset_GUI()
        {
            Result__button.Enabled = false;

            Status__label.Text = null;
            Status__label.Visible = true;
            Status__label.ForeColor = _Status__label__Original_ForeColor;

            Start__button.ForeColor = _Start_Calibration__button__Original_ForeColor;

            NoiseTest__label.Enabled = false;
            Accuracy_calibration__label.Enabled = false;
            LANLEBEX_MAA__label.Enabled = false;

            NoiseTest__pictureBox.Image = null;
            Accuracy_calibration__pictureBox.Image = null;
            LANLEBEX_MAA__pictureBox.Image = null;
        }

        /*
         * Horizontal Centered the Status label
         */
        private void Set__StatusLabel_Location__In_Center()
        {
            // AutoSize makes the label width follow its text, so this must run after each text
            // change. Example: a group box 469 wide and a label 89 wide give X = (469 - 89) / 2 =
            // 190.
            Status__label.Location = new Point((Status__label.Parent.Size.Width - Status__label.Size.Width) / 2, Status__label.Location.Y);
        }

        private void Abort__button_Click(object sender, EventArgs e)
        {
            Abort__button.Enabled = false;

            // This only raises the flag; a polling loop sees it on its next pass. Abort stays
            // disabled, so it can be pressed once per run.
            _Calibration_Cancelled_By_User = true;
        }

        /*
         * User clicked "Start" Calibration.
         */
        private void Start__button_Click(object sender, EventArgs e)
        {
            Boolean Calibration_Succeeded;
            UInt32 n;

            // These writes run on every Start click, including the click that only resets the GUI
            // for a restart. They happen before Reset_Class_data_members takes the before-values
            // snapshot.
            if (Encoder.MASTER_type.Contains(@"VLP-25"))
                Encoder.QR__Burn_Parameter<Int32>((Byte)3, 0, false);

            if (Encoder.MASTER_type.Contains(@"VLP-25"))
                Encoder.QR__Burn_Parameter<Int32>((Byte)4, 0, false);

            if (Encoder.MASTER_type.Contains(@"VLP-25"))
                Encoder.QR__Burn_Parameter<Int32>((Byte)0, 0, false);

            if (Encoder.MASTER_type.Contains(@"VLP-25"))
                Encoder.QR__Burn_Parameter<Int32>((Byte)1, 0, false);

            if (Encoder.MASTER_type.Contains(@"VLP-25"))
                Encoder.QR__ReadParametersToRAM(false);

            Reset_Class_data_members();

            /*
             * User wants to restart the calibration process.
             * Don't reset the whole GUI here because we want X/V to remain as they are from last calibration,
             * so user will be able to check which step perform what action.
             */
            if (_Restore__MAKE_SURE_SHAFT_IS_STANDING_STILL == true)
            {
                _Restore__MAKE_SURE_SHAFT_IS_STANDING_STILL = false;

                Reset_GUI();

                Start__button.Text = "Start";
                Status__label.Text = str__MAKE_SURE_SHAFT_IS_STANDING_STILL;
                Set__StatusLabel_Location__In_Center();

                FormLoad_Blinky__timer.Start(); // Blinking effect on Start button from this point.
                return;
            }

            /*
             * At this point User asked to start the calibration.
             */
            _Restore__MAKE_SURE_SHAFT_IS_STANDING_STILL = true;

            FormLoad_Blinky__timer.Stop();

            Reset_GUI();

            Start__button.Text = "Restart";
            // A disabled Start button is what FormClosing reads as a run in progress.
            Start__button.Enabled = false;
            Abort__button.Enabled = true;

            NoiseTest__label.Enabled = true;


            /**
             * We start with the Jitter steps (using hall-sensors feedback) first because GUI methods must be used.
             * Once the offset steps are started (using interpolator feedback), class members, as well as GUI methods (with SSiNCP object)
             * will be restricted to avoid contension between Foreground and Background threads.
             */

            /*
             * Optionally assign temporary jitter-limits to encoder object.
             * This ensures FW won't use the Factory's default jitter-limits for statuses' evaluation.
             * Only if user didn't specify otherwise...
             */
            n = 0;

            if (Temporary_Jitter_Limit__Fine != null || Temporary_Jitter_Limit__Coarse != null)
            {
                // This drops pending bytes so the next reply is not mixed with leftovers from
                // earlier traffic.
                Encoder.encoderBridge.DiscardInBuffer();
                Encoder.encoderBridge.DiscardOutBuffer();
                // All three limits are read with .Value, so Medium has to be set whenever Fine or
                // Coarse is.
                Encoder.Set_Temporary_Jitter_Limits(Temporary_Jitter_Limit__Fine.Value, Temporary_Jitter_Limit__Medium.Value, Temporary_Jitter_Limit__Coarse.Value);
            }

            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();

            while (true)
            {
                /*
                 * 100 mSec X 1,000 times = 100 Sec timeout.
                 */
                if (++n > 1000)
                {
                    Calibration_Succeeded = false;
                    NoiseTest__pictureBox.Image = Image.FromFile(_X_image);
                    break;
                }

                /*
                 * Calibration was cancelled locally by method Abort__button_Click();
                 */
                if (_Calibration_Cancelled_By_User == true)
                {
                    Calibration_Succeeded = false;
                    break;
                }

                // The worker takes the same lock, so calibrator commands from the two threads
                // never overlap.
                lock (this)
                {
                    _AutoCalibrator.SendSubCommand_0x01(AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST, // The last Jitter-step to perform
                                                        out _Current_Step,
                                                        out _Status__Of__Current_Step);
                }

                // Any status other than WORKING or NO_ERROR ends the jitter phase at once with a
                // red X.
                if ((_Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.WORKING)
                    && (_Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.NO_ERROR))
                {
                    Calibration_Succeeded = false;
                    NoiseTest__pictureBox.Image = Image.FromFile(_X_image);
                    break;
                }

                /*
                 * If the LAST Jitter-step was performed and completed without error.
                 */
                if ((AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST == _Current_Step)
                    && (_Status__Of__Current_Step == AUTO_CALIBRATION_STATUS.NO_ERROR))
                {
                    Calibration_Succeeded = true;
                    NoiseTest__pictureBox.Image = Image.FromFile(_V_image);
                    break;
                }

                System.Threading.Thread.Sleep(_Polling_Frequency);
                Application.DoEvents();
            }

            /*
             * If last Jitter-step could NOT be performed without error, no need to continue.
             */
            if (Calibration_Succeeded == false)
            {
                // This marks the failure on the row chosen from _Current_Step and still resets the
                // encoder.
                Display_Calibration_Result_and_Status(); // Display result for last Jitter-step.
            }
            else // go on to offset calibration      
            {
                Status__label.Text = str__ROTATE_SHAFT_CONTINUOUSLY;
                Set__StatusLabel_Location__In_Center();

                /*
                 * Start the Timer of GUI
                 */
                GUI__timer.Start();

                /*
                 * Set & Start the Background thread.
                 */
                Calibration__backgroundWorker.RunWorkerAsync();
            }
        }


        /*
         * Background worker
         */
        private void Calibration__backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            UInt32 n;

            n = 0;

            while (true)
            {
                /*
                 * 100 mSec X 1,000 times = 100 Sec timeout.
                 */
                if (++n == 1000)
                {
                    return; // Calibration has failed. Expect a null _Current_Step at Foreground thread.
                }

                /*
                 * Calibration was cancelled locally by method Abort__button_Click();
                 */
                if (_Calibration_Cancelled_By_User == true)
                {
                    return; // Calibration has failed. Expect a null _Current_Step at Foreground thread.
                }

                /*
                 * Polling encoder until Calibration was finished.
                 * Using class-members to avoid contension with Foreground thread, due to sharing of SSiNCP object.
                 */
                lock (this)
                {
                    _AutoCalibrator.SendSubCommand_0x01(AUTO_CALIBRATION_STEP.FINISH,
                                                        out _Current_Step,
                                                        out _Status__Of__Current_Step);
                }

                /*
                 * We're still in accuracy step.
                 */
                if ((int)_Current_Step < 7)
                {
                    System.Threading.Thread.Sleep(_Polling_Frequency);
                    continue; // Not really needed, but keep for clarity.
                }

                /*
                 * Calibration has failed. Expect a null _Current_Step at Foreground thread.
                 */
                if ((_Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.WORKING)
                    && (_Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.NO_ERROR))
                {
                    return;
                }

                /*
                 * Calibration successfully completed.
                 * Expect class-member tp receive the step who performed calibration. 
                 */
                if (AUTO_CALIBRATION_STEP.FINISH == _Current_Step)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(_Polling_Frequency);
                    continue;
                }
            }

            // This is the only place Calibration_Succeed becomes true. It is written on the worker
            // thread and read on the UI thread only after RunWorkerCompleted.
            Calibration_Succeed = true;
        }

        /*
         * Background worker: done
         */
        private void Calibration__backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            GUI__timer.Stop(); // Stop step's label & picture-boxes blinking.

            Abort__button.Enabled = false; // Calibration may not be aborted anymore.
            Status__label.Text = null;
            Status__label.Visible = true;

            /*
             * An exception was raised by Calibration__backgroundWorker_DoWork event.
             */
            if (e.Error != null)
            {
                MessageBox.Show("Calibration failed", "Auto-calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Start is enabled before Close so that FormClosing does not treat the form as
                // mid-run and cancel the close.
                Start__button.Enabled = true;
                Close();
                return;
            }
            else
            {
                Display_Calibration_Result_and_Status();
            }
        }

        /*
         * 
         * If you altered this function, don't forget to alter the same function at app's main form code.
         * 
         */
        private void Display_Calibration_Result_and_Status()
        {
            Abort__button.Enabled = false;
            CommandStatus txID__CommandStatus;
            String rxID__DebugText;
            UInt32 rxID__ErrorCode;

            Label blinking__Label = null;
            PictureBox blinking__PictureBox = null;

            // This picks the row whose label and picture show the outcome. Amplitude and offset
            // steps share the offsets row; LANLEBEX_MAA and FINISH share the last row.
            switch (_Current_Step)
            {
                case AUTO_CALIBRATION_STEP.INITIALIZATION:
                case AUTO_CALIBRATION_STEP.FINE_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.MEDIUM_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST:
                    blinking__Label = NoiseTest__label;
                    blinking__PictureBox = NoiseTest__pictureBox;
                    break;

                case AUTO_CALIBRATION_STEP.FINE_AMP:
                case AUTO_CALIBRATION_STEP.MEDIUM_AMP:
                case AUTO_CALIBRATION_STEP.COARSE_AMP:
                case AUTO_CALIBRATION_STEP.FINE_OFFSETS:
                case AUTO_CALIBRATION_STEP.MEDIUM_OFFSETS:
                case AUTO_CALIBRATION_STEP.COARSE_OFFSETS:
                    blinking__Label = Accuracy_calibration__label;
                    blinking__PictureBox = Accuracy_calibration__pictureBox;
                    break;

                case AUTO_CALIBRATION_STEP.LANLEBEX_MAA:
                case AUTO_CALIBRATION_STEP.FINISH:
                    blinking__Label = LANLEBEX_MAA__label;
                    blinking__PictureBox = LANLEBEX_MAA__pictureBox;
                    break;

                // For a step value outside the known ones, the form closes with a warning and no
                // reset is sent.
                default:
                    MessageBox.Show("Internal error\nRestart calibration", "Auto-calibration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Start is enabled before the Close that follows, so that the close is not
                    // cancelled.
                    Start__button.Enabled = true;
                    Close();
                    return;
            }

            /*
             * Stop blinking label o px with result.
             */
            blinking__Label.ForeColor = _Step__label__Original_ForeColor;

            if (Calibration_Succeed == true)
            {
                blinking__PictureBox.Image = Image.FromFile(_V_image); // Show green V in lbl's Step pbx.
            }
            else
            {
                // A cancelled run leaves the step's picture empty rather than showing an X.
                if (_Calibration_Cancelled_By_User == false)
                {
                    blinking__PictureBox.Image = Image.FromFile(_X_image); // Show red X in lbl's Step pbx.
                }
            }

            /*
             * Gather vital details before encoder is being reseted.
             */
            if ((Calibration_Succeed == false)
                && (_Calibration_Cancelled_By_User == false))
            {
                Status__label.Text = str__COLLECTING_FAILURE_DATA;
                Set__StatusLabel_Location__In_Center();
                // Data is collected only for an uncancelled failure, which is also the only case
                // that opens Recommendation_Form.
                _Detail_data__Of__Current_step = _AutoCalibrator.CollectCalibrationData(_Current_Step);
            }

            Status__label.Text = str__WAIT_UNTIL_RESET;
            Set__StatusLabel_Location__In_Center();

            // Disabling the whole form blocks clicks while the encoder resets. The 2 s sleep below
            // runs on the UI thread.
            Enabled = false; // Prevent more commands being sent to encoder
            if (Encoder.SpecialSoftwareReset_Only_QQQQQ(out txID__CommandStatus,
                                                        out rxID__DebugText,
                                                        out rxID__ErrorCode) == false)
            {
                MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                Application.Exit();
            }
            System.Threading.Thread.Sleep(2000); // Stay away from encoder when its reset._mode
            if (Encoder.Connect__RALROTRA(true) == false)
            {
                MessageBox.Show("Re-connection failed");
            }
            Enabled = true;

            /*
             * [E] If process was cancelled, there's no need to show form of results nor recommendations
             */
            if (_Calibration_Cancelled_By_User == true)
            {
                if (_Calibration_Cancelled_By_User == true)
                {
                    Status__label.Text = str__CALIBRATION_WAS_CANCELLED;
                    Set__StatusLabel_Location__In_Center();
                }

                // Start must be enabled before the Close below. Otherwise FormClosing would see a
                // run in progress and cancel the close again.
                Start__button.Enabled = true;

                /*
                 * User closed this form prematurely:
                 *
                 *      (1) Calibration was cancelled, recommendations were not displayed 
                 */
                if (_Form_Was_Closed__By__button_with_X == true)
                {
                    Close();
                }

                return;
            }

            // The message embeds the Result button's caption, so renaming that button changes this
            // text.
            if (Calibration_Succeed == true)
            {
                Result__button.Enabled = true;

                Status__label.Text = "Successful calibration\n\nTo view results, press \"" + Result__button.Text + "\"";
                Status__label.ForeColor = _Succeed_Color;
            }
            else
            {
                Status__label.Text = "Calibration failed";
                Status__label.ForeColor = _Failed_Color;
            }
            Set__StatusLabel_Location__In_Center();

            /*
             * [F] If calibration didn't succeed, we offer assistance by opening a new form.
             */
            if (Calibration_Succeed == false)
            {
                Recommendation_Form Recommendation_Form = new Recommendation_Form
                {
                    Encoder = Encoder,
                    AutoCalibrator = _AutoCalibrator,
                    CalibrationProfile = CalibrationProfile,

                    Current_Step = _Current_Step,
                    Status__Of__Current_Step = _Status__Of__Current_Step,
                    Detail_data__Of__Current_step = _Detail_data__Of__Current_step
                };

                /*
                 * Optional Temporary Jitter limits (for use with AutoCalibrator). Otherwise use Factory limits.
                 */
                if (Temporary_Jitter_Limit__Fine != null || Temporary_Jitter_Limit__Coarse != null)
                {
                    // Medium is passed only in tri-speed mode; otherwise Recommendation_Form keeps
                    // its own value for it.
                    Recommendation_Form.Temporary_Jitter_Limit__Fine = new UInt32?(Temporary_Jitter_Limit__Fine.Value);
                    if (Encoder.TriSpeedMode == true)
                    {
                        Recommendation_Form.Temporary_Jitter_Limit__Medium = new UInt32?(Temporary_Jitter_Limit__Medium.Value);
                    }

                    Recommendation_Form.Temporary_Jitter_Limit__Coarse = new UInt32?(Temporary_Jitter_Limit__Coarse.Value);
                }

                // This view is modal, so Start is re-enabled only after it closes.
                Recommendation_Form.ShowDialog();
            }


            Start__button.Enabled = true;
        }

        /*
         * Timer-event: Blinking sub-step's labels
         */
        private void GUI__timer_Tick(object sender, EventArgs e)
        {
            switch (_Current_Step)
            {
                // The default shares the jitter cases, so FINISH and unknown steps change nothing
                // here.
                default:
                case AUTO_CALIBRATION_STEP.INITIALIZATION:
                case AUTO_CALIBRATION_STEP.FINE_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.MEDIUM_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST:                 // Doesn't matter, it has finished.
                    break;

                case AUTO_CALIBRATION_STEP.FINE_AMP:
                case AUTO_CALIBRATION_STEP.MEDIUM_AMP:
                case AUTO_CALIBRATION_STEP.COARSE_AMP:
                case AUTO_CALIBRATION_STEP.FINE_OFFSETS:
                case AUTO_CALIBRATION_STEP.MEDIUM_OFFSETS:
                case AUTO_CALIBRATION_STEP.COARSE_OFFSETS:
                    Accuracy_calibration__label.Enabled = true;
                    Blink_Label(Accuracy_calibration__label);
                    break;

                // Reaching LANLEBEX_MAA means the offsets part is done. Its row is marked with a V and
                // stops blinking while the last row starts.
                case AUTO_CALIBRATION_STEP.LANLEBEX_MAA:
                    Accuracy_calibration__label.ForeColor = _Step__label__Original_ForeColor;
                    Accuracy_calibration__pictureBox.Image = Image.FromFile(_V_image);

                    LANLEBEX_MAA__label.Enabled = true;
                    Blink_Label(LANLEBEX_MAA__label);
                    break;
            }
        }

        /*
         * User clicked View Results
         */
        private void Calibration_Result__button_Click(object sender, EventArgs e)
        {
            // The button is enabled only after success, and this repeats that check.
            if (Calibration_Succeed == true)
            {
                AutoCalibration_Result__Form AutoCalibration_Result__Form = new AutoCalibration_Result__Form();
                AutoCalibration_Result__Form.Encoder = Encoder;
                AutoCalibration_Result__Form.CalibrationProfile = CalibrationProfile;

                AutoCalibration_Result__Form.Fine_Sine_offset_Before = _Fine_Sine_offset_Before;
                AutoCalibration_Result__Form.Fine_Cosine_offset_Before = _Fine_Cosine_offset_Before;
                AutoCalibration_Result__Form.Medium_Sine_offset_Before = _Medium_Sine_offset_Before;
                AutoCalibration_Result__Form.Medium_Cosine_offset_Before = _Medium_Cosine_offset_Before;
                AutoCalibration_Result__Form.Coarse_Sine_offset_Before = _Coarse_Sine_offset_Before;
                AutoCalibration_Result__Form.Coarse_Cosine_offset_Before = _Coarse_Cosine_offset_Before;
                AutoCalibration_Result__Form.LANLEBEX_Before = _LANLEBEX_Before;
                AutoCalibration_Result__Form.MAA_Before = _MAA_Before;

                AutoCalibration_Result__Form.ShowDialog();
            }
        }

        private void FullRotationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the selection raises CheckedChanged on both buttons. Returning for the
            // unchecked one makes the flag update run once per change.
            if (((RadioButton)sender).Checked == false)
            {
                return;
            }

            Update_AutoCalibration_Flag_2();
        }

        private void SpecificRotationRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // This is the same once-per-change guard as in the full-rotation handler.
            if (((RadioButton)sender).Checked == false)
            {
                return;
            }

            Update_AutoCalibration_Flag_2();
        }

        /*
         * User changed measurment range mode
         */
        private void Update_AutoCalibration_Flag_2()
        {
            Byte AutoCalibration_Flags_02;

            AutoCalibration_Flags_02 = 0;

            /*
             * Only if specific range has been selected, else always do full-rotation.
             */
            if (SpecificRotationRadioButton.Checked == true)
            {
                // The result is 0 for full rotation. Example: a limited section with amplitude and
                // offset steps enabled and LANLEBEX_MAA off gives 1 + 2 = 3; all three enabled give 7.
                if (_AutoCalibration_Cfg.bit_04__FINE_AMP_EN || // Fine OR 
                    _AutoCalibration_Cfg.bit_05__MEDIUM_AMP_EN || // Medium OR
                    _AutoCalibration_Cfg.bit_06__COARSE_AMP_EN) // Coarse
                {
                    ++AutoCalibration_Flags_02; // Set bit #24.0
                }

                if (_AutoCalibration_Cfg.bit_07__FINE_OFFSETS_EN || // Fine OR 
                    _AutoCalibration_Cfg.bit_08__MEDIUM_OFFSETS_EN || // Medium OR
                    _AutoCalibration_Cfg.bit_09__COARSE_OFFSETS_EN) // Coarse
                {
                    AutoCalibration_Flags_02 += 2; // Set bit #24.1
                }

                if (_AutoCalibration_Cfg.bit_10__LANLEBEX_MAA_EN)
                {
                    AutoCalibration_Flags_02 += 4; // Set bit #24.2
                }
            }

            /*
             * Update FW only if encoder's flags have CHANGED
             */
            if (AutoCalibration_Flags_02 == Encoder.QR__AutoCalibration_Flags__02)
                return;

            Boolean Burn_NVM = true;
            String txID_DebugText;
            UInt32 n; Int32 SoftwareResetDelay;

            /*
             * Send new AutoCalibration_Flags__02 to encoder 
             */
            Encoder.QR__Burn_Parameter<Byte>("Auto_Calibration_Flags_2",
                                             AutoCalibration_Flags_02,
                                             out txID_DebugText,
                                             Burn_NVM);

            /*
             * In rare conditions, user could change mode so quickly that encoder results with an error.
             * Thus we must adhere to software-ready time:
             *
             *      VLH   - 3.2 sec
             *      VLP   - 2.1 sec
             *      Other - 2.1 sec
             */
            SoftwareResetDelay = Encoder.MASTER_type.Contains("VLH") == true ? 3000 : 2000;

            /*
             * We really need SW-reset to update time-outs in trident and Class.
             */
            for (n = 1; n <= 4; ++n)
            {
                CommandStatus txID_CommandStatus;
                String rxID_DebugText;
                UInt32 rxID_ErrorCode;

                Boolean Reset_Only = Encoder.SpecialSoftwareReset_Only_QQQQQ(out txID_CommandStatus,
                                                                             out rxID_DebugText,
                                                                             out rxID_ErrorCode);
                System.Threading.Thread.Sleep(SoftwareResetDelay); // Fixes intermittent error on QR__AutoCalibration_Flags__02

                if (Reset_Only == true)
                {
                    break;
                }
                else
                {
                    if (n == 4)
                    {
                        MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                        Application.Exit();
                    }
                }
            }

            /*
             * If trident has it's dunky, re/connect...
             */
            for (n = 1; n <= 4; ++n)
            {
                Boolean Connected = Encoder.Connect__RALROTRA(true);

                if (Connected == true)
                {
                    break;
                }
                else
                {
                    if (n == 4)
                    {
                        MessageBox.Show("Error detected.\nPlease reconnect encoder and try again.\nIf problem persists, contact customer support.");
                        Close();
                    }
                }

                System.Threading.Thread.Sleep(1000);
            }

            /*
             * Flags read back from encoder differ from the ones sent.
             */
            if (Encoder.QR__AutoCalibration_Flags__02 != AutoCalibration_Flags_02)
            {
                MessageBox.Show("Error detected.\nPlease reconnect encoder and try again.\nIf problem persists, contact customer support.");
                Close();
            }
        }

    }
}
