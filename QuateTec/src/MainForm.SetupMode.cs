/*
 * Drives the setup-mode screen of the main form: it connects to an encoder, samples it on a timer,
 * shows the readings, and runs the calibration and maintenance dialogs. A timer tick starts one
 * background sample at a time. The sample runs on a worker thread and returns raw channel values
 * and a position word. The completion handler runs on the GUI thread and updates the gauges, the
 * position labels and the built-in-test (BIT) indicators. Every dialog handler first stops the
 * timer and waits for any running sample before it talks to the shared Encoder object. Most
 * handlers then call UpdateMainForm, which refreshes the encoder data and restarts sampling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NetCom;
using Infragistics.UltraGauge.Resources;
using System.Text;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using MenuItem=System.Windows.Forms.MenuItem;
using Color=System.Drawing.Color;
using Timer=System.Windows.Forms.Timer;
using System.Diagnostics;

namespace QuateTec
{
    public partial class MainForm : Form
    {
        // Process of connecting to the encoder
        private void NCP_Connect()
        {
            // Connecting twice is treated as a programming error, so this throws instead of
            // silently reconnecting an encoder that is already connected.
            if(EncoderConnected) throw new Exception("BUG: NCP_Connect() has been called for already connected encoder");
            
            Operational_Mode__timer.Stop(); // stop the watcher of the encoder operational mode 
            
            // Drops any protocol objects kept from an earlier session; the null checks only avoid
            // assigning null to a field that is already null.
            if (_BiSS != null) _BiSS = null; 
            if (_SSi_CRC != null) _SSi_CRC = null;
            
            toolStripStatusLabel1.Text = "SETUP MODE";
            
            // Prepare Radial gauge
            RadialGauge gauge = (RadialGauge)Radial_ultraGauge.Gauges[0];
            // Applies a color set to the radial gauge and keeps the returned value in
            // CurrentGaugeCollor; setup mode then shows the linear amplitude gauge instead of the
            // bit display.
            CurrentGaugeCollor = GaugeColors.Set_preQuadRaw_Colors(gauge);
            Linear_ultraGauge.Visible = true;
            bitDisplay1.Visible = false;
            
            // Change the caption of the Signal strength indicator
            SignalAmplitude_mV__Caption__label.Text = "Signal amplitude [mV]";
                
            // Disable user interaction during connection process
            this.Enabled = false;
            
            // Restart detection of new occurrences of BIT errors
            _ErrorFlags__Occured_FromBegin__Previous = 0;
            
            // Connect to encoder
            toolStripStatusLabel1.Text = "Opening COM Port...";
            toolStripStatusLabel2.Text = "";
                
            // The illegal-frame counter starts from zero for each new connection.
            IllegalBISSFrames = 0;

            // When a NanoMIC interface is present, two master parameters are written (normal mode
            // 0, power-down 1) and then applied, and the thread pauses 250 ms before the
            // connection worker starts.
            if (_NanoMIC != null)
            {
                // NanoMIC settings
                NetCom.NanoMIC n = _NanoMIC;
                NetCom.Parameters.NanoMicParameters NewNanoMICParameters =
                    new NetCom.Parameters.NanoMicParameters();
                    NewNanoMICParameters.Add(
                        new NetCom.Parameters.NanoMicParameter(
                            NetCom.Parameters.NanoMissionControlParameterType.WriteData__Master_EnDat__Current_Mode__NormalMode,
                            0));
                    NewNanoMICParameters.Add(
                        new NetCom.Parameters.NanoMicParameter(
                            NetCom.Parameters.NanoMissionControlParameterType.WriteData__Master_EnDat__Current_Mode__PowerDown,
                            1));
                n.WriteParameters(NewNanoMICParameters);
                _NanoMIC.ApplyChanges();
                System.Threading.Thread.Sleep(250);
            }
               
            // The worker is only started when it exists and is idle; otherwise no connection
            // attempt is queued, and the form stays disabled as set above.
            if (null != Connection_backgroundWorker && !Connection_backgroundWorker.IsBusy)
                Connection_backgroundWorker.RunWorkerAsync();
        }

        
        // Connection should be performed in a different thread
        // On the other hand, main GUI thread must update the GUI
        // This is a callback on the main GUI thread
        private void updateEncoderData()
        {
            // Update variables that depend on the type of encoder here
            // to keep the connection thread as simple as possible.
            
            // Read multi-turn configuration
            _MultiTurn_Cfg = null;
            string MT_Resolution_Text = null;
            // A missing parameter (null) leaves _MultiTurn_Cfg null and the resolution text null,
            // so the multi-turn labels below are hidden.
            uint? Multiturn_Flags = Encoder.QR__Get_Parameter__UINT("Multiturn_Flags");
            if (Multiturn_Flags.HasValue)
            {
                _MultiTurn_Cfg = new MultiTurn_Cfg(Multiturn_Flags.Value);
                if (_MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE)
                {
                    // 2 << (n - 1) equals 2 to the power n; for 12 bits, 2 << 11 = 4096, so the
                    // label reads "4096 rev. (12 bits)".
                    MT_Resolution_Text = String.Format("{0} rev. ({1} bits)",
                        2 << (_MultiTurn_Cfg.Value.MT_Resolution_bits - 1),
                        _MultiTurn_Cfg.Value.MT_Resolution_bits);
                }
            }
            MT_resolution__label.Text = MT_Resolution_Text;
            // Lets the GUI repaint the label before the further encoder reads below.
            Application.DoEvents();
            
            // Show multi-turn information only if multi-turn is enabled
            MT_resolution__Caption__label.Visible =
                MT_resolution__label.Visible =
                MT_revolutions__Caption__label.Visible =
                MT_revolutions__label.Visible = _MultiTurn_Cfg.HasValue && _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE;
            
            // Update encoder type
            String EncoderType = _Customer_CalibrationProfile.EncoderType;
            String CAT;
            // Encoders with firmware 3.7 show the profile's encoder type as is; all others get a
            // catalog name built from the type and two postfixes read from the encoder.
            if (IsFirmware__3_7())
            {
                CAT = EncoderType;
            }
            else
            {
                try
                {
                    // Any exception from name generation is caught, so the label always gets some
                    // text, even for a type the generator does not know.
                    CAT = Functions.Generate_CAT_name(EncoderType, Encoder.Catalog_Num_Postfix__1,
                        Encoder.Catalog_Num_Postfix__2);
                }
                catch
                {
                    CAT = "New model of encoder";
                }
            }
            EncoderTypeLabel.Text = CAT;
            
            // When the catalog text contains the substring tested here, a fixed folder on drive C
            // is created if it is missing; an existing folder is left untouched.
            if (CAT.Contains("EVL") && !Directory.Exists("C:\\DallerelFiltersLib"))
            {
                Directory.CreateDirectory("C:\\DallerelFiltersLib");
            }
            
            // Update serial number
            SNLabel.Text = Encoder.SerialNumber;
            
            // update high speed resolution
            // and CPR resoltion label
            if (Encoder.APMode == APMode.HighSpeed)
            {
                // Bits is log2 of the counts per revolution, so 65536 CPR reads "65536 CPR (16
                // bits)"; a value that is not a power of two would print a fractional bit count.
                if (Encoder.HiSpeed_ReduceResolution_To_WholeBitResolution)
                {
                    double Bits = Math.Log(Encoder.ResolutionInHumanTerms, 2);
                    ResolutionLabel.Text = Encoder.ResolutionInHumanTerms.ToString() +
                        " CPR (" + Bits.ToString() + " bits)";
                }
                else
                {
                    ResolutionLabel.Text = Encoder.ResolutionInHumanTerms.ToString() + " CPR";
                }
            }
            else if (Encoder.ResolutionMode == "Binary")
            {
                // In binary resolution mode the bit count comes from the encoder's own
                // ResolutionInBits, not from a logarithm.
                ResolutionLabel.Text = Encoder.ResolutionInHumanTerms.ToString() +
                    " CPR (" + Encoder.ResolutionInBits.ToString() + " bits)";
            }
            else
            {
                // Every other resolution mode shows only the number, with no unit.
                ResolutionLabel.Text = Encoder.ResolutionInHumanTerms.ToString();
            }
            
            // Update encoder Firmware version and revision
            String FirmwareVersion_Text = (3.11 == Encoder.FirmwareVersion)
                ? Functions.double_2_string(Encoder.FirmwareVersion, "N2")
                : Functions.double_2_string(Encoder.FirmwareVersion, "N1");
            // Version 3.11 is formatted with two decimals so it does not appear as 3.1; every
            // other version uses one decimal. For example, version 4.3 with revision 2 shows
            // "4.3.2".
            EncoderFW_label.Text = String.Format("{0}.{1}",
                FirmwareVersion_Text,
                Encoder.FirmwareRevision);
        }

        /// <summary>
        /// Re-syncs the main form with the encoder after a connection or a dialog. It pauses
        /// sampling, waits for the last sample, refreshes the encoder data and gauge limits, brings
        /// the encoder into the position mode its AP mode requires, and restarts sampling. Almost
        /// every dialog handler below ends by calling it.
        /// </summary>
        private void UpdateMainForm()
        {
            // Stop watchdog events
            SampleTimer.Stop();
            
            // Wait until last Sample Thread is completed
            while( Sample_backgroundWorker.IsBusy ) Application.DoEvents();
            
            // Update encoder-specific information
            updateEncoderData();
            
            // Set/Reset BIT status visibility
            BIT_status__groupBox.Visible = Encoder.BITEnabled || Encoder.ErrorFlags__Occured_FromBegin != 0;
            
            // Hide status messages on the toolbar
            toolStripStatusLabel2.Visible = false;

            // Update signal strength indicator gauges
            LinearGauge gauge = (LinearGauge)Linear_ultraGauge.Gauges[0];

            // Markers 1 and 2 bound the amplitude marker 0 that the sample handler moves.
            // High-speed mode uses the coarse radius limits from the profile, and every other mode
            // uses the fine limits.
            if (Encoder.APMode == APMode.HighSpeed)
            {
                ((GaugeMarker)gauge.Scales[1].Markers[1]).Value = _Customer_CalibrationProfile.MinimumCoarseRadius;
                ((GaugeMarker)gauge.Scales[1].Markers[2]).Value = _Customer_CalibrationProfile.MaximumCoarseRadius;
            }
            else
            {
                ((GaugeMarker)gauge.Scales[1].Markers[1]).Value = _Customer_CalibrationProfile.MinimumFineRadius;
                ((GaugeMarker)gauge.Scales[1].Markers[2]).Value = _Customer_CalibrationProfile.MaximumFineRadius;
            }

            // Update AP mode
            switch( Encoder.APMode )
            {
                // Placing the default label first does not change C# switch matching. An unknown
                // mode only raises a warning, and sampling is still restarted after the switch.
                default:
                    MessageBox.Show("Warning:\n" +
                        "Wrong encoder AP mode " + Encoder.APMode.ToString(), "DEBUG TRAP");
                break;
                // NM-based mode must run in Fine. If it does not, the encoder is switched and the
                // NM algorithm is run. A failed switch only warns, and the algorithm is attempted
                // anyway.
                case APMode.NMBased:
                    int Loop_CNTR;
                    if (Encoder.CurrentMode != "Fine")
                    {
                        if (!Encoder.ChangeToFine())
                        {
                            MessageBox.Show("Warning:\nChange to Fine failed", "Diagnostic message");
                        }

                        if (Encoder.NMAlgorithm(out Loop_CNTR) == false)
                        {
                            MessageBox.Show("Warning:\nNM algorithm failed", "Diagnostic message");
                        }
                    }
                break;
                // Fine-only mode never switches the encoder; a mismatch is only reported.
                case APMode.FineOnly:
                    if (Encoder.CurrentMode != "Fine")
                    {
                        MessageBox.Show("Warning:\n" +
                            "Current encoder mode is " + Encoder.CurrentMode + ", althgough AP mode is FineOnly", "Diagnostic message");
                    }
                break;
                // High-speed mode needs Coarse, so the encoder is switched when it is in any other
                // mode; a failure is reported but not retried.
                case APMode.HighSpeed:
                    if (Encoder.CurrentMode != "Coarse")
                    {
                        if (!Encoder.ChangeToCoarse())
                        {
                            MessageBox.Show("Warning:\nChange to Coarse failed", "Diagnostic message");
                        }
                    }
                break;
            }
            
            // Renew Watchdog events
            SampleTimer.Start();
        }

        // Check if the connected encoder is one of the new veriosn 3.7 uCon encoders (EVM, EVL, ...)
        private Boolean IsFirmware__3_7()
        {
            // Exact double comparison, so only a reported version of exactly 3.7 counts; any other
            // version takes the catalog-name path in updateEncoderData.
            return 3.7 == Encoder.FirmwareVersion;
        }
        
        /// <summary>
        /// Builds one of two notices. A null, empty or whitespace-only CAT gives a generic update
        /// notice. Otherwise the notice names the model and warns that default calibration
        /// parameters stay in use until the software is updated.
        /// </summary>
        private void Display_Message_About_New_Encoder(String CAT)
        {
            String Message;
            if (String.IsNullOrWhiteSpace(CAT))
            {
                Message =
                    "Software update is required.\n\n\n" +
                    "Please install new version of Electric Encoder Explorer from Dallerel site\n" +
                    "http://updates.example/s-w-tools/\n\n\n" +
                    "                           Press OK to continue.";
            }
            else
            {
                Message =
                    "Encoder " + CAT + " is a new model of encoder.\n\n" + 
                    "Software update is required.\n\n\n" +
                    "Please install new version of Electric Encoder Explorer from Dallerel site\n" +
                    "http://updates.example/s-w-tools/\n\n\n" +
                    "NOTE:\n" +
                    "UNTIL UPDATE IS PERFORMED, DEFAULT CALIBRATION PARAMETERS WILL BE USED.\n\n\n" +
                    "                           Press OK to continue.";
            }
            MessageBox.Show(Message, "New model of encoder");
        }
        
        // Read encoder and update user feedback
        private void SampleTimer_Tick(object sender, EventArgs e)
        {
            // Check if we are still connected to the encoder
            if (Encoder == null || !Encoder.IsEncoderAlive)
            {
                // Lost-link path: sampling is stopped and the running sample is allowed to finish
                // before NCP_Disconnect, so the worker never uses an encoder that is being torn
                // down. The return prevents a new sample on the dead link.
                ReconnectButton.Text = "Disconnecting ...";
                
                // Stop sampling thread.
                SampleTimer.Stop();
                
                // Wait until current sample is completed
                while (Sample_backgroundWorker.IsBusy) Application.DoEvents();
                
                // Disconnect
                NCP_Disconnect();
                
                MessageBox.Show(
                    "Communication with the Encoder was lost.\n" +
                    "Please make sure the Encoder is connected.",
                    "Error");
                return;
            }

            // At most one sample is in flight at a time; a slow read makes later ticks return
            // here, so those ticks are dropped rather than queued.
            if (Sample_backgroundWorker.IsBusy) return;
            
            // Avoid Sample_backgroundWorker execution if it is still running in Worker_RunWokreCompleted (renew update)
            Sample_backgroundWorker.RunWorkerAsync();
        }
         
        // Sample encoder (this function runs on a separate thread)
        private void Sample_backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Values a path does not read stay 0, so the result list always carries all four
            // fields.
            int CountsA = 0;
            int CountsB = 0;
            int Counts = 0;
            uint MT_Counts = 0;

            // Handle single turn first
            var Single_Turn_Only = !(_MultiTurn_Cfg.HasValue && _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE);
            // Firmware 4.3 to 4.5 inclusive gets both analog channels and one extra parameter from
            // a single quad-raw read, instead of the separate T37 requests in the else branch.
            if (Encoder.FirmwareVersion >= 4.3 && Encoder.FirmwareVersion <= 4.5)
            {
                // The following encoders are supported only by firmware 4.3 - 4.5:
                // EK/ES/95/34/59/09/MS-14-QA-SF-xx-M
                // EK/ES/37/76-17-19-D12-S-QC-SF-xx
                // the encoders are intended to use SinCos high speed protocol in the High Speed mode and will not respond
                // on the T37_REQUEST command.
                
                // Use Quad-Raw-Read command for all models
                
                // Read analog channels
                short SineRaw, CosineRaw;
                uint ParameterA, ParameterB;
                // ParameterB is read but not placed in the result.
                Encoder.QR__EEE_Read(out SineRaw, out CosineRaw, out ParameterA, out ParameterB);
                CountsA = SineRaw;
                CountsB = CosineRaw;
                
                // Parameters A is a signal strength (if MT  is disabled) or an MT Count
                if(Single_Turn_Only)
                {
                    // If MT is disabled, the signal strength is returned
                    Counts = checked((int)ParameterA);
                }
                else
                {
                    // if MT is enabled, the MT Count is returned
                    MT_Counts = ParameterA;
                }
            }
            else
            {
                // Use the T37 protocol
                if(!Encoder.ReadAnalogChannels(out CountsA, out CountsB)) { e.Cancel = true; return; }
                
                // Read Counts
                if (Single_Turn_Only)
                {
                    // Any failed read sets Cancel and ends the sample. The completion handler
                    // treats a cancelled sample as a lost connection and disconnects the GUI.
                    if (!Encoder.ReadAbsolutePosition(out Counts)) { e.Cancel = true; return; }
                }
                else
                {
                    if (!Encoder.ReadMultiturnNew(out MT_Counts)) { e.Cancel = true; return; }
                }
                
                // Return read error status
                if (!Encoder.ReadErrorAndUpdateTheErrorFlagsProperty()) { e.Cancel = true; return; }
                
                // clear error
                var Clear = true;
                // Runs after the error read, so the flags are already stored in the error-flags
                // property when the clear request goes out.
                Encoder.ResetError(Clear);
                
            } 
            // retain data
            e.Result = new List<object> {CountsA, CountsB, checked((uint)Counts) , MT_Counts};
        }
        
        // Update display after sampling enconder
        private void Sample_backgroundWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled or failed sample ends the session from the GUI side. Sampling is
            // stopped, the connection state is cleared and the no-encoder layout is shown. Only
            // then are the messages shown, so no further tick fires while a message box is open.
            if(e.Cancelled || e.Error != null)
            {
                SampleTimer.Stop();
                
                SetEncoderConnected(false);

                ChangeGUIToNoEncoderConnected();

                if(e.Error!=null) MessageBox.Show(e.Error.Message??"");
                if(e.Cancelled) MessageBox.Show("Communication with the Encoder was lost.");
                return;
            }

            // Stop function if Encoder reference is lost (disconnection)
            if (Encoder == null) return;
            
            // Get sample from sampling thread and update display
            List<object> lst = e.Result as List<object>;
            // Result layout from the worker: index 0 and 1 are the analog channels A and B, index
            // 2 is the single-turn counts, and index 3 is the multi-turn word.
            uint Parameter = (uint)lst[3];
            int CountsA = (int)lst[0];
            int CountsB = (int)lst[1];
            // The amplitude is the vector length of the two channels; for example, A = 300 and B =
            // 400 gives 500 counts, which cnt_2_mV scales by the profile factor K.
            double Amplitude_mV = Functions.cnt_2_mV(Math.Sqrt(CountsA * CountsA + CountsB * CountsB), _Customer_CalibrationProfile.K);

            ((GaugeMarker) ((LinearGauge) Linear_ultraGauge.Gauges[0]).Scales[1].Markers[0]).Value =
                Amplitude_mV;

            // Position
            int Current_Mode_CPR = Encoder.ResolutionInHumanTerms;
            double AbsPosDegrees;
            uint Counts = (uint)lst[2];
            
            // The bit resolution sets how finely the degree text is formatted below.
            Byte ResolutionInBits = (Byte)Encoder.ResolutionInBits;

            // Update Absolute position Counts and Degrees
            if (_MultiTurn_Cfg.HasValue && _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE)
            {
                UInt32 Revolutions;
                UInt32 STC;
                // With multi-turn enabled, the position comes from the multi-turn word, not from
                // index 2. The word is split into revolutions and single-turn counts using the
                // current CPR, and Counts is replaced so the label shows the position within one
                // turn.
                Functions.Parse_MT_counts(Parameter, (uint) Current_Mode_CPR, out Revolutions, out STC,
                    out AbsPosDegrees);
                Counts = STC;

                MT_revolutions__label.Text = String.Format("{0}", Revolutions);
            }
            else
            {
                // Calculate AP degrees from Encoders counts.
                AbsPosDegrees = Functions.counts_2_degrees(Counts, (uint) Current_Mode_CPR);
            }

            // AbsPosCountsLabel and the radial gauge needle always show the within-turn value; the
            // revolution count appears only in its own label.
            AbsPosCountsLabel.Text = String.Format("{0}", Counts);
            AbsPosDegreesLabel.Text = Functions.AP_degreess__2__Text_presentation(AbsPosDegrees, ResolutionInBits);
            ((GaugeMarker) ((RadialGauge) Radial_ultraGauge.Gauges[0]).Scales[0].Markers[0]).Value =
                AbsPosDegrees;

            // Handle BIT updates
            if (Encoder.is_BIT_Effective())
            {
                // The table maps each flag bit mask to a list whose entries 0 and 1 are the short
                // and long texts; it depends on the firmware version.
                Dictionary<uint, List<string>> All_Error_Flags = NCP_protocol.CustomerErrors(Encoder.FirmwareVersion);
                
                // Only bits that newly appeared since the previous sample are reported; for
                // example, previous 0b0101 and current 0b0111 gives 0b0010.
                uint error_flag_value = Encoder.ErrorFlags__Occured_FromBegin & ~_ErrorFlags__Occured_FromBegin__Previous;
                // The previous value is updated on every effective sample, so each bit is
                // announced once until NCP_Connect resets this field to 0.
                _ErrorFlags__Occured_FromBegin__Previous = Encoder.ErrorFlags__Occured_FromBegin;
                if (error_flag_value != 0)
                {
                    bool Display_Error = false;
                    string Error_Message = null;
                    // The messages of every table entry whose mask overlaps a new bit are
                    // concatenated into one pop-up. New bits with no table entry do not trigger a
                    // pop-up at all.
                    foreach (var Flag_and_InfoList in All_Error_Flags)
                    {
                        uint Flag_value = Flag_and_InfoList.Key;
                        
                        // Display window only for readable flag bits
                        if ((error_flag_value & Flag_value) != 0)
                        {
                            Display_Error = true;
                            
                            List<string> Book = Flag_and_InfoList.Value;
                            string Short_Message = Book[0];
                            string Long_Message = Book[1];
                            
                            Error_Message += "\n" + Short_Message + ":\n" + Long_Message +"\n";
                        }
                    }

                    // Display Error pop-up window
                    if (Display_Error)
                    {
                        MessageBox.Show("WARNING:\n\n"
                                        + Error_Message
                                        + "\n\n",
                            "New BIT error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                }

                // The current flags are tested against one mask and the accumulated flags against
                // the other. A hit in either turns the indicator red and forces the BIT group
                // visible; otherwise it shows green.
                uint Encoder_Error_Flags_Bit_mask = 0x003FFF80;
                uint Link_Error_Event_Flags_Bit_mask = 0xFFE7FFFF;

                if (((Encoder.ErrorFlags & Encoder_Error_Flags_Bit_mask) != 0) ||
                    ((Encoder.ErrorFlags__Occured_FromBegin & Link_Error_Event_Flags_Bit_mask) != 0))
                {
                    if (!BIT_status__groupBox.Visible) BIT_status__groupBox.Visible = true;
                    setImageInPictureBox(pictureBox_NCP_Err, "Red");
                }
                else
                {
                    setImageInPictureBox(pictureBox_NCP_Err, "Green");
                }
            }
        }

        /// <summary>
        /// Before the amplitude dialog, encoders matched by is__VLP_94_SG_S0 with an
        /// amplitude-enable flag set must show an amplitude between 150 and 450 mV. Otherwise the
        /// action is refused and sampling resumes. The encoder is passed by ref, so the dialog can
        /// replace the form's Encoder reference.
        /// </summary>
        private void MechInsVerifButton_Click(object sender, EventArgs e)
        {
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();

            if (is__VLP_94_SG_S0(Encoder))
            {
                AUTO_CALIBRATION_FLAGS f = new AUTO_CALIBRATION_FLAGS(Encoder.QR__AutoCalibration_Flags);
                if (f.bit_04__FINE_AMP_EN || f.bit_06__COARSE_AMP_EN)
                {
                    int CountsA, CountsB;
                    // Read analog channels
                    Encoder.ReadAnalogChannels(out CountsA, out CountsB);
                    double Amplitude_mV = Functions.cnt_2_mV(Math.Sqrt(CountsA * CountsA + CountsB * CountsB), _Customer_CalibrationProfile.K);
                    if (Amplitude_mV < 150.0 || Amplitude_mV > 450)
                    {
                        MessageBox.Show(
                            "WARNING:\nThis action is not allowed\n\n" +
                            String.Format("Amplitude is {0:N2} mV\n", Amplitude_mV) + 
                            string.Format("Must be {0} ... {1} mV", (Int16)150, (Int16)450)
                            ,
                            "VLP-90-SG",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        SampleTimer.Start();
                        return;
                    }
                }
            }
            AmplitudeCalibrationForm AMP_CAL = new AmplitudeCalibrationForm(ref Encoder,
                _Customer_CalibrationProfile);
            if (is__VLP_94_SG_S0(Encoder))
            {
                // For the same encoder family, the dialog is told to use its limited section as
                // the default.
                AMP_CAL.Set_LimitedSection_AsDefault = true;
            }
            
            try
            {
                AMP_CAL.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                AMP_CAL.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            AMP_CAL.Dispose();

            // UpdateMainForm restarts sampling. High-speed encoders are then put back into Coarse,
            // and a failure of that switch is reported.
            UpdateMainForm();

            if (APMode.HighSpeed == Encoder.APMode)
                if (!Encoder.ChangeToCoarse())
                    MessageBox.Show("Switching to Coarse failed", "Error");
        }

        /// <summary>
        /// Runs the full calibration chain in order: offsets, then angle-by-amplitude (skipped for
        /// fine-only mode), then hardware multi-turn calibration when enabled, then the zero point.
        /// Cancelling any step goes straight to UpdateMainForm and skips the rest.
        /// </summary>
        private void FullCalibrationButton_Click(object sender, EventArgs e)
        {
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();
            
            DialogResult dr;
            
            // Compensation
            OffsetsForm offs = new OffsetsForm(Encoder, _Customer_CalibrationProfile, true);
            
            try
            {
                dr = offs.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                offs.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            offs.Dispose();
            
            // Sampling was stopped at entry, so every early exit goes through UpdateMainForm to
            // restart it.
            if (dr != DialogResult.OK)
            {
                UpdateMainForm();
                return;
            }

            // LANLEBEX: Angle by Amplitude
            if (Encoder.APMode != APMode.FineOnly)
            {
                LANLEBEXForm LANLEBEX = new LANLEBEXForm(Encoder);
                
                // The button names the next step. Without multi-turn, or with software multi-turn,
                // the next step is the zero point; with hardware multi-turn it is the multi-turn
                // calibration.
                LANLEBEX.ApplyButton_Text = 
                    (!(_MultiTurn_Cfg.HasValue && _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE) ||
                    (_MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.HasValue &&
                    _MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.Value))
                    ? "Apply and continue to UZP"
                    : "Apply and continue to MTAA";
            
                try
                {
                    dr = LANLEBEX.ShowDialog();
                }
                catch (USBDisconnectedException)
                {
                    LANLEBEX.Dispose();
                    SetEncoderConnected(false);
                    ChangeGUIToNoEncoderConnected();
                    return;
                }
                LANLEBEX.Dispose();
                
                if (dr != DialogResult.OK)
                {
                    UpdateMainForm();
                    return;
                }
            }

            // Hardware multi-turn calibration is wrapped in a software reset before and after,
            // with a 2 s wait and a reconnect each time; if a reset fails, Close is called and the
            // handler returns.
            if (_MultiTurn_Cfg.HasValue && 
                _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE &&
                !(_MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.HasValue &&
                _MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.Value))
            {
                // Reset and resync
                CommandStatus cs;
                String Command_Type;
                uint Data;
                if(!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                    Close();
                    return;
                }
                // Wait until encoder is ready
                Thread.Sleep(2000);
                // Re connect
                Encoder.Connect__RALROTRA(true);
            
                // The dialog result is checked only after the second reset, so the encoder is
                // reset and reconnected even when the user cancels.
                MtCalibrationForm f = new MtCalibrationForm(Encoder, null, null);
                dr = f.ShowDialog();
                f.Dispose();
                
                // Reset and resync
                if(!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                    Close();
                    return;
                }
                // Wait until encoder is ready
                Thread.Sleep(2000);
                // Re connect
                Encoder.Connect__RALROTRA(true);
                
                if (dr != DialogResult.OK)
                {
                    UpdateMainForm();
                    return;
                }
            }

            
            // UZP
            SetUZPForm UZP = new SetUZPForm(Encoder);
            try
            {
                UZP.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                UZP.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            UZP.Dispose();
            
            // For profiles whose type contains the substring tested here, the zero-point step is
            // followed by a software reset, a 3 s wait and a reconnect.
            if (_Customer_CalibrationProfile.EncoderType.Contains("VLH"))
            {
                // Reset and resync
                CommandStatus cs;
                String Command_Type;
                uint Data;
                if (!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show(
                        "Internal error was occured.\n\n" +
                        "Press OK to exit, disconnect-reconnect encoder, and restart Encoder Explorer.");
                    Close();
                }
                
                // Wait until encoder is ready
                Thread.Sleep(3000);
                
                // Re connect
                Encoder.Connect__RALROTRA(true);
            }
            
            // Wrap-up
            UpdateMainForm();                     
        }

        /// <summary>
        /// Optionally gates on amplitude, as the amplitude button does, and derives jitter limits.
        /// It then runs the auto-calibration dialog and, when calibration succeeds with hardware
        /// multi-turn enabled, the multi-turn calibration wrapped in two resets. The handler
        /// restarts sampling itself instead of calling UpdateMainForm.
        /// </summary>
        private void Auto_Calibration__button_Click(object sender, EventArgs e)
        {
            // Stop sample timer
            SampleTimer.Stop();

            // Wait until last Sample Thread is completed
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();

            if (is__VLP_94_SG_S0(Encoder))
            {
                AUTO_CALIBRATION_FLAGS f = new AUTO_CALIBRATION_FLAGS(Encoder.QR__AutoCalibration_Flags);
                if (f.bit_04__FINE_AMP_EN || f.bit_06__COARSE_AMP_EN)
                {
                    int CountsA, CountsB;
                    // Read analog channels
                    Encoder.ReadAnalogChannels(out CountsA, out CountsB);
                    double Amplitude_mV = Functions.cnt_2_mV(Math.Sqrt(CountsA * CountsA + CountsB * CountsB), _Customer_CalibrationProfile.K);
                    if (Amplitude_mV < 150.0 || Amplitude_mV > 450)
                    {
                        MessageBox.Show(
                            "WARNING:\nThis action is not allowed\n\n" +
                            String.Format("Amplitude is {0:N2} mV\n", Amplitude_mV) + 
                            string.Format("Must be {0} ... {1} mV", (Int16)150, (Int16)450)
                            ,
                            "VLP-90-SG",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        SampleTimer.Start();
                        return;
                    }
                }
            }
            String CAT = Encoder.MASTER_type;
            // A model matches when the master type starts with "VL" but not "VLS", and the three
            // characters from index 3 are "-25" or "-35". Such models get a fixed fine-jitter
            // limit of 40 counts instead of the configured one.
            var Is_VL_Model = CAT.StartsWith("VL") && !CAT.StartsWith("VLS") && (CAT.Substring(3, 3) == "-25" || CAT.Substring(3, 3) == "-35");
            uint jitter_fine_test_max_counts = Is_VL_Model ? 40 : Encoder.QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS;
            uint jitter_medium_test_max_counts = Encoder.QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS;
            uint jitter_coarse_test_max_counts = 0;
            var Configuration_of_the_Limit_Jitter_k = false;
            // The first four characters of the serial number are parsed as an unsigned number and
            // compared with 2434. Only then are the coarse limits derived; a non-numeric prefix
            // makes Convert throw.
            var Limit_Coarse_Jitter_k = Convert.ToUInt32(Encoder.SerialNumber.Substring(0, 4)) <= 2434;

            if (Limit_Coarse_Jitter_k)
            {
                // Coarse limits by fine ECR: 16 gives 256 counts, 32 gives 128, and 64 gives 512
                // for both the coarse and the medium limit. Any other ECR throws.
                switch (Encoder.FineECR)
                {
                    case 16:
                        jitter_coarse_test_max_counts = 128 * 2;
                        break;
                    case 32:
                        jitter_coarse_test_max_counts = 128;
                        break;
                    case 64:
                        jitter_coarse_test_max_counts = jitter_medium_test_max_counts = 256 * 2;
                        break;

                    default:
                        throw new Exception(string.Format("Number of Fine ECR {0} is does not supported", Encoder.FineECR));
                }

                // Tri-speed encoders compare all three configured limits, and the others compare
                // fine and coarse only. If any configured limit is below the derived one, the
                // derived limits are passed to the dialog.
                if (Encoder.TriSpeedMode)
                {
                    if (Encoder.QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS < jitter_fine_test_max_counts
                        || Encoder.QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS < jitter_medium_test_max_counts
                        || Encoder.QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS < jitter_coarse_test_max_counts)
                    {
                        Configuration_of_the_Limit_Jitter_k = true;

                    }
                }
                else
                {
                    if (Encoder.QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS < jitter_fine_test_max_counts
                        || Encoder.QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS < jitter_coarse_test_max_counts)
                    {
                        Configuration_of_the_Limit_Jitter_k = true;

                    }
                }
            }

            var AutoCalibration_form = new EEE_C__Auto_Calibration.AutoCalibration_Form
            {
                StartPosition = FormStartPosition.CenterParent,
                Encoder = Encoder,
                CalibrationProfile = _Customer_CalibrationProfile
            };
            if (is__VLP_94_SG_S0(Encoder))
            {
                AutoCalibration_form.Set_LimitedSection_AsDefault = true;
            }
            // The temporary limits are only set when the check above found a configured limit that
            // is too low; otherwise the dialog keeps its own limits.
            if (Configuration_of_the_Limit_Jitter_k)
            {
                AutoCalibration_form.Temporary_Jitter_Limit__Fine = jitter_fine_test_max_counts;
                AutoCalibration_form.Temporary_Jitter_Limit__Medium = jitter_medium_test_max_counts;
                AutoCalibration_form.Temporary_Jitter_Limit__Coarse = jitter_coarse_test_max_counts;
            }
            AutoCalibration_form.ShowDialog();

            // The result is read before Dispose, so it is taken from a live form.
            var Calibration_Succeed = AutoCalibration_form.Calibration_Succeed;
            AutoCalibration_form.Dispose();

            if (!Calibration_Succeed)
            {
                SampleTimer.Start();
                return;
            }

            // Same reset, reconnect and multi-turn sequence as in the full calibration. Here the
            // multi-turn dialog result is not checked.
            if (_MultiTurn_Cfg.HasValue && _MultiTurn_Cfg.Value.bit_00__GLOBAL_ENABLE &&
                !(_MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.HasValue &&
                _MultiTurn_Cfg.Value.bit_07__SW_MultiTurn.Value))
            {
                // Reset and resync
                CommandStatus cs;
                String Command_Type;
                uint Data;
                if (!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                    Close();
                    return;
                }
                // Wait until encoder is ready
                Thread.Sleep(2000);
                // Re connect
                Encoder.Connect__RALROTRA(true);

                MtCalibrationForm f = new MtCalibrationForm(Encoder, null, null);
                f.ShowDialog();
                f.Dispose();

                // Reset and resync
                if (!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show("Please disconnect and reconnect the encoder then restart the application");
                    Close();
                    return;
                }
                // Wait until encoder is ready
                Thread.Sleep(2000);
                // Re connect
                Encoder.Connect__RALROTRA(true);
            }
            SampleTimer.Start();
        }

        /// <summary>
        /// The dialog gets the texts currently shown in the type and resolution labels and the
        /// profile scale factor, so it shows the same values as the main form.
        /// </summary>
        private void Parameters__button_Click(object sender, EventArgs e)
        {
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();

            string EncoderTypeText = EncoderTypeLabel.Text;
            string ResolutionText = ResolutionLabel.Text;
            double Scale_factor = _Customer_CalibrationProfile.K;

            ParametersForm_C frm = new ParametersForm_C(Encoder, EncoderTypeText, ResolutionText, Scale_factor);

            try
            {
                frm.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                frm.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            frm.Dispose();

            UpdateMainForm();
        }

        private void saveEncoderDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Encoders that support quad-raw get a dump file named
            // "<timestamp>__<CAT>__<serial>.dmp" in the save folder. A CAT that cannot be
            // generated becomes "Not_recognized".
            if (Encoder.QuadRaw_supported)
            {
                string CAT;
                try
                {
                    CAT = Functions.Generate_CAT_name(_Customer_CalibrationProfile.EncoderType, Encoder.Catalog_Num_Postfix__1,
                        Encoder.Catalog_Num_Postfix__2);
                }
                catch
                {
                    CAT = "Not_recognized";
                }
                string SaveFolder = Functions.Get_Path_for_Save_data() ?? "";
                string FN = SaveFolder + "\\" + Functions.GenerateTimeStamp() + "__" + CAT + "__" + Encoder.SerialNumber + ".dmp";

                var Dump = new QR__EncoderDump
                {
                    Encoder = Encoder,
                    K = _Customer_CalibrationProfile.K
                };
                Dump.Create_Dump(FN);

                // Starts Windows Explorer with /select so the new dump file is highlighted in its
                // folder.
                ProcessStartInfo process_start_info = new ProcessStartInfo
                {
                    FileName = @"explorer",
                    Arguments = "/select, \"" + FN + "\"",
                    WindowStyle = ProcessWindowStyle.Normal
                };
                Process process = new Process {StartInfo = process_start_info};
                process.Start();
            }
            else
            {
                try
                {
                    // Other encoders use EncoderDump, which chooses its own output; only a USB
                    // disconnect is handled here.
                    EncoderDump Dump = new EncoderDump(Encoder);
                    Dump.CreateDump();
                }
                catch (USBDisconnectedException)
                {
                    SetEncoderConnected(false);
                    ChangeGUIToNoEncoderConnected();
                    return;
                }
            }
        }

        private void openLogFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Functions.Open_Folder_With_Saved_data();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The form is disposed before the message loop is told to exit.
            Dispose(true);
            Application.Exit();
        }

        /// <summary>
        /// Stops sampling and runs the zero-point dialog on its own. Cancelling only restarts
        /// sampling. Accepting runs the same reset as the full calibration for profiles whose type
        /// contains the substring tested here, and then calls UpdateMainForm.
        /// </summary>
        private void setUZPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();
            
            SetUZPForm EditUZPForm = new SetUZPForm(Encoder);
            DialogResult dres;
            try
            {
                dres = EditUZPForm.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                EditUZPForm.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            EditUZPForm.Dispose();
            
            if (dres != DialogResult.OK)
            {
                SampleTimer.Start();
                return;
            }
            
            if (_Customer_CalibrationProfile.EncoderType.Contains("VLH"))
            {
                // Reset and resync
                CommandStatus cs;
                String Command_Type;
                uint Data;
                if (!Encoder.SpecialSoftwareReset_Only_QQQQQ(out cs, out Command_Type, out Data))
                {
                    MessageBox.Show(
                        "Internal error was occured.\n\n" +
                        "Press OK to exit, disconnect-reconnect encoder, and restart Encoder Explorer.");
                    Close();
                }

                // Wait until encoder is ready
                Thread.Sleep(3000);
                
                // Re connect
                Encoder.Connect__RALROTRA(true);
            }

            UpdateMainForm();            
        }

        /// <summary>
        /// The whole form is disabled and sampling paused while the user confirms the restore;
        /// answering No skips straight to re-enabling.
        /// </summary>
        private void loadFactoryDefaultsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Disable menu
            Enabled = false;
            
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();

            if (DialogResult.Yes == MessageBox.Show("Are You sure You want to restore vital parameters from back up memory?", "Warning!", MessageBoxButtons.YesNo))
            {
                bool Success = false;
                try
                {
                    // Success stays false unless the call returns true, so both a false result and
                    // a normal return lead to one of the two messages below.
                    Success = Encoder.RestoreFactoryDefaults();
                }
                catch (USBDisconnectedException)
                {
                    MessageBox.Show
                    (
                        "ERROR:\n\tDevice is Disconnected.",
                        "ERROR"
                    );
                    SetEncoderConnected(false);
                    ChangeGUIToNoEncoderConnected();
                    return;
                }
                if (Success)
                {
                    MessageBox.Show("Successfully loaded vital parameters from back up memory.\nPress OK to continue", "Load Factory Defaults");
                }
                else
                {
                    MessageBox.Show
                    (
                        "ERROR:\n\tFailed to load vital parameters from back up memory.",
                        "ERROR"
                    );
                }
            }
            // The form is re-enabled and sampling restarted directly, without UpdateMainForm, so
            // the encoder labels are not refreshed after a restore.
            Enabled = true;
            SampleTimer.Start();
        }

        private void signalAnalyzerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SampleTimer.Stop();
            while (Sample_backgroundWorker.IsBusy) Application.DoEvents();

            // The analyzer gets the encoder and the calibration profile; the sampling timer stays
            // stopped while it is open.
            SSiAnalyzerForm f = new SSiAnalyzerForm(Encoder, _Customer_CalibrationProfile);
            
            try
            {
                f.ShowDialog();
            }
            catch (USBDisconnectedException)
            {
                f.Dispose();
                SetEncoderConnected(false);
                ChangeGUIToNoEncoderConnected();
                return;
            }
            f.Dispose();

            UpdateMainForm();
            
            // High-speed encoders are returned to Coarse after the refresh; unlike in the
            // amplitude button handler, a failed switch is not reported.
            if (APMode.HighSpeed == Encoder.APMode)
                Encoder.ChangeToCoarse();
        }
    }
}
