/*
 * Lets the user change display settings on the main analyzer form and adjust an encoder's three
 * digital potentiometer channels (Fine, Medium, Coarse). The constructor asks the encoder for its
 * potentiometer range and step, and decides whether firmware 3.8.5 functions or type-name patterns
 * govern support and UP/DOWN direction. Radio buttons pass channel, grid and offset-compensation
 * choices to the main form, some through a delegate the caller registers. UP/DOWN, Go to Limits
 * and Set keep cached per-channel byte values in step with commands sent to the encoder. Set also
 * packs the three bytes into one parameter word that is written to the encoder.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// The main form, encoder object and encoder type string from the constructor are used for the
    /// whole life of the form, and every handler reads and writes the same cached potentiometer
    /// fields.
    /// </summary>
    public class SettingsForm : System.Windows.Forms.Form
    {
        // Synchronisation with the main form.
        //
        private SSiAnalyzerForm TempSSiAnalyzerForm;

        // Granted by the caller.
        //
        private SSiNCP _Encoder;
        /// <summary>
        /// Read with Substring by the Ctrl+Alt+P handler and with Contains by the pre-3.8.5 support
        /// check.
        /// </summary>
        private string _EncoderType;

        // Required to avoid EncoderType classification by substring,
        // which is too weak.
        // The caller SHALL know exactly encoder type name,
        // else weak control might misfire.
        //
        private readonly string[] _PotentiometerDirectAction_Pattern;
        /// <summary>
        /// The direct list is searched first, so a type string that contains entries from both
        /// lists is classed as direct action.
        /// </summary>
        private readonly string[] _PotentiometerReversedAction_Pattern;

        // Controls.
        //
        private readonly bool _isReversePotentiometerAction;

        // Future controls.
        //
        private readonly bool _isPotentiometerSupported;
        /// <summary>
        /// Set only on the pre-3.8.5 constructor path, so it and _isPotentiometerSupported are
        /// never both true.
        /// </summary>
        private readonly bool _isPotentiometerSupported__By_Pre_3_8_5_FW;



        // Actual potentiometers values to adjust.
        //
        private byte _PotentiometerValue_Fine;
        /// <summary>
        /// The three cached values are filled from the encoder when shown, changed by one step per
        /// UP/DOWN press, and packed into the parameter word by Set.
        /// </summary>
        private byte _PotentiometerValue_Medium;
        private byte _PotentiometerValue_Coarse;

        // Limits of fine potentiometer to keep encoder,
        // which passed microscope test, always keeping microscope test.
        //
        private readonly byte _Potentiometer__Minimal_Physical_Available_Value;
        /// <summary>
        /// Comes from the encoder's resolution query, or from a fixed fallback when that query
        /// returns null.
        /// </summary>
        private readonly byte _Potentiometer__Maximal_Physical_Available_Value;
        // Zeros may require non zero in reality.
        //
        private readonly byte _Potentiometer__Step;

        // Specifies current potentiometer values should be checked,
        // nor physical, neither borders,
        // when adjusting them by UP / DOWN buttons.
        //
        // Implemented aimed at keeping encoder passed microscope test,
        // which first adjustment during assembly.
        //
        private bool _PotentiometerValue_Validate_Fine_Desired_Limits;
        /// <summary>
        /// Each limit is used only while _PotentiometerValue_Validate_Fine_Desired_Limits is true,
        /// and only the Fine channel is checked against them.
        /// </summary>
        private byte _PotentiometerValue_Fine_Minimal_Desired_Limit;
        /// <summary>
        /// The upper check stops UP once Fine is at or above this value, e.g. a limit of 40 lets 39
        /// go up but not 40.
        /// </summary>
        private byte _PotentiometerValue_Fine_Maximal_Desired_Limit;



        // Means hidden Amplitude Levels section shown manually by Ctrl+Alt+P.
        //
        private bool _Potentiometer_Already_Shown_by_Ctrl_Alt_P;






        // This is the callback, which the caller subscribed on,
        // to get alerted about change offset compensation.
        //
        private SSiAnalyzerForm__Set_OffsetsCompensation Call__SSiAnalyzerForm__Set_OffsetsCompensation;


        /// <summary>
        /// Disposed in Dispose; the designer code shown never fills it, so it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox Channel_groupBox;
        private System.Windows.Forms.RadioButton CoarseRadioButton;
        private System.Windows.Forms.RadioButton FineRadioButton;
        private System.Windows.Forms.GroupBox Grid_groupBox;
        private System.Windows.Forms.RadioButton GridOFFRadioButton;
        private System.Windows.Forms.RadioButton GridONRadioButton;
        private System.Windows.Forms.GroupBox OffsetCompensation_groupBox;
        private System.Windows.Forms.RadioButton MediumRadioButton;
        private System.Windows.Forms.GroupBox Potentiometer_groupBox;
        private System.Windows.Forms.Button PotentiometerSave_button;
        private System.Windows.Forms.Button Potentiometer_DOWN_button;
        private System.Windows.Forms.Button Potentiometer_UP_button;
        public System.Windows.Forms.Label Amplitude_Level__label;
        private System.Windows.Forms.Button Potentiometer_Go_to_Limits__button;
        private System.Windows.Forms.RadioButton OffsetsCompensation_OFF__radioButton;
        private System.Windows.Forms.RadioButton OffsetsCompensation_ON__radioButton;
        public System.Windows.Forms.Label PotentiometerValue_Coarse__label;
        public System.Windows.Forms.Label Potentiometer_Coarse_Label__label;
        public System.Windows.Forms.Label PotentiometerValue_Medium__label;
        public System.Windows.Forms.Label Potentiometer_Medium_Label__label;
        public System.Windows.Forms.Label PotentiometerValue_Fine__label;
        public System.Windows.Forms.Label Potentiometer_Fine_Label__label;
        public System.Windows.Forms.Label Potentiometer_Level__label;


        /// <summary>
        /// Cast to byte and passed as the action argument of Potentiometer_ChangeAnalogAmplitude.
        /// </summary>
        private enum Actions : byte
        {
            Up = 0,
            Down = 1,
            Save = 2,
            WRONG = 255,
        }

        /// <summary>
        /// Cast to byte as the channel argument of encoder calls; WRONG is what
        /// Potentiometer_getChannel returns when no channel radio button is checked.
        /// </summary>
        private enum Channels : byte
        {
            Fine = 0,
            Medium = 1,
            Coarse = 2,
            WRONG = 255,
        }



        /// <summary>
        /// Builds the controls first, then fixes everything that depends on the encoder: range,
        /// step and direction. The readonly fields can only be assigned here, so this work can't
        /// move to Load.
        /// </summary>
        public SettingsForm(SSiAnalyzerForm SSiAnalyzerForm,
                            SSiNCP Encoder, string EncoderType)
        {
            InitializeComponent();
            // Synchronisation with the main form.
            //
            TempSSiAnalyzerForm = SSiAnalyzerForm;

            // Granted by the caller.
            //
            _Encoder = Encoder;
            _EncoderType = EncoderType;


            // Required to avoid EncoderType classification by substring,
            // which is too weak.
            // The caller SHALL know exactly encoder type name,
            // else weak control might misfire.
            //
            _PotentiometerDirectAction_Pattern =
                                new string[] {
                                              "DS-58-16", "DS-70-64-3",
                                              "DS-90-64-3SHB0-S0-0E8",
                                              "DS-130-64-3"
                                             };

            _PotentiometerReversedAction_Pattern =
                                new string[] {
                                              "DF-40", "DF-58", "DF-60", "DF-100", "DF-150",
                                              "VLP-60", "VLX-60"
                                             };


            // Controls.
            //
            _Potentiometer__Minimal_Physical_Available_Value = 0;

            {
                byte TEMP__Step;

                // A null result means the encoder does not answer this query; a value gives the
                // maximum, and TEMP__Step is filled through the out parameter.
                byte? TEMP__Maximal_Value = Encoder.QuadRaw__ReadPotentiometerResolution(out TEMP__Step);
                if (TEMP__Maximal_Value != null)
                {
                    // A zero maximum is only reported and then stored anyway; later code divides
                    // by the step and compares against this maximum.
                    if (TEMP__Maximal_Value == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("ReadPotentiometerResolution() returns 0");
                    }

                    _Potentiometer__Maximal_Physical_Available_Value = (byte)TEMP__Maximal_Value;
                    _Potentiometer__Step = TEMP__Step;
                }
                else
                {
                    // Preserve old logic unchanged,
                    // in case when call isn't supported
                    // by pre FW 6 encoders.
                    //
                    _Potentiometer__Maximal_Physical_Available_Value = (Encoder.QuadRaw_supported || Encoder.Is_FW_6())
                                                                        ? (byte)64
                                                                        : (byte)127;
                    // With step 1 and the fallback maximum, Go to Limits sends 64 or 127 DOWN
                    // commands.
                    _Potentiometer__Step = 1;
                }
            }


            // Initially specifies, that settings SHALL be checked
            // when adjusting them by UP / DOWN buttons,
            // to get borders defined by caller:
            // Potentiometer_Go_to_Limits__button pressed
            // CASE: MV [3.0, 5.0] Volts on new analyzers, or
            // CASE: RANGE [2.1, 2.6] Vrms on Arena.
            //
            _PotentiometerValue_Validate_Fine_Desired_Limits = false;


            // Future controls.
            //
            _isPotentiometerSupported = false;
            // On firmware with the 3.8.5 functions, support and direction come from the encoder
            // itself. Otherwise they come from the firmware version and the type-name patterns.
            if (_Encoder.FW_3_8_5_Functionality__Supported)
            {
                _isPotentiometerSupported = _Encoder.DigitalPotentiometer__is_Supported();

                _isReversePotentiometerAction = _Encoder.SpecialFlags_bit_01__DigitalPotentiomer_Inversed;
            }
            else
            {
                // Passing a readonly field as an out argument is allowed only inside a
                // constructor. Both branches therefore assign _isReversePotentiometerAction before
                // the constructor returns.
                _isPotentiometerSupported__By_Pre_3_8_5_FW = IsPotentiometerSupported__By_Pre_3_8_5_FW(out _isReversePotentiometerAction);
            }
        }

        /// <summary>
        /// Runs once before the form is first shown. It sets which channels can be picked and
        /// whether the Amplitude Level section starts visible.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // The designer disables Medium by default, so it becomes selectable only in tri-speed
            // mode.
            MediumRadioButton.Enabled = _Encoder.TriSpeedMode;

            // The designer leaves both offset radio buttons unchecked, so this check raises the ON
            // handler and calls the registered delegate with true. Set_OffsetsCompensation must
            // therefore be called before the form loads.
            OffsetsCompensation_ON__radioButton.Checked = true;

            // This runs after the TriSpeedMode line, so FineOnly mode disables Medium even in
            // tri-speed mode.
            if (APMode.FineOnly == _Encoder.APMode)
            {
                MediumRadioButton.Enabled = CoarseRadioButton.Enabled = false;
            }


            if (_isPotentiometerSupported)
            {
                // The section is hidden when the encoder says it should not be shown to the
                // customer, even when the potentiometer is supported.
                if (!_Encoder.DigitalPotentiometer__is_Show_to_customer())
                {
                    Potentiometer_groupBox.Enabled =
                    Potentiometer_groupBox.Visible = false;

                    // The form shrinks by exactly the height that the Ctrl+Alt+P handler adds
                    // back, so hiding and showing stay balanced.
                    this.Height -= Potentiometer_groupBox.Height;

                    // Enable Ctrl+Alt+P, to
                    //       allow show digital potentiometer manually
                    //
                    KeyPreview = true;
                }
                else
                {
                    // Initially show Analoge Amplitude Level
                    Potentiometer_Display_Full_Data();

                    // Shows the Fine value because the designer starts with Fine checked.
                    Potentiometer_Level__label.Text = string.Format("{0}", _Encoder.Potentiometer__Fine_value);
                }
            }
            else
            {
                Potentiometer_groupBox.Enabled =
                Potentiometer_groupBox.Visible = false;

                this.Height -= Potentiometer_groupBox.Height;

                // Enable Ctrl+Alt+P, to
                //       allow show digital potentiometer manually
                //
                KeyPreview = true;
            }
        }

        /// <summary>
        /// Setting Checked raises CoarseRadioButton_CheckedChanged, so the main form's
        /// ChangeMode("Coarse") is called as a side effect.
        /// </summary>
        public void ChangeToCoarse()
        {
            CoarseRadioButton.Checked = true;
        }

        /// <summary>
        /// CheckedChanged fires on the button losing its check as well as on the one gaining it.
        /// The early return makes each channel switch reach the main form once, from the newly
        /// checked button.
        /// </summary>
        private void FineRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!FineRadioButton.Checked)
                return;


            TempSSiAnalyzerForm.ChangeMode("Fine");
            if (_isPotentiometerSupported)
            {
                // Perform real time renewal of Potentiometer_Level with selected channel.
                //
                if (_Encoder.QuadRaw_supported)
                {
                    // Only encoders with QuadRaw support are re-read on each switch; on others the
                    // level label shows the cached value from the last display or adjustment.
                    _PotentiometerValue_Fine = _Encoder.Potentiometer__Fine_value;
                }

                Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Fine);
            }
        }

        /// <summary>
        /// Same pattern as the Fine handler, for Medium.
        /// </summary>
        private void MediumRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!MediumRadioButton.Checked)
                return;

            TempSSiAnalyzerForm.ChangeMode("Medium");
            if (_isPotentiometerSupported)
            {
                // Perform real time renewal of Potentiometer_Level with selected channel.
                //
                if (_Encoder.QuadRaw_supported)
                {
                    _PotentiometerValue_Medium = _Encoder.Potentiometer__Medium_value;
                }

                Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Medium);
            }
        }

        /// <summary>
        /// Same pattern as the Fine handler, for Coarse.
        /// </summary>
        private void CoarseRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!CoarseRadioButton.Checked)
                return;

            TempSSiAnalyzerForm.ChangeMode("Coarse");
            if (_isPotentiometerSupported)
            {
                // Perform real time renewal of Potentiometer_Level with selected channel.
                //
                if (_Encoder.QuadRaw_supported)
                {
                    _PotentiometerValue_Coarse = _Encoder.Potentiometer__Coarse_value;
                }

                Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Coarse);
            }
        }

        /// <summary>
        /// Has no Checked test, so it fires both when ON is checked and when it is unchecked.
        /// GridChange therefore runs on every grid toggle; GridOFF has no handler of its own.
        /// </summary>
        private void GridONRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            TempSSiAnalyzerForm.GridChange();
        }





        /// <summary>
        /// Uses +=, so each call adds another subscriber, and all of them are invoked on every
        /// offset change.
        /// </summary>
        public void Set_OffsetsCompensation(SSiAnalyzerForm__Set_OffsetsCompensation Set_OffsetsCompensation)
        {
            Call__SSiAnalyzerForm__Set_OffsetsCompensation += Set_OffsetsCompensation;
        }

        private void OffsetsCompensation_ON__radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (OffsetsCompensation_ON__radioButton.Checked)
            {
                // Invoked directly, so a delegate must have been registered before either offset
                // button changes.
                Call__SSiAnalyzerForm__Set_OffsetsCompensation(true);
            }
        }

        private void OffsetsCompensation_OFF__radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (OffsetsCompensation_OFF__radioButton.Checked)
            {
                Call__SSiAnalyzerForm__Set_OffsetsCompensation(false);
            }
        }






        /// <summary>
        /// Reloads all three channels from the encoder, overwriting any cached UP/DOWN changes, and
        /// puts the Fine value in the level label as well.
        /// </summary>
        private void Potentiometer_Display_Full_Data()
        {
            _PotentiometerValue_Fine = _Encoder.Potentiometer__Fine_value;
            PotentiometerValue_Fine__label.Text = Potentiometer_Level__label.Text =
                                                  string.Format("{0}", _PotentiometerValue_Fine);

            _PotentiometerValue_Medium = _Encoder.Potentiometer__Medium_value;
            PotentiometerValue_Medium__label.Text = string.Format("{0}", _PotentiometerValue_Medium);

            _PotentiometerValue_Coarse = _Encoder.Potentiometer__Coarse_value;
            PotentiometerValue_Coarse__label.Text = string.Format("{0}", _PotentiometerValue_Coarse);
        }

        /// <summary>
        /// Used when support comes only from the type patterns. It hides every per-channel readout
        /// and the level label, and disables Go to Limits, leaving UP, DOWN and Set usable.
        /// </summary>
        private void Potentiometer_Display__Pre_3_8_5_FW__Data()
        {
            // Just hide some controls.
            //
            Potentiometer_Level__label.Visible = false;

            Potentiometer_Fine_Label__label.Visible = false;
            Potentiometer_Medium_Label__label.Visible = false;
            Potentiometer_Coarse_Label__label.Visible = false;

            PotentiometerValue_Fine__label.Visible = false;
            PotentiometerValue_Medium__label.Visible = false;
            PotentiometerValue_Coarse__label.Visible = false;

            // Ugly shortcut.
            //
            Potentiometer_Go_to_Limits__button.Enabled = false;
        }





        /// <summary>
        /// Handles Ctrl+Alt+P, which shows the hidden Amplitude Level section once. Only the key
        /// check passes through; this runs only while KeyPreview is set.
        /// </summary>
        private void SettingsForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt
                &&
                e.Control
                &&
                e.KeyCode == Keys.P)
            {
                // Compares the first three characters of the type string with "DL-".
                if (_EncoderType.Substring(0, "DL-".Length) == "DL-")
                {
                    // The DL encoder doesn't contain Potentiometer
                    // -   same problem as ( _isPotentiometerSupported && _isPotentiometerSupported__By_Pre_3_8_5_FW == false )
                    //
                    return;
                }

                // Keeps the form from growing a second time if the shortcut is pressed again.
                if (_Potentiometer_Already_Shown_by_Ctrl_Alt_P)
                {
                    // Already shown
                    return;
                }


                if (_isPotentiometerSupported)
                {
                    // Refreshes all values, then re-reads the checked channel so the level label
                    // matches the current channel, not always Fine.
                    Potentiometer_Display_Full_Data();

                    // To keep immediate update of hide value, do the code below

                    switch (Potentiometer_getChannel())
                    {
                        case Channels.Fine:
                            Potentiometer_Level__label.Text =
                                string.Format("{0}", _Encoder.Potentiometer__Fine_value);
                            break;
                        case Channels.Medium:
                            Potentiometer_Level__label.Text =
                                string.Format("{0}", _Encoder.Potentiometer__Medium_value);
                            break;
                        case Channels.Coarse:
                            Potentiometer_Level__label.Text =
                                string.Format("{0}", _Encoder.Potentiometer__Coarse_value);
                            break;
                        default:
                            // Reached only when no channel button is checked;
                            // Potentiometer_getChannel is called again here, so its own message
                            // also shows twice.
                            System.Windows.Forms.MessageBox.Show(
                                            string.Format("Wrong channel {0}", Potentiometer_getChannel()),
                                            "DEBUG TRAP");
                            break;
                    }
                }
                else if (_isPotentiometerSupported__By_Pre_3_8_5_FW)
                {
                    Potentiometer_Display__Pre_3_8_5_FW__Data();
                }
                else
                {
                    // Returns before the section is shown, so with neither kind of support the
                    // shortcut has no visible effect beyond this message.
                    System.Windows.Forms.MessageBox.Show("Digital potentiometer is not supported.");
                    return;
                }


                // Show hidden controls
                //
                Potentiometer_groupBox.Enabled =
                Potentiometer_groupBox.Visible = true;

                // Matches the Height reduction done in Load.
                this.Height += Potentiometer_groupBox.Height;

                _Potentiometer_Already_Shown_by_Ctrl_Alt_P = true;
            }
        }





        // Currently, used after customer press Potentiometer_Go_to_Limits__button
        //
        public void Configure_For_Validation_Desired_Limits_Of_Fine_Potentiometer
                                            (byte Minimal_Desired_Limit, byte Maximal_Desired_Limit)
        {
            // Turns on the Fine limit checks in Potentiometer_Channel_UP and
            // Potentiometer_Channel_DOWN. Medium and Coarse are not affected, and the two limits
            // are stored as given without comparing them.
            _PotentiometerValue_Validate_Fine_Desired_Limits = true;

            _PotentiometerValue_Fine_Minimal_Desired_Limit = Minimal_Desired_Limit;
            _PotentiometerValue_Fine_Maximal_Desired_Limit = Maximal_Desired_Limit;
        }






        /// <summary>
        /// Drives the checked channel to its physical bottom by sending one DOWN command for every
        /// step in the full range. It then sets the cached value to the minimum without reading it
        /// back, refreshes the level label and clears the plot.
        /// </summary>
        private void Potentiometer_Go_to_Limits__button_Click(object sender, EventArgs e)
        {
            // The two checks only show messages; when either fails, no command is sent and the
            // form stays as it was.
            if (!_Encoder.FW_3_8_5_Functionality__Supported)
            {
                System.Windows.Forms.MessageBox.Show("Encoder FW does not support this functionality.", "DEBUG TRAP");
                // Control bug
            }
            else if (!_Encoder.DigitalPotentiometer__is_Supported())
            {
                System.Windows.Forms.MessageBox.Show("Encoder does not support this functionality", "DEBUG TRAP");
                // Control bug
            }
            else
            {
                // Integer division, e.g. maximum 64 and step 1 give 64 commands; maximum 64 and
                // step 3 give 21.
                byte TEMP__Steps_Count =
                    (byte)(_Potentiometer__Maximal_Physical_Available_Value
                           /
                           _Potentiometer__Step);

                // Disabling the form keeps the user from pressing other controls while the loop
                // blocks the UI thread.
                Enabled = false;
                Cursor = Cursors.WaitCursor;


                // The channel is read once before the loop, so every DOWN command in the loop goes
                // to the same channel.
                Channels CurrentChannel = Potentiometer_getChannel();
                // Perform real time decrementation of Potentiometer_Level.
                //

                byte TEMP__Failures_Count = 0;

                // The loop does not stop on a failed command. It counts failures and reports them
                // once afterwards, e.g. 64 iterations at 15 ms each block for at least 960 ms.
                for (byte StepIndex = 1; StepIndex <= TEMP__Steps_Count; StepIndex++)
                {
                    if (!_Encoder.Potentiometer_ChangeAnalogAmplitude((byte)CurrentChannel,
                                                                      (byte)Actions.Down))
                    {
                        TEMP__Failures_Count++;
                    }


                    // Provide a possibility for value readjusting by FW.
                    //
                    System.Threading.Thread.Sleep(15);
                }

                if (TEMP__Failures_Count != 0)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to change analog amplitude");
                }


                switch (CurrentChannel)
                {
                    // The cached value is forced to the physical minimum even when some commands
                    // failed, so it then relies on the encoder having reached that minimum.
                    case Channels.Fine:
                        // Physical low limit
                        _PotentiometerValue_Fine = _Potentiometer__Minimal_Physical_Available_Value;
                        break;
                    case Channels.Medium:
                        // Physical low limit
                        _PotentiometerValue_Medium = _Potentiometer__Minimal_Physical_Available_Value;
                        break;
                    case Channels.Coarse:
                        // Physical low limit
                        _PotentiometerValue_Coarse = _Potentiometer__Minimal_Physical_Available_Value;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(
                                        string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                                      "Press OK to exit."),
                                        "DEBUG TRAP");
                        // Control bug.
                        return;
                }


                Cursor = Cursors.Default;
                Enabled = true;


                // Perform real time renewal of Potentiometer_Level with selected channel.
                //
                switch (CurrentChannel)
                {
                    // Shows the value just forced for the channel.
                    case Channels.Fine:
                        Potentiometer_Level__label.Text = _PotentiometerValue_Fine.ToString();
                        break;
                    case Channels.Medium:
                        Potentiometer_Level__label.Text = _PotentiometerValue_Medium.ToString();
                        break;
                    case Channels.Coarse:
                        Potentiometer_Level__label.Text = _PotentiometerValue_Coarse.ToString();
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(
                                        string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                                      "Press OK to exit."),
                                        "DEBUG TRAP");
                        // Control bug.
                        return;
                }

                {
                    string TEMP__Title;


                    // PRESERVE
                    //
                    TEMP__Title = TempSSiAnalyzerForm.LissajousForm.zedGraphControl.GraphPane.Title.Text;

                    // The plot title is read before the clear and written back after it, so the
                    // title stays the same across ClearLissajous.
                    TempSSiAnalyzerForm.LissajousForm.ClearLissajous();


                    // RESTORE
                    //
                    TempSSiAnalyzerForm.LissajousForm.zedGraphControl.GraphPane.Title.Text = TEMP__Title;
                }
            }
        }

        /// <summary>
        /// When the direction is reversed, UP sends the DOWN sequence, including its checks against
        /// lower limits.
        /// </summary>
        private void Potentiometer_UP_button_Click(object sender, EventArgs e)
        {
            if (_isReversePotentiometerAction)
            {
                Potentiometer_Channel_DOWN(); // reverse mechanical potentimeter actuation.
            }
            else
            {
                Potentiometer_Channel_UP();   // direct mechanical potentimeter actuation.
            }
        }

        /// <summary>
        /// Mirror of the UP handler: with reversed action, DOWN runs the UP sequence and its
        /// upper-limit checks.
        /// </summary>
        private void Potentiometer_DOWN_button_Click(object sender, EventArgs e)
        {
            if (_isReversePotentiometerAction)
            {
                Potentiometer_Channel_UP();   // reverse mechanical potentimeter actuation.
            }
            else
            {
                Potentiometer_Channel_DOWN(); // direct mechanical potentimeter actuation.
            }
        }






        /// <summary>
        /// Sends the Save action for the checked channel. When the encoder has a digital
        /// potentiometer, it also writes the cached value of that channel into its byte of the
        /// PotentiometerValues parameter and checks the read-back.
        /// </summary>
        private void PotentiometerSave_button_Click(object sender, EventArgs e)
        {
            Enabled = false;

            // SAVE
            //
            Channels TEMP__currentChannel = Potentiometer_getChannel();
            // A failed Save only shows a message; the parameter write below still runs.
            if (!_Encoder.Potentiometer_ChangeAnalogAmplitude((byte)TEMP__currentChannel,
                                                              (byte)Actions.Save))
            {
                System.Windows.Forms.MessageBox.Show("ERROR!!!!!!!!\n" +
                                                     "Save failed\n" +
                                                     "Potentiometer_ChangeAnalogAmplitude(save) failed");
            }


            if (_Encoder.DigitalPotentiometer__is_Supported())
            {

                // This starting value is replaced in every channel case that does not return.
                int TEMP__Value_Candidate = 0xffff;

                switch (TEMP__currentChannel)
                {
                    case Channels.Fine:
                        // Fine is bits 0-7. The mask keeps the other bytes and the OR puts in the
                        // new one, e.g. 0x00201510 with Fine 0x22 gives 0x00201522.
                        TEMP__Value_Candidate = (_Encoder.PotentiometerValues & unchecked((int)0xffffff00)) |
                                                (int)_PotentiometerValue_Fine;
                        break;
                    case Channels.Medium:
                        // The cast binds before the shift, and the shift before the OR. For
                        // example, 0x00201510 with Medium 0x30 gives 0x00200010 | 0x3000 =
                        // 0x00203010.
                        TEMP__Value_Candidate = (_Encoder.PotentiometerValues & unchecked((int)0xffff00ff)) |
                                                (int)_PotentiometerValue_Medium << 8;
                        break;
                    case Channels.Coarse:
                        // Coarse is bits 16-23, e.g. 0x00201510 with Coarse 0x05 gives 0x00051510.
                        TEMP__Value_Candidate = (_Encoder.PotentiometerValues & unchecked((int)0xff00ffff)) |
                                                (int)_PotentiometerValue_Coarse << 16;
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(
                                        string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                                      "Press OK to exit."),
                                        "DEBUG TRAP");
                        return;
                }

                // Writes the whole packed word, so the two channels not being saved are written
                // back with the values the encoder reported just before.
                if (!_Encoder.SetParametersToFlashAndRAM(Parameter.PotentiometerValues,
                                                         TEMP__Value_Candidate))
                {
                    System.Windows.Forms.MessageBox.Show("ERROR: failed to update parameter 0x" +
                                                         Parameter.PotentiometerValues.ToString("X"),
                                                         "DEBUG msg");
                }

                // The encoder's property is compared with the word that was written; a mismatch is
                // reported with both numbers in decimal.
                if (_Encoder.PotentiometerValues != TEMP__Value_Candidate)
                {
                    System.Windows.Forms.MessageBox.Show(
                        string.Format("ERROR:\n" +
                                      "Digital Potentiometer value was not updated.\n" +
                                      "\tDesired {0}\n" +
                                      "\tActual {1}",
                                      TEMP__Value_Candidate, _Encoder.PotentiometerValues),
                        "Digital Potentiometer");
                }

                // Perform backward sync of labels.
                // Potentiometer Value may not be updated straightly.
                // When customer presssed digital potentiometter actuation,
                // but not SET.
                //
                PotentiometerValue_Fine__label.Text = _PotentiometerValue_Fine.ToString();
                // The readout labels show the cached values, which can differ from what the
                // encoder holds if the write did not succeed.
                PotentiometerValue_Medium__label.Text = _PotentiometerValue_Medium.ToString();
                PotentiometerValue_Coarse__label.Text = _PotentiometerValue_Coarse.ToString();
            }


            Enabled = true; // Prevent unexpected during save VGA[Pos|Neg].


            {
                string TEMP__Title;



                // PRESERVE
                //
                TEMP__Title = TempSSiAnalyzerForm.LissajousForm.zedGraphControl.GraphPane.Title.Text;

                // Same title preserve and restore as in Go to Limits.
                TempSSiAnalyzerForm.LissajousForm.ClearLissajous();


                // RESTORE
                //
                TempSSiAnalyzerForm.LissajousForm.zedGraphControl.GraphPane.Title.Text = TEMP__Title;
            }
        }





        // DL encoder basic logic is equal to
        // "DS-90-64-3SHB0-S0-0E8" behaviour.
        //
        private bool IsPotentiometerSupported__By_Pre_3_8_5_FW(out bool isReversePotentiometerAction)
        {
            // Any firmware older than 3.8 counts as having no potentiometer, whatever its type
            // string.
            if (_Encoder.FirmwareVersion < 3.8)
            {
                isReversePotentiometerAction = false;
                return false;
            }

            // Each pattern is matched with Contains, so a type such as "DS-58-16-X" matches
            // "DS-58-16"; the first match wins.
            foreach (string LocalIterator_A in _PotentiometerDirectAction_Pattern)
            {
                if (_EncoderType.Contains(LocalIterator_A))
                {
                    isReversePotentiometerAction = false;
                    return true;
                }
            }

            foreach (string LocalIterator_B in _PotentiometerReversedAction_Pattern)
            {
                if (_EncoderType.Contains(LocalIterator_B))
                {
                    isReversePotentiometerAction = true;
                    return true;
                }
            }

            // A type that matches neither list counts as unsupported, with direct action.
            isReversePotentiometerAction = false;
            return false;
        }


        /// <summary>
        /// The three buttons are tested in order, and the first checked one decides the channel.
        /// WRONG comes back only after a message, when none is checked.
        /// </summary>
        private Channels Potentiometer_getChannel()
        {
            if (FineRadioButton.Checked)
                return Channels.Fine;
            if (MediumRadioButton.Checked)
                return Channels.Medium;
            if (CoarseRadioButton.Checked)
                return Channels.Coarse;

            System.Windows.Forms.MessageBox.Show(
                            string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                          "Press OK to exit."),
                            "DEBUG TRAP");

            // Control bug.
            //
            return Channels.WRONG;
        }


        private void Potentiometer_Channel_UP()
        {
            // The check passes while the value is below the physical maximum, e.g. with maximum
            // 64, 63 passes and 64 stops with a message.
            bool Validate_Physically_Ability_Perform_Value_UP(Channels CurrentChannel,
                                                              byte CurrentPotentiometerValue)
            {
                bool isSuccessful = CurrentPotentiometerValue < _Potentiometer__Maximal_Physical_Available_Value;
                if (!isSuccessful)
                {
                    // Expected
                    string Message_Caption =
                        string.Format("{0} digital potentiometer",
                                      CurrentChannel);

                    System.Windows.Forms.MessageBox.Show(
                        string.Format("{0} potentiometer already is {1}.",
                                      CurrentChannel, CurrentPotentiometerValue),
                        Message_Caption);
                }
                return isSuccessful;
            }
            // Reads the cached Fine field directly rather than a parameter, so it must run before
            // Fine is incremented.
            bool Validate_Fine_Maximal_Desired_Limit()
            {
                string Message_Caption = "Fine digital potentiometer";

                if (_PotentiometerValue_Fine >= _PotentiometerValue_Fine_Maximal_Desired_Limit)
                {
                    // Expected
                    System.Windows.Forms.MessageBox.Show("Setting limit reached.",
                                                         Message_Caption);
                    return false;
                }
                else
                {
                    return true;
                }
            }


            Channels TEMP__currentChannel = Potentiometer_getChannel();

            // When the encoder has no digital potentiometer, every check and cached update is
            // skipped, and the UP command below is still sent.
            if (_Encoder.DigitalPotentiometer__is_Supported())
            {
                // Perform real time incrementation of Potentiometer_Level.
                //
                switch (TEMP__currentChannel)
                {
                    case Channels.Fine:
                        if (!Validate_Physically_Ability_Perform_Value_UP(TEMP__currentChannel,
                                                                          _PotentiometerValue_Fine))
                        {
                            return;
                        }


                        // The physical check runs first, so at the maximum the user sees the
                        // physical message, not the limit message.
                        if (_PotentiometerValue_Validate_Fine_Desired_Limits &&
                            !Validate_Fine_Maximal_Desired_Limit())
                        {
                            return;
                        }



                        // A failed check returns above, so in that case no command is sent to the
                        // encoder.
                        _PotentiometerValue_Fine += _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Fine);
                        break;
                    case Channels.Medium:
                        if (!Validate_Physically_Ability_Perform_Value_UP(TEMP__currentChannel,
                                                                          _PotentiometerValue_Medium))
                        {
                            return;
                        }

                        _PotentiometerValue_Medium += _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Medium);
                        break;
                    case Channels.Coarse:
                        if (!Validate_Physically_Ability_Perform_Value_UP(TEMP__currentChannel,
                                                                          _PotentiometerValue_Coarse))
                        {
                            return;
                        }


                        _PotentiometerValue_Coarse += _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Coarse);
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(
                                        string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                                      "Press OK to exit."),
                                        "DEBUG TRAP");
                        return;
                }
            }


            // Do it anyway to follow external modification to potentimeters.
            //
            bool TEMP__isSuccessful = _Encoder.Potentiometer_ChangeAnalogAmplitude((byte)TEMP__currentChannel,
                                                                                   (byte)Actions.Up);
            // A failed command only shows a message; the cached value and label changed above keep
            // their new values.
            if (!TEMP__isSuccessful)
            {
                System.Windows.Forms.MessageBox.Show("ERROR!!!!\nChannel_UP failed");
            }
        }

        /// <summary>
        /// Mirror of Potentiometer_Channel_UP for the DOWN action: the same order of checks, cached
        /// update and then command.
        /// </summary>
        private void Potentiometer_Channel_DOWN()
        {
            bool Validate_Physically_Ability_Perform_Value_DOWN(Channels CurrentChannel,
                                                                byte CurrentPotentiometerValue)
            {
                // The subtraction is done in int, so it can't wrap around as a byte would, e.g.
                // value 0 and step 1 give -1, which fails against minimum 0.
                bool isSuccessful = (CurrentPotentiometerValue - _Potentiometer__Step) >=
                                    _Potentiometer__Minimal_Physical_Available_Value;
                if (!isSuccessful)
                {
                    // Expected
                    string Message_Caption = string.Format("{0} digital potentiometer", CurrentChannel);

                    System.Windows.Forms.MessageBox.Show(
                        string.Format("{0} potentiometer already is {1}",
                                      CurrentChannel, CurrentPotentiometerValue),
                        Message_Caption);
                }
                return isSuccessful;
            }
            bool Validate_Fine_Minimal_Desired_Limit()
            {
                string Message_Caption = "Fine digital potentiometer";

                // Also computed in int, e.g. Fine 20, step 1 and lower limit 20 give 19 < 20, so
                // DOWN stops one step before the value would drop below the limit.
                if ((_PotentiometerValue_Fine - _Potentiometer__Step) < _PotentiometerValue_Fine_Minimal_Desired_Limit)
                {
                    // Expected
                    System.Windows.Forms.MessageBox.Show("Settings limit reached.",
                                                         Message_Caption);
                    return false;
                }
                else
                {
                    return true;
                }
            }


            Channels TEMP__curr_Channel = Potentiometer_getChannel();

            // As in UP: without a digital potentiometer only the DOWN command is sent, with no
            // limit checks.
            if (_Encoder.DigitalPotentiometer__is_Supported())
            {
                // Perform real time decrementation of Potentiometer_Level.
                //
                switch (TEMP__curr_Channel)
                {
                    case Channels.Fine:
                        if (!Validate_Physically_Ability_Perform_Value_DOWN(TEMP__curr_Channel,
                                                                            _PotentiometerValue_Fine))
                        {
                            return;
                        }


                        if (_PotentiometerValue_Validate_Fine_Desired_Limits &&
                            !Validate_Fine_Minimal_Desired_Limit())
                        {
                            return;
                        }



                        // Runs only after both checks pass, so the byte can't go below the
                        // physical minimum here.
                        _PotentiometerValue_Fine -= _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Fine);
                        break;
                    case Channels.Medium:
                        if (!Validate_Physically_Ability_Perform_Value_DOWN(TEMP__curr_Channel,
                                                                            _PotentiometerValue_Medium))
                        {
                            return;
                        }

                        _PotentiometerValue_Medium -= _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Medium);
                        break;
                    case Channels.Coarse:
                        if (!Validate_Physically_Ability_Perform_Value_DOWN(TEMP__curr_Channel,
                                                                            _PotentiometerValue_Coarse))
                        {
                            return;
                        }

                        _PotentiometerValue_Coarse -= _Potentiometer__Step;

                        Potentiometer_Level__label.Text = string.Format("{0}", _PotentiometerValue_Coarse);
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show(
                                        string.Format("Illegal state in Potentiometer_getChannel().\n" +
                                                      "Press OK to exit."),
                                        "DEBUG TRAP");
                        return;
                }
            }


            // Do it anyway to follow external modification to potentimeters.
            //
            bool TEMP__isSuccessful = _Encoder.Potentiometer_ChangeAnalogAmplitude((byte)TEMP__curr_Channel,
                                                                                   (byte)Actions.Down);
            // Failure is only reported, as in Potentiometer_Channel_UP.
            if (!TEMP__isSuccessful)
            {
                System.Windows.Forms.MessageBox.Show("ERROR!!!!!!\nChannel_Down failed");
            }
        }





        /// <summary>
        /// Disposes the components container when it exists, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires all event handlers. Fine starts checked, Medium disabled,
        /// Grid ON checked and no offset button checked; Load relies on these starting states. The
        /// Amplitude Level group is 174 pixels high, the amount Load and Ctrl+Alt+P subtract from
        /// and add to the form height.
        /// </summary>
        private void InitializeComponent()
        {
            this.Channel_groupBox = new System.Windows.Forms.GroupBox();
            this.MediumRadioButton = new System.Windows.Forms.RadioButton();
            this.CoarseRadioButton = new System.Windows.Forms.RadioButton();
            this.FineRadioButton = new System.Windows.Forms.RadioButton();
            this.Grid_groupBox = new System.Windows.Forms.GroupBox();
            this.GridOFFRadioButton = new System.Windows.Forms.RadioButton();
            this.GridONRadioButton = new System.Windows.Forms.RadioButton();
            this.OffsetCompensation_groupBox = new System.Windows.Forms.GroupBox();
            this.OffsetsCompensation_OFF__radioButton = new System.Windows.Forms.RadioButton();
            this.OffsetsCompensation_ON__radioButton = new System.Windows.Forms.RadioButton();
            this.Potentiometer_groupBox = new System.Windows.Forms.GroupBox();
            this.Potentiometer_Level__label = new System.Windows.Forms.Label();
            this.PotentiometerValue_Coarse__label = new System.Windows.Forms.Label();
            this.Potentiometer_Coarse_Label__label = new System.Windows.Forms.Label();
            this.PotentiometerValue_Medium__label = new System.Windows.Forms.Label();
            this.Potentiometer_Medium_Label__label = new System.Windows.Forms.Label();
            this.PotentiometerValue_Fine__label = new System.Windows.Forms.Label();
            this.Potentiometer_Fine_Label__label = new System.Windows.Forms.Label();
            this.Amplitude_Level__label = new System.Windows.Forms.Label();
            this.Potentiometer_Go_to_Limits__button = new System.Windows.Forms.Button();
            this.PotentiometerSave_button = new System.Windows.Forms.Button();
            this.Potentiometer_DOWN_button = new System.Windows.Forms.Button();
            this.Potentiometer_UP_button = new System.Windows.Forms.Button();
            this.Channel_groupBox.SuspendLayout();
            this.Grid_groupBox.SuspendLayout();
            this.OffsetCompensation_groupBox.SuspendLayout();
            this.Potentiometer_groupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // Channel_groupBox
            //
            this.Channel_groupBox.Controls.Add(this.MediumRadioButton);
            this.Channel_groupBox.Controls.Add(this.CoarseRadioButton);
            this.Channel_groupBox.Controls.Add(this.FineRadioButton);
            this.Channel_groupBox.Location = new System.Drawing.Point(8, 75);
            this.Channel_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Channel_groupBox.Name = "Channel_groupBox";
            this.Channel_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Channel_groupBox.Size = new System.Drawing.Size(255, 51);
            this.Channel_groupBox.TabIndex = 16;
            this.Channel_groupBox.TabStop = false;
            this.Channel_groupBox.Text = "Channel";
            //
            // MediumRadioButton
            //
            this.MediumRadioButton.AutoSize = true;
            this.MediumRadioButton.Enabled = false;
            this.MediumRadioButton.Location = new System.Drawing.Point(74, 20);
            this.MediumRadioButton.Name = "MediumRadioButton";
            this.MediumRadioButton.Size = new System.Drawing.Size(79, 22);
            this.MediumRadioButton.TabIndex = 2;
            this.MediumRadioButton.Text = "Medium";
            this.MediumRadioButton.UseVisualStyleBackColor = true;
            this.MediumRadioButton.CheckedChanged += new System.EventHandler(this.MediumRadioButton_CheckedChanged);
            //
            // CoarseRadioButton
            //
            this.CoarseRadioButton.AutoSize = true;
            this.CoarseRadioButton.Location = new System.Drawing.Point(171, 20);
            this.CoarseRadioButton.Name = "CoarseRadioButton";
            this.CoarseRadioButton.Size = new System.Drawing.Size(75, 22);
            this.CoarseRadioButton.TabIndex = 1;
            this.CoarseRadioButton.Text = "Coarse";
            this.CoarseRadioButton.UseVisualStyleBackColor = true;
            this.CoarseRadioButton.CheckedChanged += new System.EventHandler(this.CoarseRadioButton_CheckedChanged);
            //
            // FineRadioButton
            //
            this.FineRadioButton.AutoSize = true;
            this.FineRadioButton.Checked = true;
            this.FineRadioButton.Location = new System.Drawing.Point(7, 20);
            this.FineRadioButton.Name = "FineRadioButton";
            this.FineRadioButton.Size = new System.Drawing.Size(54, 22);
            this.FineRadioButton.TabIndex = 0;
            this.FineRadioButton.TabStop = true;
            this.FineRadioButton.Text = "Fine";
            this.FineRadioButton.UseVisualStyleBackColor = true;
            this.FineRadioButton.CheckedChanged += new System.EventHandler(this.FineRadioButton_CheckedChanged);
            //
            // Grid_groupBox
            //
            this.Grid_groupBox.Controls.Add(this.GridOFFRadioButton);
            this.Grid_groupBox.Controls.Add(this.GridONRadioButton);
            this.Grid_groupBox.Location = new System.Drawing.Point(8, 7);
            this.Grid_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Grid_groupBox.Name = "Grid_groupBox";
            this.Grid_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Grid_groupBox.Size = new System.Drawing.Size(72, 61);
            this.Grid_groupBox.TabIndex = 17;
            this.Grid_groupBox.TabStop = false;
            this.Grid_groupBox.Text = "Grid";
            //
            // GridOFFRadioButton
            //
            this.GridOFFRadioButton.AutoSize = true;
            this.GridOFFRadioButton.Location = new System.Drawing.Point(7, 37);
            this.GridOFFRadioButton.Name = "GridOFFRadioButton";
            this.GridOFFRadioButton.Size = new System.Drawing.Size(56, 22);
            this.GridOFFRadioButton.TabIndex = 1;
            this.GridOFFRadioButton.Text = "OFF";
            this.GridOFFRadioButton.UseVisualStyleBackColor = true;
            //
            // GridONRadioButton
            //
            this.GridONRadioButton.AutoSize = true;
            this.GridONRadioButton.Checked = true;
            this.GridONRadioButton.Location = new System.Drawing.Point(7, 18);
            this.GridONRadioButton.Name = "GridONRadioButton";
            this.GridONRadioButton.Size = new System.Drawing.Size(49, 22);
            this.GridONRadioButton.TabIndex = 0;
            this.GridONRadioButton.TabStop = true;
            this.GridONRadioButton.Text = "ON";
            this.GridONRadioButton.UseVisualStyleBackColor = true;
            this.GridONRadioButton.CheckedChanged += new System.EventHandler(this.GridONRadioButton_CheckedChanged);
            //
            // OffsetCompensation_groupBox
            //
            this.OffsetCompensation_groupBox.Controls.Add(this.OffsetsCompensation_OFF__radioButton);
            this.OffsetCompensation_groupBox.Controls.Add(this.OffsetsCompensation_ON__radioButton);
            this.OffsetCompensation_groupBox.Location = new System.Drawing.Point(96, 7);
            this.OffsetCompensation_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.OffsetCompensation_groupBox.Name = "OffsetCompensation_groupBox";
            this.OffsetCompensation_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.OffsetCompensation_groupBox.Size = new System.Drawing.Size(168, 48);
            this.OffsetCompensation_groupBox.TabIndex = 18;
            this.OffsetCompensation_groupBox.TabStop = false;
            this.OffsetCompensation_groupBox.Text = "Offsets compensation";
            //
            // OffsetsCompensation_OFF__radioButton
            //
            this.OffsetsCompensation_OFF__radioButton.AutoSize = true;
            this.OffsetsCompensation_OFF__radioButton.Location = new System.Drawing.Point(76, 20);
            this.OffsetsCompensation_OFF__radioButton.Name = "OffsetsCompensation_OFF__radioButton";
            this.OffsetsCompensation_OFF__radioButton.Size = new System.Drawing.Size(56, 22);
            this.OffsetsCompensation_OFF__radioButton.TabIndex = 3;
            this.OffsetsCompensation_OFF__radioButton.TabStop = true;
            this.OffsetsCompensation_OFF__radioButton.Text = "OFF";
            this.OffsetsCompensation_OFF__radioButton.UseVisualStyleBackColor = true;
            this.OffsetsCompensation_OFF__radioButton.CheckedChanged += new System.EventHandler(this.OffsetsCompensation_OFF__radioButton_CheckedChanged);
            //
            // OffsetsCompensation_ON__radioButton
            //
            this.OffsetsCompensation_ON__radioButton.AutoSize = true;
            this.OffsetsCompensation_ON__radioButton.Location = new System.Drawing.Point(7, 20);
            this.OffsetsCompensation_ON__radioButton.Name = "OffsetsCompensation_ON__radioButton";
            this.OffsetsCompensation_ON__radioButton.Size = new System.Drawing.Size(49, 22);
            this.OffsetsCompensation_ON__radioButton.TabIndex = 2;
            this.OffsetsCompensation_ON__radioButton.TabStop = true;
            this.OffsetsCompensation_ON__radioButton.Text = "ON";
            this.OffsetsCompensation_ON__radioButton.UseVisualStyleBackColor = true;
            this.OffsetsCompensation_ON__radioButton.CheckedChanged += new System.EventHandler(this.OffsetsCompensation_ON__radioButton_CheckedChanged);
            //
            // Potentiometer_groupBox
            //
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_Level__label);
            this.Potentiometer_groupBox.Controls.Add(this.PotentiometerValue_Coarse__label);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_Coarse_Label__label);
            this.Potentiometer_groupBox.Controls.Add(this.PotentiometerValue_Medium__label);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_Medium_Label__label);
            this.Potentiometer_groupBox.Controls.Add(this.PotentiometerValue_Fine__label);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_Fine_Label__label);
            this.Potentiometer_groupBox.Controls.Add(this.Amplitude_Level__label);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_Go_to_Limits__button);
            this.Potentiometer_groupBox.Controls.Add(this.PotentiometerSave_button);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_DOWN_button);
            this.Potentiometer_groupBox.Controls.Add(this.Potentiometer_UP_button);
            this.Potentiometer_groupBox.Location = new System.Drawing.Point(8, 135);
            this.Potentiometer_groupBox.Name = "Potentiometer_groupBox";
            this.Potentiometer_groupBox.Size = new System.Drawing.Size(256, 174);
            this.Potentiometer_groupBox.TabIndex = 19;
            this.Potentiometer_groupBox.TabStop = false;
            this.Potentiometer_groupBox.Text = "Amplitude Level";
            //
            // Potentiometer_Level__label
            //
            this.Potentiometer_Level__label.AutoSize = true;
            this.Potentiometer_Level__label.Location = new System.Drawing.Point(48, 69);
            this.Potentiometer_Level__label.Name = "Potentiometer_Level__label";
            this.Potentiometer_Level__label.Size = new System.Drawing.Size(80, 18);
            this.Potentiometer_Level__label.TabIndex = 29;
            this.Potentiometer_Level__label.Text = "Potentiom.";
            //
            // PotentiometerValue_Coarse__label
            //
            this.PotentiometerValue_Coarse__label.AutoSize = true;
            this.PotentiometerValue_Coarse__label.Location = new System.Drawing.Point(189, 146);
            this.PotentiometerValue_Coarse__label.Name = "PotentiometerValue_Coarse__label";
            this.PotentiometerValue_Coarse__label.Size = new System.Drawing.Size(29, 18);
            this.PotentiometerValue_Coarse__label.TabIndex = 28;
            this.PotentiometerValue_Coarse__label.Text = "xxx";
            this.PotentiometerValue_Coarse__label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // Potentiometer_Coarse_Label__label
            //
            this.Potentiometer_Coarse_Label__label.AutoSize = true;
            this.Potentiometer_Coarse_Label__label.Location = new System.Drawing.Point(175, 125);
            this.Potentiometer_Coarse_Label__label.Name = "Potentiometer_Coarse_Label__label";
            this.Potentiometer_Coarse_Label__label.Size = new System.Drawing.Size(57, 18);
            this.Potentiometer_Coarse_Label__label.TabIndex = 27;
            this.Potentiometer_Coarse_Label__label.Text = "Coarse";
            //
            // PotentiometerValue_Medium__label
            //
            this.PotentiometerValue_Medium__label.AutoSize = true;
            this.PotentiometerValue_Medium__label.Location = new System.Drawing.Point(101, 146);
            this.PotentiometerValue_Medium__label.Name = "PotentiometerValue_Medium__label";
            this.PotentiometerValue_Medium__label.Size = new System.Drawing.Size(29, 18);
            this.PotentiometerValue_Medium__label.TabIndex = 26;
            this.PotentiometerValue_Medium__label.Text = "xxx";
            this.PotentiometerValue_Medium__label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // Potentiometer_Medium_Label__label
            //
            this.Potentiometer_Medium_Label__label.AutoSize = true;
            this.Potentiometer_Medium_Label__label.Location = new System.Drawing.Point(85, 125);
            this.Potentiometer_Medium_Label__label.Name = "Potentiometer_Medium_Label__label";
            this.Potentiometer_Medium_Label__label.Size = new System.Drawing.Size(61, 18);
            this.Potentiometer_Medium_Label__label.TabIndex = 25;
            this.Potentiometer_Medium_Label__label.Text = "Medium";
            //
            // PotentiometerValue_Fine__label
            //
            this.PotentiometerValue_Fine__label.AutoSize = true;
            this.PotentiometerValue_Fine__label.Location = new System.Drawing.Point(16, 146);
            this.PotentiometerValue_Fine__label.Name = "PotentiometerValue_Fine__label";
            this.PotentiometerValue_Fine__label.Size = new System.Drawing.Size(29, 18);
            this.PotentiometerValue_Fine__label.TabIndex = 24;
            this.PotentiometerValue_Fine__label.Text = "xxx";
            this.PotentiometerValue_Fine__label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // Potentiometer_Fine_Label__label
            //
            this.Potentiometer_Fine_Label__label.AutoSize = true;
            this.Potentiometer_Fine_Label__label.Location = new System.Drawing.Point(12, 125);
            this.Potentiometer_Fine_Label__label.Name = "Potentiometer_Fine_Label__label";
            this.Potentiometer_Fine_Label__label.Size = new System.Drawing.Size(36, 18);
            this.Potentiometer_Fine_Label__label.TabIndex = 23;
            this.Potentiometer_Fine_Label__label.Text = "Fine";
            //
            // Amplitude_Level__label
            //
            this.Amplitude_Level__label.AutoSize = true;
            this.Amplitude_Level__label.Location = new System.Drawing.Point(48, 40);
            this.Amplitude_Level__label.Name = "Amplitude_Level__label";
            this.Amplitude_Level__label.Size = new System.Drawing.Size(72, 18);
            this.Amplitude_Level__label.TabIndex = 3;
            this.Amplitude_Level__label.Text = "Amplitude";
            //
            // Potentiometer_Go_to_Limits__button
            //
            this.Potentiometer_Go_to_Limits__button.Location = new System.Drawing.Point(142, 23);
            this.Potentiometer_Go_to_Limits__button.Name = "Potentiometer_Go_to_Limits__button";
            this.Potentiometer_Go_to_Limits__button.Size = new System.Drawing.Size(103, 34);
            this.Potentiometer_Go_to_Limits__button.TabIndex = 22;
            this.Potentiometer_Go_to_Limits__button.Text = "Go to Limits";
            this.Potentiometer_Go_to_Limits__button.UseVisualStyleBackColor = true;
            this.Potentiometer_Go_to_Limits__button.Click += new System.EventHandler(this.Potentiometer_Go_to_Limits__button_Click);
            //
            // PotentiometerSave_button
            //
            this.PotentiometerSave_button.Location = new System.Drawing.Point(142, 67);
            this.PotentiometerSave_button.Name = "PotentiometerSave_button";
            this.PotentiometerSave_button.Size = new System.Drawing.Size(103, 34);
            this.PotentiometerSave_button.TabIndex = 2;
            this.PotentiometerSave_button.Text = "Set";
            this.PotentiometerSave_button.UseVisualStyleBackColor = true;
            this.PotentiometerSave_button.Click += new System.EventHandler(this.PotentiometerSave_button_Click);
            //
            // Potentiometer_DOWN_button
            //
            this.Potentiometer_DOWN_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Potentiometer_DOWN_button.Location = new System.Drawing.Point(7, 67);
            this.Potentiometer_DOWN_button.Name = "Potentiometer_DOWN_button";
            this.Potentiometer_DOWN_button.Size = new System.Drawing.Size(28, 34);
            this.Potentiometer_DOWN_button.TabIndex = 1;
            this.Potentiometer_DOWN_button.Text = "v";
            this.Potentiometer_DOWN_button.UseVisualStyleBackColor = true;
            this.Potentiometer_DOWN_button.Click += new System.EventHandler(this.Potentiometer_DOWN_button_Click);
            //
            // Potentiometer_UP_button
            //
            this.Potentiometer_UP_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Potentiometer_UP_button.Location = new System.Drawing.Point(7, 24);
            this.Potentiometer_UP_button.Name = "Potentiometer_UP_button";
            this.Potentiometer_UP_button.Size = new System.Drawing.Size(28, 34);
            this.Potentiometer_UP_button.TabIndex = 0;
            this.Potentiometer_UP_button.Text = "^";
            this.Potentiometer_UP_button.UseVisualStyleBackColor = true;
            this.Potentiometer_UP_button.Click += new System.EventHandler(this.Potentiometer_UP_button_Click);
            //
            // SettingsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 316);
            this.Controls.Add(this.Potentiometer_groupBox);
            this.Controls.Add(this.OffsetCompensation_groupBox);
            this.Controls.Add(this.Grid_groupBox);
            this.Controls.Add(this.Channel_groupBox);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SettingsForm_KeyDown);
            this.Channel_groupBox.ResumeLayout(false);
            this.Channel_groupBox.PerformLayout();
            this.Grid_groupBox.ResumeLayout(false);
            this.Grid_groupBox.PerformLayout();
            this.OffsetCompensation_groupBox.ResumeLayout(false);
            this.OffsetCompensation_groupBox.PerformLayout();
            this.Potentiometer_groupBox.ResumeLayout(false);
            this.Potentiometer_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
