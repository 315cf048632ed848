/*
 * Runs the encoder configuration dialog. The constructor reads which features the attached encoder
 * supports. Populate_GUI_With_Encoder_Data then loads the encoder's protocol, resolution,
 * shaft-turn, BIT, excitation frequency and filter into the controls. Each change handler redraws
 * the bit map through Display_Bits_Mapping, warns when the frame would exceed 32 bits, and calls
 * Analyze_Apply_button_State, which enables Apply only when the GUI differs from the encoder.
 * Apply and Restore Default burn parameters at fixed addresses, software-reset the unit, wait
 * three seconds, reconnect and re-read every value to check it. A failed reset or check closes the
 * application.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;



namespace QuateTec
{
    public partial class FormCustomConfig : Form
    {
        /// <summary>
        /// Replaces the designer's form caption in the constructor, and is also the caption of most
        /// message boxes shown here.
        /// </summary>
        private const string TITLE = "Evaluation Encoder Options";
        private const string TRY_REATTACH_ENCODER = "Try to re-attach encoder and re-start Encoder Explorer";

        private const byte MAXIMAL_NUMBER_OF_BITS = 32;
        /// <summary>
        /// Twelve is the BiSS overhead that the out overload of Total_Number_Of_Bits adds, and it
        /// equals the 4 header bits plus 8 tail bits that Display_Bits_Mapping draws.
        /// </summary>
        private const byte ADDITIONAL_BISS_BITS = 12;

        // Encoder parameter addresses
        private const byte Hysteresis_ADDRESS = 8;
        /// <summary>
        /// Receives the resolution reduction delta computed in Apply. This is 0 when the chosen
        /// resolution is at or above the computed base.
        /// </summary>
        private const byte RedusedBits_ADDRESS = 9;
        /// <summary>
        /// Written with 1 or 0 from the BIT checkbox. Reading goes through the BITEnabled property,
        /// not through this address.
        /// </summary>
        private const byte BIT_ADDRESS = 16;
        /// <summary>
        /// Receives either the packed value from MultiTurn_Cfg.Calculate__MULTITURN_FLAGS__Value or
        /// 0, which clears every multi-turn flag.
        /// </summary>
        private const byte MultiTurnFlags_ADDRESS = 38;
        /// <summary>
        /// Takes the numeric value of Constants.PROTOCOLS. Throughout this form, 0 is treated as
        /// SSi and 1 as BiSS.
        /// </summary>
        private const byte Protocol_ADDRESS = 64;
        /// <summary>
        /// Bits 6 and 7 of this register select a one-bit or two-bit resolution increase. Bits 6 to
        /// 8 are cleared before any new resolution is encoded.
        /// </summary>
        private const byte SpecialFlags_ADDRESS = 65;
        /// <summary>
        /// Written with 1 for the "30" kHz choice and 0 for anything else. The same setting is read
        /// back by the name "EXCITATION_FREQ".
        /// </summary>
        private const byte AppParam_01_ADDRESS = 148;

        /// <summary>
        /// Shared by every handler. Comparisons read the encoder again each time instead of
        /// caching, so after a reconnect they see what the device actually holds.
        /// </summary>
        private readonly SSiNCP _Encoder;
        /// <summary>
        /// Capability flags fixed in the constructor. Every later read, write and visibility
        /// decision is gated on them.
        /// </summary>
        private readonly bool _Use_Increased_Resolution;
        private readonly bool _Multi_turn_Supported;
        private readonly bool _ExitationsFrequency_Supported;
        private readonly bool _Filters_Supported;

        /// <summary>
        /// Order matters here. Capabilities and Filters must be ready, and the bit viewer built,
        /// before any control is filled, because filling controls raises change handlers that use
        /// all three.
        /// </summary>
        public FormCustomConfig(SSiNCP Encoder)
        {
            this.InitializeComponent();

            // New value to be shown in the title bar
            this.Text = TITLE;

            this._Encoder = Encoder;

            // False only when MASTER_type contains "-35-" and FirmwareVersion is exactly 6.1. When
            // true, two extra resolution choices are offered and the factory default is base plus
            // 2.
            this._Use_Increased_Resolution = !this._Encoder.MASTER_type.Contains("-35-") || this._Encoder.FirmwareVersion != 6.1;

            // Multi-turn support is decided only by whether this named read returns a value.
            uint? multiTurn_Flags = this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");

            // Compatibility
            this._Multi_turn_Supported = multiTurn_Flags.HasValue;

            // ExitationsFrequency and Filters compatibility
            if (this._Encoder.FirmwareVersion >= 4.5 && this._Encoder.FirmwareVersion < 5)
            {
                // Both features are enabled together, only for firmware from 4.5 up to but not
                // including 5. Later code relies on the two flags always being equal.
                this._ExitationsFrequency_Supported = this._Filters_Supported = true;

                // Must run before Populate_Filter__multiColumnComboBox, which asks Filters for the
                // suitable and non-suitable lists.
                Filters.Initialize();
            }
            else
            {
                this._ExitationsFrequency_Supported = this._Filters_Supported = false;
            }

            // Balloon tooltips that also show when the form is not the active window.
            ToolTip toolTip = new ToolTip {
                ShowAlways = true,
                IsBalloon = true
            };
            toolTip.SetToolTip(this.Refresh__button, "Refresh GUI with original encoder configuration");
            toolTip.SetToolTip(this.Apply__button, "Burn changed configuration to encoder");
            toolTip.SetToolTip(this.Restore_Factory_Defaults__button, "Restore factory encoder configuration");

            toolTip.SetToolTip(this.SW_Multi_turn_Enabled___checkBox, "Use Software Shaft-Turn");
            toolTip.SetToolTip(this.BIT__checkBox, "Enable Build-In-Test (BIT)");
            toolTip.SetToolTip(this.Filter_Help__button, "Definitions");

            // Graphical representation of the bits GUI
            this.Create_Bits_Viewer();

            // Bandwidth table populate
            this.Filter__multiColumnComboBox.ListBox.Grid.QueryCellInfo += new Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventHandler(this.Grid_QueryCellInfo);

            // Runs after Create_Bits_Viewer. Setting the resolution text can raise
            // SelectedIndexChanged, and its Display_Bits_Mapping writes to bitColorArray labels,
            // which must already exist.
            this.Populate_GUI_With_Encoder_Data();
        }

        /// <summary>
        /// Fills every control from the encoder. Refresh_GUI calls it again to discard unsaved
        /// edits.
        /// </summary>
        private void Populate_GUI_With_Encoder_Data()
        {
            // Base bit count is log2(FineECR) + 12 + 1. For example, FineECR 16 gives 4 + 13 = 17
            // digital and 19 analog bits. The checked cast throws OverflowException above 255.
            byte digital_axis_bits = checked((byte)(  Math.Log(this._Encoder.FineECR, 2) + 12 + 1  ));
            byte analog_axis_bits  = checked((byte)(  digital_axis_bits + 2 )            );

            List<int> resolutionIn_Bits_As__Int_COL = new List<int>();
            int i;

            // With 17 digital bits the list becomes 14, 15, 16, then 17, 18, 19. The last of these
            // equals analog_axis_bits.
            for (i = 14; i < digital_axis_bits; i ++) resolutionIn_Bits_As__Int_COL.Add(i);
            resolutionIn_Bits_As__Int_COL.Add(digital_axis_bits);
            resolutionIn_Bits_As__Int_COL.Add(digital_axis_bits + 1);
            resolutionIn_Bits_As__Int_COL.Add(digital_axis_bits + 2);
            // Adds analog + 1 and analog + 2, for example 20 and 21. These are the only values
            // Apply can encode through SpecialFlags bits 6 and 7.
            if (this._Use_Increased_Resolution)
            {
                resolutionIn_Bits_As__Int_COL.Add(analog_axis_bits + 1);
                resolutionIn_Bits_As__Int_COL.Add(analog_axis_bits + 2);
            }

            // The list is built only once. On a refresh the existing items are kept, so the Clear
            // inside this branch only runs on an empty list.
            if (this.Resolution_Bit__comboBox.Items.Count == 0)
            {
                this.Resolution_Bit__comboBox.Items.Clear();
                foreach (int colItem in resolutionIn_Bits_As__Int_COL)
                {
                    this.Resolution_Bit__comboBox.Items.Add(colItem);
                }
            }

            // Sets Text rather than SelectedIndex, so the encoder's current resolution is shown
            // even when it is not one of the listed choices.
            Resolution_Bit__comboBox.Text = string.Format("{0}", this._Encoder.ResolutionInBits);

            // ------------------------------------------------------------------------------

            uint? multiTurn_Flags = this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");

            // Without a value, shaft-turn is unsupported, and both controls are locked at zero in
            // the else branch.
            if (multiTurn_Flags.HasValue)
            {
                MultiTurn_Cfg multiTurn_Cfg = new MultiTurn_Cfg(multiTurn_Flags.Value);

                // The box is ticked only when both the global enable flag and the software
                // shaft-turn flag are set in the encoder's flags.
                this.SW_Multi_turn_Enabled___checkBox.Checked = multiTurn_Cfg.bit_00__GLOBAL_ENABLE && multiTurn_Cfg.bit_07__SW_MultiTurn.Value;

                // Shaft-Turn initialize
                {
                    // Bounds are set before Value, because NumericUpDown throws
                    // ArgumentOutOfRangeException for a value outside Minimum..Maximum.
                    this.MT_Resolution_Bit__numericUpDown.Minimum = 0;
                    this.MT_Resolution_Bit__numericUpDown.Maximum = 32;
                    this.MT_Resolution_Bit__numericUpDown.Increment = 1;
                    this.MT_Resolution_Bit__numericUpDown.Value = multiTurn_Cfg.MT_Resolution_bits;
                }

                // The shaft-turn count is editable only while software shaft-turn is ticked. The
                // checkbox handler keeps this in step afterwards.
                this.MT_Resolution_Bit__numericUpDown.Enabled = this.SW_Multi_turn_Enabled___checkBox.Checked;
            }
            else
            {
                this.SW_Multi_turn_Enabled___checkBox.Checked = false;

                this.MT_Resolution_Bit__numericUpDown.Value = 0;
                // The chained assignment disables both the checkbox and the numeric box in one
                // statement.
                this.SW_Multi_turn_Enabled___checkBox.Enabled = this.MT_Resolution_Bit__numericUpDown.Enabled = false;
            }

            BIT__checkBox.Checked = this._Encoder.BITEnabled;

            // An encoder protocol value other than 0 or 1 leaves both radio buttons unchecked.
            SSi__radioButton.Checked = ((uint)this._Encoder.Protocol == 0);
            BiSS__radioButton.Checked = ((uint)this._Encoder.Protocol == 1);
            // Restore Default is clickable only while the encoder differs from
            // Factory_Default_Parameters.
            Restore_Factory_Defaults__button.Enabled = !Do_The_ParameterS_Have_Default_ValueS();

            // Forced off last, because the control assignments above may have raised handlers that
            // enabled it. A freshly loaded GUI has nothing to apply.
            Apply__button.Enabled = false;

            if (this._ExitationsFrequency_Supported)
            {
                // A raw value of 1 shows as "30". Any other value, including a null read, shows as
                // "35".
                uint? workingFrequency = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");

                this.WorkingFrequency__comboBox.Items.Clear();
                this.WorkingFrequency__comboBox.Items.Add("30");
                this.WorkingFrequency__comboBox.Items.Add("35");

                this.WorkingFrequency__comboBox.Text = workingFrequency == 1 ? "30" : "35";
            }
            else
            {
                // Hides every control of the frequency group in one chained assignment.
                this.panelTitleWorkingFrequency.Visible = this.labelTitleWorkingFrequency.Visible = this.panelWorkingFrequency.Visible = this.WorkingFrequency__label.Visible = this.WorkingFrequency__comboBox.Visible = false;
            }

            if (this._Filters_Supported)
            {
                // .Value cannot be null here, because filter support and frequency support are set
                // together in the constructor.
                uint workingFrequency_In__kHz = this.Get_Encoder_Working_Frequency_In_kHz().Value;

                this.Populate_Filter__multiColumnComboBox(workingFrequency_In__kHz);
            }
            else
            {
                // Only the title, its label, the panel and the combo are hidden.
                // Filter_Cutoff__label and the help button sit inside panelFilter, so they
                // disappear with it.
                this.panelTitleFilter.Visible = this.labelTitleFilter.Visible = this.panelFilter.Visible = this.Filter__multiColumnComboBox.Visible = false;
            }

        }

        /// <summary>
        /// Returns null when frequency is unsupported. Otherwise it returns 30 for a raw value of 1
        /// and 35 for anything else, mirroring the combo mapping above.
        /// </summary>
        private uint? Get_Encoder_Working_Frequency_In_kHz()
        {
            if (!this._ExitationsFrequency_Supported) return null;

            uint? Encoder_workingFrequency = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");
            return (uint)(Encoder_workingFrequency == 1? 30: 35);
        }

        #region BIT_MAP

        /// <summary> Set color of the bit envelope according to the selected byte configuration </summary>
        private void Display_Bits_Mapping()
        {
            // Each call rebuilds the map from scratch from the current control states, so callers
            // need not remove old segments.
            byte total_Number_Of_Desired_Bits, Resolution_Bits, MT_Bits, BIT_Bits, Protocol_Bits;

            Total_Number_Of_Bits(
                out total_Number_Of_Desired_Bits,
                out   Resolution_Bits,
                out   MT_Bits,
                out   BIT_Bits,
                out   Protocol_Bits
                );

            // Also empties bitsUnitList, so each AddNumberOfBits call below appends a new segment,
            // and segments are coloured in call order.
            this.ResetAllBits();

            // BiSS

            if (BiSS__radioButton.Checked)
            {
                // BiSS frame: 4 header bits, resolution, optional shaft-turn, 8 tail bits. For
                // example, 19 resolution plus 8 turns fills 4 + 19 + 8 + 8 = 39 positions.
                this.AddNumberOfBits((int)4, BitType.BiSS_Header);
                this.AddNumberOfBits((int)Resolution_Bits, BitType.Resolution);
                if (MT_Bits > 0)
                {
                    this.AddNumberOfBits((int)MT_Bits, BitType.ShaftTurn);
                }

                this.AddNumberOfBits((int)8, BitType.BiSS_Tail);
            } // SSi
            else
            {
                // SSi frame: resolution, then shaft-turn, then one BIT bit. The out overload
                // already gives MT_Bits as 0 unless shaft-turn is ticked and supported.
                this.AddNumberOfBits((int)Resolution_Bits, BitType.Resolution);

                if (MT_Bits > 0 && this.SW_Multi_turn_Enabled___checkBox.Checked)
                {
                    this.AddNumberOfBits((int)MT_Bits, BitType.ShaftTurn);
                }
                if (BIT_Bits > 0)
                {
                    this.AddNumberOfBits((int)BIT_Bits, BitType.Bit);
                }
            }
        }

        #endregion BIT_MAP

        #region BIT MANIPULATIONS

        /// <summary>
        /// Compared against WorkingFrequency__comboBox.Text, which holds only these two strings.
        /// </summary>
        const string str_30 = "30";
        const string str_35 = "35";
        
        /// <summary>
        /// Analysing the type of changing and interpretation for Checkbox buttons
        /// </summary>
        private void SSi__radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Runs only for the button that became checked, so the paired uncheck event does no
            // work.
            if (((RadioButton)sender).Checked == false)
                return;

            // Uses the byte overload. Because SSi is checked here, the result is the plain sum of
            // resolution, BIT and shaft-turn bits.
            int Possible_Number_Of_Bits   =  this.Total_Number_Of_Bits();

            // An over-limit SSi choice is marked in bold red and Apply is blocked. The radio stays
            // checked.
            if (Possible_Number_Of_Bits > 32)
            {
                ((RadioButton)sender).ForeColor = this.FAILED_COLOR;
                ((RadioButton)sender).Font = new Font(((RadioButton)sender).Font, FontStyle.Bold);

                this.Apply__button.Enabled = false;

                MessageBox.Show("WARNING\n\n" +
                    "The selected SSI protocol, combined with the current resolution and shaft turns, exceeds the allowed bit count.\n\n" +
                    "Please reduce the resolution and/or number of shaft turns before updating to the SSI protocol.\n",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If resolution error was displayed before
            Remove_Alert_From_Configuration_ControlS();

            // Re-checks the limit and compares the GUI with the encoder to decide whether Apply is
            // enabled.
            this.Analyze_Apply_button_State();
        }

        /// <summary>
        /// Update GUI static interpretation and graphical enviroment
        /// </summary>
        private void BiSS__radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Set GUI representation
            this.Display_Bits_Mapping();

            // Unchecking BiSS clears the alert styling on this button and on the resolution title,
            // and enables Apply directly without the comparison.
            if (((RadioButton)sender).Checked == false)
            {
                ((RadioButton)sender).ForeColor = SystemColors.WindowText;
                ((RadioButton)sender).Font = new Font(((RadioButton)sender).Font, FontStyle.Regular);

                labelTitleResolution.ForeColor = SystemColors.WindowText;
                labelTitleResolution.Font = new Font(((RadioButton)sender).Font, FontStyle.Regular);

                this.Apply__button.Enabled = true;
                return;
            }

            byte      total_Number_Of_Desired_Bits,
                      Resolution_Bits,
                      MT_Bits,
                      BIT_Bits,
                      Protocol_Bits;

            // The out overload adds 12 protocol bits when BiSS is checked. For example, 19
            // resolution plus 2 turns gives 33 and triggers the warning.
            Total_Number_Of_Bits(out total_Number_Of_Desired_Bits, out Resolution_Bits, out MT_Bits, out BIT_Bits, out Protocol_Bits);

            // The sender is styled in bold red, Apply is disabled, and the user is warned. The
            // selection is not reverted.
            if (total_Number_Of_Desired_Bits > 32)
            {
                ((RadioButton)sender).ForeColor = this.FAILED_COLOR;
                ((RadioButton)sender).Font = new Font(((RadioButton)sender).Font, FontStyle.Bold);

                this.Apply__button.Enabled = false;

                MessageBox.Show("WARNING:\n\n" +
                    "The selected BiSS protocol, combined with the current resolution and shaft turns, exceeds the allowed bit count.\n\n" +
                    "Please reduce the resolution and/or number of shaft turns before updating to the BiSS protocol.\n",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If resolution error was displayed before
            this.Remove_Alert_From_Configuration_ControlS();

            this.Analyze_Apply_button_State();
        }

        /// <summary>
        /// Update GUI static interpretation and graphical enviroment
        /// </summary>
        private void Resolution_Bit__comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set GUI representation
            this.Display_Bits_Mapping();

            byte resolutionBits = 0, 
                 safetyBits = 0, 
                 shaftBits = 0, 
                 bitBits =  0;

            // Only the first two characters of the combo text are parsed, so "19" gives 19.
            // Convert.ToByte throws if they are not digits.
            resolutionBits = Convert.ToByte(Resolution_Bit__comboBox.Text.Substring(0, 2));
            // The BIT bit counts only under SSi, matching the BIT segment drawn by
            // Display_Bits_Mapping.
            if (this.BIT__checkBox.Checked && this.SSi__radioButton.Checked)
            {
                bitBits = 1;
            }
            if (this._Multi_turn_Supported && this.SW_Multi_turn_Enabled___checkBox.Checked)
            {
                shaftBits = Convert.ToByte(this.MT_Resolution_Bit__numericUpDown.Value);
            }
            // BiSS adds 12 bits, the same value as ADDITIONAL_BISS_BITS.
            if (this.BiSS__radioButton.Checked)
            {
                safetyBits = 12;
            }

            // A checked cast, so a sum above 255 throws OverflowException instead of wrapping.
            byte availbleNumberBits = checked((byte)(resolutionBits + bitBits + shaftBits + safetyBits));

            // Within the limit, any earlier alert is cleared, and the Apply state comes from the
            // full comparison.
            if (availbleNumberBits <= 32)
            {
                // If resolution error was displayed before
                this.Remove_Alert_From_Configuration_ControlS();

                this.Analyze_Apply_button_State();

                return;
            }

            // Over limits - prevent of apply button
            if (false == this.refreshOn)
            {
                // Skipped while Refresh_GUI is repopulating, so reloading an over-limit encoder
                // value does not pop a warning.
                labelTitleResolution.ForeColor = this.FAILED_COLOR;
                labelTitleResolution.Font = new Font(labelTitleResolution.Font, FontStyle.Bold);

                this.Apply__button.Enabled = false;

                MessageBox.Show("WARNING:\n\n" +
                    "The chosen resolution exceeds the allowed limits for the selected protocol, shaft turns, and / or bit count.\n\n" +
                    "Please reduce the resolution, protocol level, or bit count before updating.\n",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Update mapping representation And Specific Bit Availability
        /// </summary>
        private void BIT__checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Set GUI representation - Update the color Of The Bit Relevant Checkbox
            this.Display_Bits_Mapping();

            // Unlike the byte overload used elsewhere, this uses the out overload, which adds a
            // flat 12 for BiSS.
            byte      total_Number_Of_Desired_Bits,
                      Resolution_Bits,
                      MT_Bits,
                      BIT_Bits,
                      Protocol_Bits;

            Total_Number_Of_Bits(out total_Number_Of_Desired_Bits, out Resolution_Bits, out MT_Bits, out BIT_Bits, out Protocol_Bits);

            if (total_Number_Of_Desired_Bits <= 32)
            {
                // If resolution error was displayed before
                this.Remove_Alert_From_Configuration_ControlS();

                this.Analyze_Apply_button_State();

                return;
            }

            // Warns only when the box was just ticked. Unticking can only shrink the SSi frame.
            if (((CheckBox)sender).Checked)
            {
                this.labelTitleBIT.ForeColor = this.FAILED_COLOR;
                this.labelTitleBIT.Font = new Font(this.labelTitleBIT.Font, FontStyle.Bold);

                this.Apply__button.Enabled = false;

                MessageBox.Show("WARNING\n\n" +
                    "The selected BIT (Build-InTest), combined with the current resolution and shaft turns, exceeds the allowed bit count.\n\n" +
                    "Please reduce the resolution and/or number of shaft turns before updating to the BIT.\n",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Update mapping representation According To shaft-Turn Availability
        /// </summary>
        private void SW_Multi_turn_Enabled___checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // The box is already in its new state, so when ticking, this total includes the
            // current shaft-turn value.
            byte numberOfDesiredBits = Total_Number_Of_Bits();

            if (SW_Multi_turn_Enabled___checkBox.Checked)
            {
                // Refuses only when the total is exactly 32. The numeric box stays disabled and
                // the method returns before the map is redrawn.
                if (numberOfDesiredBits == 32)
                {
                    ((CheckBox)sender).ForeColor = this.FAILED_COLOR;
                    ((CheckBox)sender).Font = new Font(((CheckBox)sender).Font, FontStyle.Bold);

                    MT_Resolution_Bit__numericUpDown.Enabled = false;

                    Apply__button.Enabled = false;

                    MessageBox.Show(String.Format("WARNING:\n\nTotal number of desired bits is already {0}", numberOfDesiredBits) +
                        String.Format("\n\nShaft-turn is impossible"),
                        TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Allows editing the shaft-turn count only after the 32-bit check passes.
                MT_Resolution_Bit__numericUpDown.Enabled = true;
            }
            else
            {
                MT_Resolution_Bit__numericUpDown.Enabled = false;
            }

            // If resolution error was displayed before
            this.Remove_Alert_From_Configuration_ControlS();

            // The Apply state computed here is overwritten at the end of this method, which
            // enables Apply after every successful change.
            this.Analyze_Apply_button_State();

            // Set GUI representation - Update the color Of The Bit Relevant Checkbox
            this.Display_Bits_Mapping();

            // Anyway something has changed
            this.Apply__button.Enabled = true;
        }

        /// <summary>
        /// Update GUI visual
        /// </summary>
        private void MT_Resolution_BIT__numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Set GUI representation - Update the color Of The Bit Relevant Checkbox
            this.Display_Bits_Mapping();

            // A zero turn count unticks software shaft-turn. That raises the checkbox handler,
            // which disables this box again.
            if (0 == (byte)this.MT_Resolution_Bit__numericUpDown.Value)
            {
                this.SW_Multi_turn_Enabled___checkBox.Checked = false;
            }

            // Totals above 32 disable Apply and mark this box red. The value itself is kept.
            byte availableNumberOfBits = Total_Number_Of_Bits();

            // Включить/Выключить кнопку "Применить"
            if (availableNumberOfBits > 32)
            {
                this.Apply__button.Enabled = false;

                MessageBox.Show("WARNING\n\nThe current number of shaft turns exceeds the allowed bit count for the selected protocol, resolution, and/or bit settings.\n\n" +
                    "Please reduce the protocol level, resolution, or bit count before updating.\n",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ((NumericUpDown)sender).ForeColor = FAILED_COLOR;
                ((NumericUpDown)sender).Font = new Font(((NumericUpDown)sender).Font, FontStyle.Bold);
                return;
            }

            // If resolution error was displayed before
            this.Remove_Alert_From_Configuration_ControlS();

            this.Analyze_Apply_button_State();
        }

        /// <summary>
        /// Compute the full number of the framework message
        /// </summary>
        /// <returns>To be displayed as full number of bits</returns>
        private byte Total_Number_Of_Bits()
        {
            // Byte total of resolution, BIT and shaft-turn bits. For BiSS the sum is passed to
            // BiSS.Calcutate__Message_length_in_bits, whose result replaces it.
            byte total_Number_Of_Desired_Bits = 0;

            // Throws if the combo text is shorter than two characters or not numeric.
            total_Number_Of_Desired_Bits += Convert.ToByte(Resolution_Bit__comboBox.Text.Substring(0, 2));

            if (this.BIT__checkBox.Checked && SSi__radioButton.Checked)
            {
                total_Number_Of_Desired_Bits += 1;
            }
            if (this._Multi_turn_Supported && this.SW_Multi_turn_Enabled___checkBox.Checked)
            {
                total_Number_Of_Desired_Bits += Convert.ToByte(this.MT_Resolution_Bit__numericUpDown.Value);
            }
            if (BiSS__radioButton.Checked)
            {
                total_Number_Of_Desired_Bits = BiSS.Calcutate__Message_length_in_bits(total_Number_Of_Desired_Bits);
            }

            return total_Number_Of_Desired_Bits;
        }

        /// <summary>
        /// Breaks the frame into parts. For example, SSi with resolution 19, BIT ticked and 12
        /// turns gives 19 + 1 + 12 + 0 = 32.
        /// </summary>
        private void Total_Number_Of_Bits(
            out byte total_Number_Of_Desired_Bits,
            out byte Resolution_Bits,
            out byte MT_Bits,
            out byte BIT_Bits,
            out byte Protocol_Bits
            )
        {
            total_Number_Of_Desired_Bits = Resolution_Bits = BIT_Bits = MT_Bits = Protocol_Bits = 0;

            Resolution_Bits = Convert.ToByte(Resolution_Bit__comboBox.Text.Substring(0, 2));

            if (BIT__checkBox.Checked && SSi__radioButton.Checked) BIT_Bits = 1;

            if (this._Multi_turn_Supported && this.SW_Multi_turn_Enabled___checkBox.Checked) MT_Bits = Convert.ToByte(this.MT_Resolution_Bit__numericUpDown.Value);

            if (BiSS__radioButton.Checked) Protocol_Bits = 12;

            // A checked cast, so an impossible sum throws OverflowException instead of wrapping.
            total_Number_Of_Desired_Bits = checked((byte)(Resolution_Bits + BIT_Bits + MT_Bits + Protocol_Bits));
        }

        /// <summary>
        /// Analyses the calling control and calculating the full length of the encoder message
        /// </summary>
        private void Analyze_Apply_button_State()
        {
            // Default value to simplify the user pass shall be no
            Apply__button.Enabled = false;

            // Starts disabled and re-enables Apply only when the total fits and some GUI value
            // differs from the encoder.
            byte totalNumberOfBits = Total_Number_Of_Bits();

            if (totalNumberOfBits > 32)
            {
                MessageBox.Show(String.Format("WARNING:\n\nTotal number of bits is {0}.\n", totalNumberOfBits) +
                    String.Format("Must be less or equal {0}", (byte)32),
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Internal validation essential parameters passed
            {
                Remove_Alert_From_Configuration_ControlS();

                bool mandatory_Configuration_Parameters_Enabled = false;
                {
                    // Sentinel used when multi-turn is unsupported. The comparison below is
                    // guarded by the same flag, so the sentinel is never compared.
                    byte multiTurnResolutionBits = 0xff;

                    if (this._Multi_turn_Supported)
                        multiTurnResolutionBits = new MultiTurn_Cfg(this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags").Value).MT_Resolution_bits;

                    // Compares protocol, resolution, shaft-turn count and BIT with the encoder.
                    // The shaft-turn tick itself is not part of this check, only the count.
                    if (   (this.SSi__radioButton.Checked && (uint)this._Encoder.Protocol != 0)
                        || (this.BiSS__radioButton.Checked && (uint)this._Encoder.Protocol != 1)
                        || (byte)this._Encoder.ResolutionInBits != Convert.ToByte(this.Resolution_Bit__comboBox.Text.Substring(0, 2))
                        || (this._Multi_turn_Supported && (multiTurnResolutionBits != (byte)this.MT_Resolution_Bit__numericUpDown.Value))
                        || this.BIT__checkBox.Checked != ((bool)this._Encoder.BITEnabled)
                        )
                    {
                        mandatory_Configuration_Parameters_Enabled = true;
                    }

                    if (this._ExitationsFrequency_Supported)
                    {
                        uint? encoder_workingFrequency = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");

                        // "30" differs when the raw value is not 1, and "35" differs when it is 1.
                        // Any other text adds no difference.
                        switch (this.WorkingFrequency__comboBox.Text)
                        {
                            case "30":
                                if (encoder_workingFrequency != 1) { mandatory_Configuration_Parameters_Enabled = true; }
                                break;
                            case "35":
                                if (encoder_workingFrequency == 1) { mandatory_Configuration_Parameters_Enabled = true; }
                                break;
                            default:
                                break;
                        }
                    }

                    if (this._Filters_Supported)
                    {
                        // The pattern match skips the check when nothing is selected or the
                        // selection is not a Filters.Filter.
                        if (this.Filter__multiColumnComboBox.SelectedItem is Filters.Filter guiSelectedFilter)
                        {
                            if (!this.GUI_selected_filter__Equal__Encoder_filter(guiSelectedFilter))
                            {
                                mandatory_Configuration_Parameters_Enabled = true;
                            }
                        }
                    }
                }

                // Make result test to ensure that stuff passed 
                if (mandatory_Configuration_Parameters_Enabled)
                {
                    // Moves focus to Apply and lets the message loop process the state change
                    // before returning.
                    Apply__button.Enabled = true;
                    Apply__button.Focus();
                    Application.DoEvents();
                    return;
                }
            }

            // Everything is ok
            Apply__button.Enabled = false;
        }

        /// <summary>
        /// Switch of the labels
        /// </summary>
        private void Remove_Alert_From_Configuration_ControlS()
        {
            // Restores regular font and ControlText colour on every control that a handler may
            // have marked in bold red.
            Control[] label_array_1 = 
            {
                this.SSi__radioButton,
                this.BiSS__radioButton,
                this.SW_Multi_turn_Enabled___checkBox,
                this.BIT__checkBox,
                this.labelTitleResolution,
                this.labelTitleBIT
            };

            foreach (var control in label_array_1)
            {
                control.ForeColor = SystemColors.ControlText;
                control.Font = new Font(control.Font, FontStyle.Regular);
            }

            Control[] label_array_2 = 
            { 
                this.MT_Resolution_Bit__numericUpDown
            };

            foreach (var control in label_array_2)
            {
                control.ForeColor = SystemColors.ControlText;
                control.Font = new Font(control.Font, FontStyle.Regular);
            }
        }

        #endregion BIT MANIPULATIONS

        private void WorkingFrequency__comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Parses "30" or "35" as kHz, rebuilds the filter list for that frequency, then
            // re-evaluates Apply.
            uint EncoderworkingFrequency_In__kHz = Convert.ToUInt32((sender as ComboBox).Text);

            this.Populate_Filter__multiColumnComboBox(EncoderworkingFrequency_In__kHz);

            this.Analyze_Apply_button_State();
        }

        /// <summary>
        /// Set only by Refresh_GUI while it repopulates. The resolution handler reads it to
        /// suppress its warning.
        /// </summary>
        bool refreshOn = false;
        private void Refresh_GUI()
        {
            // Must be set before Populate_GUI_With_Encoder_Data, whose control assignments raise
            // the resolution handler.
            refreshOn = true;

            this.Populate_GUI_With_Encoder_Data();

            this.Display_Bits_Mapping();
            this.labelTitleResolution.ForeColor = SystemColors.ControlText;
            this.labelTitleResolution.Font = new Font(this.labelTitleResolution.Font, FontStyle.Regular);

            // Clears the result of any earlier Apply or Restore.
            this.labelStatusIndicator.Text = "";
            this.panelStatusIndicator.BackColor = SystemColors.Control;

            refreshOn = false;
        }

        private void Refresh__button_Click(object sender, EventArgs e)
        {
            this.Refresh_GUI();
        }

        /// <summary>
        /// Apply framework and bit manipulations
        /// </summary>
        private void Display_Status(bool Status_Succees)
        {
            // Success shows a green panel with dark text. Failure shows a red panel with
            // window-colour text.
            if (Status_Succees)
            {
                this.panelStatusIndicator.BackColor = SUCCEED_COLOR;
                this.labelStatusIndicator.ForeColor = SystemColors.WindowText;

                labelStatusIndicator.Text = "Succeeded";
            }
            else
            {
                this.panelStatusIndicator.BackColor = FAILED_COLOR;
                this.labelStatusIndicator.ForeColor = SystemColors.Window;

                labelStatusIndicator.Text = "Failed";
            }

            this.panelStatusIndicator.Invalidate();
            labelStatusIndicator.Invalidate();
        }

        /// <summary>
        /// Make apply in the global way that refresh all controls and don't leave any task hanging
        /// </summary>
        private void Apply__button_Click(object sender, EventArgs e)
        {
            // Заморозить кнопку "Применить", чтобы не дергалась при повторных нажатиях
            ((Button)sender).Enabled = false;

            // Apply was disabled just above this line, so repeated clicks cannot start a second
            // burn.
            this.Cursor = Cursors.WaitCursor;

            this.labelStatusIndicator.Text = null;
            this.labelStatusIndicator.Visible = true;

            Constants.PROTOCOLS protocol;

            // The desired turn count is read even when shaft-turn is unticked. In that case it is
            // not written.
            byte     resolutionBits_Desired = Convert.ToByte(Resolution_Bit__comboBox.Text.Substring(0, 2));
            byte     turnBits_Desired = Convert.ToByte(this.MT_Resolution_Bit__numericUpDown.Value);

            // optional default values
            byte?    hysteresis_bits_computed = null;
            uint?    warkingFrequency_inkHz_Desired = null;
            Filters.Filter selectedFilter = null;

            // The protocol is taken from whichever radio button inside panelProtocol is checked.
            RadioButton Protocol = this.panelProtocol.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);

            // Maps the button name to a protocol. An unknown name restores the button, cursor and
            // Restore state, then returns without writing anything.
            switch (Protocol.Name)
            {
                case "SSi__radioButton":
                    protocol = Constants.PROTOCOLS.SSi;
                    break;
                case "BiSS__radioButton":
                    protocol = Constants.PROTOCOLS.BiSS;
                    break;
                default:
                    MessageBox.Show("ERROR:\n\n" + String.Format("Wrong protocol button " + Protocol.Name + "\n\n"),
                        TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ((Button)sender).Enabled = true;
                    this.Cursor = Cursors.Default;
                    Restore_Factory_Defaults__button.Enabled = !Do_The_ParameterS_Have_Default_ValueS();
                    return;
            }

            // Ticked shaft-turn with zero turns is rejected before anything is burned, and focus
            // moves to the numeric box.
            if (this.SW_Multi_turn_Enabled___checkBox.Checked && this.MT_Resolution_Bit__numericUpDown.Value == 0)
            {
                MessageBox.Show("Please specify Shaft-Turn resolution",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                this.MT_Resolution_Bit__numericUpDown.Focus();
                Application.DoEvents();
            }
            else
            {
                // Checks the byte overload total again, so an over-limit configuration never
                // reaches the encoder.
                byte numberOfDesiredBits = this.Total_Number_Of_Bits();
                if (numberOfDesiredBits > 32)
                {
                    MessageBox.Show(String.Format("WARNING:\n\nTotal number of bits is {0}", numberOfDesiredBits) + 
                        String.Format("\nMust be less or equal {0}", (byte)32),
                        TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                else if (this._Filters_Supported && this.Filter__multiColumnComboBox.Text == "----------")
                {
                    // The placeholder row separates suitable from non-suitable filters and cannot
                    // be applied.
                    this.Filter__multiColumnComboBox.Focus();
                    Application.DoEvents();
                    MessageBox.Show("Please specily desired filter (and not ----------)",
                        TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                else
                {
                    // exception mode
                    bool throwException__if_cmd_IsNot_Successfull = false;

                    // With the exception flag false, the write is requested without throwing on
                    // failure. Failures surface in the read-back check after the reset.
                    if (BIT__checkBox.Checked != (bool)this._Encoder.BITEnabled)
                        this._Encoder.QR__Burn_Parameter(BIT_ADDRESS, Convert.ToUInt32(BIT__checkBox.Checked), throwException__if_cmd_IsNot_Successfull);

                    // Each parameter is burned only when it differs from the encoder's current
                    // value, to limit writes.
                    if ((uint)protocol != (uint)this._Encoder.Protocol)
                        this._Encoder.QR__Burn_Parameter(Protocol_ADDRESS, Convert.ToUInt32(protocol), throwException__if_cmd_IsNot_Successfull);

                    if (this._Multi_turn_Supported)
                    {
                        // Starts from the encoder's current flags. When shaft-turn is unticked,
                        // multiTurn_NewValue stays 0, so every multi-turn flag is cleared.
                        uint MULTITURN_FLAGS = this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags").Value;
                        MultiTurn_Cfg multiTurn_Configuration = new MultiTurn_Cfg(MULTITURN_FLAGS);
                        uint multiTurn_NewValue = 0;

                        if (SW_Multi_turn_Enabled___checkBox.Checked)
                        {
                            multiTurn_Configuration.bit_00__GLOBAL_ENABLE = true;

                            multiTurn_Configuration.MT_Resolution_bits = turnBits_Desired;

                            multiTurn_Configuration.bit_07__SW_MultiTurn = true;

                            multiTurn_NewValue = multiTurn_Configuration.Calculate__MULTITURN_FLAGS__Value();
                        }
                        this._Encoder.QR__Burn_Parameter(MultiTurnFlags_ADDRESS, multiTurn_NewValue, throwException__if_cmd_IsNot_Successfull);
                    }

                    // A working copy of the encoder flags. Bits are changed here and burned only
                    // if the result differs.
                    int    specialFlags      = this._Encoder.SpecialFlags;

                    if (resolutionBits_Desired != this._Encoder.ResolutionInBits)
                    {
                        byte        resolutionBits_Initial_Computed,
                                    resolutionBits_Delta = 0xff,
                                    resolutionBits_Multiplier = 0;

                        // Clears bits 6, 7 and 8 before the new resolution mode is encoded.
                        specialFlags &= ~ (1 << 6);
                        specialFlags &= ~ (1 << 7);
                        specialFlags &= ~ (1 << 8);

                        // Same base as analog_axis_bits in Populate_GUI_With_Encoder_Data. For
                        // example, FineECR 16 gives 17 + 2 = 19.
                        resolutionBits_Initial_Computed = (byte)((byte)(Math.Log(this._Encoder.FineECR, 2) + 12 + 1) + 2);

                        if (resolutionBits_Desired < resolutionBits_Initial_Computed)
                        {
                            // Below the base, bits are removed and hysteresis is 2^(delta-1). For
                            // example, base 19 and desired 16 give delta 3 and hysteresis 4.
                            resolutionBits_Delta = (byte)(resolutionBits_Initial_Computed - resolutionBits_Desired);
                            resolutionBits_Multiplier = 0;
                            hysteresis_bits_computed = (byte)Math.Pow(2, resolutionBits_Delta - 1);
                        }
                        else if (resolutionBits_Desired == resolutionBits_Initial_Computed)
                        {
                            // At the base, delta and hysteresis are both 0, and bits 6 to 8 stay
                            // cleared.
                            resolutionBits_Delta = 0;
                            resolutionBits_Multiplier = 0;
                            hysteresis_bits_computed = 0;
                        }
                        else if (resolutionBits_Desired > resolutionBits_Initial_Computed)
                        {
                            if (this._Use_Increased_Resolution)
                            {
                                resolutionBits_Delta = 0;
                                // Above the base, delta is 0 and the excess selects a flag. For
                                // example, base 19 and desired 20 set bit 6, and desired 21 sets
                                // bit 7.
                                resolutionBits_Multiplier = (byte)(resolutionBits_Desired - resolutionBits_Initial_Computed);
                                hysteresis_bits_computed = 0;

                                switch (resolutionBits_Multiplier)
                                {
                                    default:
                                        MessageBox.Show("This resolution is not supported", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        break;
                                    case 1:
                                        specialFlags |= 1 << 6;
                                        break;
                                    case 2:
                                        specialFlags |= 1 << 7;
                                        break;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Internal error.\n\nPlease contact Dallerel support");
                                return;
                            }
                        }
                        // Delta 0xff is replaced in every branch above, so the written value is
                        // always the computed delta.
                        if (this._Encoder.ResolutionInRegisterTerms != resolutionBits_Delta)
                        {
                            this._Encoder.QR__Burn_Parameter(RedusedBits_ADDRESS, resolutionBits_Delta, throwException__if_cmd_IsNot_Successfull);
                        }

                        if ((uint)this._Encoder.SpecialFlags != (uint)specialFlags)
                        {
                            this._Encoder.QR__Burn_Parameter(SpecialFlags_ADDRESS, specialFlags, throwException__if_cmd_IsNot_Successfull);
                        }

                        // Hysteresis is written only when a branch computed a value and it differs
                        // from the encoder.
                        if (hysteresis_bits_computed.HasValue && (this._Encoder.HysteresisInRegisterTerms != (uint?)hysteresis_bits_computed))
                        {
                            this._Encoder.QR__Burn_Parameter(Hysteresis_ADDRESS, hysteresis_bits_computed, throwException__if_cmd_IsNot_Successfull);
                        }
                    }

                    if (this._ExitationsFrequency_Supported)
                    {
                        // Maps "30" to raw 1 and "35" to raw 0, the reverse of the mapping used
                        // when reading.
                        uint? encoder_workingFrequency = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");

                        switch (this.WorkingFrequency__comboBox.Text)
                        {
                            case "30":
                                warkingFrequency_inkHz_Desired = 1;
                                break;
                            default:
                                warkingFrequency_inkHz_Desired = 0;
                                break;
                        }
                        if (encoder_workingFrequency != warkingFrequency_inkHz_Desired)
                        {
                            this._Encoder.QR__Burn_Parameter(AppParam_01_ADDRESS, warkingFrequency_inkHz_Desired, throwException__if_cmd_IsNot_Successfull);
                        }
                    }

                    // 28/03/2024 - Filter implementation
                    if (this._Filters_Supported)
                    {
                        // The selection is kept so the same filter can be compared with the
                        // encoder after the reconnect.
                        selectedFilter = this.Filter__multiColumnComboBox.SelectedItem as Filters.Filter;

                        // If the 'Default' filter (35 kHz) selected so set coefficients to zeros
                        if (Filters.Is_Default_Filter(selectedFilter) && this.WorkingFrequency__comboBox.Text == str_35)
                        {
                            // At 35 kHz, the default filter is stored by zeroing the coefficients
                            // instead of burning its values.
                            this._Encoder.Set_Filter_Coefficients_To_Zero();
                        }
                        else
                        {
                            int[] coefficients = selectedFilter.Get_Coefficients();
                            this._Encoder.Burn_Filter_Coefficients(coefficients);
                        }
                    }

                    {
                        CommandStatus cmdStatus;
                        string errorMsg;
                        uint writtenSpare;

                        // The software reset makes the burned parameters take effect. A failed
                        // reset shows the error and exits the application.
                        if (!this._Encoder.SpecialSoftwareReset_Only_QQQQQ(out cmdStatus, out errorMsg, out writtenSpare))
                        {
                            Display_Status(false);

                            MessageBox.Show("Failed to reset the unit:\n" + errorMsg + "\n\n" + "WARNING:\nEncoder Explorer will be closed.\n\n" + "Try to re-attach encoder and re-start Encoder Explorer",
                                TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            Application.Exit();
                        }
                    }

                    // Gives the firmware three seconds to restart before reconnecting.
                    Thread.Sleep(3000);

                    bool forceAttach = false;
                    // Reconnects without forcing, so the checks below read the encoder's state
                    // after the reset.
                    this._Encoder.Connect__RALROTRA(forceAttach);

                    MultiTurn_Cfg? encoder_multiTurn_Configuration = null;

                    if (this._Multi_turn_Supported)
                    {
                        // Reads the flags again so the shaft-turn part of the check uses
                        // post-reset values.
                        uint? encoder_MULTITURN_FLAGS = this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");
                        encoder_multiTurn_Configuration = new MultiTurn_Cfg(encoder_MULTITURN_FLAGS.Value);
                    }

                    uint? encoder_workingFrequency_In__kHz_updated = null;

                    if (this._ExitationsFrequency_Supported && warkingFrequency_inkHz_Desired.HasValue)
                    {
                        encoder_workingFrequency_In__kHz_updated = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");
                    }

                    bool? update__workingFrequency_inKHz__Filter = null;
                    if (this._Filters_Supported)
                    {
                        update__workingFrequency_inKHz__Filter = this.GUI_selected_filter__Equal__Encoder_filter(selectedFilter);
                    }

                    // Succeeds only when every value in the GUI matches what the encoder reports.
                    // Shaft-turn flags, frequency and filter are checked only where supported.
                    if (   (uint)this._Encoder.Protocol == (uint)protocol
                        && this._Encoder.BITEnabled == this.BIT__checkBox.Checked
                        && this._Encoder.ResolutionInBits == resolutionBits_Desired
                        && this._Encoder.SpecialFlags == specialFlags
                        && !(   (hysteresis_bits_computed.HasValue)
                             && this._Encoder.HysteresisInRegisterTerms != (uint?)hysteresis_bits_computed)
                        && !(   this._Multi_turn_Supported
                             && (   encoder_multiTurn_Configuration.Value.bit_00__GLOBAL_ENABLE != this.SW_Multi_turn_Enabled___checkBox.Checked
                                 || encoder_multiTurn_Configuration.Value.bit_07__SW_MultiTurn != this.SW_Multi_turn_Enabled___checkBox.Checked
                                 || (this.SW_Multi_turn_Enabled___checkBox.Checked && encoder_multiTurn_Configuration.Value.MT_Resolution_bits != turnBits_Desired)
                                )
                            )
                        && !(   this._ExitationsFrequency_Supported
                                && (warkingFrequency_inkHz_Desired.HasValue
                                    && encoder_workingFrequency_In__kHz_updated.Value != warkingFrequency_inkHz_Desired.Value)
                            )
                        && !(   this._Filters_Supported
                                && (   update__workingFrequency_inKHz__Filter.HasValue
                                    && update__workingFrequency_inKHz__Filter.Value == false)
                            )
                        )
                    {
                        // Reloads the GUI from the now-updated encoder before showing success.
                        Refresh_GUI();
                        Display_Status(true);
                    }
                    else
                    {
                        // Any mismatch after the reset shows a failure and closes the application.
                        Display_Status(false);

                        MessageBox.Show("Parameters were not updated.\n\n" + "WARNING:\nEncoder Explorer will be closed.\n\n" + "Try to re-attach encoder and re-start Encoder Explorer",
                            TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        Application.Exit();
                    }
                }
            }
            

            // Runs on every path that reaches the end, so Restore Default reflects the encoder's
            // current state.
            Restore_Factory_Defaults__button.Enabled = !Do_The_ParameterS_Have_Default_ValueS();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Let's compare filters stored in the frame work
        /// </summary>
        /// <returns>true - encoder filter equals to the chosen on the GUI</returns>
        private bool GUI_selected_filter__Equal__Encoder_filter(Filters.Filter Selected_Filter)
        {
            // Only the first length entries are compared, because the returned array can be longer
            // than the used length.
            var (coefficients, length) = this._Encoder.Get_Filter_Coefficients();

            int[] encoder_coefficients = coefficients.Take(length).ToArray();

            #region Check special 'default' filter
            // The 35 kHz default filter matches only an encoder with zero length and all-zero
            // coefficients.
            if (Filters.Is_Default_Filter(Selected_Filter) && Selected_Filter.Working_Frequency == 35)
            {
                // Encoder coefficients must be empty
                if (length != 0) { return false; }
                // All encoder coefficients must be zero
                foreach (int coefficient in coefficients)
                {
                    if (coefficient != 0) { return false; }
                }
            }
            else
            #endregion Check special 'default' filter
            {
                // Any other filter matches only when its coefficient count and every value equal
                // the encoder's.
                int[] GUI_selected_coefficients = Selected_Filter.Get_Coefficients();

                if (GUI_selected_coefficients.Length != length ||
                  !GUI_selected_coefficients.SequenceEqual(encoder_coefficients))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// What to revert to in the case of a compromise has occurred
        /// </summary>
        private void Restore_Factory_Defaults__button_Click(object sender, EventArgs e)
        {
            ((Button)sender).Enabled = false;
            // No confirmation is asked. The defaults are burned as soon as the button is clicked.
            this.Cursor = Cursors.WaitCursor;

            this.labelStatusIndicator.Text = "";

            // resolutionBits_Desired is returned but not burned. Resolution is restored through
            // the delta, hysteresis and SpecialFlags.
            var (protocol, 
                isBIT_enabled, 
                resolutionBits_Desired, 
                specialFlags, 
                resolutionBits_Delta, 
                hysteresisBits_calculated, 
                multiTurn_NewValue, 
                workingFrequency_Desired) = this.Factory_Default_Parameters();

            bool exceptionMode = false;

            // Every default is written unconditionally, unlike Apply, which writes only changed
            // values.
            this._Encoder.QR__Burn_Parameter(Protocol_ADDRESS, (uint)protocol, exceptionMode);
            this._Encoder.QR__Burn_Parameter(BIT_ADDRESS, isBIT_enabled, exceptionMode);
            this._Encoder.QR__Burn_Parameter(RedusedBits_ADDRESS, resolutionBits_Delta, exceptionMode);
            this._Encoder.QR__Burn_Parameter(Hysteresis_ADDRESS, hysteresisBits_calculated, exceptionMode);
            this._Encoder.QR__Burn_Parameter(SpecialFlags_ADDRESS, specialFlags, exceptionMode);
            if (this._Multi_turn_Supported)
                this._Encoder.QR__Burn_Parameter(MultiTurnFlags_ADDRESS, multiTurn_NewValue, exceptionMode);
            if (this._ExitationsFrequency_Supported)
                this._Encoder.QR__Burn_Parameter(AppParam_01_ADDRESS, workingFrequency_Desired, exceptionMode);

            // 28/03/2024 - Filter comfigurations
            if (this._Filters_Supported)
                this._Encoder.Set_Filter_Coefficients_To_Zero();
            
            {
                CommandStatus cmdStatus;
                string errorMsg;
                uint writtenSpare;

                if (!this._Encoder.SpecialSoftwareReset_Only_QQQQQ(out cmdStatus, out errorMsg, out writtenSpare))
                {
                    Display_Status(false);

                    MessageBox.Show("Failed to reset the unit:\n" + errorMsg + "\n\n" + "WARNING:\nEncoder Explorer will be closed.\n\n" + "Try to re-attach encoder and re-start Encoder Explorer",
                        TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    Application.Exit();
                }
            }

            #region It is necessary to write protocol and bit attributes
            // 25/12/2022 - Essential timeout to firmware start up prepared before reconnect encoder
            Thread.Sleep(3000);
            // Reconnects with forcing enabled, unlike Apply, after the same three-second wait.
            this._Encoder.Connect__RALROTRA(true);
            #endregion It is necessary to write protocol and bit attributes

            // Reloads the GUI first, then checks that the defaults actually took effect. A failure
            // closes the application.
            Refresh_GUI();
            bool defaultParameters_Applied = Do_The_ParameterS_Have_Default_ValueS();
            this.Display_Status(defaultParameters_Applied);

            if (!defaultParameters_Applied)
            {
                MessageBox.Show("Parameters were not restored.\n\n" + "WARNING:\nEncoder Explorer will be closed.\n\n" + "Try to re-attach encoder and re-start Encoder Explorer",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Application.Exit();
            }

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Computes the defaults without touching the encoder. The tuple order must match the
        /// deconstruction in both callers.
        /// </summary>
        private (Constants.PROTOCOLS, bool, byte, int, byte, byte, uint?, uint?) Factory_Default_Parameters()
        {
            int specialFlags;

            Constants.PROTOCOLS protocol = Constants.PROTOCOLS.SSi;
            bool isBIT_enabled = false;
            uint? multiTurn_NewValue = null;
            if (this._Multi_turn_Supported)
            {
                multiTurn_NewValue = 0;
            }

            // WorkingFrequency30_NO == False == 0
            uint? workingFrequency = null;
            if (this._ExitationsFrequency_Supported)
            {
                workingFrequency = 0;
            }

            // Keeps the encoder's other flag bits and clears only bits 6 to 8.
            specialFlags = this._Encoder.SpecialFlags;
            specialFlags &= ~(1 << 6);
            specialFlags &= ~(1 << 7);
            specialFlags &= ~(1 << 8);

            byte resolutionBits_Desired = 0, resolutionBits_Delta = 0;

            // For example, FineECR 16 gives 19. With increased resolution the default is 21,
            // encoded by setting bit 7.
            byte digital_mode__resolutionBits_Desired = (byte)((byte)(Math.Log(this._Encoder.FineECR, 2) + 12 + 1) + 2);

            if (this._Use_Increased_Resolution)
            {
                resolutionBits_Desired = (byte)(digital_mode__resolutionBits_Desired + 2);
                specialFlags |= 1 << 7;
            }
            else
            {
                resolutionBits_Desired = digital_mode__resolutionBits_Desired;
            }

            byte hysteresisBits_calculated = 0;

            // Multi-turn and frequency stay null when unsupported, so callers can skip them or
            // compare nullables.
            return (protocol, isBIT_enabled, resolutionBits_Desired, specialFlags, resolutionBits_Delta, hysteresisBits_calculated, multiTurn_NewValue, workingFrequency);
        }

        /// <summary>
        /// Tests Factory-Default installed
        /// </summary>
        /// <returns>What to revert to in the case of a compromise has occurred</returns>

        private bool Do_The_ParameterS_Have_Default_ValueS()
        {
            // Resolution is checked through the delta and hysteresis register values, so the
            // desired bit count is discarded.
            var (protocol, isBIT_enabled, _, specialFlags, resolutionBits_Delta, hysteresisBits_calculated, multiTurn_NewValue, workingFrequency) = this.Factory_Default_Parameters();

            if (this._ExitationsFrequency_Supported)
            {
                uint? encoder_workingFrequency = this._Encoder.QR__Get_Parameter__UINT("EXCITATION_FREQ");
                // Safe because workingFrequency is non-null whenever frequency support is enabled.
                if (encoder_workingFrequency.Value != workingFrequency.Value) return false;
            }

            if (this._Filters_Supported)
            {
                (int[] coefficients, int length) = this._Encoder.Get_Filter_Coefficients();

                // The length of the coefficients array should be zero
                if (length != 0) return false;

                // All elements in the coefficients array should be zero
                foreach (int value in coefficients)
                {
                    if (value != 0) return false;
                }
            }

            // When multi-turn is unsupported, both this read and the default are null, and
            // nullable equality treats them as equal.
            uint? encoder_MULTITURN_FLAGS__Value = this._Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");

            if ((uint)this._Encoder.Protocol == (uint)protocol
                && this._Encoder.BITEnabled == isBIT_enabled
                && this._Encoder.HysteresisInRegisterTerms == hysteresisBits_calculated
                && this._Encoder.ResolutionInRegisterTerms == resolutionBits_Delta
                && this._Encoder.SpecialFlags == specialFlags
                && encoder_MULTITURN_FLAGS__Value == multiTurn_NewValue
            )
                return true;
            return false;
        }

        /// <summary>
        /// Rebuilds the filter list for one excitation frequency, then selects the entry matching
        /// the encoder's coefficients.
        /// </summary>
        private void Populate_Filter__multiColumnComboBox(uint Excitation_Frequency_In_kHz)
        {
            var (suitableFilters, nonSuitableFilters) = Filters.Get_Suitable_Filters(Excitation_Frequency_In_kHz);

            // Create a new list for populated filters
            var populatedFilters = suitableFilters.ToList();

            // The default entry is inserted at index 0 only at 35 kHz. The SelectedIndexChanged
            // handler relies on this position.
            if (Excitation_Frequency_In_kHz == 35) { populatedFilters.Insert(0, Filters.Create_DefaultFilter_35()); }

            // Not matching filters - it's for evaluation only
            if (nonSuitableFilters != null && nonSuitableFilters.Count > 0)
            {
                // Add a placeholder row
                populatedFilters.Add(new Filters.Filter { Bandwith = "----------" });

                // Add the nonSuitableFilters to the populatedFilters list
                populatedFilters.AddRange(nonSuitableFilters);
            }

            // Remove all columns from the MultiColumnComboBox
            this.Filter__multiColumnComboBox.Columns.Clear();

            // Set the populated filters as the data source
            this.Filter__multiColumnComboBox.DataSource = populatedFilters;

            // Set the DisplayMember of the MultiColumnComboBox
            this.Filter__multiColumnComboBox.DisplayMember = "Bandwith";
            // DropDownList prevents typed text, so selections come only from the list. Text is
            // still set directly further down.
            this.Filter__multiColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

            // Set the GridVisualStyles of the MultiColumnListBox
            this.Filter__multiColumnComboBox.ListBox.GridVisualStyles = Syncfusion.Windows.Forms.GridVisualStyles.Office2016DarkGray;

            // Show the column header
            this.Filter__multiColumnComboBox.ListBox.ShowColumnHeader = true;

            // Refresh the grid
            this.Filter__multiColumnComboBox.ListBox.Grid.Refresh();

            // If the encoder has a filter set, then search for the already set value in the GUI (CombobBox)
            // Firstly get the coefficients from the encoder and use those to search in the GUI options
            var (coefficients, length) = this._Encoder.Get_Filter_Coefficients();

            // Check if the encoder's filter is equal to the default
            if (Filters.Is_Default_Filter(Excitation_Frequency_In_kHz, coefficients, length))
            {
                // Set the filter text to 'Default (1.1 k)'
                this.Filter__multiColumnComboBox.Text = "Default (1.1 k)";
            }
            else
            {
                // If the filter is not the default, then find the same option for the filter from the available filters
                Filters.Filter selectedFilter = Filters.Recognize_Filter(Excitation_Frequency_In_kHz, coefficients, (uint)length);

                // This select the filter in the GUI
                if (selectedFilter != null) { this.Filter__multiColumnComboBox.SelectedItem = selectedFilter; }
                else
                {
                    // Format '' in case the filter was not found, meaning that the encoder has a custom filter set
                    this.Filter__multiColumnComboBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Rejects the placeholder row, checks the coefficient count of a real filter, then
        /// re-evaluates Apply.
        /// </summary>
        private void Filter__multiColumnComboBox__SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Filter__multiColumnComboBox.Text == "----------")
            {
                MessageBox.Show("Please specily desired filter (and not ----------)",
                    TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Apply__button.Enabled = false;
                return;
            }

            // Skips the parity check only for index 0 at 35 kHz, which is the inserted default.
            // Other index-0 entries are checked.
            if (this.Filter__multiColumnComboBox.SelectedIndex > 0 || (this.Filter__multiColumnComboBox.SelectedIndex == 0 && this.WorkingFrequency__comboBox.Text != str_35)) // If not 'Default' (first index at 35 kHz only)
            {
                // Create the filter
                Filters.Filter selectedFilter = (Filters.Filter)this.Filter__multiColumnComboBox.SelectedItem;

                // Check here if the number of parameters is EVEN
                // 19/08/2024 - Since the number of coefficients should always be even, this check covers for when they're not. 
                // 19/08/2024 -  Used to check optimization using the Even-Symmetry, now requirement of the controller 
                int[] coefficients = selectedFilter.Get_Coefficients();
                // An odd count such as 31 prompts the user. OK appends a zero to reach 32, and
                // Cancel blocks Apply.
                if ((coefficients.Length % 2) != 0)
                {
                    DialogResult messageBoxResult = MessageBox.Show("WARNING:\n" +
                        "The number of filter coefficients must be even.\n" +
                        $"Selected filter has {coefficients.Length} coefficients.\n\n" +
                        $"For parity, an additional coefficient with a value of zero \nwill be added to the end of the coefficients list.\n\n\n" +
                        "Press \"OK\",     if you want to continue with this additional coefficient.\n\n" +
                        "Press \"Cancel\", if you want to stop and get a corrected filter from Dallerel\n\n",
                        "Filters",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                    if (messageBoxResult == DialogResult.OK)
                    {
                        // Append a trail '0' coefficient
                        selectedFilter.Add_Trail_0_Coefficient();
                    }
                    else
                    {
                        this.Apply__button.Enabled = false;

                        return;
                    }
                }
            }
            this.Analyze_Apply_button_State();
        }
        private void Filter_Help__button_Click(object sender, EventArgs e)
        {
            // Opens the definitions window modally, owned by this form.
            CustomConfiguration.FilterTip_Form  filterTip = new CustomConfiguration.FilterTip_Form{ StartPosition = FormStartPosition.CenterScreen };

            filterTip.ShowDialog(this);
        }

        /// <summary>
        /// Supplies header texts for the first three data columns when the grid asks for row 0.
        /// </summary>
        private void Grid_QueryCellInfo(object sender, Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs e)
        {
            // Check if the cell belongs to the first row
            if (e.RowIndex == 0)
            {
                if (e.ColIndex == 1)
                {
                    // Set the header text for the bandwidth column
                    e.Style.Text = "Bandwidth [kHz]";
                    e.Handled = true;
                }
                else if (e.ColIndex == 2)
                {
                    // Set the header text for the text column
                    e.Style.Text = "Max. Velocity";
                    e.Handled = true;
                }
                else if (e.ColIndex == 3)
                {
                    // Set the header text for the text column
                    e.Style.Text = "Noise STD";
                    e.Handled = true;
                }
            }
        }
    }
}
