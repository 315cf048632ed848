/*
 * Troubleshooting window opened after an auto-calibration step fails. The caller sets the step,
 * its failure status, the raw detail bytes and the encoder, calibrator and profile objects, then
 * opens it. On load the status, and for timeouts the step, picks a fixed recommendation text. The
 * Detailed data button sends the same state to one handler per step family. Each handler parses
 * the bytes through the calibrator, checks the values against encoder limits and opens a text,
 * offsets or LANLEBEX window, or a message box when parsing fails or the status does not fit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuateTec.EEE_C__Auto_Calibration {
    public class Recommendation_Form : Form {
        /// <summary>
        /// Source of the jitter, offset, radius and inter-channel limits and of the tri-speed flag;
        /// the jitter, offsets and LANLEBEX handlers read it without a null check, so it must be
        /// set before the button is pressed for those steps.
        /// </summary>
        internal SSiNCP Encoder = null;
        /// <summary>
        /// Parses Detail_data__Of__Current_step in every detail handler, so it is needed for any
        /// status other than feature-disabled and timeout.
        /// </summary>
        internal QR__AutoCalibration.QR__AutoCalibrator AutoCalibrator = null;
        /// <summary>
        /// Its K converts counts to millivolts in the offsets texts, and it is passed on to the
        /// offsets window.
        /// </summary>
        internal CalibrationProfile CalibrationProfile = null;

        /// <summary>
        /// Step and status together choose both the recommendation text on load and the detail
        /// handler, so both must be set before the form is shown.
        /// </summary>
        internal AUTO_CALIBRATION_STEP Current_Step;
        internal AUTO_CALIBRATION_STATUS Status__Of__Current_Step;
        /// <summary>
        /// Handed unchanged to the calibrator's Parse_* method that matches the step; its layout is
        /// whatever that parser expects.
        /// </summary>
        internal byte[] Detail_data__Of__Current_step = null;

        /// <summary>
        /// Settable only from outside: a non-null value replaces the encoder's stored jitter
        /// maximum in the detail message, while null keeps the encoder value.
        /// </summary>
        internal uint? Temporary_Jitter_Limit__Fine { private get; set; } = null;
        internal uint? Temporary_Jitter_Limit__Medium { private get; set; } = null;
        internal uint? Temporary_Jitter_Limit__Coarse { private get; set; } = null;

        /// <summary>
        /// Shared tail lines, so every recommendation ends with the same wording.
        /// </summary>
        private const string str__THEN_RESTART_CALIBRATION = "Then restart calibration";
        private const string str__CONTACT_DALLEREL = "Contact Dallerel";

        private System.ComponentModel.IContainer components = null;
        private Button Detailed_Data__button;
        private Label Recommendation__label;
        private Label Press_DetailledDataButton__label;
        private Label label1;
        private Label label2;
        private GroupBox groupBox1;

        public Recommendation_Form(){
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form first loads; the switch below reads Status__Of__Current_Step, so a
        /// failure status must already be set.
        /// </summary>
        private void Recommendation_Form_Load(object sender, EventArgs e) {
            this.ShowIcon = false;

            MinimizeBox = false;
            MaximizeBox = false;

            this.FormBorderStyle = FormBorderStyle.Fixed3D;

            this.Text = "Auto-calibration Troubleshooter";

            switch( this.Status__Of__Current_Step) {
                case AUTO_CALIBRATION_STATUS.FINISHED:
                // A step that is still working or has finished is not a failure, so opening the
                // form with either status throws from the Load handler.
                case AUTO_CALIBRATION_STATUS.WORKING: throw new Exception($"Recommendation: illegal status of the current step {this.Status__Of__Current_Step}.");
// status exceptions
                case AUTO_CALIBRATION_STATUS.FAILED_FEATURE_DISABLED:
                    this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_TIMEOUT:
                    // A timeout in warm-up or in any fine-channel step gets the support hint; in
                    // any other step it is treated as the shaft not turning. For example,
                    // MEDIUM_OFFSETS timing out asks the user to rotate the shaft.
                    switch(this.Current_Step) {
                        case AUTO_CALIBRATION_STEP.WARMUP:
                        case AUTO_CALIBRATION_STEP.FINE_JITTER_TEST:
                        case AUTO_CALIBRATION_STEP.FINE_AMP:
                        case AUTO_CALIBRATION_STEP.FINE_OFFSETS:
                            this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                            break;
                        default:
                            this.Recommendation__label.Text = "Make sure the shaft is rotated during the calibration process\n" + str__THEN_RESTART_CALIBRATION;
                            break;
                    }
                    break;

// actual errors
                case AUTO_CALIBRATION_STATUS.FAILED_NOMINAL_AMP_ERROR:
                    this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_RADII_LIMITS:
                    this.Recommendation__label.Text = 
                        "1. Correct mechanical installation\n" +
                        "2. Add or remove shims\n" +
                        str__THEN_RESTART_CALIBRATION;
                break;
                case AUTO_CALIBRATION_STATUS.FAILED_OFFSETES_LIMITS:
                    this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_ROUNDNESS:
                    this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_JITTER:
                    this.Recommendation__label.Text =
                        "1. Make sure shaft is standing still\n" +
                        "2. Improve grounding\n" +
                        str__THEN_RESTART_CALIBRATION;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_ANGLE_ADJUSTMENT_ERROR:
                    this.Recommendation__label.Text =
                        "Slow down the rotation speed\n" +
                        str__THEN_RESTART_CALIBRATION;
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_INTERCHANNEL_ERROR:
                    this.Recommendation__label.Text = str__CONTACT_DALLEREL;
                    break;
                // A status not listed here leaves the label at its designer text and only pops a
                // trace box.
                default:                    
                    MessageBox.Show($"form load\n{this.Status__Of__Current_Step}", "Debug trace");
                    break;
            }
        }

        /// <summary>
        /// The button is disabled while the modal detail windows run and is enabled again once
        /// Display_Details_Data returns; if that call throws, the button stays disabled.
        /// </summary>
        private void Detailed_Data__button_Click(object sender, EventArgs e) {
            this.Detailed_Data__button.Enabled = false;
            this.Display_Details_Data();
            this.Detailed_Data__button.Enabled = true;
        }

        /// <summary>
        /// Feature-disabled and timeout are handled first, for every step, with a plain text
        /// window. Only after them does the step choose a handler, and each handler checks again
        /// for the statuses it can explain.
        /// </summary>
        private void Display_Details_Data(){
            if (this.Status__Of__Current_Step == AUTO_CALIBRATION_STATUS.FAILED_FEATURE_DISABLED){
                new Autocalibration_TextFailureData__Form(){
                    Issue_description = "Feature disabled",
                    Data_For_Dallerel_Support = $"{this.Current_Step} failed with status {this.Status__Of__Current_Step}"
                }.ShowDialog();
                return;
            }
            if (AUTO_CALIBRATION_STATUS.FAILED_TIMEOUT == this.Status__Of__Current_Step){
                new Autocalibration_TextFailureData__Form(){
                    Issue_description = "Auto-calibration timed out",
                    Data_For_Dallerel_Support = $"{this.Current_Step} failed with status {this.Status__Of__Current_Step}"
                }.ShowDialog();
                return;
            }
            // Each group of three channel steps shares one handler, which picks the
            // channel-specific limits itself.
            switch( this.Current_Step) {
                case AUTO_CALIBRATION_STEP.FINE_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.MEDIUM_JITTER_TEST:
                case AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST:
                    this.Handle_Jitter_Failure();
                    break;
                case AUTO_CALIBRATION_STEP.FINE_AMP:
                case AUTO_CALIBRATION_STEP.MEDIUM_AMP:
                case AUTO_CALIBRATION_STEP.COARSE_AMP:
                    this.Handle_DigitalPotentiometer_Failure();
                    break;
                case AUTO_CALIBRATION_STEP.FINE_OFFSETS:
                case AUTO_CALIBRATION_STEP.MEDIUM_OFFSETS:
                case AUTO_CALIBRATION_STEP.COARSE_OFFSETS:
                    this.Handle_OffsetsCalibration_Failure();
                    break;
                case AUTO_CALIBRATION_STEP.LANLEBEX_MAA:
                    this.Handle_LANLEBEX_MAA_Failure();
                    break;
               // WARMUP and any step not listed reach here and get only a trace box.
               default:                    
                    MessageBox.Show($"Wrong step {this.Current_Step}.\nStatus {this.Status__Of__Current_Step}", "Auto-calibration debug trap");
                    break;
            }
        }

        private void Handle_Jitter_Failure(){
            // Only FAILED_JITTER is parsed as jitter data; any other status gets a one-line
            // message box and returns before the parser is called.
            if (this.Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.FAILED_JITTER){
                MessageBox.Show($"Jitter {this.Current_Step} failed with status {this.Status__Of__Current_Step}");
                return;
            }
            // The three outputs are shown as returned.
            this.AutoCalibrator.Parse_JitterTest_Data( this.Detail_data__Of__Current_step, 
                                                           out ushort first_electrical_angle, 
                                                           out ushort positive, 
                                                           out ushort negative);
            // Total jitter is the sum of both directions. For example, positive 12 and negative 9
            // give 21 counts, which the text shows beside the limit.
            int jitter_counts = positive + negative;
            string channel = "WRONG";
            uint jitter_counts_limit = 0;
            switch( this.Current_Step) {
                case AUTO_CALIBRATION_STEP.FINE_JITTER_TEST:
                    channel = "Fine";
                    // A caller-set temporary limit wins over the encoder's stored maximum; for
                    // example, Temporary_Jitter_Limit__Fine = 40 reports 40 as the allowed jitter.
                    jitter_counts_limit = this.Temporary_Jitter_Limit__Fine == null ? this.Encoder.QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS : this.Temporary_Jitter_Limit__Fine.Value;
                   break;
                case AUTO_CALIBRATION_STEP.MEDIUM_JITTER_TEST:
                    channel = "Medium";
                    jitter_counts_limit = this.Temporary_Jitter_Limit__Medium == null ? this.Encoder.QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS : this.Temporary_Jitter_Limit__Medium.Value;
                     break;
                case AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST:
                    channel = "Coarse";
                    jitter_counts_limit = this.Temporary_Jitter_Limit__Coarse == null ? this.Encoder.QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS : this.Temporary_Jitter_Limit__Coarse.Value;
                   break;
                // An unexpected step leaves channel "WRONG" and limit 0, and after the trace box
                // the dialog below still opens with those values.
                default:
                    MessageBox.Show($"Wrong calibration step {this.Current_Step}", "Debug trap");
                    break;
            }

            // The user part states the verdict with the measured and allowed counts; the raw angle
            // and the directional counts go into the support part.
            new Autocalibration_TextFailureData__Form(){
                Issue_description = "Noise test failed\n" +
                    $"{channel} jitter is too big\n" +
                    $"Detected {channel} jitter is {jitter_counts} counts\n" +
                    $"Allowed jitter is {jitter_counts_limit} counts",
                Data_For_Dallerel_Support = 
                    $"First Electrical Angle {first_electrical_angle}\n" +
                    $"Positive counts {positive}\n" +
                    $"Negative counts {negative}",
            }.ShowDialog();
            
        }
        
        private void Handle_DigitalPotentiometer_Failure(){
            // Only FAILED_NOMINAL_AMP_ERROR is explained in detail; any other status in an
            // amplitude step falls back to the generic text from Unclear_Failure.
            if (AUTO_CALIBRATION_STATUS.FAILED_NOMINAL_AMP_ERROR == this.Status__Of__Current_Step){
                // After a successful parse, the last element of each array is shown, labelled as
                // the maximum amplitude and its potentiometer value, so the parser's ordering
                // decides which entry appears.
                if (!this.AutoCalibrator.Parse_Amplitudes_Data( this.Detail_data__Of__Current_step, out int[] amplitudes, out byte[] potentiometer_values)){
                    MessageBox.Show( "Auto-calibration failed.\n\n\n\n\n--------------------------------------------------\nAdditional data for Dallerel customer support:" +
                           $"\n{this.Current_Step} failed with status {this.Status__Of__Current_Step}." +
                            "\nFailed to parse amplitudes data.",
                               "Auto-calibration");
                }else MessageBox.Show(
                           "Auto-calibration failed.\n\n\n\n\n--------------------------------------------------\nAdditional data for Dallerel customer support:" +
                           $"\n{this.Current_Step} failed with status {this.Status__Of__Current_Step}." +
                           $"\nMax amplitude {amplitudes[amplitudes.Length - 1]}" + 
                           $"\nPotentiometer {potentiometer_values[potentiometer_values.Length - 1]}",
                               "Auto-calibration"
                       );
            }else MessageBox.Show( this.Unclear_Failure(), "Auto-calibration");
        }

        /// <summary>
        /// Explains radii, offset and roundness failures: it checks the status, parses the sine and
        /// cosine data, takes the channel's limits from the encoder, builds one issue text and
        /// opens the offsets window with the samples and radius limits.
        /// </summary>
        private void Handle_OffsetsCalibration_Failure(){
            // Placeholders stay in place if the step is not one of the three offset steps, so the
            // window then opens with "ILLEGAL STEP" and zero limits.
            string channel = "ILLEGAL STEP";
            uint max_amplitude = 0;
            // max_amplitude holds the offset limit, while limit_amplitude and min_amplitude hold
            // radius limits that are compared with squared radii, so the code treats them as
            // squared counts.
            uint limit_amplitude = 0; uint min_amplitude = 0;
            string issue = null;

            // Any other status gets the generic support text instead of the offsets window.
            if (this.Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.FAILED_RADII_LIMITS &&
                this.Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.FAILED_OFFSETES_LIMITS &&
                this.Status__Of__Current_Step != AUTO_CALIBRATION_STATUS.FAILED_ROUNDNESS
               ){
                MessageBox.Show(this.Unclear_Failure(), "Auto-calibration");
                return;
            }

            // A parse failure reports the step and status and returns, so the window never opens
            // without sample arrays.
            if (!this.AutoCalibrator.Parse_Offsets_Data(  this.Detail_data__Of__Current_step, 
                                                       out int[] sine, out int[] cosine, 
                                                       out uint max__radii__squared, out uint min__radii__squared, // squared to avoild sqrt
                                                       out int min__sine__offset, out int min__cosine__offset
                    )
            ){
                MessageBox.Show( "Auto-calibration failed.\n\n\n--------------------------------------------------\nAdditional data for Dallerel customer support:" +
                           $"\n{this.Current_Step} failed with status {this.Status__Of__Current_Step}." +
                            "\nFailed to parse offsets data.",
                               "Auto-calibration");
                return;
            }

            switch( this.Current_Step) {
                case AUTO_CALIBRATION_STEP.FINE_OFFSETS:
                    channel = "Fine";
                    max_amplitude = this.Encoder.QR__AutoCalibration_FINE_MAX_OFFSET;
                    limit_amplitude = this.Encoder.QR__AutoCalibration_FINE_MAX_RADIUS;
                    min_amplitude = this.Encoder.QR__AutoCalibration_FINE_MIN_RADIUS;
                    break;
                case AUTO_CALIBRATION_STEP.MEDIUM_OFFSETS:
                    channel = "Medium";
                    max_amplitude = this.Encoder.QR__AutoCalibration_MEDIUM_MAX_OFFSET;
                    limit_amplitude = this.Encoder.QR__AutoCalibration_MEDIUM_MAX_RADIUS;
                    min_amplitude = this.Encoder.QR__AutoCalibration_MEDIUM_MIN_RADIUS;
                    break;
                case AUTO_CALIBRATION_STEP.COARSE_OFFSETS:
                    channel = "Coarse";
                    max_amplitude = this.Encoder.QR__AutoCalibration_COARSE_MAX_OFFSET;
                    limit_amplitude = this.Encoder.QR__AutoCalibration_COARSE_MAX_RADIUS;
                    min_amplitude = this.Encoder.QR__AutoCalibration_COARSE_MIN_RADIUS;
                    break;
                default:
                    MessageBox.Show($"Wrong step {this.Current_Step} ", "Debug trap");
                    break;
            }

            // K feeds Functions.cnt_2_mV for every millivolt value shown below.
            double ka = this.CalibrationProfile.K;

            switch( this.Status__Of__Current_Step) {
                case AUTO_CALIBRATION_STATUS.FAILED_RADII_LIMITS:
                     // Both sides are squared, so the test needs no root; the root is taken only
                     // for display. For example, a squared minimum of 400 is shown as 20 counts
                     // converted to mV.
                     if (min__radii__squared < min_amplitude){
                        issue = channel + " offsets calibration failed\n"  +
                                $"{channel} amplitude is too low\n" +
                                $"Amplitude is {Functions.double_2_string(Functions.cnt_2_mV(Math.Sqrt(min__radii__squared), ka), "N2")} mV\n" +
                                $"Low limit is {Functions.double_2_string(Functions.cnt_2_mV(Math.Sqrt(min_amplitude), ka), "N2")} mV";
                    }
                    // This is checked after the low case, so when both radius limits are broken
                    // the too-high text replaces the too-low one.
                    if (max__radii__squared > limit_amplitude){
                        issue = channel + " offsets calibration failed\n" +
                                    $"{channel} amplitude is too high\n" +
                                    $"Amplitude is {Functions.double_2_string(Functions.cnt_2_mV(Math.Sqrt(max__radii__squared), ka), "N2")} mV\n" +
                                    $"High limit is {Functions.double_2_string(Functions.cnt_2_mV(Math.Sqrt(limit_amplitude), ka), "N2")} mV";
                    }                
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_OFFSETES_LIMITS:
                    // Offsets are compared by magnitude with the unsquared offset limit but shown
                    // with their sign.
                    if (Math.Abs( min__sine__offset) > max_amplitude){
                        issue = channel + " offsets calibration failed\n" +
                                $"{channel} Sine offset is too big\n" +
                                $"Offset is {Functions.double_2_string(Functions.cnt_2_mV( min__sine__offset, ka), "N2")} mV\n" +
                                $"Offset limit is {Functions.double_2_string(Functions.cnt_2_mV( max_amplitude, ka), "N2")} mV";                        
                    }
                    // A cosine violation overwrites a sine one when both exceed the limit.
                    if (Math.Abs( min__cosine__offset) > max_amplitude){
                        issue = channel + " offsets calibration failed\n" +
                                $"{channel} Cosine offset is too big\n" +
                                $"Offset is {Functions.double_2_string(Functions.cnt_2_mV( min__cosine__offset, ka), "N2")} mV\n" +
                                $"Offset limit is {Functions.double_2_string(Functions.cnt_2_mV( max_amplitude, ka), "N2")} mV";                        
                    }
                  break;
                // Roundness has no numeric limit here; the text names only the channel, and the
                // sine and cosine arrays passed on carry the detail.
                case AUTO_CALIBRATION_STATUS.FAILED_ROUNDNESS:
                    issue = channel + " offsets calibration failed\n" +
                            $"{channel} lissajous round error";
                    break;
                default:                    
                    issue = "ILLEGAL STATUS";
                    break;
            }
            // issue can stay null for a radii or offsets status when no test above is met; for
            // example, a squared radius exactly equal to a limit passes both strict comparisons.
            new AutoCalibration_Offsets__Form(){
                Channel_str = channel,
                Issue_description = issue,
                Sine = sine,
                Cosine = cosine,
                Radii_Max_Limit = limit_amplitude,
                Radii_Min_Limit = min_amplitude,
                CalibrationProfile = this.CalibrationProfile
            }.ShowDialog();
        }

        /// <summary>
        /// Explains failures of the LANLEBEX_MAA step, whose detail data holds per-channel EA
        /// arrays and two inter-channel errors. The status is checked before parsing, and the
        /// tri-speed flag then decides which errors are tested.
        /// </summary>
        private void Handle_LANLEBEX_MAA_Failure(){            
            string issue = null;

            bool TriSpeedMode = this.Encoder.TriSpeedMode;
            uint Coarse_Medium_Error_limit = this.Encoder.QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_1;
            // Without tri-speed mode there is no second channel pair, so its limit is 0 and only
            // the first limit is used.
            uint Medium_Fine_Error_limit = TriSpeedMode ? this.Encoder.QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_2 : 0;
            
            // Only angle-adjustment and inter-channel statuses go on to parsing; a timeout or any
            // other status shows a trace box and returns.
            switch( this.Status__Of__Current_Step) {
                case AUTO_CALIBRATION_STATUS.FAILED_TIMEOUT:
                    MessageBox.Show($"Step {this.Current_Step} failed with status {this.Status__Of__Current_Step}.", "Debug trap");
                    return;
                default:                    
                    if (this.Status__Of__Current_Step == AUTO_CALIBRATION_STATUS.FAILED_ANGLE_ADJUSTMENT_ERROR ||
                        this.Status__Of__Current_Step == AUTO_CALIBRATION_STATUS.FAILED_INTERCHANNEL_ERROR
                    ) break;
                    MessageBox.Show($"Step {this.Current_Step} failed with illegal status {this.Status__Of__Current_Step}.", "Debug trap");
                    return;
                }

            // The parser yields three EA arrays and two errors, all of which go to the LANLEBEX
            // window whatever the status.
            if (!this.AutoCalibrator.Parse_LANLEBEX_MAA_Data(  this.Detail_data__Of__Current_step,
                out int[] Fine_EA, out int[] Medium_EA, out int[] Coarse_EA,
                out uint Coarse_Fine_Error, out uint Medium_Fine_Error
            )){
                MessageBox.Show( "Auto-calibration failed.\n\n\n--------------------------------------------------\nAdditional data for Dallerel customer support:" +
                           $"\n{this.Current_Step} failed with status {this.Status__Of__Current_Step}." +
                            "\nFailed to parse LANLEBEX data.",
                               "Auto-calibration");
                return;
            }
            
            switch( this.Status__Of__Current_Step) {
                case AUTO_CALIBRATION_STATUS.FAILED_ANGLE_ADJUSTMENT_ERROR:
                    issue = $"LANLEBEX calibration failed with status {this.Status__Of__Current_Step}";
                    break;
                case AUTO_CALIBRATION_STATUS.FAILED_INTERCHANNEL_ERROR:
                    // In tri-speed mode each error is tested against its own limit and each broken
                    // one adds a line. For example, errors 30 and 12 against limits 25 and 15 give
                    // only the first line.
                    if (TriSpeedMode){
                        issue = "LANLEBEX / MAA calibration failed\n";
                        if (Coarse_Fine_Error > Coarse_Medium_Error_limit){
                            issue += $"Coarse-Medium error is too big: " + $"actual value is {Coarse_Fine_Error} counts, limit is {Coarse_Medium_Error_limit}";
                        }
                        if (Medium_Fine_Error > Medium_Fine_Error_limit){
                            // A separator is added only when both errors fail, so a single failure
                            // leaves no trailing blank line.
                            if (Coarse_Fine_Error > Coarse_Medium_Error_limit) issue += "\n";
                            issue += "Medium-Fine error is too big: " + $"actual value is {Medium_Fine_Error} counts, limit is {Medium_Fine_Error_limit}";
                        }
                    }else{
                        // In dual-speed mode only the first error is tested; if it is within its
                        // limit, issue stays null although the status was an inter-channel
                        // failure.
                        if (Coarse_Fine_Error > Coarse_Medium_Error_limit){
                            issue = "LANLEBEX calibration failed\n" +
                            "Coarse-Fine error is too big: " + $"actual value is {Coarse_Fine_Error} counts, limit is {Coarse_Medium_Error_limit} counts";
                        }
                    }
                    break;
                default:                    
                    issue = $"Step {this.Current_Step} failed with illegal status {this.Status__Of__Current_Step}.";
                break;
            }
            // TriSpeedMode is passed along with both errors and all three EA arrays, even when the
            // second error was not tested.
            new AutoCalibration_LANLEBEX__Form(){
                Issue_description = issue,
                TriSpeedMode = TriSpeedMode,
                Fine_EA = Fine_EA,
                Medium_EA = Medium_EA,
                Coarse_EA = Coarse_EA,
                InterChannel_1_Error = Coarse_Fine_Error,
                InterChannel_2_Error = Medium_Fine_Error,
            }.ShowDialog();
        }

        /// <summary>
        /// Generic fallback naming only the step and status, shared by the amplitude and offsets
        /// handlers for statuses they do not explain.
        /// </summary>
        private string Unclear_Failure() => 
            "Auto-calibration failed.\n\n\n\n\n--------------------------------------------------\nAdditional data for Dallerel customer support:" +
            $"\n{this.Current_Step} failed with status {this.Status__Of__Current_Step}";

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the Click handler of the Detailed data button and the form's Load
        /// handler are attached here, so both run only after InitializeComponent has run in the
        /// constructor.
        /// </summary>
        private void InitializeComponent() {
            this.Detailed_Data__button = new Button();
            this.Recommendation__label = new Label();
            this.Press_DetailledDataButton__label = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Detailed_Data__button
            // 
            this.Detailed_Data__button.Font = new Font("Calibri", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Detailed_Data__button.Location = new Point(539, 229);
            this.Detailed_Data__button.Margin = new Padding(7, 8, 7, 8);
            this.Detailed_Data__button.Name = "Detailed_Data__button";
            this.Detailed_Data__button.Size = new Size(109, 39);
            this.Detailed_Data__button.TabIndex = 3;
            this.Detailed_Data__button.Text = "Detailed data";
            this.Detailed_Data__button.UseVisualStyleBackColor = true;
            this.Detailed_Data__button.Click += new EventHandler(this.Detailed_Data__button_Click);
            // 
            // Recommendation__label
            // 
            this.Recommendation__label.AutoSize = true;
            this.Recommendation__label.Font = new Font("Calibri", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Recommendation__label.Location = new Point(14, 139);
            this.Recommendation__label.Margin = new Padding(4, 0, 4, 0);
            this.Recommendation__label.Name = "Recommendation__label";
            this.Recommendation__label.Size = new Size(89, 23);
            this.Recommendation__label.TabIndex = 34;
            this.Recommendation__label.Text = "Messages";
            // 
            // Press_DetailledDataButton__label
            // 
            this.Press_DetailledDataButton__label.AutoSize = true;
            this.Press_DetailledDataButton__label.Font = new Font("Calibri", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Press_DetailledDataButton__label.Location = new Point(14, 236);
            this.Press_DetailledDataButton__label.Margin = new Padding(4, 0, 4, 0);
            this.Press_DetailledDataButton__label.Name = "Press_DetailledDataButton__label";
            this.Press_DetailledDataButton__label.Size = new Size(397, 23);
            this.Press_DetailledDataButton__label.TabIndex = 35;
            this.Press_DetailledDataButton__label.Text = "Press \"Detailed data\" button for more information";
            this.Press_DetailledDataButton__label.TextAlign = ContentAlignment.TopCenter;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = SystemColors.Control;
            this.label1.Font = new Font("Calibri", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(7, 24);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(188, 23);
            this.label1.TabIndex = 36;
            this.label1.Text = "Auto-calibration failed";
            this.label1.TextAlign = ContentAlignment.TopCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Calibri", 14.25F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(14, 110);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(146, 23);
            this.label2.TabIndex = 37;
            this.label2.Text = "Recommendation";
            this.label2.TextAlign = ContentAlignment.TopCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(14, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(211, 62);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            // 
            // Recommendation_Form
            // 
            this.AutoScaleDimensions = new SizeF(10F, 23F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(661, 277);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Press_DetailledDataButton__label);
            this.Controls.Add(this.Recommendation__label);
            this.Controls.Add(this.Detailed_Data__button);
            this.Font = new Font("Calibri", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "Recommendation_Form";
            this.Text = "Recommendation_Form";
            this.Load += new EventHandler(this.Recommendation_Form_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
   }
}
