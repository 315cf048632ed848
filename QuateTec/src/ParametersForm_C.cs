/*
 * Builds a read-only view of an encoder's parameters. The constructor reads the multi-turn flags
 * once, and that result decides how the UZP and the MT resolution are shown, both on screen and in
 * the export. On Load, raw device values are turned into text: counts become degrees, offsets
 * become millivolts, and the firmware version gets its own formatting. Groups and rows are then
 * shown, hidden or moved to suit the device's features. Apply changes one setting in a fixed
 * sequence: firmware check, write with retries, error read, special software reset, reconnect with
 * reload, then a read-back check. Export writes the same values as tab-separated lines to a
 * time-stamped file in a folder the user picks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace QuateTec
{
    /// <summary>
    /// Shows the encoder's stored parameters. The only value it writes back to the device is the
    /// rotation direction, through Apply.
    /// </summary>
    public class ParametersForm_C : System.Windows.Forms.Form
    {
        #region Define
        /// <summary>
        /// Every device read and write in this form goes through this object, at Load, during
        /// export and after the reconnect in Apply.
        /// </summary>
        private readonly SSiNCP _Encoder;
        /// <summary>
        /// Shown and exported exactly as passed in. Apply also searches it for "VLH" to choose the
        /// reset delay.
        /// </summary>
        private readonly string _Displayed_CAT;
        /// <summary>
        /// Shown and exported as given. This form never computes the resolution text itself.
        /// </summary>
        private readonly string _Displayed_Resolution;
        /// <summary>
        /// Scale factor for the channel offsets. Offset_2_DisplayValue multiplies by it and by 1000
        /// to get millivolts.
        /// </summary>
        private readonly double _K;
        /// <summary>
        /// True only when the flags parameter was read and its global enable bit is set. Load and
        /// GenerateParametersString both branch on it for UZP and the MT resolution row.
        /// </summary>
        private readonly bool _MT_enable;
        /// <summary>
        /// Stays null when the flags parameter could not be read. It is only dereferenced inside
        /// _MT_enable branches.
        /// </summary>
        private readonly MultiTurn_Cfg _MT_Cfg;
        #endregion

        #region C'tor

        /// <summary>
        /// The multi-turn flags are queried before InitializeComponent, so that one device read
        /// happens at construction, before any control exists. All other device values are read
        /// later, in Load.
        /// </summary>
        public ParametersForm_C(SSiNCP Encoder, string Displayed_CAT, string Displayed_Resolution, double K)
        {
            _Encoder = Encoder;
            _Displayed_CAT = Displayed_CAT;
            _Displayed_Resolution = Displayed_Resolution;
            _K = K;

            _MT_enable = false;
            // A null result leaves _MT_Cfg null and multi-turn disabled. Every later use of
            // _MT_Cfg is guarded by _MT_enable.
            uint? MT_Flags = Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");
            if (MT_Flags.HasValue)
            {
                _MT_Cfg = new MultiTurn_Cfg((uint)MT_Flags.Value);
                _MT_enable = _MT_Cfg.bit_00__GLOBAL_ENABLE;
            }

            // Controls are only created here; Load fills them in.
            InitializeComponent();
        }
        #endregion

        #region Event

        /// <summary>
        /// Runs each time the form loads. The order matters only at the end: MT-dependent layout
        /// changes come after all the labels are filled in.
        /// </summary>
        private void ParametersFormC_Load(object sender, System.EventArgs e)
        {
            // Setting Checked raises CheckedChanged when the value differs from the designer
            // default. That handler compares against the same device value and finds them equal,
            // so Apply stays disabled.
            ReverseRotationCheckBox.Checked = _Encoder.ReverseRotationEnabled;
            // Both strings are in the designer Items list, so IndexOf never returns -1 here.
            // Renaming an item would clear the selection.
            comboBox_BIT.SelectedIndex = _Encoder.BITEnabled ? comboBox_BIT.Items.IndexOf("Enabled") : comboBox_BIT.Items.IndexOf("Disabled");

            // The designer leaves the zone group both disabled and hidden. Only this branch makes
            // it usable and visible.
            if (_Encoder.BITEnabled && _Encoder.SectionTest)
            {
                ZoneLimit_groupBox.Enabled = true;
                ZoneLimit_groupBox.Visible = true;
                // Counts become degrees truncated, not rounded, to two decimals, which matches
                // DecimalPlaces 2. For example, 1000 counts at a resolution of 4096 gives
                // 87.890625°, shown as 87.89. Value throws if the result is outside the control's
                // Minimum (default 0) to Maximum range.
                MinZoneLimitUpDown.Value = (decimal)((Math.Truncate(((double)_Encoder.MinZoneLimit_cnt / (double)_Encoder.ResolutionInHumanTerms) * 360 * 100) / 100));
                // Same truncating conversion as the minimum, using MaxZoneLimit_cnt.
                MaxZoneLimitUpDown.Value = (decimal)((Math.Truncate(((double)_Encoder.MaxZoneLimit_cnt / (double)_Encoder.ResolutionInHumanTerms) * 360 * 100) / 100));

                // The handlers are called directly so the loaded values are coloured and given
                // tooltips before the user touches them.
                MaxZoneLimitUpDown_ValueChanged(null, null);
                // The two handlers have identical bodies, so this second call repeats the check of
                // the pair; the result is the same either way.
                MinZoneLimitUpDown_ValueChanged(null, null);
            }
            else
            {
                // Visible stays at the designer's false, so the group stays hidden as well as
                // disabled.
                ZoneLimit_groupBox.Enabled = false;
            }

            // EC/R values are shown as raw numbers with no unit or scaling.
            FineECRLabel.Text = string.Format("{0}", _Encoder.FineECR);
            CoarseECRLabel.Text = string.Format("{0}", _Encoder.CoarseECR);

            // All four fine and coarse offsets go through the same mV conversion, so they share
            // the _K scale.
            FineSineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.FineSineOffset);
            FineCosineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.FineCosineOffset);
            CoarseSineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.CoarseSineOffset);
            CoarseCosineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.CoarseCosineOffset);

            // LANLEBEX = 360 * PositionCoarse / ResolutionCoarse;
            double LANLEBEX = (360 * _Encoder.LANLEBEX) / _Encoder.CoarseResolution;
            // For example, a LANLEBEX of 1024 with a coarse resolution of 4096 gives 90.00°.
            LANLEBEXLabel.Text = Functions.double_2_string(LANLEBEX, "N2") + "°";

            // Parse MT information
            if (_MT_enable)
            {
                uint MT_revolution, MT_enc_turn;
                double MT_enc_degree;
                // The turn count output is not used here; only revolutions and in-turn degrees
                // feed the display.
                Functions.Parse_MT_counts(_Encoder.UZP, (uint)_Encoder.ResolutionInHumanTerms, out MT_revolution, out MT_enc_turn, out MT_enc_degree);

                // The revolution count times 360 is added to the degrees within the current turn.
                // For example, 2 revolutions and 90.5° give 810.500°.
                double UZP = ((MT_revolution * 360) + MT_enc_degree);
                // MT UZP gets three decimals, the same as the single-turn branch, so both read
                // alike.
                UZPLabel.Text = Functions.double_2_string(UZP, "N3") + "°";
            }
            else
            {
                // UZP in degrees
                double UZP = Functions.counts_2_degrees(_Encoder.UZP, (uint)_Encoder.ResolutionInHumanTerms);
                // Without multi-turn there is no revolution part, just the angle converted from
                // counts at the human-terms resolution.
                UZPLabel.Text = Functions.double_2_string(UZP, "N3") + "°";
            }

            // Medium
            if (_Encoder.TriSpeedMode)
            {
                // The medium channel values are read and shown only in tri-speed mode. Otherwise
                // the labels keep their empty designer text.
                Medium_groupBox.Enabled = true;
                MediumECRLabel.Text = string.Format("{0}", _Encoder.MediumECR);

                MediumSineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.MediumSineOffset);
                MediumCosineOffsetLabel.Text = Offset_2_DisplayValue(_Encoder.MediumCosineOffset);

                // MAA = 360*MediumPosition / MediumResolution;
                double MAA = (360 * _Encoder.MAA) / _Encoder.MediumResolution;

                // For example, an MAA of 512 with a medium resolution of 2048 gives 90.00°.
                MAALabel.Text = Functions.double_2_string(MAA, "N2") + "°";
            }
            else
            {
                // MAALabel and its caption text_MAA sit directly on the form, not inside
                // Medium_groupBox, so disabling the group does not reach them. They are disabled
                // separately in the same statement.
                Medium_groupBox.Enabled = MAALabel.Enabled = text_MAA.Enabled = false;
            }

            // 386-TN or WMB
            if (_Encoder.is_386_AdditionalResolutionBits_supported())
            {
                // This check comes first, so a device that also reports QuadRaw support still has
                // its hysteresis hidden.
                Hysteresis_groupBox.Visible = false;
            }
            // QuadRaw
            else if (_Encoder.QuadRaw_supported)
            {
                // register value to display
                byte Hyst_bits = _Encoder.ResolutionInRegisterTerms;
                // The register value that shows no hysteresis is 2^(bits-1). For 12 register bits
                // that is 2048, and a register value of 2051 shows as 3. With 0 bits the reference
                // is 0.
                uint Hyst_register = (Hyst_bits > 0) ? (uint)Math.Pow(2, Hyst_bits - 1) : 0;

                // The label text below is set even when the group is hidden. For example, 12 bits
                // with a register of 2048 hides the group.
                Hysteresis_groupBox.Visible = (_Encoder.HysteresisInRegisterTerms != Hyst_register);
                // Both operands are cast to int first so a register below the reference gives a
                // negative difference instead of wrapping as uint.
                int hyst = (int)((int)_Encoder.HysteresisInRegisterTerms - (int)Hyst_register);
                HysteresisLabel.Text = Functions.double_2_string(hyst, "N4") + "°";
            }
            // Older (SLM and older)
            else
            {
                // Older devices show the group only when the register differs from 1, and they
                // display the value in degrees.
                Hysteresis_groupBox.Visible = (1 != _Encoder.HysteresisInRegisterTerms);
                // Here the label shows the device's HysteresisInHumanTerms value, not a register
                // difference as in the QuadRaw branch.
                HysteresisLabel.Text = Functions.double_2_string(_Encoder.HysteresisInHumanTerms, "N4") + "°";
            }

            // The CAT, serial number and resolution labels replace the designer placeholder text.
            EncoderTypeLabel.Text = _Displayed_CAT;
            SNLabel.Text = _Encoder.SerialNumber;
            ResolutionLabel.Text = _Displayed_Resolution;

            // Only 3.11 gets two decimals, because one decimal would show it as "3.1". The test is
            // exact double equality with the literal. Revision 4 gives "3.11.4"; 3.7 with revision
            // 0 gives "3.7.0".
            string FW = (_Encoder.FirmwareVersion == 3.11) ? Functions.double_2_string(_Encoder.FirmwareVersion, "N2") : Functions.double_2_string(_Encoder.FirmwareVersion, "N1");
            EncoderFW_label.Text = string.Format("{0}.{1}", FW, _Encoder.FirmwareRevision);
            // Reads the parameters revision from the device again, rather than using a value
            // cached at construction.
            Display_UUT_Version();

            // The designer already has both MT labels visible, so this branch mainly sets the
            // text.
            if (_MT_enable)
            {
                // Repeat MT
                MT_resolution__Caption__label.Visible = MT_resolution__label.Visible = true;         // SHOW MT Resolution
                
                // 2 << (bits - 1) equals 2^bits, so 12 bits shows "4096 revolutions (12 bits)".
                // This holds only for bits of 1 or more.
                MT_resolution__label.Text = string.Format("{0} revolutions ({1} bits)", (2 << (_MT_Cfg.MT_Resolution_bits - 1)), _MT_Cfg.MT_Resolution_bits);
            }
            else
            {
                // Hide MT Resolution
                MT_resolution__Caption__label.Visible = MT_resolution__label.Visible = false;

                // Move UP labels
                List<Label> MoveUP_CaptionList = new List<Label>();
                // With the MT resolution row hidden, every label below it moves up by that row's
                // height to close the gap. Because this runs in Load, the shift happens once per
                // Load.
                MoveUP_CaptionList.Add(this.SerialNo__Caption__label);
                // The list holds the serial, firmware and parameters-version rows, as caption and
                // value pairs. These are the rows laid out below the MT resolution row in the
                // designer.
                MoveUP_CaptionList.Add(this.SNLabel);
                MoveUP_CaptionList.Add(this.FW_Caption__label);
                MoveUP_CaptionList.Add(this.EncoderFW_label);
                MoveUP_CaptionList.Add(this.Parameters_ver__Caption__label);
                MoveUP_CaptionList.Add(this.EncoderUUTrevision_label);
                // The shift is the height of the MT value label, 29 in the designer, so each row
                // moves up by exactly one row.
                foreach (Label label in MoveUP_CaptionList)
                {
                    // Only Y changes; X keeps the designer column.
                    label.Location = new System.Drawing.Point(label.Location.X, label.Location.Y - MT_resolution__label.Height);
                }
            }
        }

        /// <summary>
        /// Shows or hides the parameters-version row from a fresh device read.
        /// GenerateParametersString repeats the same read and null test.
        /// </summary>
        private void Display_UUT_Version()
        {
            // A null revision hides both the caption and the value. This must run after the labels
            // are created.
            string UUTVersion = _Encoder.UUTRevision__Get__C__ParametersRevision();
            if (UUTVersion == null)
            {
                // Both labels are already hidden in the designer, so this keeps them hidden on a
                // repeat Load.
                Parameters_ver__Caption__label.Visible = EncoderUUTrevision_label.Visible = false;
            }
            else
            {
                // Once the revision is known, both labels become visible and the designer
                // placeholder "0" is replaced.
                Parameters_ver__Caption__label.Visible = EncoderUUTrevision_label.Visible = true;
                EncoderUUTrevision_label.Text = UUTVersion;
            }
        }

        /// <summary>
        /// Load and the export both use this method, so the screen and the file show the same mV
        /// text for the same offset.
        /// </summary>
        private string Offset_2_DisplayValue(double Offset)
        {
            // For example, an offset of 0.5 with _K of 0.004 gives "2.00 mV".
            double v = Offset * _K * 1000;     // in mV
            return Functions.double_2_string(v, "N2") + " mV";
        }

        /// <summary>
        /// The limits are checked only when BIT and the section test are both on; otherwise both
        /// boxes are greyed and tooltips are switched off. Tooltips are cleared first so a warning
        /// from an earlier value does not linger. A later check replaces the tooltip text an
        /// earlier check set on the same box.
        /// </summary>
        private void MinZoneLimitUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Without BIT, or with BIT but no section test, the result is the same: both boxes get
            // the Control colour and tooltips are turned off.
            if (!_Encoder.BITEnabled)
            {
                // MIN and MAX values are valid
                DasToolTip.Active = false;
                MaxZoneLimitUpDown.BackColor = Color.FromName("Control");
                MinZoneLimitUpDown.BackColor = Color.FromName("Control");

            }
            else if (_Encoder.BITEnabled && !_Encoder.SectionTest)
            {
                // MIN and MAX values are valid
                DasToolTip.Active = false;
                MaxZoneLimitUpDown.BackColor = Color.FromName("Control");
                MinZoneLimitUpDown.BackColor = Color.FromName("Control");
            }
            else
            {
                // Resetting to Window first clears any red left by an earlier check before the
                // checks run again.
                MinZoneLimitUpDown.BackColor = Color.FromName("Window");
                MaxZoneLimitUpDown.BackColor = Color.FromName("Window");

                // The tooltip is turned off and emptied here. It is turned back on only by a check
                // that fails below.
                DasToolTip.Active = false;
                DasToolTip.RemoveAll();

                // Raw objects can not be equal
                if (Math.Abs((MaxZoneLimitUpDown.Value - MinZoneLimitUpDown.Value)) < (MaxZoneLimitUpDown.Increment / 10))
                {
                    // The designer Increment is 0.01, so the threshold is 0.001. With two decimal
                    // places this is true only when the values are equal: 10.00 against 10.00
                    // turns red, 10.00 against 10.01 does not.
                    MaxZoneLimitUpDown.BackColor = Color.Red;
                    MinZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MaxZoneLimitUpDown, "The values can not be identical!");
                    DasToolTip.SetToolTip(MinZoneLimitUpDown, "The values can not be identical!");
                }

                // The check uses >=, so exactly 360.00 is flagged too. The Maximum in the designer
                // is far above 360, so the control itself accepts such values.
                if (MinZoneLimitUpDown.Value >= 360)
                {
                    MinZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MinZoneLimitUpDown, "The value can not be bigger then 360!");
                }
                if (MaxZoneLimitUpDown.Value >= 360)
                {
                    MaxZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MaxZoneLimitUpDown, "The value can not be bigger then 360!");
                }
            }
        }

        /// <summary>
        /// This body must stay identical to MinZoneLimitUpDown_ValueChanged, because Load calls
        /// both and either one re-checks the pair.
        /// </summary>
        private void MaxZoneLimitUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Keep this body identical to MinZoneLimitUpDown_ValueChanged; any change to one must
            // be made in the other.
            if (!_Encoder.BITEnabled)
            {
                // MIN and MAX values are valid
                DasToolTip.Active = false;
                MaxZoneLimitUpDown.BackColor = Color.FromName("Control");
                MinZoneLimitUpDown.BackColor = Color.FromName("Control");

            }
            else if (_Encoder.BITEnabled && !_Encoder.SectionTest)
            {
                // MIN and MAX values are valid
                DasToolTip.Active = false;
                MaxZoneLimitUpDown.BackColor = Color.FromName("Control");
                MinZoneLimitUpDown.BackColor = Color.FromName("Control");
            }
            else
            {
                // Same reset of both colours and tooltips as the Min handler, before re-checking
                // the pair.
                MinZoneLimitUpDown.BackColor = Color.FromName("Window");
                MaxZoneLimitUpDown.BackColor = Color.FromName("Window");

                DasToolTip.Active = false;
                DasToolTip.RemoveAll();

                // Raw objects can not be equal
                if (Math.Abs((MaxZoneLimitUpDown.Value - MinZoneLimitUpDown.Value)) < (MaxZoneLimitUpDown.Increment / 10))
                {
                    // Equal values mark both boxes, whichever of the two handlers is running.
                    MaxZoneLimitUpDown.BackColor = Color.Red;
                    MinZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MaxZoneLimitUpDown, "The values can not be identical!");
                    DasToolTip.SetToolTip(MinZoneLimitUpDown, "The values can not be identical!");
                }

                if (MinZoneLimitUpDown.Value >= 360)
                {
                    MinZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MinZoneLimitUpDown, "The value can not be bigger then 360!");
                }
                if (MaxZoneLimitUpDown.Value >= 360)
                {
                    MaxZoneLimitUpDown.BackColor = Color.Red;
                    DasToolTip.Active = true;
                    DasToolTip.SetToolTip(MaxZoneLimitUpDown, "The value can not be bigger then 360!");
                }
            }
        }

        /// <summary>
        /// Closes without writing anything. Changes to the check box are simply discarded.
        /// </summary>
        private void DiscardButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Apply

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // Writing the rotation direction is refused below firmware 3.7, before the form is
            // disabled or anything is sent.
            if (!Functions.FW_A__More_Or_Equal__FW_B(_Encoder.FirmwareVersion, 3.7))
            {
                // The form stays enabled and Apply stays available, so the user can still discard
                // or export.
                MessageBox.Show("Unable to save this parameter for firmware version less then 3.7");
                return;
            }

            // Don't allow multiple clicks & show saving status
            this.Enabled = false;                   // In-active form
            // The status text is not reset afterwards. Every path out of this method either closes
            // the form or exits the application.
            toolStripStatusLabel1.Text = "Saving data...";
            // The sleeps below block the UI thread until the sequence ends, so the status strip is
            // repainted now or the new text would not show.
            statusStrip.Refresh();

            // This box is modal, so the write does not start until the user dismisses it.
            MessageBox.Show("Please calibrate after rotation direction change");

            int val;
            bool NewValue;
            // val is the integer written to the device. NewValue is the boolean later compared
            // with the reloaded ReverseRotationEnabled.
            if (ReverseRotationCheckBox.Checked)
            {
                val = 1;
                NewValue = true;
            }
            else
            {
                val = 0;
                NewValue = false;
            }

            // 3.3.5 Setting the parameter REVERSE_ROTATION.Set the new value for the parameter REVERSE_ROTATION(24)
            bool Succcss__Set_position_offset = false;
            // Up to four write attempts are made, 1 s apart, stopping at the first success.
            for (UInt32 i = 4; i > 0; i--)
            {
                // Set parameter
                if (_Encoder.SetParametersToFlashAndRAM(Parameter.ReverseRotation, val))
                {
                    // The flag is the only way the code after the loop can tell a successful write
                    // from four failures.
                    Succcss__Set_position_offset = true;
                    break;
                }
                else
                {
                    // The sleep follows a failure only, so four failures take about 4 s in total.
                    Thread.Sleep(1000);
                }
            }
            if (!Succcss__Set_position_offset)
            {
                // A failed write stops the sequence before any reset or reconnect is tried.
                MessageBox.Show("Error detected.\nPlease reconnect encoder and try again.\nIf problem persists, contact customer support.");
                this.Close();
                return;
            }

            // 3.3.4 Compute the check sum by using the function(REG_CRC_1)
            for (UInt32 i = 4; i > 0; i--)
            {
                // The loop stops on the first successful read. After four failures the sequence
                // still goes on to the reset.
                if (_Encoder.ReadErrorAndUpdateTheErrorFlagsProperty())
                {
                    break;
                }
                else
                {
                    Thread.Sleep(1000);
                }
            }

            // Ask the customer to perform an immediate power reset to the encoder. Note: Since the parameter Reverse rotation(24) was written in the device during a software reset(QQQQQ), the parameter will take effect only after a power reset is executed on the encoder.
            int Delay;
            // Contains is an ordinal, case-sensitive match, so only an upper-case "VLH" in the
            // displayed CAT gives the longer 3000 ms wait.
            if (_Displayed_CAT.Contains("VLH"))
                Delay = 3000;
            else
                Delay = 2000;

            for (UInt32 i = 1; i <= 4; i++)
            {
                CommandStatus status;
                string description;
                uint Temperature;

                // The same Delay is waited after a success and after each failure. Four failures
                // therefore wait 8 s, or 12 s for "VLH".
                if (_Encoder.SpecialSoftwareReset_Only_QQQQQ(out status, out description, out Temperature))
                {
                    Thread.Sleep(Delay);
                    break;
                }
                else
                {
                    Thread.Sleep(Delay);
                    // After the fourth failed reset the user is told to reconnect, and the
                    // application is asked to exit.
                    if (i == 4)
                    {
                        MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                        Application.Exit();
                    }
                }
            }

            // 3.3.10 Reconnect the encoder
            for (UInt32 i = 1; i <= 4; i++)
            {
                // Passing true makes the connection reload the parameters from the device, so the
                // ReverseRotationEnabled check below compares against what the device now holds
                // rather than the value read before the write.
                if (_Encoder.Connect__RALROTRA(true))
                {               // Force parameters reload
                    // This runs only after a successful reconnect, so the device properties used
                    // below now come from the reload.
                    break;      // Succsess connect
                }
                else
                {                 // We have some problem connection to encoder
                    // The fourth failed connection ends the retries with an error message. Each
                    // earlier failure waits 1 s.
                    if (i == 4)
                    {
                        MessageBox.Show("Error detected.\nPlease reconnect encoder and try again.\nIf problem persists, contact customer support.");
                        this.Close();
                    }

                    // Each failure also waits 1 s, including the fourth.
                    Thread.Sleep(1000);
                }
            }

            // 3.3.11 Validate the reverse rotation(24) parameter by reading out the parameter. Note: An error will be indicated if the value failed to update
            if (_Encoder.ReverseRotationEnabled != NewValue)
            {
                // The comparison uses NewValue, captured before the write, not the check box,
                // which the user could not change while the form was disabled.
                MessageBox.Show("Error detected.\nPlease reconnect encoder and try again.\nIf problem persists, contact customer support.");
                this.Close();
            }

            // All done; Mono ignores Close on a disabled form
            this.Enabled = true;
            // The form is enabled again first, then closed.
            this.Close();
        }

        /// <summary>
        /// Each toggle compares against the value cached in _Encoder. Toggling twice returns the
        /// box to the device value and disables Apply again.
        /// </summary>
        private void ReverseRotationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Apply is enabled only while the check box differs from the direction currently on
            // the device.
            ApplyButton.Enabled = _Encoder.ReverseRotationEnabled == ReverseRotationCheckBox.Checked ? false : true;
        }

        #endregion

        #region Save encoder parameters

        private void ExportParameters_button_Click(object sender, EventArgs e)
        {
            // Kept separate so that export can be started from code without a click event.
            ExportParameters();
        }

        private void ExportParameters()
        {
            // Both stay null unless SaveEncoderData returns true. They are only used in the
            // success branch.
            string NameOfGeneratedFile = null;
            string FolderWithGeneratedFile = null;

            // Save data to file
            if (!SaveEncoderData(ref NameOfGeneratedFile, ref FolderWithGeneratedFile))
            {
                // This message also covers a cancelled folder dialog, the only false return.
                MessageBox.Show("Encoder data was not saved", "Export parameters", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                DialogResult dr = MessageBox.Show("Encoder data was sucessfully saved.\nFile:\n" + NameOfGeneratedFile + "\nFolder:\n" + FolderWithGeneratedFile + "\n\nWould you like to open file location?", "Encoder data", MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // Explorer is started with the chosen folder as its argument, which opens that
                    // folder in a window.
                    System.Diagnostics.ProcessStartInfo pi = new ProcessStartInfo();
                    // The folder path is passed as one argument string without quotes.
                    pi.FileName = "explorer";
                    pi.Arguments = FolderWithGeneratedFile;
                    pi.WindowStyle = ProcessWindowStyle.Normal;
                    System.Diagnostics.Process p = new Process();
                    p.StartInfo = pi;
                    p.Start();
                }
            }
        }

        /// <summary>
        /// Returns false only when the folder dialog is cancelled. Exceptions from writing the file
        /// are not caught here.
        /// </summary>
        private bool SaveEncoderData(ref string NameOfGeneratedFile, ref string FolderWithGeneratedFile)
        {
            // Get folder
            System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
            fb.Description = "Select folder to save encoder data";
            fb.ShowNewFolderButton = true;
            // The browse tree is rooted at the Desktop, so only folders reachable from there can
            // be chosen.
            fb.RootFolder = Environment.SpecialFolder.Desktop;

            System.Windows.Forms.DialogResult d = fb.ShowDialog();
            if (d != System.Windows.Forms.DialogResult.OK)
            {
                // Nothing is written and the ref arguments are left unchanged on cancel.
                return false;
            }

            // The path is joined with a backslash below, so it is treated as a Windows path.
            string FolderPath = fb.SelectedPath;

            // Get file name
            string TimeStamp = Functions.GenerateTimeStamp();
            // The timestamp leads the name, so files for the same serial number and identifier
            // sort by time. The content is tab-separated text under an .xls name.
            string FileName = TimeStamp + "__" + _Encoder.SerialNumber + "__" + _Encoder.Identifier.ToString() + ".xls";

            // Save
            string parameters_strings = GenerateParametersString(TimeStamp);

            // AppendAllText creates the file if it is missing and appends if a file with the same
            // name already exists.
            File.AppendAllText(FolderPath + "\\" + FileName, parameters_strings);

            // No errors detected
            NameOfGeneratedFile = FileName;
            // The ref outputs are set only after the write has returned without an exception.
            FolderWithGeneratedFile = FolderPath;
            return true;
        }

        /// <summary>
        /// Builds one "name&lt;TAB&gt;value" line per parameter, with blank lines between groups,
        /// following the same show and hide rules as Load. The hysteresis row is the exception: it
        /// uses only the register-not-1 test for every device.
        /// </summary>
        private string GenerateParametersString(string TimeStamp)
        {
            // Concatenating onto a null string yields the other operand, so starting from null is
            // the same as starting from an empty string.
            string s = null;
            // The Date row uses the same timestamp as the file name, so a file's content and its
            // name agree.
            s = s + "Date\t" + TimeStamp + "\n";
            s = s + "Encoder CAT#\t" + _Displayed_CAT + "\n";
            s = s + "Serial number\t" + _Encoder.SerialNumber + "\n";

            // Same firmware-version rule as Load: only 3.11 gets two decimals, then a dot and the
            // revision.
            if (_Encoder.FirmwareVersion == 3.11)
                s = s + "FW\t" + Functions.double_2_string(_Encoder.FirmwareVersion, "N2") + "." + _Encoder.FirmwareRevision.ToString() + "\n";
            else
                s = s + "FW\t" + Functions.double_2_string(_Encoder.FirmwareVersion, "N1") + "." + _Encoder.FirmwareRevision.ToString() + "\n";

            s = s + "Resolution\t" + _Displayed_Resolution + "\n";
            // The same 2 << (bits - 1) expression as Load, so the file and the screen show the
            // same revolution count.
            if (_MT_enable)
            {
                // Repeat MT
                s += string.Format("MT resolution\t{0} revolutions ({1} bits)\n", (2 << (_MT_Cfg.MT_Resolution_bits - 1)), _MT_Cfg.MT_Resolution_bits);
            }

            // Read again from the device. When it is null the row is left out entirely rather than
            // written empty.
            string parameters_ver = _Encoder.UUTRevision__Get__C__ParametersRevision();
            if (parameters_ver != null)
            {
                s = s + "Parameters version\t" + parameters_ver + "\n";
            }

            // There is no row at all when BIT is off; only the enabled state is recorded.
            if (_Encoder.BITEnabled)
            {
                s += "BIT\tEnabled\n";
            }
            s += "\n";

            // Fine, medium and coarse blocks come in that order, each followed by a blank line.
            s = s + "Fine EC/R\t" + _Encoder.FineECR.ToString() + "\n";
            s = s + "Fine Sine Offset\t" + Offset_2_DisplayValue(_Encoder.FineSineOffset) + "\n";
            s = s + "Fine Cosine Offset\t" + Offset_2_DisplayValue(_Encoder.FineCosineOffset) + "\n";
            s += "\n";

            // Like Load, the medium rows appear only in tri-speed mode. Here they are left out
            // rather than disabled.
            if (_Encoder.TriSpeedMode)
            {
                s = s + "Medium EC/R\t" + _Encoder.MediumECR.ToString() + "\n";
                s = s + "Medium SineOffset\t" + Offset_2_DisplayValue(_Encoder.MediumSineOffset) + "\n";
                s = s + "Medium Cosine Offset\t" + Offset_2_DisplayValue(_Encoder.MediumCosineOffset) + "\n";
                s += "\n";

                // Same MAA formula as Load, but with the word "degrees" instead of the ° sign.
                s = s + "MAA\t" + Functions.double_2_string((360 * _Encoder.MAA) / _Encoder.MediumResolution, "N2") + " degrees\n";
                s += "\n";
            }

            s = s + "Coarse EC/R\t" + _Encoder.CoarseECR.ToString() + "\n";
            s = s + "Coarse Sine Offset\t" + Offset_2_DisplayValue(_Encoder.CoarseSineOffset) + "\n";
            s = s + "Coarse Cosine Offset\t" + Offset_2_DisplayValue(_Encoder.CoarseCosineOffset) + "\n";
            s += "\n";
            // Same LANLEBEX formula as Load, written in degrees.
            s = s + "LANLEBEX\t" + Functions.double_2_string((360 * _Encoder.LANLEBEX) / _Encoder.CoarseResolution, "N2") + " degrees\n";
            s += "\n";

            // UZP in degrees
            if (_MT_enable)
            {
                // Parse MT information
                uint MT_revolution, MT_enc_turn;
                double MT_enc_degree;
                // Same multi-turn split as Load; the turn count output is again ignored.
                Functions.Parse_MT_counts(_Encoder.UZP, (uint)_Encoder.ResolutionInHumanTerms, out MT_revolution, out MT_enc_turn, out MT_enc_degree);

                double UZP = ((MT_revolution * 360) + MT_enc_degree);
                s = s + "UZP\t" + Functions.double_2_string(UZP, "N3") + " degrees\n";
            }
            else
            {
                // UZP in degrees
                double UZP = Functions.counts_2_degrees(_Encoder.UZP, (uint)_Encoder.ResolutionInHumanTerms);
                s = s + "UZP\t" + Functions.double_2_string(UZP, "N3") + " degrees\n";
            }

            // bool.ToString writes "True" or "False".
            s = s + "Reverse rotation\t" + _Encoder.ReverseRotationEnabled.ToString() + "\n";
            s += "\n";

            // Hysteresis
            if (1 != _Encoder.HysteresisInRegisterTerms)
            {
                // Always written in human terms with N4, unlike the QuadRaw screen value, which is
                // a register difference.
                s = s + "Hysteresis" + "\t" + Functions.double_2_string(_Encoder.HysteresisInHumanTerms, "N4") + " degrees\n";
                s += "\n";
            }

            // Zone limit
            if (_Encoder.BITEnabled && _Encoder.SectionTest)
            {
                // The same two-decimal truncation as Load is applied, then printed with N4, so
                // 87.89 appears as "87.8900".
                double MinZoneLimit = Math.Truncate(((double)_Encoder.MinZoneLimit_cnt / (double)_Encoder.ResolutionInHumanTerms) * 360 * 100) / 100;
                double MaxZoneLimit = Math.Truncate(((double)_Encoder.MaxZoneLimit_cnt / (double)_Encoder.ResolutionInHumanTerms) * 360 * 100) / 100;

                // The zone limits appear only under the same BIT and section-test condition that
                // shows the zone group in Load.
                s = s + "MinZoneLimit" + "\t" + Functions.double_2_string(MinZoneLimit, "N4") + " degrees\n";
                s = s + "MaxZoneLimit" + "\t" + Functions.double_2_string(MaxZoneLimit, "N4") + " degrees\n";
                s += "\n";
            }

            // Every row, including the last, ends with "\n".
            return s;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then the form and its controls
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer container. DasToolTip is created with it, so it is disposed with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Starts inactive with no delay. The zone-limit handlers turn it on only while a check
        /// fails.
        /// </summary>
        private System.Windows.Forms.ToolTip DasToolTip;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// Starts disabled; only ReverseRotationCheckBox_CheckedChanged enables it.
        /// </summary>
        private System.Windows.Forms.Button ApplyButton;
        private CheckBox ReverseRotationCheckBox;
        internal Label HysteresisLabel;
        private GroupBox Medium_groupBox;
        private Label label5;
        internal Label MediumCosineOffsetLabel;
        internal Label MediumSineOffsetLabel;
        private Label label18;
        internal System.Windows.Forms.Label MediumECRLabel;
        private System.Windows.Forms.Label label20;
        private GroupBox Fine_groupBox;
        private Label label30;
        internal Label FineCosineOffsetLabel;
        internal Label FineSineOffsetLabel;
        private Label label31;
        internal System.Windows.Forms.Label FineECRLabel;
        private System.Windows.Forms.Label label32;
        private GroupBox Coarse_groupBox;
        private Label label27;
        internal Label CoarseCosineOffsetLabel;
        internal Label CoarseSineOffsetLabel;
        private Label label28;
        internal System.Windows.Forms.Label CoarseECRLabel;
        private System.Windows.Forms.Label label29;
        internal System.Windows.Forms.Label MAALabel;
        private System.Windows.Forms.Label text_MAA;
        internal System.Windows.Forms.Label UZPLabel;
        private System.Windows.Forms.Label label25;
        internal System.Windows.Forms.Label LANLEBEXLabel;
        private System.Windows.Forms.Label label26;
        private GroupBox ZoneLimit_groupBox;
        /// <summary>
        /// Both up-downs show two decimals and step by 0.01. Load fills them with truncated degree
        /// values.
        /// </summary>
        private NumericUpDown MinZoneLimitUpDown;
        private NumericUpDown MaxZoneLimitUpDown;
        private Label label4;
        private Label label3;
        private Button ExportParameters_button;
        private GroupBox Hysteresis_groupBox;
        private Label Parameters_ver__Caption__label;
        internal System.Windows.Forms.Label EncoderUUTrevision_label;
        private System.Windows.Forms.Label FW_Caption__label;
        internal System.Windows.Forms.Label EncoderFW_label;
        internal System.Windows.Forms.Label EncoderTypeLabel;
        private System.Windows.Forms.Label Type__Caption__label;
        private System.Windows.Forms.Label SerialNo__Caption__label;
        internal System.Windows.Forms.Label ResolutionLabel;
        private System.Windows.Forms.Label Resolution__Caption__label;
        internal System.Windows.Forms.Label SNLabel;
        /// <summary>
        /// Disabled in the designer, so BIT can be shown but not changed here. Load picks its item
        /// by text.
        /// </summary>
        private ComboBox comboBox_BIT;
        private Label label1;
        private Label MT_resolution__Caption__label;
        /// <summary>
        /// Hidden and its rows below moved up when multi-turn is off. Otherwise it shows the
        /// revolution count and bit count.
        /// </summary>
        internal Label MT_resolution__label;
        private Label label6;
        #endregion

        /// <summary>
        /// Designer-built layout. The handlers for Load, Apply, Export and the check box are
        /// attached here, and the starting enabled and visible states set here are the ones Load
        /// relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.DasToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.ReverseRotationCheckBox = new System.Windows.Forms.CheckBox();
            this.HysteresisLabel = new System.Windows.Forms.Label();
            this.Medium_groupBox = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MediumCosineOffsetLabel = new System.Windows.Forms.Label();
            this.MediumSineOffsetLabel = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.MediumECRLabel = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.Fine_groupBox = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.FineCosineOffsetLabel = new System.Windows.Forms.Label();
            this.FineSineOffsetLabel = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.FineECRLabel = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.Coarse_groupBox = new System.Windows.Forms.GroupBox();
            this.label27 = new System.Windows.Forms.Label();
            this.CoarseCosineOffsetLabel = new System.Windows.Forms.Label();
            this.CoarseSineOffsetLabel = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.CoarseECRLabel = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.MAALabel = new System.Windows.Forms.Label();
            this.text_MAA = new System.Windows.Forms.Label();
            this.UZPLabel = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.LANLEBEXLabel = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.ZoneLimit_groupBox = new System.Windows.Forms.GroupBox();
            this.MinZoneLimitUpDown = new System.Windows.Forms.NumericUpDown();
            this.MaxZoneLimitUpDown = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ExportParameters_button = new System.Windows.Forms.Button();
            this.Hysteresis_groupBox = new System.Windows.Forms.GroupBox();
            this.Parameters_ver__Caption__label = new System.Windows.Forms.Label();
            this.EncoderUUTrevision_label = new System.Windows.Forms.Label();
            this.FW_Caption__label = new System.Windows.Forms.Label();
            this.EncoderFW_label = new System.Windows.Forms.Label();
            this.EncoderTypeLabel = new System.Windows.Forms.Label();
            this.Type__Caption__label = new System.Windows.Forms.Label();
            this.SerialNo__Caption__label = new System.Windows.Forms.Label();
            this.ResolutionLabel = new System.Windows.Forms.Label();
            this.Resolution__Caption__label = new System.Windows.Forms.Label();
            this.SNLabel = new System.Windows.Forms.Label();
            this.comboBox_BIT = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.MT_resolution__Caption__label = new System.Windows.Forms.Label();
            this.MT_resolution__label = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.statusStrip.SuspendLayout();
            this.Medium_groupBox.SuspendLayout();
            this.Fine_groupBox.SuspendLayout();
            this.Coarse_groupBox.SuspendLayout();
            this.ZoneLimit_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MinZoneLimitUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxZoneLimitUpDown)).BeginInit();
            
            this.Hysteresis_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // DasToolTip
            // 
            this.DasToolTip.Active = false;
            this.DasToolTip.AutomaticDelay = 0;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip.Location = new System.Drawing.Point(0, 438);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
            this.statusStrip.Size = new System.Drawing.Size(883, 22);
            this.statusStrip.TabIndex = 73;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(236, 17);
            this.toolStripStatusLabel1.Text = "Press the Apply button to commit changes.";
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(662, 344);
            this.ApplyButton.Margin = new System.Windows.Forms.Padding(4);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(207, 38);
            this.ApplyButton.TabIndex = 76;
            this.ApplyButton.Text = "Apply and close";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ReverseRotationCheckBox
            // 
            this.ReverseRotationCheckBox.AutoSize = true;
            this.ReverseRotationCheckBox.Location = new System.Drawing.Point(456, 223);
            this.ReverseRotationCheckBox.Name = "ReverseRotationCheckBox";
            this.ReverseRotationCheckBox.Size = new System.Drawing.Size(136, 22);
            this.ReverseRotationCheckBox.TabIndex = 78;
            this.ReverseRotationCheckBox.Text = "Reverse rotation";
            this.ReverseRotationCheckBox.UseVisualStyleBackColor = true;
            this.ReverseRotationCheckBox.CheckedChanged += new System.EventHandler(this.ReverseRotationCheckBox_CheckedChanged);
            // 
            // HysteresisLabel
            // 
            this.HysteresisLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.HysteresisLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.HysteresisLabel.Enabled = false;
            this.HysteresisLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.HysteresisLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.HysteresisLabel.Location = new System.Drawing.Point(8, 25);
            this.HysteresisLabel.Margin = new System.Windows.Forms.Padding(4);
            this.HysteresisLabel.Name = "HysteresisLabel";
            this.HysteresisLabel.Size = new System.Drawing.Size(178, 29);
            this.HysteresisLabel.TabIndex = 16;
            this.HysteresisLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Medium_groupBox
            // 
            this.Medium_groupBox.Controls.Add(this.label5);
            this.Medium_groupBox.Controls.Add(this.MediumCosineOffsetLabel);
            this.Medium_groupBox.Controls.Add(this.MediumSineOffsetLabel);
            this.Medium_groupBox.Controls.Add(this.label18);
            this.Medium_groupBox.Controls.Add(this.MediumECRLabel);
            this.Medium_groupBox.Controls.Add(this.label20);
            this.Medium_groupBox.Location = new System.Drawing.Point(228, 17);
            this.Medium_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Medium_groupBox.Name = "Medium_groupBox";
            this.Medium_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Medium_groupBox.Size = new System.Drawing.Size(196, 121);
            this.Medium_groupBox.TabIndex = 81;
            this.Medium_groupBox.TabStop = false;
            this.Medium_groupBox.Text = "Medium Channel";
            //
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 88);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 18);
            this.label5.TabIndex = 19;
            this.label5.Text = "Cosine offset";
            // 
            // MediumCosineOffsetLabel
            // 
            this.MediumCosineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumCosineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumCosineOffsetLabel.Enabled = false;
            this.MediumCosineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumCosineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumCosineOffsetLabel.Location = new System.Drawing.Point(104, 84);
            this.MediumCosineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumCosineOffsetLabel.Name = "MediumCosineOffsetLabel";
            this.MediumCosineOffsetLabel.Size = new System.Drawing.Size(84, 29);
            this.MediumCosineOffsetLabel.TabIndex = 17;
            this.MediumCosineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MediumSineOffsetLabel
            // 
            this.MediumSineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumSineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumSineOffsetLabel.Enabled = false;
            this.MediumSineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumSineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumSineOffsetLabel.Location = new System.Drawing.Point(104, 55);
            this.MediumSineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumSineOffsetLabel.Name = "MediumSineOffsetLabel";
            this.MediumSineOffsetLabel.Size = new System.Drawing.Size(84, 29);
            this.MediumSineOffsetLabel.TabIndex = 12;
            this.MediumSineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(5, 59);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(78, 18);
            this.label18.TabIndex = 14;
            this.label18.Text = "Sine offset";
            // 
            // MediumECRLabel
            // 
            this.MediumECRLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MediumECRLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MediumECRLabel.Enabled = false;
            this.MediumECRLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MediumECRLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MediumECRLabel.Location = new System.Drawing.Point(104, 26);
            this.MediumECRLabel.Margin = new System.Windows.Forms.Padding(4);
            this.MediumECRLabel.Name = "MediumECRLabel";
            this.MediumECRLabel.Size = new System.Drawing.Size(84, 29);
            this.MediumECRLabel.TabIndex = 11;
            this.MediumECRLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(5, 30);
            this.label20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(44, 18);
            this.label20.TabIndex = 13;
            this.label20.Text = "EC/R";
            // 
            // Fine_groupBox
            // 
            this.Fine_groupBox.Controls.Add(this.label30);
            this.Fine_groupBox.Controls.Add(this.FineCosineOffsetLabel);
            this.Fine_groupBox.Controls.Add(this.FineSineOffsetLabel);
            this.Fine_groupBox.Controls.Add(this.label31);
            this.Fine_groupBox.Controls.Add(this.FineECRLabel);
            this.Fine_groupBox.Controls.Add(this.label32);
            this.Fine_groupBox.Location = new System.Drawing.Point(13, 17);
            this.Fine_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Fine_groupBox.Name = "Fine_groupBox";
            this.Fine_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Fine_groupBox.Size = new System.Drawing.Size(197, 121);
            this.Fine_groupBox.TabIndex = 80;
            this.Fine_groupBox.TabStop = false;
            this.Fine_groupBox.Text = "Fine Channel";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(6, 88);
            this.label30.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(96, 18);
            this.label30.TabIndex = 19;
            this.label30.Text = "Cosine offset";
            // 
            // FineCosineOffsetLabel
            // 
            this.FineCosineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineCosineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineCosineOffsetLabel.Enabled = false;
            this.FineCosineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineCosineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineCosineOffsetLabel.Location = new System.Drawing.Point(106, 84);
            this.FineCosineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineCosineOffsetLabel.Name = "FineCosineOffsetLabel";
            this.FineCosineOffsetLabel.Size = new System.Drawing.Size(83, 29);
            this.FineCosineOffsetLabel.TabIndex = 17;
            this.FineCosineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FineSineOffsetLabel
            // 
            this.FineSineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineSineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineSineOffsetLabel.Enabled = false;
            this.FineSineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineSineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineSineOffsetLabel.Location = new System.Drawing.Point(106, 55);
            this.FineSineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineSineOffsetLabel.Name = "FineSineOffsetLabel";
            this.FineSineOffsetLabel.Size = new System.Drawing.Size(83, 29);
            this.FineSineOffsetLabel.TabIndex = 12;
            this.FineSineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(6, 59);
            this.label31.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(78, 18);
            this.label31.TabIndex = 14;
            this.label31.Text = "Sine offset";
            // 
            // FineECRLabel
            // 
            this.FineECRLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.FineECRLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.FineECRLabel.Enabled = false;
            this.FineECRLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.FineECRLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.FineECRLabel.Location = new System.Drawing.Point(106, 26);
            this.FineECRLabel.Margin = new System.Windows.Forms.Padding(4);
            this.FineECRLabel.Name = "FineECRLabel";
            this.FineECRLabel.Size = new System.Drawing.Size(83, 29);
            this.FineECRLabel.TabIndex = 11;
            this.FineECRLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(6, 30);
            this.label32.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(44, 18);
            this.label32.TabIndex = 13;
            this.label32.Text = "EC/R";
            // 
            // Coarse_groupBox
            // 
            this.Coarse_groupBox.Controls.Add(this.label27);
            this.Coarse_groupBox.Controls.Add(this.CoarseCosineOffsetLabel);
            this.Coarse_groupBox.Controls.Add(this.CoarseSineOffsetLabel);
            this.Coarse_groupBox.Controls.Add(this.label28);
            this.Coarse_groupBox.Controls.Add(this.CoarseECRLabel);
            this.Coarse_groupBox.Controls.Add(this.label29);
            this.Coarse_groupBox.Location = new System.Drawing.Point(438, 17);
            this.Coarse_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.Coarse_groupBox.Name = "Coarse_groupBox";
            this.Coarse_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Coarse_groupBox.Size = new System.Drawing.Size(196, 121);
            this.Coarse_groupBox.TabIndex = 82;
            this.Coarse_groupBox.TabStop = false;
            this.Coarse_groupBox.Text = "Coarse Channel";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(5, 88);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(96, 18);
            this.label27.TabIndex = 19;
            this.label27.Text = "Cosine offset";
            // 
            // CoarseCosineOffsetLabel
            // 
            this.CoarseCosineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseCosineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseCosineOffsetLabel.Enabled = false;
            this.CoarseCosineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseCosineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseCosineOffsetLabel.Location = new System.Drawing.Point(104, 84);
            this.CoarseCosineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseCosineOffsetLabel.Name = "CoarseCosineOffsetLabel";
            this.CoarseCosineOffsetLabel.Size = new System.Drawing.Size(84, 29);
            this.CoarseCosineOffsetLabel.TabIndex = 17;
            this.CoarseCosineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CoarseSineOffsetLabel
            // 
            this.CoarseSineOffsetLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseSineOffsetLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseSineOffsetLabel.Enabled = false;
            this.CoarseSineOffsetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseSineOffsetLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseSineOffsetLabel.Location = new System.Drawing.Point(104, 55);
            this.CoarseSineOffsetLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseSineOffsetLabel.Name = "CoarseSineOffsetLabel";
            this.CoarseSineOffsetLabel.Size = new System.Drawing.Size(84, 29);
            this.CoarseSineOffsetLabel.TabIndex = 12;
            this.CoarseSineOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(5, 59);
            this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(78, 18);
            this.label28.TabIndex = 14;
            this.label28.Text = "Sine offset";
            // 
            // CoarseECRLabel
            // 
            this.CoarseECRLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.CoarseECRLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CoarseECRLabel.Enabled = false;
            this.CoarseECRLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.CoarseECRLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.CoarseECRLabel.Location = new System.Drawing.Point(104, 26);
            this.CoarseECRLabel.Margin = new System.Windows.Forms.Padding(4);
            this.CoarseECRLabel.Name = "CoarseECRLabel";
            this.CoarseECRLabel.Size = new System.Drawing.Size(84, 29);
            this.CoarseECRLabel.TabIndex = 11;
            this.CoarseECRLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(5, 30);
            this.label29.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(44, 18);
            this.label29.TabIndex = 13;
            this.label29.Text = "EC/R";
            // 
            // MAALabel
            // 
            this.MAALabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.MAALabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.MAALabel.Enabled = false;
            this.MAALabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MAALabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.MAALabel.Location = new System.Drawing.Point(58, 198);
            this.MAALabel.Margin = new System.Windows.Forms.Padding(4);
            this.MAALabel.Name = "MAALabel";
            this.MAALabel.Size = new System.Drawing.Size(64, 29);
            this.MAALabel.TabIndex = 19;
            this.MAALabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // text_MAA
            // 
            this.text_MAA.AutoSize = true;
            this.text_MAA.Location = new System.Drawing.Point(19, 203);
            this.text_MAA.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.text_MAA.Name = "text_MAA";
            this.text_MAA.Size = new System.Drawing.Size(39, 18);
            this.text_MAA.TabIndex = 20;
            this.text_MAA.Text = "MAA";
            // 
            // UZPLabel
            // 
            this.UZPLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.UZPLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.UZPLabel.Enabled = false;
            this.UZPLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.UZPLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.UZPLabel.Location = new System.Drawing.Point(277, 163);
            this.UZPLabel.Margin = new System.Windows.Forms.Padding(4);
            this.UZPLabel.Name = "UZPLabel";
            this.UZPLabel.Size = new System.Drawing.Size(137, 29);
            this.UZPLabel.TabIndex = 12;
            this.UZPLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(231, 168);
            this.label25.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(38, 18);
            this.label25.TabIndex = 14;
            this.label25.Text = "UZP";
            // 
            // LANLEBEXLabel
            // 
            this.LANLEBEXLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.LANLEBEXLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.LANLEBEXLabel.Enabled = false;
            this.LANLEBEXLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.LANLEBEXLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.LANLEBEXLabel.Location = new System.Drawing.Point(58, 163);
            this.LANLEBEXLabel.Margin = new System.Windows.Forms.Padding(4);
            this.LANLEBEXLabel.Name = "LANLEBEXLabel";
            this.LANLEBEXLabel.Size = new System.Drawing.Size(64, 29);
            this.LANLEBEXLabel.TabIndex = 11;
            this.LANLEBEXLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(19, 168);
            this.label26.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(37, 18);
            this.label26.TabIndex = 13;
            this.label26.Text = "LANLEBEX";
            // 
            // ZoneLimit_groupBox
            // 
            this.ZoneLimit_groupBox.Controls.Add(this.MinZoneLimitUpDown);
            this.ZoneLimit_groupBox.Controls.Add(this.MaxZoneLimitUpDown);
            this.ZoneLimit_groupBox.Controls.Add(this.label4);
            this.ZoneLimit_groupBox.Controls.Add(this.label3);
            this.ZoneLimit_groupBox.Enabled = false;
            this.ZoneLimit_groupBox.Location = new System.Drawing.Point(663, 17);
            this.ZoneLimit_groupBox.Margin = new System.Windows.Forms.Padding(4);
            this.ZoneLimit_groupBox.Name = "ZoneLimit_groupBox";
            this.ZoneLimit_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.ZoneLimit_groupBox.Size = new System.Drawing.Size(198, 80);
            this.ZoneLimit_groupBox.TabIndex = 84;
            this.ZoneLimit_groupBox.TabStop = false;
            this.ZoneLimit_groupBox.Text = "Sector size";
            this.ZoneLimit_groupBox.Visible = false;
            // 
            // MinZoneLimitUpDown
            // 
            this.MinZoneLimitUpDown.DecimalPlaces = 2;
            this.MinZoneLimitUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.MinZoneLimitUpDown.Location = new System.Drawing.Point(114, 19);
            this.MinZoneLimitUpDown.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.MinZoneLimitUpDown.Name = "MinZoneLimitUpDown";
            this.MinZoneLimitUpDown.Size = new System.Drawing.Size(77, 24);
            this.MinZoneLimitUpDown.TabIndex = 67;
            this.MinZoneLimitUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MaxZoneLimitUpDown
            // 
            this.MaxZoneLimitUpDown.DecimalPlaces = 2;
            this.MaxZoneLimitUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.MaxZoneLimitUpDown.Location = new System.Drawing.Point(114, 49);
            this.MaxZoneLimitUpDown.Maximum = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
            this.MaxZoneLimitUpDown.Name = "MaxZoneLimitUpDown";
            this.MaxZoneLimitUpDown.Size = new System.Drawing.Size(77, 24);
            this.MaxZoneLimitUpDown.TabIndex = 69;
            this.MaxZoneLimitUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(97, 18);
            this.label4.TabIndex = 66;
            this.label4.Text = "MinZoneLimit";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 18);
            this.label3.TabIndex = 68;
            this.label3.Text = "MaxZoneLimit";
            //
            // ExportParameters_button
            // 
            this.ExportParameters_button.Location = new System.Drawing.Point(662, 387);
            this.ExportParameters_button.Name = "ExportParameters_button";
            this.ExportParameters_button.Size = new System.Drawing.Size(207, 38);
            this.ExportParameters_button.TabIndex = 86;
            this.ExportParameters_button.Text = "Export parameters ...";
            this.ExportParameters_button.UseVisualStyleBackColor = true;
            this.ExportParameters_button.Click += new System.EventHandler(this.ExportParameters_button_Click);
            // 
            // Hysteresis_groupBox
            // 
            this.Hysteresis_groupBox.Controls.Add(this.HysteresisLabel);
            this.Hysteresis_groupBox.Location = new System.Drawing.Point(228, 198);
            this.Hysteresis_groupBox.Name = "Hysteresis_groupBox";
            this.Hysteresis_groupBox.Padding = new System.Windows.Forms.Padding(4);
            this.Hysteresis_groupBox.Size = new System.Drawing.Size(194, 64);
            this.Hysteresis_groupBox.TabIndex = 79;
            this.Hysteresis_groupBox.TabStop = false;
            this.Hysteresis_groupBox.Text = "Hysteresis";
            // 
            // Parameters_ver__Caption__label
            // 
            this.Parameters_ver__Caption__label.AutoSize = true;
            this.Parameters_ver__Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Parameters_ver__Caption__label.Location = new System.Drawing.Point(13, 409);
            this.Parameters_ver__Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Parameters_ver__Caption__label.Name = "Parameters_ver__Caption__label";
            this.Parameters_ver__Caption__label.Size = new System.Drawing.Size(113, 18);
            this.Parameters_ver__Caption__label.TabIndex = 26;
            this.Parameters_ver__Caption__label.Text = "Parameters ver.";
            this.Parameters_ver__Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Parameters_ver__Caption__label.Visible = false;
            // 
            // EncoderUUTrevision_label
            // 
            this.EncoderUUTrevision_label.BackColor = System.Drawing.SystemColors.Control;
            this.EncoderUUTrevision_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.EncoderUUTrevision_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.EncoderUUTrevision_label.Location = new System.Drawing.Point(127, 404);
            this.EncoderUUTrevision_label.Margin = new System.Windows.Forms.Padding(4);
            this.EncoderUUTrevision_label.Name = "EncoderUUTrevision_label";
            this.EncoderUUTrevision_label.Size = new System.Drawing.Size(77, 29);
            this.EncoderUUTrevision_label.TabIndex = 25;
            this.EncoderUUTrevision_label.Text = "0";
            this.EncoderUUTrevision_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.EncoderUUTrevision_label.Visible = false;
            // 
            // FW_Caption__label
            // 
            this.FW_Caption__label.AutoSize = true;
            this.FW_Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FW_Caption__label.Location = new System.Drawing.Point(13, 383);
            this.FW_Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.FW_Caption__label.Name = "FW_Caption__label";
            this.FW_Caption__label.Size = new System.Drawing.Size(32, 18);
            this.FW_Caption__label.TabIndex = 24;
            this.FW_Caption__label.Text = "FW";
            this.FW_Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EncoderFW_label
            // 
            this.EncoderFW_label.BackColor = System.Drawing.SystemColors.Control;
            this.EncoderFW_label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.EncoderFW_label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.EncoderFW_label.Location = new System.Drawing.Point(127, 378);
            this.EncoderFW_label.Margin = new System.Windows.Forms.Padding(4);
            this.EncoderFW_label.Name = "EncoderFW_label";
            this.EncoderFW_label.Size = new System.Drawing.Size(86, 29);
            this.EncoderFW_label.TabIndex = 23;
            this.EncoderFW_label.Text = "3.7.0";
            this.EncoderFW_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EncoderTypeLabel
            // 
            this.EncoderTypeLabel.BackColor = System.Drawing.SystemColors.Control;
            this.EncoderTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.EncoderTypeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.EncoderTypeLabel.Location = new System.Drawing.Point(63, 268);
            this.EncoderTypeLabel.Margin = new System.Windows.Forms.Padding(4);
            this.EncoderTypeLabel.Name = "EncoderTypeLabel";
            this.EncoderTypeLabel.Size = new System.Drawing.Size(258, 29);
            this.EncoderTypeLabel.TabIndex = 22;
            this.EncoderTypeLabel.Text = "CAT#";
            this.EncoderTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Type__Caption__label
            // 
            this.Type__Caption__label.AutoSize = true;
            this.Type__Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Type__Caption__label.Location = new System.Drawing.Point(13, 273);
            this.Type__Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Type__Caption__label.Name = "Type__Caption__label";
            this.Type__Caption__label.Size = new System.Drawing.Size(45, 18);
            this.Type__Caption__label.TabIndex = 20;
            this.Type__Caption__label.Text = "CAT#";
            this.Type__Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SerialNo__Caption__label
            // 
            this.SerialNo__Caption__label.AutoSize = true;
            this.SerialNo__Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SerialNo__Caption__label.Location = new System.Drawing.Point(13, 357);
            this.SerialNo__Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SerialNo__Caption__label.Name = "SerialNo__Caption__label";
            this.SerialNo__Caption__label.Size = new System.Drawing.Size(73, 18);
            this.SerialNo__Caption__label.TabIndex = 18;
            this.SerialNo__Caption__label.Text = "Serial No.";
            this.SerialNo__Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ResolutionLabel
            // 
            this.ResolutionLabel.BackColor = System.Drawing.SystemColors.Control;
            this.ResolutionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.ResolutionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.ResolutionLabel.Location = new System.Drawing.Point(127, 296);
            this.ResolutionLabel.Margin = new System.Windows.Forms.Padding(4);
            this.ResolutionLabel.Name = "ResolutionLabel";
            this.ResolutionLabel.Size = new System.Drawing.Size(222, 29);
            this.ResolutionLabel.TabIndex = 15;
            this.ResolutionLabel.Text = "Resolution";
            this.ResolutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Resolution__Caption__label
            // 
            this.Resolution__Caption__label.AutoSize = true;
            this.Resolution__Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Resolution__Caption__label.Location = new System.Drawing.Point(13, 301);
            this.Resolution__Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Resolution__Caption__label.Name = "Resolution__Caption__label";
            this.Resolution__Caption__label.Size = new System.Drawing.Size(79, 18);
            this.Resolution__Caption__label.TabIndex = 17;
            this.Resolution__Caption__label.Text = "Resolution";
            this.Resolution__Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SNLabel
            // 
            this.SNLabel.BackColor = System.Drawing.SystemColors.Control;
            this.SNLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.SNLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.SNLabel.Location = new System.Drawing.Point(127, 352);
            this.SNLabel.Margin = new System.Windows.Forms.Padding(4);
            this.SNLabel.Name = "SNLabel";
            this.SNLabel.Size = new System.Drawing.Size(95, 29);
            this.SNLabel.TabIndex = 16;
            this.SNLabel.Text = "999999999";
            this.SNLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_BIT
            // 
            this.comboBox_BIT.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(244)))), ((int)(((byte)(227)))));
            this.comboBox_BIT.Enabled = false;
            this.comboBox_BIT.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(32)))), ((int)(((byte)(214)))));
            this.comboBox_BIT.FormattingEnabled = true;
            this.comboBox_BIT.Items.AddRange(new object[] {
            "Enabled",
            "Disabled"});
            this.comboBox_BIT.Location = new System.Drawing.Point(542, 163);
            this.comboBox_BIT.Name = "comboBox_BIT";
            this.comboBox_BIT.Size = new System.Drawing.Size(92, 26);
            this.comboBox_BIT.TabIndex = 88;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(453, 168);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 18);
            this.label1.TabIndex = 89;
            this.label1.Text = "Buit-In Test";
            //
            // MT_resolution__Caption__label
            // 
            this.MT_resolution__Caption__label.AutoSize = true;
            this.MT_resolution__Caption__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.MT_resolution__Caption__label.Location = new System.Drawing.Point(13, 327);
            this.MT_resolution__Caption__label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.MT_resolution__Caption__label.Name = "MT_resolution__Caption__label";
            this.MT_resolution__Caption__label.Size = new System.Drawing.Size(99, 18);
            this.MT_resolution__Caption__label.TabIndex = 92;
            this.MT_resolution__Caption__label.Text = "MT resolution";
            this.MT_resolution__Caption__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MT_resolution__label
            // 
            this.MT_resolution__label.BackColor = System.Drawing.SystemColors.Control;
            this.MT_resolution__label.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.MT_resolution__label.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(55)))), ((int)(((byte)(117)))));
            this.MT_resolution__label.Location = new System.Drawing.Point(127, 322);
            this.MT_resolution__label.Margin = new System.Windows.Forms.Padding(4);
            this.MT_resolution__label.Name = "MT_resolution__label";
            this.MT_resolution__label.Size = new System.Drawing.Size(222, 29);
            this.MT_resolution__label.TabIndex = 93;
            this.MT_resolution__label.Text = "N/A";
            this.MT_resolution__label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(453, 248);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(359, 18);
            this.label6.TabIndex = 90;
            this.label6.Text = "(Note: please calibrate after rotation direction change)";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ParametersFormC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(883, 460);
            this.Controls.Add(this.MT_resolution__label);
            this.Controls.Add(this.MT_resolution__Caption__label);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox_BIT);
            this.Controls.Add(this.Parameters_ver__Caption__label);
            this.Controls.Add(this.EncoderUUTrevision_label);
            this.Controls.Add(this.UZPLabel);
            this.Controls.Add(this.FW_Caption__label);
            this.Controls.Add(this.MAALabel);
            this.Controls.Add(this.EncoderFW_label);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.SerialNo__Caption__label);
            this.Controls.Add(this.SNLabel);
            this.Controls.Add(this.EncoderTypeLabel);
            this.Controls.Add(this.ResolutionLabel);
            this.Controls.Add(this.ExportParameters_button);
            this.Controls.Add(this.Resolution__Caption__label);
            this.Controls.Add(this.Type__Caption__label);
            this.Controls.Add(this.text_MAA);
            this.Controls.Add(this.ZoneLimit_groupBox);
            this.Controls.Add(this.Coarse_groupBox);
            this.Controls.Add(this.LANLEBEXLabel);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.Medium_groupBox);
            this.Controls.Add(this.Fine_groupBox);
            this.Controls.Add(this.Hysteresis_groupBox);
            this.Controls.Add(this.ReverseRotationCheckBox);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.statusStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParametersForm_C";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameters";
            this.Load += new System.EventHandler(this.ParametersFormC_Load);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.Medium_groupBox.ResumeLayout(false);
            this.Medium_groupBox.PerformLayout();
            this.Fine_groupBox.ResumeLayout(false);
            this.Fine_groupBox.PerformLayout();
            this.Coarse_groupBox.ResumeLayout(false);
            this.Coarse_groupBox.PerformLayout();
            this.ZoneLimit_groupBox.ResumeLayout(false);
            this.ZoneLimit_groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MinZoneLimitUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaxZoneLimitUpDown)).EndInit();
            
            this.Hysteresis_groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
