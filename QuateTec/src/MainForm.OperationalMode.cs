/*
 * Runs the form's operational mode: it reads the encoder's settings, configures the NanoMIC for
 * the encoder's protocol, and then polls and shows the position on a timer. The Start button
 * toggles between two states. Connecting reads the configuration over NCP, sets the protocol,
 * resolution and decoder objects, writes the matching parameter set and starts
 * Operational_Mode__timer. Each tick reads one raw 32-bit message and decodes it with that shared
 * state. Disconnecting stops the timer, clears the decoders and sets the device back to no
 * protocol. The clock and time-interval controls check the chosen SSI interval against a minimum
 * computed from message length and firmware version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetCom;
using System.Threading;
using NetCom.Parameters;
using Infragistics.Win.UltraWinGauge;
using Infragistics.UltraGauge.Resources;

namespace QuateTec
{
    public partial class MainForm : Form
    {
        #region Static properties
        /// <summary>
        /// Shared read-only colours; Color.FromName("Control") resolves to the system Control
        /// colour, so labels match the standard dialog background.
        /// </summary>
        public static readonly Color LabelsBackGroundColor = Color.FromName("Control");
        public static readonly Color LabelsForeGroundColor = Color.FromArgb(1, 55, 117);
        public static readonly Color ZedGraphsBackGroundColor = Color.LightGray;
        #endregion Static properties

        #region Event handlers
        private void Operational_Mode__Clock_Frequency__comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box text is in MHz, so it is scaled by 1,000,000 to get Hz; for example
            // "1.5" gives 1,500,000.
            uint Clock_Frequency__Hz = Functions.DoubleToNearestUnsignedInt(1000000 * Convert.ToDouble(Operational_Mode__Clock_Frequency__comboBox.Text));
            byte Message_Length_in_bits = Calculate_Message_Length_In_Bits();

            // A message length of 0 (AqB, an unknown protocol, or more than 32 bits) still yields
            // a minimum: 0.5 bit times plus the firmware delay.
            uint minimal_COM_TimeoutInterval_uSec = Calculate_Minimal_SSi_Time_Interval__uSec(Clock_Frequency__Hz, Message_Length_in_bits, _Operational_Mode__FirmwareVersion);

            // Minimum is set before Value so the new value is not rejected by the old range, and
            // it is set 5 µs below the computed value so the user can go a little lower; the
            // ValueChanged handler then paints such values red.
            Operational_Mode__SSi_timeinterval__numericUpDown.Minimum = minimal_COM_TimeoutInterval_uSec - 5;
            // Assigning a different Value raises ValueChanged, which recomputes the minimum and
            // resets the colour.
            Operational_Mode__SSi_timeinterval__numericUpDown.Value = minimal_COM_TimeoutInterval_uSec;
            Operational_Mode__SSi_timeinterval__numericUpDown.Maximum = 4000;
        }

        /// <summary>
        /// Returns the shortest SSI time interval in microseconds: the message length plus half a
        /// bit, at the given clock, plus a fixed firmware delay added directly as microseconds. At
        /// 1 MHz with 25 bits on firmware 7 this is 25.5 + 14 = 39.5 before rounding by
        /// Functions.DoubleToNearestUnsignedInt; at 2 MHz it is 12.75 + 14 = 26.75.
        /// </summary>
        internal static uint Calculate_Minimal_SSi_Time_Interval__uSec(uint Clock_Frequency__Hz, byte Message_Length, double FirmwareVersion)
        {
            byte delay_Samples_Before_Clock_Out = 0;
            // The comparison is an exact double match, so only a version of exactly 7 gets the
            // 14-sample delay; every other value, 7.1 included, gets 26.
            if (FirmwareVersion == 7)
                delay_Samples_Before_Clock_Out = 14;
            else
                delay_Samples_Before_Clock_Out = 26;

            return Functions.DoubleToNearestUnsignedInt(1000000 * ((Message_Length + 0.5) / Clock_Frequency__Hz) + delay_Samples_Before_Clock_Out);
        }

        private void Operational_Mode__SSi_timeinterval__numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            uint Clock_Frequency__Hz = Functions.DoubleToNearestUnsignedInt(1000000 * Convert.ToDouble(Operational_Mode__Clock_Frequency__comboBox.Text));
            byte Message_Length_in_bits = Calculate_Message_Length_In_Bits();

            uint minimal_COM_TimeoutInterval_uSec = Calculate_Minimal_SSi_Time_Interval__uSec(Clock_Frequency__Hz, Message_Length_in_bits, _Operational_Mode__FirmwareVersion);

            // The control turns red whenever the chosen interval is below the minimum for the
            // current clock, message length and firmware, and goes back to the window colour
            // otherwise.
            Operational_Mode__SSi_timeinterval__numericUpDown.BackColor = (Operational_Mode__SSi_timeinterval__numericUpDown.Value >= minimal_COM_TimeoutInterval_uSec) ? SystemColors.Window : Color.Red;
        }

        /// <summary>
        /// Basic SSi protocol: RS422 Data - Output; Clock - Input
        /// </summary>
        void Configure_For_SSi_Sampling()
        {
            // The SSI frame length is the single-turn bits, plus one if BIT is enabled, plus any
            // multi-turn bits; for example 17 + 1 + 12 = 30.
            byte assignedSSI_ResolutionInHumanTerms = (byte)OperationalModeConfigData.Resolution_bits;

            if (OperationalModeConfigData.IsBITEnabled)
                assignedSSI_ResolutionInHumanTerms += 1;

            if (OperationalModeConfigData.MT_Resolution_bits > 0)
                assignedSSI_ResolutionInHumanTerms = (byte)(assignedSSI_ResolutionInHumanTerms + OperationalModeConfigData.MT_Resolution_bits);


            // Above 32 bits the method returns before any parameter is written or the encoder is
            // powered, because the tick handler reads each message as one 32-bit word.
            if (assignedSSI_ResolutionInHumanTerms > 32)
            {
                MessageBox.Show(string.Format("You try to sample {0} bits.\n\nAllowed up to 32 bits.", assignedSSI_ResolutionInHumanTerms), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Fixed 1 MHz clock and 100 µs timeout; only the message length depends on the encoder
            // configuration.
            NanoMicParameters sampleParams = new NanoMicParameters {
                new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 3 /*rs422 output, input pointer*/),
                new NanoMicParameter(NanoMicParameterType.SSI_CLK_FREQUENCY_HZ, 1000000 /* = 1MHz*/),
                new NanoMicParameter(NanoMicParameterType.SSI_COM_TIMEOUT_INTERVAL_MICROSECONDS, 100),
                new NanoMicParameter(NanoMicParameterType.SSI_MESSAGE_LENGTH, assignedSSI_ResolutionInHumanTerms),
                new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 0 /*engineering*/)
            };

            // Parameters are written, then applied, and only after a pause is encoder power
            // switched on; getDisplayDataByNCP powers the encoder off before this runs. The pauses
            // block the UI thread.
            _NanoMIC.WriteParameters(sampleParams);
            _NanoMIC.ApplyChanges();
            Thread.Sleep(250);
            
            _NanoMIC.setEncoderPower(1);
            Thread.Sleep(250);

        }

        /// <summary>
        /// Builds the same frame length as Configure_For_SSi_Sampling, but selects protocol 10 with
        /// a 1000 µs timeout.
        /// </summary>
        void Configure_For_SSi_Sync_Sampling()
        {
            byte assignedSSI_ResolutionInHumanTerms = (byte)OperationalModeConfigData.Resolution_bits;

            if (OperationalModeConfigData.IsBITEnabled)
                assignedSSI_ResolutionInHumanTerms += 1;

            if (OperationalModeConfigData.MT_Resolution_bits > 0)
                assignedSSI_ResolutionInHumanTerms = (byte)(assignedSSI_ResolutionInHumanTerms + OperationalModeConfigData.MT_Resolution_bits);


            if (assignedSSI_ResolutionInHumanTerms > 32)
            {
                MessageBox.Show(string.Format("You try to sample {0} bits.\n\nAllowed up to 32 bits.", assignedSSI_ResolutionInHumanTerms), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            NanoMicParameters sampleParams = new NanoMicParameters
            { 
                new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 10 /*SSI Unidirectional, RS485, Synchronous, RS485 sync output*/),
                new NanoMicParameter(NanoMicParameterType.SSI_CLK_FREQUENCY_HZ, 1000000 /* = 1MHz*/),
                new NanoMicParameter(NanoMicParameterType.SSI_COM_TIMEOUT_INTERVAL_MICROSECONDS, 1000), 
                new NanoMicParameter(NanoMicParameterType.SSI_MESSAGE_LENGTH, assignedSSI_ResolutionInHumanTerms),
                new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 0 /*engineering*/)
            };

            _NanoMIC.WriteParameters(sampleParams);
            _NanoMIC.ApplyChanges();
            Thread.Sleep(250);
            
            _NanoMIC.setEncoderPower(1);
            Thread.Sleep(250);

        }


        /// <summary>
        /// Unlike the plain SSi setup, clock and timeout come from the caller, which takes them
        /// from the operational-mode controls. The frame length comes from the SSi_CRC object,
        /// which the timer tick later uses to check and decode each message.
        /// </summary>
        void Configure_For_SSi_CRC_Sampling(uint Clock_Frequency, uint SSI_TimeInterval)
        {
            // A leftover decoder is dropped and reported with a trace box before a fresh one is
            // built for the current BIT, resolution and CRC settings.
            if (_SSi_CRC != null)
            {
                _SSi_CRC = null;
                MessageBox.Show("_SSi_CRC != null\nPress OK to continue", "Debug trace");
            }
            _SSi_CRC = new SSi_CRC(OperationalModeConfigData.IsBITEnabled, OperationalModeConfigData.Resolution_bits, (byte)OperationalModeConfigData.CRC_bits);
            byte message_Length = _SSi_CRC.Message_Length;

            NanoMicParameters sampleParams = new NanoMicParameters
            { 
                new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 3 /*RS422 data, RS485 clock*/),
                new NanoMicParameter(NanoMicParameterType.SSI_CLK_FREQUENCY_HZ, Clock_Frequency),
                new NanoMicParameter(NanoMicParameterType.SSI_MESSAGE_LENGTH, message_Length),
                new NanoMicParameter(NanoMicParameterType.SSI_COM_TIMEOUT_INTERVAL_MICROSECONDS, SSI_TimeInterval),
                new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 0 /*engineering*/)
            };

            _NanoMIC.WriteParameters(sampleParams);
            _NanoMIC.ApplyChanges();
            Thread.Sleep(250);
            
            _NanoMIC.setEncoderPower(1);
            Thread.Sleep(250);

        }



        /// <summary>
        /// The BiSS decoder is built from the multi-turn plus single-turn bit count; BIT is not
        /// added here. The resulting object is kept in _BiSS for the timer tick, and its frame
        /// length goes to the device.
        /// </summary>
        private void Configure_For_BiSS_Sampling()
        {
            if (_BiSS != null)
            {
                _BiSS = null;
                MessageBox.Show("_BiSS != null\nPress OK to continue", "Debug trace");
            }
            _BiSS = new BiSS((byte)(OperationalModeConfigData.MT_Resolution_bits + OperationalModeConfigData.Resolution_bits));
            int BiSS_Message_Length = _BiSS.Calcutate__Message_length_in_bits();

            NanoMicParameters sampleParams = new NanoMicParameters {
                new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 3 /*rs422 output, input pointer*/),
                new NanoMicParameter(NanoMicParameterType.SSI_MESSAGE_LENGTH, BiSS_Message_Length),
                new NanoMicParameter(NanoMicParameterType.SSI_CLK_FREQUENCY_HZ, 1000000 /* = 1MHz*/),
                new NanoMicParameter(NanoMicParameterType.SSI_COM_TIMEOUT_INTERVAL_MICROSECONDS, 100),
                new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 0 /*engineering*/)
            };

            _NanoMIC.WriteParameters(sampleParams);
            _NanoMIC.ApplyChanges();
            Thread.Sleep(250);
            
            _NanoMIC.setEncoderPower(1);
            Thread.Sleep(250);

        }

		/// <summary>
        /// AqB: RS422 Data - Output; RS422 Clock - Output
		/// </summary>
		private void Configure_For_AqB_Sampling()
        {
            // Line count is 2 to the power of the resolution bits; for example 12 bits gives 4096.
            uint quadrature_Resoulution = (uint)Math.Pow(2, OperationalModeConfigData.Resolution_bits);

            // AqB uses run-mode 1, where the other protocols use 0, and this method writes no
            // clock, length or timeout and does not switch encoder power on.
            NanoMicParameters sampleParams = new NanoMicParameters {
                new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 4 /*AqB*/),
                new NanoMicParameter(NanoMicParameterType.ENCODER_A_QUAD_B_LINE_COUNT, quadrature_Resoulution),
                new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 1 /*normal mode*/)
            };

            _NanoMIC.WriteParameters(sampleParams);
            _NanoMIC.ApplyChanges();
            Thread.Sleep(250);
        }
        

        /// <summary>
        /// Acts as a toggle driven by _EncoderConnected_In_OperationalMode: when connected it tears
        /// the session down and returns, otherwise it sets up and starts a session.
        /// </summary>
        private void Operational_Mode__Start__button_Click(object sender, EventArgs e)
		{
            Gauge         TheGauge    = Radial_ultraGauge.Gauges[0];
            RadialGauge   theGauge    = (RadialGauge)TheGauge;

            if (_EncoderConnected_In_OperationalMode)
            {
                // The timer is stopped first, so no tick runs while the decoders are cleared
                // below.
                Operational_Mode__timer.Stop();

                // Re-enables the clock and interval controls that the SSi_CRC connect path
                // disables while sampling.
                if(_Operational_Mode__Protocol == Constants.PROTOCOLS.SSi_CRC)
                    Operational_Mode__Clock_Frequency__comboBox.Enabled = Operational_Mode__SSi_timeinterval__numericUpDown.Enabled = true;
                menuStrip.Enabled = true;

                CurrentGaugeCollor = GaugeColors.Set_preQuadRaw_Colors(theGauge);
                SetupMode_GroupBox.Enabled = true;

                Operational_Mode__Start__button.Text = Operationalmode_Connect_Button_Connect;
                Operational_Mode_SSiData__label.Visible = false;
                Operational_Mode_SSiData__label.Text = "0x00000000";

                bitDisplay1.Enabled = false;
        
                _EncoderConnected_In_OperationalMode = false;
                // Clearing the decoders lets the next connect build fresh ones without the debug
                // trace in the configure methods.
                _BiSS = null;
                _SSi_CRC = null;

                ChangeGUIToNoEncoderConnected();


                // Selects protocol 0 in engineering run mode, so the device stops sampling the
                // encoder.
                NanoMicParameters sampleParams = new NanoMicParameters {
                    new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 0 /*NC*/),
                    new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 0 /*engineering*/)
                };
                _NanoMIC.WriteParameters(sampleParams);
                _NanoMIC.ApplyChanges();
                Thread.Sleep(250);
                return;
			}

            // Encoder is not connected IN OPERTIONAL MODE

            SampleTimer.Stop();

            // From here on the connect path runs: the setup-mode sampling is stopped and its
            // controls and menu are locked until disconnect.
            ReconnectButton.Text = NCP_Connect_Button_Connect;
            SetupMode_GroupBox.Enabled = false;
            menuStrip.Enabled = false;
            Linear_ultraGauge.Visible = false;

            BIT_status__groupBox.Visible = false;

            Operational_Mode__Start__button.Text = "Connecting...";

            Operational_Mode_SSiData__label.Visible = true;
            toolStripStatusLabel1.Text = "OPERATIONAL MODE";


            bitDisplay1.Visible = bitDisplay1.Enabled = true;

            SignalAmplitude_mV__Caption__label.Text = "Raw communication [Bit] ";

            pictureBox_BISS_Err.Visible = label_BISS_Err.Visible = false;
            pictureBox_BISS_Warn.Visible = label_BISS_Warn.Visible = false;
            pictureBox_BISS_CRC.Visible = label_BISS_CRC.Visible = false;

            label_ProtocolType.Enabled = label_ProtocolType_Value.Enabled = true;
            label_Resolution.Enabled = label_Resolution_Value.Enabled = label1.Enabled = true;
            Encoder_Mode__groupBox.Refresh();
            setImageInPictureBox(pictureBox_BISS_Err, "Green");
            setImageInPictureBox(pictureBox_BISS_Warn, "Green");
            setImageInPictureBox(pictureBox_BISS_CRC, "Green");
            CurrentGaugeCollor = GaugeColors.Set_OperationalMode_Colors(theGauge);
            // This runs before the resolution and protocol are read from OperationalModeConfigData
            // below. It also leaves the encoder powered off, so each configure method must power
            // it again.
            getDisplayDataByNCP();
            // Subtraction binds tighter than shift, so this is 2 << (bits − 1), which is 2^bits;
            // for example 17 bits gives 131072 counts per turn, used by every decode in the tick.
            _SSI_ResolutionInHumanTerms = (uint)(2 << OperationalModeConfigData.Resolution_bits - 1);
            _Operational_Mode__Protocol = (Constants.PROTOCOLS)(uint)OperationalModeConfigData.EncoderProtocol;
            switch (_Operational_Mode__Protocol)
            {
                case Constants.PROTOCOLS.SSi:
                    if (OperationalModeConfigData.IsBITEnabled)
                    {
                        pictureBox_BISS_Err.Visible = label_BISS_Err.Visible = true;
                    }
                    Configure_For_SSi_Sampling();
					break;

                case Constants.PROTOCOLS.SSi_Sync:
                    if (OperationalModeConfigData.IsBITEnabled)
                    {
                        pictureBox_BISS_Err.Visible = label_BISS_Err.Visible = true;
                    }
                    Configure_For_SSi_Sync_Sampling();
					break;

                case Constants.PROTOCOLS.SSi_CRC:
                    label_BISS_Err.Text = "BIT";
                    pictureBox_BISS_CRC.Visible    = label_BISS_CRC.Visible = true;
                    // The BIT indicator shows only when BIT is enabled, and the label is renamed
                    // because the same indicator reads "Error" for BiSS.
                    pictureBox_BISS_Err.Visible = label_BISS_Err.Visible  = OperationalModeConfigData.IsBITEnabled;
                    // A hidden clock combo box makes this an abort: the method marks the session
                    // connected and calls itself, so the call takes the disconnect branch, resets
                    // the GUI and device, and returns before the timer starts.
                    if(!Operational_Mode__Clock_Frequency__comboBox.Visible)
                    {
                        MessageBox.Show("NOTE:\n\nAt this time, SSi_CRC protocol must be used only with FW 7");
                        _NanoMIC.setEncoderPower(1);
                        _EncoderConnected_In_OperationalMode = true;
                        Operational_Mode__Start__button_Click(sender, e);
                        return;
                    }
                    // Clock and interval are read from the controls at connect time. Both controls
                    // are then locked until disconnect, so the running session keeps these values.
                    uint Clock_Frequency = Functions.DoubleToNearestUnsignedInt(1000000 * Convert.ToDouble(Operational_Mode__Clock_Frequency__comboBox.Text));
                    uint SSI_TimeInterval =(uint)Operational_Mode__SSi_timeinterval__numericUpDown.Value;
                    Configure_For_SSi_CRC_Sampling(Clock_Frequency, SSI_TimeInterval);
                    Operational_Mode__Clock_Frequency__comboBox.Enabled = Operational_Mode__SSi_timeinterval__numericUpDown.Enabled = false;
					break;

                case Constants.PROTOCOLS.BiSS:
                    label_BISS_Err.Text = "Error";
                    pictureBox_BISS_Err.Visible = label_BISS_Err.Visible = true;
                    pictureBox_BISS_Warn.Visible = label_BISS_Warn.Visible = true;
                    pictureBox_BISS_CRC.Visible = label_BISS_CRC.Visible = true;
                    Configure_For_BiSS_Sampling();
					break;

                case Constants.PROTOCOLS.AqB:
					Configure_For_AqB_Sampling();
					break;

                // An unknown protocol returns before the connected flag is set or the timer is
                // started.
                default:
                    MessageBox.Show("Operational Mode issue:\nWrong protocol " + _Operational_Mode__Protocol.ToString(), "Operational Mode");
					return;
            }
            // Waits one second after configuration before the first timer read.
            Thread.Sleep(1000);

            _EncoderConnected_In_OperationalMode = true;
            Operational_Mode__Start__button.Text = "Disconnect";

            Operational_Mode__timer.Start();
        }


        /// <summary>
        /// Each tick reads one raw position message, shows it in hex and as bits, then decodes it
        /// by the protocol chosen at connect time.
        /// </summary>
        private void Operational_Mode__timer_Tick(object sender, EventArgs e)
        {
            uint AbsPosMessage = 0;
            byte[] abs_pos = null;
            uint uiBiSS_counts, uiOPM_counts, AbsPos_in_counts, AbsPos_in_counts__filtered;
            double AbsPos_in_degrees;

            try
            {
                // Requests one entry from the position buffer; abs_pos is left null if the read
                // fails.
                _NanoMIC.ReadUUTPositionBuffer(1, out abs_pos);
            }
            catch (USBDisconnectedException exc)
            {
                // This branch does not return, so after switching the GUI to disconnected it falls
                // through to the null check below, which shows a second message and returns.
                Operational_Mode__timer.Stop();

                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                MessageBox.Show("Operational Mode issue: Device Disconnected.\n" + exc.Message, "Operational Mode");
            }
            catch (Exception exc)
            {
                Operational_Mode__timer.Stop();
                MessageBox.Show("Operational Mode issue:\n" + exc.Message, "Operational Mode");
                return;
            }

            if (abs_pos != null)
            {
                // Takes the first four bytes as one unsigned word in the machine's byte order.
                AbsPosMessage = BitConverter.ToUInt32(abs_pos, 0);
            }
            else
            {
                Operational_Mode__timer.Stop();
                MessageBox.Show("Failed to obtain data");
                return;
            }


            Operational_Mode_SSiData__label.Text = "0x" + string.Format("{0:X}", AbsPosMessage);
            bitDisplay1.SetValue(AbsPosMessage);
            uiOPM_counts = 0;

            bool _BiSS__CDM, _BiSS__WARN, _OPM__BIT;
            _BiSS__CDM = _BiSS__WARN = _OPM__BIT = false;

            byte iResolution_bits = (byte)OperationalModeConfigData.Resolution_bits;
            switch (_Operational_Mode__Protocol)
            {
                case Constants.PROTOCOLS.SSi:
                case Constants.PROTOCOLS.SSi_Sync:
                    uiOPM_counts = AbsPosMessage;
                    if (OperationalModeConfigData.IsBITEnabled)
                    {
                        // The BIT flag is the bit just above the multi-turn and single-turn bits.
                        // 2u << (n − 1) equals 1 << n; for example 12 + 17 = 29 gives mask
                        // 0x20000000.
                        byte block_to_be_cleared = (byte)(OperationalModeConfigData.MT_Resolution_bits + iResolution_bits);
                        uint BIT_mask = 2u << (block_to_be_cleared - 1);
                        _OPM__BIT = 0 != (AbsPosMessage & BIT_mask);
                        // The BIT flag is cleared so that Parse_MT_counts sees only position bits.
                        uiOPM_counts = AbsPosMessage & (~BIT_mask);
                        setImageInPictureBox(pictureBox_BISS_Err, _OPM__BIT ? "Red" : "Green");
                    }
                    // The message is split using 2^resolution counts per turn into a turn count,
                    // counts within the turn and degrees.
                    Functions.Parse_MT_counts(uiOPM_counts, _SSI_ResolutionInHumanTerms, out uiBiSS_counts, out AbsPos_in_counts, out AbsPos_in_degrees);

                    if (OperationalModeConfigData.MT_Resolution_bits > 0)
                    {
                        MT_revolutions__label.Text = string.Format("{0}", uiBiSS_counts);
                    }
                    AbsPosCountsLabel.Text = string.Format("{0}", AbsPos_in_counts);
                    ((GaugeMarker)((RadialGauge)Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value = AbsPos_in_degrees;
                    AbsPosDegreesLabel.Text = Functions.AP_degreess__2__Text_presentation(AbsPos_in_degrees, iResolution_bits);
					break;

                case Constants.PROTOCOLS.SSi_CRC:

                    bool _SSi_CRC_OK = false;
                    // Starts at uint.MaxValue, so if Process_Message leaves it unchanged the
                    // counts label shows that value. The gauge and degree label are updated only
                    // for positions within one turn, meaning below 2^resolution.
                    UInt32 SSi_Actual_Pos = uint.MaxValue;
                    _SSi_CRC.Process_Message(AbsPosMessage, ref _SSi_CRC_OK, ref _OPM__BIT, ref SSi_Actual_Pos);
                    setImageInPictureBox(pictureBox_BISS_CRC, _SSi_CRC_OK ? "Green" : "Red");
                    if (OperationalModeConfigData.IsBITEnabled)
                    {
                        setImageInPictureBox(pictureBox_BISS_Err, _OPM__BIT ? "Red" : "Green");
                    }
                    AbsPosCountsLabel.Text = string.Format("{0}", SSi_Actual_Pos);
                    if (SSi_Actual_Pos < _SSI_ResolutionInHumanTerms)
                    {
                        AbsPos_in_degrees = Functions.counts_2_degrees(SSi_Actual_Pos, _SSI_ResolutionInHumanTerms);
                        ((GaugeMarker)((RadialGauge)Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value = AbsPos_in_degrees;
                        AbsPosDegreesLabel.Text = Functions.AP_degreess__2__Text_presentation(AbsPos_in_degrees, iResolution_bits);
                    }
					break;

                // Process_Message writes the position counts and the CDM and warning flags through
                // the ref arguments.
                case Constants.PROTOCOLS.BiSS:
                    try
                    {
                        _BiSS.Process_Message(AbsPosMessage, ref uiOPM_counts, ref _BiSS__CDM, ref _BiSS__WARN);
                    }
                    catch (Exception)
                    {
                        // bad CRC
                        setImageInPictureBox(pictureBox_BISS_Err, "Yellow");
                        // On a failed decode the error and warning states are unknown, shown
                        // yellow, and the CRC shows red.
                        setImageInPictureBox(pictureBox_BISS_Warn, "Yellow");
                        setImageInPictureBox(pictureBox_BISS_CRC, "Red");
                        // Leaves the switch without touching the position labels or gauge, so they
                        // keep the last good reading.
                        break;
                    }
                    
                    // CDM drives the error indicator and WARN drives the warning indicator; red
                    // means the flag is set.
                    setImageInPictureBox(pictureBox_BISS_Err, _BiSS__CDM ? "Red" : "Green");
                    setImageInPictureBox(pictureBox_BISS_Warn, _BiSS__WARN ? "Red" : "Green");

                    Functions.Parse_MT_counts(uiOPM_counts, _SSI_ResolutionInHumanTerms, out uiBiSS_counts, out AbsPos_in_counts, out AbsPos_in_degrees);

                    if (OperationalModeConfigData.MT_Resolution_bits > 0)
                    {
                        MT_revolutions__label.Text = string.Format("{0}", uiBiSS_counts);
                    }
                    AbsPosCountsLabel.Text = string.Format("{0}", AbsPos_in_counts);
                    ((GaugeMarker)((RadialGauge)Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value = AbsPos_in_degrees;
                    AbsPosDegreesLabel.Text = Functions.AP_degreess__2__Text_presentation(AbsPos_in_degrees, iResolution_bits);
					break;

				case Constants.PROTOCOLS.AqB:
					// AqB messages are used directly as the count within one turn, with no
					// multi-turn split or flag bits.
					AbsPosCountsLabel.Text = string.Format("{0}", AbsPosMessage);
					AbsPos_in_degrees = Functions.counts_2_degrees(AbsPosMessage, _SSI_ResolutionInHumanTerms);
					((GaugeMarker)((RadialGauge)Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value = AbsPos_in_degrees;
					AbsPosDegreesLabel.Text = Functions.AP_degreess__2__Text_presentation(AbsPos_in_degrees, iResolution_bits);
					break;

                default:
                    Operational_Mode__timer.Stop();
                    MessageBox.Show(string.Format("Operational Mode issue:\nWrong protocol {0}", _Operational_Mode__Protocol), "Operational Mode");
                    return;
            }
        }
        #endregion Event handlers

        /// <summary>
        /// Reads the encoder's configuration over NCP and shows it on the form. The NanoMIC is
        /// first set to no protocol in normal run mode, a bridge connection reads the data, and the
        /// encoder is then disconnected and powered off.
        /// </summary>
        private void getDisplayDataByNCP()
        {
            if (_NanoMIC != null)
            {
                NanoMicParameters sampleParams = new NanoMicParameters {
                    new NanoMicParameter(NanoMicParameterType.ENCODER_PROTOCOL_SELECT, 0 /*NC*/),
                    new NanoMicParameter(NanoMicParameterType.ENCODER_RUN_MODE_PARAMETER, 1 /*normal mode*/)
                };

                _NanoMIC.WriteParameters(sampleParams);
                _NanoMIC.ApplyChanges();
                Thread.Sleep(250);
            }

            // A new SSiNCP is built on a bridge from the parent connection for each call and is
            // disconnected again before the method ends.
            Encoder = new SSiNCP(this.parentConnection.generateBridge());
			Encoder.Connect__RALROTRA(true);

			this.updateEncoderData();

			Encoder.Disconnect();
			// Encoder power is switched off here; the SSi, SSi_Sync, SSi_CRC and BiSS configure
			// methods switch it back on.
			_NanoMIC.setEncoderPower(0);
			Thread.Sleep(250);

            // The operational data is refreshed and placed on the form only after the NCP session
            // is closed.
            UpdateOperationalData();
			setOperationalModeData_On_Form();
        }


        /// <summary>
        /// Calculates SSI message length.
        /// NOTE: We are operating either BiSS or SSi or SSi_CRC
        /// </summary>
        /// <returns></returns>
        byte Calculate_Message_Length_In_Bits()
        {
            // Stays 0 for AqB and for any unknown protocol. Callers then get a minimum interval of
            // only half a bit time plus the firmware delay.
            byte assignedSSI_ResolutionInHumanTerms = 0;
            switch ((Constants.PROTOCOLS)OperationalModeConfigData.EncoderProtocol)
            {
                case Constants.PROTOCOLS.SSi:
                    // This matches the SSi frame layout in Configure_For_SSi_Sampling: resolution,
                    // plus one if BIT is enabled, plus any multi-turn bits.
                    assignedSSI_ResolutionInHumanTerms = (byte)OperationalModeConfigData.Resolution_bits;

                    if (OperationalModeConfigData.IsBITEnabled)
                        assignedSSI_ResolutionInHumanTerms += 1;

                    if (OperationalModeConfigData.MT_Resolution_bits > 0)
                        assignedSSI_ResolutionInHumanTerms = (byte)(assignedSSI_ResolutionInHumanTerms + OperationalModeConfigData.MT_Resolution_bits);
                    break;

                case Constants.PROTOCOLS.SSi_CRC:
                    // The SSi_CRC and BiSS lengths come from static helpers on those classes, so
                    // they match the Message_Length of the decoders built at connect time.
                    assignedSSI_ResolutionInHumanTerms = SSi_CRC.Calcutate__Message_length_in_bits(OperationalModeConfigData.IsBITEnabled, OperationalModeConfigData.Resolution_bits, (byte)OperationalModeConfigData.CRC_bits);
                    break;

                case Constants.PROTOCOLS.BiSS:
                    assignedSSI_ResolutionInHumanTerms = BiSS.Calcutate__Message_length_in_bits((byte)(OperationalModeConfigData.MT_Resolution_bits + OperationalModeConfigData.Resolution_bits));
                    break;

                case Constants.PROTOCOLS.AqB:
                    MessageBox.Show("Function Number_of_Bits_for_Sampling() was called for AqB protocol", "DEBUG TRAP");
                    break;

                default:
                    MessageBox.Show("Operational Mode issue:\nWrong protocol " + _Operational_Mode__Protocol.ToString(), "Operational Mode");
                    break;
            }

            // A length over 32 bits is reported and returned as 0 rather than passed on.
            if (assignedSSI_ResolutionInHumanTerms > 32)
            {
                MessageBox.Show(string.Format("You try to sample {0} bits.\n\nAllowed up to 32 bits.", assignedSSI_ResolutionInHumanTerms), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            return assignedSSI_ResolutionInHumanTerms;
        }
    }
}
