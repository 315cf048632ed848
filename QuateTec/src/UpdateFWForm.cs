/*
 * Lets the user pick an S-record firmware file that matches the connected encoder's version and
 * then writes it to the encoder through Encoder.encoderBridge. Load shows the current version and
 * shrinks the form; OpenFileButton_Click and Analyze_Selected_File check the file name and read it
 * into FWFileLines, and only then is Burn enabled. BurnButton_Click runs the optional EEPROM clean
 * and burning-mode steps on the UI thread, then starts StartTheBurningProccess on a worker task.
 * That task sends and verifies the Bootloader.s19 records, sends and verifies the firmware
 * records, then closes the form and disconnects. Decode16bitSRec supplies each record's address
 * and word count for the read-back requests, while a timer shows elapsed time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Configuration;
using System.Timers;

namespace QuateTec
{
    public partial class UpdateFWForm : Form
    {
        /// <summary>
        /// Set when Burn is clicked and never cleared, so it stays true even if a later step fails.
        /// </summary>
        private bool _wasBurnButtonPressed;
        /// <summary>
        /// Read-only view of _wasBurnButtonPressed, so the owner of the form can tell after it
        /// closes whether a burn was started.
        /// </summary>
        public bool WasBurnButtonPressed => _wasBurnButtonPressed;
        /// <summary>
        /// UI timer that only refreshes the elapsed-time label every 200 ms; the time itself is
        /// measured by sw.
        /// </summary>
        System.Windows.Forms.Timer stopwatch = new System.Windows.Forms.Timer();
        /// <summary>
        /// Measures the duration of the burn; restarted in BurnButton_Click and stopped by the task
        /// continuation.
        /// </summary>
        System.Diagnostics.Stopwatch sw = new Stopwatch();
        /// <summary>
        /// Every exchange with the device goes through this object's encoderBridge member.
        /// </summary>
        SSiNCP Encoder;
        bool _isEncoderConnected;
        /// <summary>
        /// Lines of Bootloader.s19, read once in the constructor and sent record by record before
        /// the firmware.
        /// </summary>
        string[] BootLoaderLines;
        /// <summary>
        /// Lines of the selected firmware file; null until Analyze_Selected_File accepts a file,
        /// which is also the only place Burn gets enabled.
        /// </summary>
        string[] FWFileLines;
        /// <summary>
        /// Worker task that runs StartTheBurningProccess.
        /// </summary>
        System.Threading.Tasks.Task updateTask;
        /// <summary>
        /// Takes the device object and a flag saying whether it is already connected; if the flag
        /// is false, Burn calls Reconnect before any exchange.
        /// </summary>
        public UpdateFWForm(SSiNCP SSiNCPValue, bool isEncoderConnected)
        {
            InitializeComponent();
            Encoder = SSiNCPValue;
            _isEncoderConnected = isEncoderConnected;
            // Relative path, so the file is looked up in the current working directory;
            // File.ReadAllLines throws if it is absent, and the form cannot be constructed.
            BootLoaderLines = System.IO.File.ReadAllLines("Bootloader.s19");
            // Formats elapsed time as hh:mm:ss; at 200 ms the shown seconds lag by at most one
            // tick.
            stopwatch.Interval = 200;
            stopwatch.Tick += new EventHandler(Stopwatch_Tick);
        }
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so the Invoke branch only
        /// matters if this is called from elsewhere.
        /// </summary>
        private void Stopwatch_Tick(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => Stopwatch_Tick(sender, e)));
                return;
            }
            else
            {
                toolStripStatusLabel3.Text = sw.Elapsed.ToString(@"hh\:mm\:ss");
            }
        }
        /// <summary>
        /// Clears the step label, shows the device's firmware version and revision, and hides the
        /// log box and both checkboxes.
        /// </summary>
        private void UpdateFWForm_Load(object sender, EventArgs e)
        {
            toolStripStatusLabel2.Text = "";
            Current_FW__label.Text = string.Format("Encoder FW {0}.{1}", Encoder.FirmwareVersion, Encoder.FirmwareRevision);
            CenterToParent();
            // Removes the log box's height so the window ends above the hidden log area; the
            // status strip stays at the new bottom edge.
            this.Height = this.Height - Progress__richTextBox.Height;
            // With the boxes hidden, the user cannot change them, so the designer defaults apply:
            // StopCheckBox checked and the EEPROM box unchecked.
            Clean_EEPROM__checkBox.Visible = Progress__richTextBox.Visible = StopCheckBox.Visible = false;
        }

        private void FW__comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restricts the dialog to files named for the device's current firmware version and passes
        /// the chosen path to Analyze_Selected_File.
        /// </summary>
        private void OpenFileButton_Click(object sender, EventArgs e)
        {
            string SelectedFile = null;
            // The version is converted to double so it can be multiplied by 100 for the file-name
            // pattern.
            double ENC_Version_x100 = Encoder.FirmwareVersion;
            // Dialog filter in "description|pattern" form. For a version value of 3 this gives "FW
            // 3.0|SSiBit_300_???.s19", where each ? matches one character.
            string filter = "FW " + ENC_Version_x100.ToString("N1") + "|SSiBit_" + (ENC_Version_x100 * 100).ToString() + "_???.s19";
            openFileDialog.Filter = filter;
            // Reads the folder from the application settings; a missing, empty or blank value
            // leaves the dialog's default folder.
            string LastOpenedFolder = ConfigurationManager.AppSettings["LastOpenedFolderForBurningFW"];
            if (!string.IsNullOrWhiteSpace(LastOpenedFolder))
            {
                openFileDialog.InitialDirectory = LastOpenedFolder;
            }
            DialogResult rslt = openFileDialog.ShowDialog();
            if (DialogResult.OK != rslt)
            {
                return;
            }
            SelectedFile = openFileDialog.FileName;
            // Cancel or close returns above, so only a confirmed file name reaches the check.
            Analyze_Selected_File(SelectedFile);
        }

        /// <summary>
        /// Checks the extension and the version part of the file name, reads the file, and enables
        /// Burn; either failed check leaves FWFileLines and the Burn state unchanged.
        /// </summary>
        private void Analyze_Selected_File(string SelectedFile_Name) {
            double ENC_Version_x100 = Encoder.FirmwareVersion;
            Selected_File__label.Text = "Selected file: " + SelectedFile_Name;
            // Ordinal, case-sensitive comparison, so a file ending in ".S19" is rejected here.
            if (".s19" != Path.GetExtension(SelectedFile_Name))
            {
                System.Windows.Forms.MessageBox.Show("File extention must be \".s19\"");
                return;
            }

            string FW_fileName = Path.GetFileNameWithoutExtension(SelectedFile_Name);
            // Same pattern as the dialog filter; for version 3 the name must contain
            // "SSiBit_300_". Contains is case-sensitive.
            string desiredSring = "SSiBit_" + (ENC_Version_x100 * 100).ToString() + "_";
            // res is true when the name does not match.
            bool res = !FW_fileName.Contains(desiredSring);
            if (res)
            {
                System.Windows.Forms.MessageBox.Show("Please specify FW file for " + ENC_Version_x100.ToString("N1") + " version");
                return;
            }

            // Reads the whole file at once; Burn later uses its line count to size the progress
            // bar.
            FWFileLines = System.IO.File.ReadAllLines(SelectedFile_Name);
            toolStripStatusLabel1.Text = "Selected file: " + SelectedFile_Name;
            // res is always false here because a mismatch returns above, so this unchecks the
            // EEPROM box.
            Clean_EEPROM__checkBox.Checked = res;
            BurnButton.Enabled = true;
        }

        /// <summary>
        /// Locks the form, prepares the device on the UI thread, then hands the record transfer to
        /// a worker task and starts the elapsed-time display.
        /// </summary>
        private void BurnButton_Click(object sender, EventArgs e)
        {
            // Set before any step runs, so it is true even if EEPROM cleaning or burning mode
            // fails.
            _wasBurnButtonPressed = true;

            DoNotCloseProgram_label.Visible = true;
            // Chained assignment disables all four controls.
            OpenFileButton.Enabled = BurnButton.Enabled = StopCheckBox.Enabled = Clean_EEPROM__checkBox.Enabled = false;
            // Hides the window's close box so the form cannot be closed from the title bar during
            // the burn.
            ControlBox = false;
            // Only when the form was created with isEncoderConnected false.
            if (!_isEncoderConnected)
            {
                Encoder.encoderBridge.Reconnect();
            }

            progressBar1.Value = 0;
            // One step per bootloader line in each of the two bootloader passes, one per firmware
            // line in each of the two firmware passes, plus five. For 10 bootloader lines and 200
            // firmware lines the maximum is 10*2 + 200*2 + 5 = 425. The last step of the worker
            // sets Value to Maximum.
            progressBar1.Maximum = BootLoaderLines.Length * 2 + FWFileLines.Length * 2 + 5;

            // Clean the EEPROM
            if (Clean_EEPROM__checkBox.Checked)
            {
                // On failure only the close box is restored; the buttons stay disabled and the
                // warning stays visible, so the form has to be closed.
                if (!Encoder.CleanEEPROM())
                {
                    System.Windows.Forms.MessageBox.Show("FW updating failed:\nClean EEPROM failed", "Update FW");
                    ControlBox = true;
                    return;
                }
                // One of the five spare steps counted into Maximum.
                ++progressBar1.Value;
            }

            if (StopCheckBox.Checked)
            {
                if (!Encoder.EnterBurningMode())
                {
                    System.Windows.Forms.MessageBox.Show("FW updating failed:\nEnter Burning Mode failed", "Update FW");
                    ControlBox = true;
                    return;
                }
                ++progressBar1.Value;

                // Blocks the UI thread for one second before the transfer starts; the form does
                // not repaint during the pause.
                Thread.Sleep(1000);
            }

            // Processes pending window messages so the now-visible warning and the disabled
            // controls are painted before the modal box appears.
            Application.DoEvents();
            System.Windows.Forms.MessageBox.Show("     Do not close the Program!!!" + Environment.NewLine +
                                             "Do not power down the Encoder!!!" + Environment.NewLine +
                                             "  Wait for the proccess to finish!!!" + Environment.NewLine +
                                             " Press the OK button to continue.");
            // Runs on a thread-pool thread, so inside StartTheBurningProccess every control access
            // goes through Invoke, and each MessageBox.Show there blocks the worker until it is
            // dismissed.
            updateTask = Task.Factory.StartNew(() => { StartTheBurningProccess(); });
            // Runs after the task ends, whether it completed or faulted, and not on the UI thread;
            // this is why the close box is restored through Invoke.
            updateTask.ContinueWith((result) => {
                stopwatch.Stop();
                sw.Stop();
                // Reached only by exceptions the worker does not catch itself; GetBaseException
                // gives the innermost one, whose message is shown.
                if (result.IsFaulted)
                {
                    System.Windows.Forms.MessageBox.Show("FW updating failed:\n" + result.Exception.GetBaseException().Message, "Update FW");
                }
                // Lets the user close the form again after a failure.
                Invoke((Action)(() => { ControlBox = true; }));
            });
            // Timing starts after the task has been started, so the shown time covers the transfer
            // only.
            sw.Restart();
            stopwatch.Start();
        }

        /// <summary>
        /// Runs on the worker thread in five steps: send the bootloader, verify it, send the
        /// firmware, send the end bytes, verify the firmware. Communication errors are shown in
        /// message boxes, and after the user dismisses one the sequence continues with the next
        /// record; it ends by closing the form and calling Encoder.Disconnect.
        /// </summary>
        private void StartTheBurningProccess()
        {
            UInt32 sum1 = 0;

            int ElementsAmount;
            byte[] RecordBytesArray;
            uint k;

            byte RecordType;
            string SData;
            string SVerify;
            Int16 StaringString2CopyFrom;
            TSRec16 SRec16bit;
            byte[] RecordBytesArray1;
            byte[] RecordBytesArray_TheEcho;

            // Empties both buffers of the bridge before the first record is sent.
            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();

            // Step 1 - Sending the Bootstraper
            int FortIndx;
            int linesCounter;
            // Each index is a fixed status row owned by one step, from 0 for the bootstrapper
            // through 19 for the last FW verification row; rows not yet reached stay empty (Mono's
            // TextBoxBase.Lines throws on a null last row).
            string[] Lines = new string[20];
            Lines[0] = "Sending the Bootstraper...";

            Invoke((Action)(() => { toolStripStatusLabel2.Text = "Sending the Bootstraper..."; }));
            for (FortIndx = 1; FortIndx < Lines.Length; ++FortIndx)
            {
                Lines[FortIndx] = "";
            }
            // Lines of 4 or more characters starting with S or s are sent; other lines are skipped
            // without a progress step, so the bar can end below Maximum before the final fill.
            for (linesCounter = 0; linesCounter < BootLoaderLines.Length; ++linesCounter)
            {
                SData = BootLoaderLines[linesCounter];
                // Only trailing spaces are removed; the trimmed length is also the number of echo
                // bytes expected.
                SData = SData.TrimEnd(' ');
                ElementsAmount = SData.Length;
                if (ElementsAmount < 4)
                {
                    continue;
                }
                if ((SData[0] != 'S') && (SData[0] != 's'))
                {
                    continue;
                }

                SRec16bit = new TSRec16();
                Decode16bitSRec(SData, out SRec16bit);
                Encoder.encoderBridge.DiscardInBuffer();
                Encoder.encoderBridge.DiscardOutBuffer();

                // The record is sent as its ASCII text, not as decoded binary.
                RecordBytesArray = System.Text.Encoding.ASCII.GetBytes(SData);

                // Rows 1 and 2 are overwritten for each record, so the log shows the latest record
                // number. The total counts every line in the file, including skipped ones.
                Lines[1] = "Sending Boostraper line " + (linesCounter + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                Encoder.encoderBridge.DiscardOutBuffer();
                Encoder.encoderBridge.DiscardInBuffer();

                // The echo buffer is exactly the record's length, and the device must return the
                // same characters, so the check below is a byte-for-byte match.
                RecordBytesArray_TheEcho = new byte[ElementsAmount];
                try
                {
                    // Arguments in order: data, bytes to send, receive buffer, 500 ms for the
                    // first byte, 1000 ms overall, and bytes to read.
                    Encoder.encoderBridge.SendWithResponse(RecordBytesArray, RecordBytesArray.Length, RecordBytesArray_TheEcho, 500, 1000, ElementsAmount);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Error #231895!!!", "Error!!!");
                }

                // SequenceEqual also compares lengths; both arrays have the record's length.
                if (!RecordBytesArray_TheEcho.SequenceEqual(RecordBytesArray))
                {
                    System.Windows.Forms.MessageBox.Show("Error #234595!!!", "Error!!!");
                }

                Lines[2] = "Reading echo of Bootstraper line " + (linesCounter + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => {
                    Progress__richTextBox.Lines = Lines;
                    ++progressBar1.Value;
                }));
            }
            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();
            Lines[3] = "Sending 0x00 to signal the end of Bootstraper transfer.";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
            // A single zero byte ends the bootloader transfer; this one-byte array is reused in
            // step 4.
            RecordBytesArray1 = new byte[1];
            RecordBytesArray1[0] = 0;
            try
            {
                // The same array is both the send and the receive buffer, so the check below reads
                // the echoed byte written over the sent 0.
                Encoder.encoderBridge.SendWithResponse(RecordBytesArray1, RecordBytesArray1.Length, RecordBytesArray1, 200, 1000, RecordBytesArray1.Length);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error #2318935311!!!", "Error!!!");
            }
            // A device that echoes the 0 back leaves the array unchanged.
            if (RecordBytesArray1[0] != 0)
            {
                System.Windows.Forms.MessageBox.Show("Error #23285495!!!", "Error!!!");
            }
            Lines[4] = "Reading echo of the end signal.";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));

            // Step 2 - Verify the Bootstraper

            Lines[5] = "Verifying the Bootstraper...";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();

            RecordBytesArray_TheEcho = new byte[24];
            Invoke((Action)(() => { toolStripStatusLabel2.Text = "Veriftying the Bootstraper..."; }));
            // For each bootloader record, sends a read-back request for its address and word
            // count. The device must echo the request and then return the stored data as hex text,
            // which must match the record's data field.
            for (FortIndx = 0; FortIndx < BootLoaderLines.Length; ++FortIndx)
            {
                Encoder.encoderBridge.DiscardInBuffer();
                Encoder.encoderBridge.DiscardOutBuffer();
                SData = BootLoaderLines[FortIndx];
                SData = SData.TrimEnd(' ');
                ElementsAmount = SData.Length;
                if (ElementsAmount < 4)
                {
                    continue;
                }
                if ((SData[0] != 'S') && (SData[0] != 's'))
                {
                    continue;
                }
                SRec16bit = new TSRec16();
                Decode16bitSRec(SData, out SRec16bit);
                // Number of hex characters the device returns, four per 16-bit word. A record with
                // 2 words gives 8. The cast to byte keeps this correct only up to 63 words (252).
                RecordType = (byte)(SRec16bit.ElementsAmount * 4);
                // 23-character request: "S009FFFB", the address as 8 upper-case hex digits, the
                // word count as 4, "00" and a NUL. For address 0x1000 and 2 words this is
                // "S009FFFB000010000002" + "00" + NUL. Records that are not S1 to S3, such as S0
                // or S9, decode with no words, so RecordType is 0 and only the echo is checked.
                SVerify = "S009FFFB" + SRec16bit.StartAddress.ToString("X").PadLeft(8, '0') + SRec16bit.ElementsAmount.ToString("X").PadLeft(4, '0') + "00\0";
                char[] data1 = SVerify.ToCharArray();

                // The NUL is encoded too, so the request is 23 bytes.
                RecordBytesArray = System.Text.Encoding.ASCII.GetBytes(data1);

                Lines[6] = "Sending Bootstraper verification signal " + (FortIndx + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                Encoder.encoderBridge.DiscardOutBuffer();
                Encoder.encoderBridge.DiscardInBuffer();

                // Room for the 23-byte echo plus up to 100 data characters.
                byte[] RecordBytesArray_TheEcho1 = new byte[RecordBytesArray.Length + 100];

                try
                {
                    // Reads the request echo and the returned data in one exchange; for 2 words
                    // that is 23 + 8 = 31 bytes.
                    int dataLen = Encoder.encoderBridge.SendWithResponse(
                        dataToSend: RecordBytesArray,
                        ToSendNumberOfBytes: RecordBytesArray.Length,
                        receivedData: RecordBytesArray_TheEcho1, byteToStartTimeout: 500, timeout: 1000,
                        ToReadNumberOfBytes: RecordBytesArray.Length + RecordType
                        );
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Error #91234!!!", "Error!!!");
                }
                // First compares the echo with the request, including its trailing NUL.
                for (k = 0; k < RecordBytesArray.Length; ++k)
                {
                    if (RecordBytesArray_TheEcho1[k] != SVerify[(int)k])
                    {
                        System.Windows.Forms.MessageBox.Show("Error #71585!!!", "Error!!!");
                    }
                }

                Lines[7] = "Reading echo of Bootstraper verification signal " + (FortIndx + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));

                Lines[8] = "Reading response of Bootstraper verification signal " + (FortIndx + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                // Start of the data field in the record, 1-based: after "Sn", the two count
                // characters, and a 4-, 6- or 8-character address for S1, S2 and S3. The
                // comparison below subtracts 1 for the zero-based index, for example 8 for S1.
                StaringString2CopyFrom = 0;
                if (SData[1] == '1')
                {
                    StaringString2CopyFrom = 9;
                }

                if (SData[1] == '2')
                {
                    StaringString2CopyFrom = 11;
                }

                if (SData[1] == '3')
                {
                    StaringString2CopyFrom = 13;
                }

                for (k = 0; k < RecordType; ++k)
                {
                    // Returned data starts after the echo and must match the record's characters
                    // exactly, including letter case.
                    if (RecordBytesArray_TheEcho1[k + RecordBytesArray.Length] != SData[(int)(k + StaringString2CopyFrom - 1)])
                    {
                        System.Windows.Forms.MessageBox.Show("Error #734782!!!", "Error!!!");
                    }
                }
                // Drops anything the device sent beyond the expected count before the next
                // request.
                Encoder.encoderBridge.DiscardInBuffer();

                Lines[9] = "Comparing response of Bootstraper verification signal " + (FortIndx + 1) + " out of " + BootLoaderLines.Length + ".";
                Invoke((Action)(() => {
                    Progress__richTextBox.Lines = Lines;
                    ++progressBar1.Value;
                }));
            }

            // Step 3 - Bootstraper functionality

            Invoke((Action)(() => { toolStripStatusLabel2.Text = "Erasing FLASH memory and sending the FW..."; }));
            Lines[10] = "Sending the FW to the Bootstraper...";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));

            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();
            SRec16bit = new TSRec16();
            // Every firmware line gets one progress step, including empty and non-S lines,
            // matching the count used for Maximum.
            for (int linesCounter1 = 0; linesCounter1 < FWFileLines.Length; ++linesCounter1)
            {
                SData = FWFileLines[linesCounter1];
                // The S check runs before trimming, so a line with leading spaces is skipped here.
                if (SData.Length == 0 || ((SData[0] != 'S') && (SData[0] != 's')))
                {
                    Lines[11] = "Sending FW line " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";

                    Lines[13] = "Reading and verifying echo " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";

                    Invoke((Action)(() => {
                        Progress__richTextBox.Lines = Lines;
                        ++progressBar1.Value;
                    }));
                    continue;
                }
                // Trimming happens after the empty/S check, and the trimmed length is the echo
                // length read below.
                SData = SData.TrimEnd(' ');
                ElementsAmount = SData.Length;
                Decode16bitSRec(SData, out SRec16bit);
                RecordBytesArray = System.Text.Encoding.ASCII.GetBytes(SData);

                Lines[11] = "Sending FW line " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                Encoder.encoderBridge.DiscardInBuffer();
                Encoder.encoderBridge.DiscardOutBuffer();
                RecordBytesArray_TheEcho = new byte[ElementsAmount + 100];
                int CheckSum1 = 0;
                try
                {
                    // The erase record gets a 65-second timeout; it is matched anywhere in the
                    // line.
                    if (SData.Contains("S005FFFD"))
                    {
                        Lines[12] = "Erasing Flash memory. Time: Upto 15 seconds.";
                        Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                        CheckSum1 = Encoder.encoderBridge.SendWithResponse(
                            RecordBytesArray, // This is the data we try to send.
                            RecordBytesArray.Length, // This is the number of bytes we try to send to the bootstrap.
                            RecordBytesArray_TheEcho, // This is where we store all we receive from the Encoder and from bootstrap.
                            500, // Amount of time from we start trying to read and until we see response from Encoder/Bootstrap.
                            65000, // Amount of time during trying to read from Encoder/Bootstrap where if there will be no response the Error will happen.
                            ElementsAmount); // This represents the amount of bytes we expect to receive.
                    }
                    else if(linesCounter1 == 2)
                    {
                        // The third line of the file (index 2, counting blank and non-S lines)
                        // gets 15 seconds. A timeout here is caught and ignored, which leaves
                        // CheckSum1 at 0 so no echo bytes are compared, and the elapsed wait is
                        // written to row 12.
                        DateTime startWaitTime = DateTime.Now;
                        try
                        {
                            CheckSum1 = Encoder.encoderBridge.SendWithResponse(
                                RecordBytesArray, // This is the data we try to send.
                                RecordBytesArray.Length, // This is the number of bytes we try to send to the bootstrap.
                                RecordBytesArray_TheEcho, // This is where we store all we receive from the Encoder and from bootstrap.
                                500, // Amount of time from we start trying to read and until we see response from Encoder/Bootstrap.
                                15000, // Amount of time during trying to read from Encoder/Bootstrap where if there will be no response the Error will happen.
                                ElementsAmount); // This represents the amount of bytes we expect to receive.
                        }
                        catch (TimeoutException)
                        {
                            
                        }
                        // Row 12 reaches the log with the next Invoke that assigns Lines.
                        Lines[12] = "Erasing Flash memory. Time: Upto 15 seconds, Actual ["+(DateTime.Now-startWaitTime).TotalSeconds.ToString()+"]";
                    }
                    else
                    {
                        CheckSum1 = Encoder.encoderBridge.SendWithResponse(
                            RecordBytesArray, // This is the data we try to send.
                            RecordBytesArray.Length, // This is the number of bytes we try to send to the bootstrap.
                            RecordBytesArray_TheEcho, // This is where we store all we receive from the Encoder and from bootstrap.
                            500, // Amount of time from we start trying to read and until we see response from Encoder/Bootstrap.
                            1500, // Amount of time during trying to read from Encoder/Bootstrap where if there will be no response the Error will happen.
                            ElementsAmount); // This represents the amount of bytes we expect to receive.
                    }
                }
                catch (Exception e1)
                {
                    System.Windows.Forms.MessageBox.Show("Error #027857!!!", "Error!!!");
                }
                Encoder.encoderBridge.DiscardOutBuffer();
                Encoder.encoderBridge.DiscardInBuffer();

                // The value returned by SendWithResponse sets how many leading echo bytes are
                // compared with the record's characters; after a caught exception it is 0 and
                // nothing is compared.
                for (k = 0; k < CheckSum1; ++k)
                {
                    if (RecordBytesArray_TheEcho[k] != Convert.ToByte(SData[(int)k]))
                    {
                        System.Windows.Forms.MessageBox.Show("Error #549237!!!", "Error!!!");
                    }
                }

                Lines[13] = "Reading and verifying echo " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                Invoke((Action)(() => {
                    Progress__richTextBox.Lines = Lines;
                    ++progressBar1.Value;
                }));
            }

            // Step 4 - Send special end signal
            Lines[14] = "Sending special end signals...";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
            // Reuses the one-byte array from step 1; a carriage return and then a zero byte end
            // the firmware transfer, and each must be echoed back.
            RecordBytesArray1[0] = 13; //CR
            RecordBytesArray_TheEcho = new byte[100];
            try
            {
                Encoder.encoderBridge.SendWithResponse(RecordBytesArray1, 1, RecordBytesArray_TheEcho, 500, 1000, 1);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error #60238!!!", "Error!!!");
            }
            // Only the first byte of the 100-byte buffer is filled, because one byte is read.
            if (RecordBytesArray_TheEcho[0] != (byte)RecordBytesArray1[0])
            {
                System.Windows.Forms.MessageBox.Show("Error #750285!!!", "Error!!!");
            }

            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();
            // The second end byte; its send error uses the same message text as the carriage
            // return.
            RecordBytesArray1[0] = 0;
            RecordBytesArray_TheEcho = new byte[100];
            try
            {
                Encoder.encoderBridge.SendWithResponse(RecordBytesArray1, 1, RecordBytesArray_TheEcho, 500, 1000, 1);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error #60238!!!", "Error!!!");
            }
            if (RecordBytesArray_TheEcho[0] != (byte)RecordBytesArray1[0])
            {
                System.Windows.Forms.MessageBox.Show("Error #3568536!!!", "Error!!!");
            }
            Lines[15] = "Finished sending special end signals.";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));

            // Step 5 - Verify the FW

            Invoke((Action)(() => { toolStripStatusLabel2.Text = "Verifying the FW..."; }));
            Lines[16] = "Verifying the FW...";
            Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
            Encoder.encoderBridge.DiscardInBuffer();
            Encoder.encoderBridge.DiscardOutBuffer();
            // Uses the same read-back request as step 2, now for each firmware record, and
            // compares the echo and the returned data the same way.
            for (int linesCounter1 = 0; linesCounter1 < FWFileLines.Length; ++linesCounter1)
            {
                SData = FWFileLines[linesCounter1];
                // Non-S lines are not verified but fill all three status rows and take their
                // progress step.
                if (SData.Length == 0 || ((SData[0] != 'S') && (SData[0] != 's')))
                {
                    Lines[17] = "Sending verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                    Lines[18] = "Reading and verifying the echo of verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                    Lines[19] = "Reading and verifying the response to the verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";

                    Invoke((Action)(() => {
                        Progress__richTextBox.Lines = Lines;
                        ++progressBar1.Value;
                    }));
                    continue;
                }
                SData = SData.TrimEnd(' ');
                ElementsAmount = SData.Length;
                Decode16bitSRec(SData, out SRec16bit);

                // Four hex characters per word again; the cast to byte limits correct values to
                // records of at most 63 words.
                RecordType = (byte)(SRec16bit.ElementsAmount * 4);
                SVerify = "S009FFFB" + SRec16bit.StartAddress.ToString("X").PadLeft(8, '0') + SRec16bit.ElementsAmount.ToString("X").PadLeft(4, '0') + "00\0";
                Encoder.encoderBridge.DiscardOutBuffer();
                // Length of the request, 23 characters, used both as the send length and as the
                // offset where the returned data starts.
                int IsBootloaderStartingSignal = SVerify.ToCharArray().Length;

                Lines[17] = "Sending verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
               
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));
                Encoder.encoderBridge.DiscardOutBuffer();

                // Sized exactly for the echo plus the returned data, matching the read count.
                byte[] RecordBytesArray_TheEcho_1 = new byte[IsBootloaderStartingSignal + RecordType];

                try
                {
                    // Reads 23 + RecordType bytes with a 1500 ms overall timeout.
                    Encoder.encoderBridge.SendWithResponse(System.Text.Encoding.ASCII.GetBytes(SVerify), IsBootloaderStartingSignal, RecordBytesArray_TheEcho_1, 500, 1500, IsBootloaderStartingSignal + RecordType);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Error #824765!!!", "Error!!!");
                }

                // The echo must match the request character for character, including the NUL.
                for (k = 0; k < IsBootloaderStartingSignal; ++k)
                {
                    if (RecordBytesArray_TheEcho_1[k] != System.Convert.ToByte(SVerify[(int)k]))
                    {
                        System.Windows.Forms.MessageBox.Show("Error #872896!!!", "Error!!!");
                    }
                }
                Lines[18] = "Reading and verifying the echo of verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                Invoke((Action)(() => { Progress__richTextBox.Lines = Lines; }));

                // Same 1-based data offsets as in step 2: 9, 11 or 13 for S1, S2 or S3.
                StaringString2CopyFrom = 0;
                if (SData[1] == '1')
                {
                    StaringString2CopyFrom = 9;
                }

                if (SData[1] == '2')
                {
                    StaringString2CopyFrom = 11;
                }

                if (SData[1] == '3')
                {
                    StaringString2CopyFrom = 13;
                }

                for (k = 0; k < RecordType; ++k)
                {
                    sum1 += RecordBytesArray_TheEcho_1[k];

                    // Returned data starts right after the 23-byte echo.
                    if (RecordBytesArray_TheEcho_1[k + IsBootloaderStartingSignal] != SData[(int)(k + StaringString2CopyFrom - 1)])
                    {
                        System.Windows.Forms.MessageBox.Show("Error #134584!!!", "Error!!!");
                    }
                }

                Encoder.encoderBridge.DiscardInBuffer();

                Lines[19] = "Reading and verifying the response to the verification signal " + (linesCounter1 + 1) + " out of " + FWFileLines.Length + ".";
                Invoke((Action)(() => {
                    Progress__richTextBox.Lines = Lines;
                    ++progressBar1.Value;
                }));
            }

            Invoke((Action)(() => { Progress__richTextBox.AppendText(Environment.NewLine + "All done :-)"); }));

            Invoke((Action)(() => { ControlBox = true; }));

            // The warning label is reused for the final instruction.
            Invoke((Action)(() => { DoNotCloseProgram_label.Text = "    All done. Please close the " + Environment.NewLine +
                                         "Electric Encoder Explorer software" + Environment.NewLine +
                                         "   and power down the Encoder."; }));
            // The label auto-sizes, so its width changes with the new text; its X is recomputed to
            // center it, and Y is kept.
            Invoke((Action)(() => { DoNotCloseProgram_label.Location = new System.Drawing.Point(this.Width / 2 - DoNotCloseProgram_label.Width / 2, DoNotCloseProgram_label.Location.Y); }));
            Invoke((Action)(() => { toolStripStatusLabel2.Text = "All done."; }));
            Invoke((Action)(() => { progressBar1.Value = progressBar1.Maximum; }));
            Invoke((Action)(() => { toolStripStatusLabel2.ForeColor = Color.Green; }));

            // Shown from the worker, so the form is closed and the device disconnected only after
            // the user presses OK.
            System.Windows.Forms.MessageBox.Show("Finished updating the Firmware. Please perform the following steps: " + Environment.NewLine +
                                             "1. Turn OFF and then turn ON the power of the Encoder." + Environment.NewLine +
                                             "2. After that (power OFF and power ON), press OK to continue.");
            // Close runs on the UI thread through Invoke; Disconnect then runs on the worker.
            Invoke((Action)(() => { Close(); }));

            Encoder.Disconnect();
        }

        /// <summary>
        /// Parses one S-record line into SRec16. LastConvertStat is 0 on success or a negative code
        /// for the first check that failed, with the fields left as they were at that point.
        /// </summary>
        void Decode16bitSRec(string S, out TSRec16 SRec16)
        {
            // An out struct must have every field assigned before return; these also become the
            // values left on an early error return. The callers in this file use StartAddress and
            // ElementsAmount directly, so after an error they see FFFFFFFF and 0 or fewer words.
            SRec16.Elements = new UInt16[0x400];
            SRec16.StartAddress = 0xFFFFFFFFu;
            SRec16.ElementsAmount = 0;
            SRec16.LastConvertStat = 0;
            SRec16.SType = 4;
            // -1: too short to hold the type and count.
            if (S.Length < 4)
            {
                SRec16.LastConvertStat = -1;
                return;
            }

            if ((S[0] != 'S') && (S[0] != 's')) // If not does not start with "S", return an error
            {
                SRec16.LastConvertStat = -2;
                return;
            }

            // The type is one hex digit after the S; "S1" gives 1, while a non-hex character
            // returns -3. A digit A to F parses to 10 to 15 and falls to the default case below.
            String A = "0x";
            A += S[1];
            try
            {
                Byte B = System.Convert.ToByte(A, 16);
                SRec16.SType = (byte)B;
            }
            catch
            {
                SRec16.LastConvertStat = -3;
                return;
            } // Extract the type of the message

            // Two hex characters give the count of character pairs that follow; a non-hex
            // character returns -4.
            A = "0x";
            A = A + S[2] + S[3];
            Int16 ElementsAmount;
            try
            {
                Byte B = System.Convert.ToByte(A, 16);
                ElementsAmount = (byte)B;
            }
            catch
            {
                SRec16.LastConvertStat = -4;
                return;
            }
            // For example, a count of 0x07 requires a line of 7*2 + 4 = 18 characters, such as
            // "S1071000ABCD1234" followed by its two checksum characters.
            if (((ElementsAmount * 2) + 4) != S.Length) // The confronting and the actual length does not agree
            {
                SRec16.LastConvertStat = -5;
                return;
            }

            Byte LenOfAddress4Bytes;
            bool IsStartElementPresent;
            // Sets the address width in hex characters for each type; only types 1, 2 and 3 carry
            // data words.
            switch (SRec16.SType)
            {
                default:
                    LenOfAddress4Bytes = 0;
                    IsStartElementPresent = false;
                    break;
                case 1:
                    LenOfAddress4Bytes = 4;
                    IsStartElementPresent = true;
                    break;
                case 2:
                    LenOfAddress4Bytes = 6;
                    IsStartElementPresent = true;
                    break;
                case 3:
                    LenOfAddress4Bytes = 8;
                    IsStartElementPresent = true;
                    break;
                case 4:
                    LenOfAddress4Bytes = 4;
                    IsStartElementPresent = false;
                    break;
                case 5:
                    LenOfAddress4Bytes = 8;
                    IsStartElementPresent = false;
                    break;
                case 6:
                    LenOfAddress4Bytes = 6;
                    IsStartElementPresent = false;
                    break;
                case 7:
                    LenOfAddress4Bytes = 4;
                    IsStartElementPresent = false;
                    break;
                case 8:
                    LenOfAddress4Bytes = 0;
                    IsStartElementPresent = false;
                    break;
                case 9:
                    LenOfAddress4Bytes = 0;
                    IsStartElementPresent = false;
                    break;
            }
            // Types with no address characters keep the default StartAddress of FFFFFFFF and zero
            // words.
            if (LenOfAddress4Bytes > 0)
            {
                // The address starts right after the count; for the S1 example, "1000" gives
                // 0x1000. If it is not hex, this returns -6.
                A = "0x" + S.Substring(4, LenOfAddress4Bytes);
                UInt32 B;
                try
                {
                    B = System.Convert.ToUInt32(A, 16);
                    SRec16.StartAddress = B;
                }
                catch
                {
                    SRec16.LastConvertStat = -6;
                    return;
                }
                if (IsStartElementPresent)
                {
                    // 1-based position of the first data character: 9 for S1, 11 for S2, 13 for
                    // S3.
                    UInt32 Index = (uint)(5 + LenOfAddress4Bytes);
                    // Characters between the address and the final two checksum characters; for
                    // the 18-character S1 example, 18 - 1 - 9 = 8. The checksum itself is neither
                    // read nor checked.
                    Int16 TotalWord = (Int16)((Int16)S.Length - 1 - (Int16)Index);
                    if (TotalWord < 0)
                    {
                        SRec16.LastConvertStat = -7;
                        return;
                    }
                    // Data must be whole 16-bit words of four hex characters; otherwise this
                    // returns -8.
                    if (((TotalWord) % 4) != 0)
                    {
                        SRec16.LastConvertStat = -8;
                        return;
                    }
                    TotalWord = (Int16)(TotalWord / 4);
                    // No data words: returns with status 0 and ElementsAmount 0.
                    if (TotalWord == 0)
                    {
                        return;
                    }
                    for (Int16 i = 1; i <= TotalWord; ++i)
                    {
                        // Converts the 1-based position to a zero-based index; in the S1 example
                        // word 1 is "ABCD" at index 8 and word 2 is "1234" at index 12. Each word
                        // is read with its first character most significant.
                        Int16 StartAddressIndx = (Int16)(Index + (i - 1) * 4);
                        A = "0x" + S.Substring(StartAddressIndx - 1, 4);
                        Int32 T;
                        try
                        {
                            T = System.Convert.ToInt32(A, 16);
                            SRec16.Elements[SRec16.ElementsAmount] = (UInt16)T;
                            ++SRec16.ElementsAmount;
                            // Stops with -10 at 1023 words, inside the 0x400-entry array.
                            if (SRec16.ElementsAmount >= 1023)
                            {
                                SRec16.LastConvertStat = -10;
                                return;
                            }
                        }
                        catch
                        {
                            // A non-hex word sets -9 and ends the loop, keeping the words already
                            // parsed.
                            SRec16.LastConvertStat = -9;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Result of Decode16bitSRec for one record.
        /// </summary>
        private struct TSRec16
        {
            /// <summary>
            /// Record type digit; starts at 4 before parsing.
            /// </summary>
            public Byte SType;
            /// <summary>
            /// Address parsed from the record; FFFFFFFF when the record has no address or parsing
            /// stops before it.
            /// </summary>
            public UInt32 StartAddress;
            /// <summary>
            /// Number of 16-bit words stored in Elements; used to build the read-back request and
            /// its expected reply length.
            /// </summary>
            public Int16 ElementsAmount;
            /// <summary>
            /// 0 on success, otherwise the negative code of the first failed check.
            /// </summary>
            public Int16 LastConvertStat;
            /// <summary>
            /// Allocated by Decode16bitSRec with 0x400 entries; only the first ElementsAmount hold
            /// data words.
            /// </summary>
            public UInt16[] Elements;
        }; // Used for 16 bit S-Record

    }
}
