/*
 * Drives a serial firmware upgrade of a NanoMIC board from a form. It finds the device's port and
 * checks that it answers in boot mode with the expected chip ID. It then loads two helper applets
 * into device RAM and uses them to write the firmware image, read it back, compare it and set a
 * boot flag. Every device step is an ASCII command built by the Generate* helpers and sent through
 * SendSerialByString or SendFile, all on the UI thread with sleep-based polling, so the log box
 * and progress bar are refreshed by hand. The one serialPort, the loaded images and the buffer
 * address and size reported by the flash applet are form fields shared by all these steps, and
 * buttonStart_Click runs them in order.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace NanoMICUpgrader
{
    public partial class UpgraderForm : Form
    {
        /// <summary>
        /// Read with the "w" command during port detection; the reply must equal chipID exactly, as
        /// lowercase hex with the most significant byte first, which is how SendSerialByString
        /// builds it.
        /// </summary>
        const string chipIDAdress = "400E0940";
        const string chipID = "a1020e00";

        /// <summary>
        /// Applet load address and the applet's parameter block: mailbox, status and five argument
        /// words at 4-byte steps after it. Each applet run writes a command to the mailbox and its
        /// arguments, jumps with "G", then reads the mailbox for the expected completion value.
        /// </summary>
        const string appletAddress = "20401000";
        const string MailboxAddress = "20401040";
        const string StatusAddress = "20401044";
        const string ARGV0Address = "20401048";
        const string ARGV1Address = "2040104C";
        const string ARGV2Address = "20401050";
        const string ARGV3Address = "20401054";
        const string ARGV4Address = "20401058";
        /// <summary>
        /// Argument words written before starting the low-level init applet; each is an 8-digit hex
        /// string sent unchanged inside a "W" command.
        /// </summary>
        const string LowlevelArgv0Val = "00000000";
        const string LowlevelArgv1Val = "00000004";
        const string LowlevelArgv2Val = "00000002";
        const string LowlevelArgv3Val = "00000000";
        const string LowlevelArgv4Val = "00B71B00";
        /// <summary>
        /// Argument words for starting the flash applet; once it finishes, ARGV1 and ARGV2 are read
        /// back as the buffer address and size.
        /// </summary>
        const string flashArgv0Val = "00000000";
        const string flashArgv1Val = "00000004";
        const string flashArgv2Val = "00000000";

        /// <summary>
        /// Mailbox command codes. The completion values checked later are their bitwise
        /// complements: ~0 is ffffffff, ~2 is fffffffd, ~3 is fffffffc and ~6 is fffffff9.
        /// </summary>
        const string appletCommandInit = "00000000";
        const string appletCommandWrite = "00000002";
        const string appletCommandRead = "00000003";
        const string appletCommandGPNVM = "00000006";

        /// <summary>
        /// Milliseconds to wait after the first reply byte arrives, so the rest of the reply can
        /// land before all available bytes are read.
        /// </summary>
        const int TIMEOUT_MS = 5;
        /// <summary>
        /// Poll interval in milliseconds while waiting for the first reply byte.
        /// </summary>
        const int ESCAPE_TIMEOUT = 0x2;


        /// <summary>
        /// These are poll counts, not milliseconds: each poll sleeps 1 ms and also makes a full
        /// mailbox read round trip, so the real wait is longer.
        /// </summary>
        const int TIMEOUT_GO_WRITE = 4000;
        const int TIMEOUT_GO_READ = 4000;
        const int GPNVM_TIMEOUT = 100;

        /// <summary>
        /// Preferred port name; null or empty makes buttonStart_Click scan every port.
        /// </summary>
        string COMPORT;
        /// <summary>
        /// Both are set from the flash applet's ARGV1 and ARGV2 replies as 8-digit hex text;
        /// BufferSize is parsed base 16 as the chunk size for writing and reading.
        /// </summary>
        string BufferAddress;
        string BufferSize;
        /// <summary>
        /// The applet images are reassigned from resources at the start of each run; NanoMICImage
        /// is the firmware, chosen by file, byte array or resource.
        /// </summary>
        byte[] lowlevelImage;
        byte[] flashImage;
        byte[] NanoMICImage;
        /// <summary>
        /// Collects the read-back firmware for the comparison; it is reset before each read pass.
        /// </summary>
        byte[] binaryImageRead = new byte[0];

        /// <summary>
        /// Used by Program; nothing happens until the user browses for a file and presses Start.
        /// </summary>
        public UpgraderForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the port, and the upgrade waits for Start. A one-argument call binds here
        /// rather than to the overload with the optional HW_Version, because C# prefers the
        /// overload that needs no default value.
        /// </summary>
        public UpgraderForm(string COMPORT)
        {
            InitializeComponent();
            this.COMPORT = COMPORT;
        }

        /// <summary>
        /// On a successful load this runs the whole upgrade synchronously inside the constructor,
        /// so its log entries are already present when the form appears.
        /// </summary>
        public UpgraderForm(string COMPORT, string FW_FilePath)
        {
            InitializeComponent();
            this.COMPORT = COMPORT;

            if (LoadNanoMICImage(FW_FilePath))
            {
                addToLOGBox("File loaded successfully" + Environment.NewLine);
                buttonStart.Enabled = true;
                buttonStart_Click(this, EventArgs.Empty);
            }
            else
            {
                addToLOGBox("Error in file loading" + Environment.NewLine);
            }
        }

        /// <summary>
        /// Uses the array as given and starts at once; buttonStart stays disabled because the
        /// Browse path is not taken.
        /// </summary>
        public UpgraderForm(string COMPORT, Byte[] FW_File)
        {
            InitializeComponent();
            this.COMPORT = COMPORT;
            NanoMICImage = FW_File;
            buttonStart_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// A nonnegative version picks a firmware resource by name, so 3 looks up
        /// "NanoMIC_FW_For_HW_3", and starts the upgrade; a negative version only stores the port.
        /// </summary>
        public UpgraderForm(string COMPORT, int HW_Version = -1)
        {
            InitializeComponent();
            this.COMPORT = COMPORT;

            if (HW_Version >= 0)
            {
                NanoMICImage = (byte[])Properties.Resources.ResourceManager.GetObject("NanoMIC_FW_For_HW_" + HW_Version.ToString());
                buttonStart_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads a 4-byte word at a hex address, so "400E0940" gives "w400E0940,4#".
        /// </summary>
        private string GenerateCommandReadInt(string address)
        {
            return "w" + address + ",4#";
        }

        /// <summary>
        /// Writes a word; the value is the 8-digit hex string, as in "W20401040,00000002#".
        /// </summary>
        private string GenerateCommandWriteInt(string address, string value)
        {
            return "W" + address + "," + value + "#";
        }


        /// <summary>
        /// Announces a raw transfer of length bytes (hex text) to address; the bytes must follow at
        /// once, as SendFile sends them.
        /// </summary>
        private string GenerateCommandWriteData(string address, string length)
        {
            return "S" + address + "," + length + "#";
        }

        /// <summary>
        /// Asks the device to return length bytes (hex text) from address; ReadFile then collects
        /// them.
        /// </summary>
        private string GenerateCommandReadData(string address, string length)
        {
            return "R" + address + "," + length + "#";
        }

        /// <summary>
        /// Jumps to address to run the applet loaded there.
        /// </summary>
        private string GenerateCommandGo(string address)
        {
            return "G" + address + "#";
        }

        private void LoadImageFile(string filePath, ref byte[] image)
        {
            // Load binaries into memory
            image = Properties.Resources.applet_flash_samv7;
        }

        #region - Port communication functions -

        /// <summary>
        /// Waits until size bytes are buffered, polling 2500 times with 2 ms sleeps (at least about
        /// 5 s), then reads size bytes. On timeout it logs and returns null, which the read loop in
        /// buttonStart_Click checks for.
        /// </summary>
        private byte[] ReadSerial(int size)
        {
            byte[] data = new byte[size];

            Int32 TIMEOUT_MS = 5 * 500;

            while (serialPort.BytesToRead < size)
            {
                Thread.Sleep(2);
                TIMEOUT_MS--;
                if (TIMEOUT_MS == 0)
                {
                    addToLOGBox("ERROR: Serial timeout. Aborted" + Environment.NewLine);
                    return null;
                }
            }

            serialPort.Read(data, 0, size);

            return data;
        }

        /// <summary>
        /// Sends the "S" header with the length as 8 hex digits, so 4096 bytes go as "00001000",
        /// then the raw bytes; neither send waits for a reply.
        /// </summary>
        private void SendFile(string address, byte[] file)
        {
            SendSerialByString(GenerateCommandWriteData(address, file.Length.ToString("X8")), false);
            SendSerialByBytes(file, false);
        }

        /// <summary>
        /// bufferSize is hex text, so "00000800" reads 2048 bytes; the result is null if they do
        /// not all arrive in time.
        /// </summary>
        private byte[] ReadFile(string address, string bufferSize)
        {
            SendSerialByString(GenerateCommandReadData(address, bufferSize), false);
            return ReadSerial(Convert.ToInt32(bufferSize, 16));
        }

        /// <summary>
        /// Sends an ASCII command. When waitForData is true it returns the reply as lowercase hex
        /// with the bytes in reverse arrival order, so bytes 01 02 03 04 become "04030201" and a
        /// little-endian word reads most significant byte first. It returns "" when not waiting,
        /// and the error text on timeout, which never equals a hex value, so callers comparing
        /// against expected values fail.
        /// </summary>
        private string SendSerialByString(string command, bool waitForData = true)
        {
            string fullReadData = "";
            if (serialPort.BytesToRead != 0)
            {
                addToLOGBox(string.Format("Warning: {0} unread bytes" + Environment.NewLine, serialPort.BytesToRead));
            }
            // Drops leftover bytes, such as replies to earlier no-wait commands, so they are not
            // taken as this command's reply.
            serialPort.DiscardInBuffer();
            serialPort.Write(command);
            if (waitForData)
            {
                // Up to 2500 polls of ESCAPE_TIMEOUT ms, roughly 5 s, for the first byte.
                Int32 WaitTime = 2500;
                while (serialPort.BytesToRead == 0)
                {
                    Thread.Sleep(ESCAPE_TIMEOUT);
                    WaitTime--;
                    if (WaitTime == 0)
                    {
                        fullReadData = "ERROR: Serial timeout. Aborted";
                        return fullReadData;
                    }
                }
                // A short pause lets the rest of the reply arrive; only bytes present after it are
                // read.
                Thread.Sleep(TIMEOUT_MS);
                int readDataCount = serialPort.BytesToRead;
                byte[] readData = new byte[readDataCount];
                serialPort.Read(readData, 0, readDataCount);

                for (int i = 0; i < readDataCount; i++)
                {
                    fullReadData = readData[i].ToString("x2") + fullReadData;
                }
            }
            return fullReadData;

        }

        /// <summary>
        /// Byte form of SendSerialByString with the same discard, wait and read steps. It returns
        /// the raw reply in arrival order, and an empty array on timeout or when not waiting.
        /// </summary>
        private byte[] SendSerialByBytes(byte[] command, bool waitForData = true)
        {
            byte[] readData = new byte[0];
            if (serialPort.BytesToRead != 0)
            {
                addToLOGBox(string.Format("Warning: {0} unread bytes" + Environment.NewLine, serialPort.BytesToRead));
            }
            serialPort.DiscardInBuffer();
            serialPort.Write(command, 0, command.Length);
            if (waitForData)
            {
                Int32 WaitTime = 2500;
                while (serialPort.BytesToRead == 0)
                {
                    Thread.Sleep(ESCAPE_TIMEOUT);
                    WaitTime--;
                    if (WaitTime == 0)
                    {
                        addToLOGBox("ERROR: Serial timeout. Aborted" + Environment.NewLine);
                        return readData;
                    }
                }
                Thread.Sleep(TIMEOUT_MS);
                int readDataCount = serialPort.BytesToRead;
                readData = new byte[readDataCount];
                serialPort.Read(readData, 0, readDataCount);
            }
            return readData;

        }

        #endregion


        /// <summary>
        /// Start is enabled only after a file has been read into NanoMICImage.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (LoadNanoMICImage(openFileDialog.FileName) == true)
                {
                    addToLOGBox("File loaded successfully" + Environment.NewLine);
                    buttonStart.Enabled = true;
                }
                else
                {
                    addToLOGBox("Error in file loading" + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Reads the whole file into NanoMICImage. Any exception, such as a missing file, gives
        /// false and leaves the previous image in place.
        /// </summary>
        private bool LoadNanoMICImage(string filePath)
        {
            try
            {

                using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        fileStream.CopyTo(ms);
                        NanoMICImage = ms.ToArray();
                    }
                    return true;
                }
            }
            catch { return false; }            
        }


        /// <summary>
        /// Tries each port name in the order GetPortNames returns them and stops at the first one
        /// for which openNanoMICPort succeeds. A failed attempt can take over 5 s, because
        /// openNanoMICPort waits that long for a new port to appear.
        /// </summary>
        private bool getAnyPort()
        {
            List<string> excludePort = new List<string>(SerialPort.GetPortNames());
            int i = 0;
            for (; i < excludePort.Count; i++)
            {
                if (openNanoMICPort(excludePort[i]))
                    return true;
            }
            if (i == excludePort.Count)
            {
                addToLOGBox("Failed to find NanoMIC. Aborted" + Environment.NewLine);
                if (serialPort.IsOpen)
                {
                    try { serialPort.Close(); }
                    catch { }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens comport and asks a device in normal mode to switch to boot mode. It then follows
        /// the port name that appears when the device re-enumerates, and finally confirms boot mode
        /// and the chip ID. On true, serialPort is left open on the verified port.
        /// </summary>
        private bool openNanoMICPort(string comport)
        {
            // Snapshot of port names taken before the switch, used later to spot the port the
            // device re-enumerates as.
            List<string> originalPortNames = new List<string>(SerialPort.GetPortNames());

            if (serialPort.IsOpen)
            {
                try { serialPort.Close(); }
                catch { }
            }
            
            try
            {
                serialPort.PortName = comport;
                // Code page 1252 encodes the ASCII command strings byte for byte when they are
                // written as strings.
                serialPort.Encoding = System.Text.Encoding.GetEncoding(1252);
                serialPort.Open();
            }
            catch (Exception)
            {
                if (serialPort.IsOpen)
                {
                    try { serialPort.Close(); }
                    catch { }
                }
                return false;
            }

            // Sent to whatever is on the port. The reply is only checked for logging, and any
            // exception while writing or reading is ignored so that detection continues.
            Byte[] command = new Byte[] { 0xb2, 0x00, 0x00, 0x00, 0x01, 0x09 };
            serialPort.DiscardInBuffer();
            // 25 polls of 2 ms, about 50 ms, for a reply.
            Int32 WaitTime = 25;

            // Sending command
            try
            {
                serialPort.Write(command, 0, command.Length);

                while (serialPort.BytesToRead == 0)
                {
                    Thread.Sleep(2);
                    WaitTime--;
                    if (WaitTime == 0)
                        break;
                }
                Thread.Sleep(5);

                int readDataCount = serialPort.BytesToRead;
                if (readDataCount > 0) // received some data
                {
                    Byte[] readData = new Byte[readDataCount];
                    serialPort.Read(readData, 0, readDataCount);
                    if (readData.SequenceEqual(new Byte[] { 0xb2, 0x00, 0x00, 0x00, 0x02, 0x09, 0x00 }))
                    {
                        addToLOGBox("Found NanoMIC on normal mode - command sent for boot mode" + Environment.NewLine);
                    }
                }
            }
            catch { }


            // Looking for new port added to the list after sending jump to boot to NanoMIC
            Stopwatch timer = new Stopwatch();
            timer.Start();
            TimeSpan timeout = TimeSpan.FromSeconds(5);
            // Checks the port list every 500 ms for up to 5 s. If a new name appears, the port is
            // reopened on the first one; if that open fails, the next poll retries, since the name
            // stays in the difference. If no new name appears, serialPort stays open on comport
            // and the checks below run there.
            while (timer.Elapsed <= timeout)
            {
                Thread.Sleep(500);
                List<string> newPortNames = SerialPort.GetPortNames().ToList();
                List<string> diffPorts = (newPortNames).Except(originalPortNames).ToList();

                if (diffPorts.Count > 0)
                {
                    if (serialPort.IsOpen)
                    {
                        try { serialPort.Close(); }
                        catch { }
                    }

                    try
                    {
                        serialPort.PortName = diffPorts[0];
                        serialPort.Encoding = System.Text.Encoding.GetEncoding(1252);
                        serialPort.Open();
                    }
                    catch (Exception)
                    {
                        if (serialPort.IsOpen)
                        {
                            try { serialPort.Close(); }
                            catch { }
                        }
                        continue; // try this port again
                    }
                    break;
                }
            }

            if (!serialPort.IsOpen)
            {
                addToLOGBox("Failed to find NanoMIC. Aborted" + Environment.NewLine);
                return false;
            }

            // Is on boot mode?
            string uploadBootMode = "N#";
            string fullReadDataBootMode = "";
            serialPort.DiscardInBuffer();
            serialPort.Write(uploadBootMode);
            WaitTime = 25;
            while (serialPort.BytesToRead == 0)
            {
                Thread.Sleep(2);
                WaitTime--;
                if (WaitTime == 0)
                    break;
            }
            Thread.Sleep(5);

            int readDataBootModeCount = serialPort.BytesToRead;
            Byte[] readDataBootMode = new Byte[readDataBootModeCount];
            serialPort.Read(readDataBootMode, 0, readDataBootModeCount);

            for (int i = 0; i < readDataBootModeCount; i++)
            {
                fullReadDataBootMode = readDataBootMode[i].ToString("x2") + fullReadDataBootMode;
            }

            // Each byte is prepended, so reply bytes 0A then 0D build "0d0a"; any other reply, or
            // none within about 50 ms, fails detection.
            if (fullReadDataBootMode != "0d0a")
            {
                addToLOGBox("Failed to find NanoMIC. Aborted" + Environment.NewLine);
                return false;
            }

            // The chip ID check follows; a mismatch closes the port and returns false.
            addToLOGBox("Found NanoMIC on boot mode" + Environment.NewLine);

            // Chip ID

            if (SendSerialByString(GenerateCommandReadInt(chipIDAdress)) != chipID)
            {
                addToLOGBox("ERROR: Chip ID does not match" + Environment.NewLine);
                if (serialPort.IsOpen)
                {
                    try { serialPort.Close(); }
                    catch { }
                }
                return false;
            }
            else
            {
                addToLOGBox("Chip ID is matching" + Environment.NewLine);
            }           
            return true;
        }
        /// <summary>
        /// Runs the upgrade in stages, each advancing the progress bar. It finds the device, runs
        /// the low-level init applet, loads the flash applet and reads its buffer details, writes
        /// the image in buffer-sized chunks, reads it all back, compares it and sets the boot flag.
        /// A failed check logs and returns, so later stages do not run, and the finally restores
        /// the cursor on every exit. It runs on the UI thread, so the form handles no input until
        /// it returns.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // LIM
                lowlevelImage = Properties.Resources.applet_lowlevelinit_samv7;
                flashImage = Properties.Resources.applet_flash_samv7;
                progressBar1.Value = 0;
                progressBar1.Refresh();
                // A given port is tried first; if that fails, every port is scanned.
                if (!string.IsNullOrEmpty(COMPORT))
                {
                    if(!openNanoMICPort(COMPORT))
                    { 
                        if(!getAnyPort())
                        { 
                            addToLOGBox("Failed to find NanoMIC on port " + COMPORT + "." + Environment.NewLine + "searching other NanoMIC on ports ." + Environment.NewLine);
                            return;
                        }
                    }
                }
                else
                {
                    if (!getAnyPort())
                        return;
                }

                progressBar1.Value = 14;
                progressBar1.Refresh();

                // lowlevel init command

                SendFile(appletAddress, lowlevelImage);
                SendSerialByString(GenerateCommandWriteInt(MailboxAddress, appletCommandInit), false); // clear response register
                SendSerialByString(GenerateCommandWriteInt(ARGV0Address, LowlevelArgv0Val), false); // applet specific function mode flag || reserved
                SendSerialByString(GenerateCommandWriteInt(ARGV1Address, LowlevelArgv1Val), false); // Loading address
                SendSerialByString(GenerateCommandWriteInt(ARGV2Address, LowlevelArgv2Val), false); // operation mode
                SendSerialByString(GenerateCommandWriteInt(ARGV3Address, LowlevelArgv3Val), false); // reserved
                SendSerialByString(GenerateCommandWriteInt(ARGV4Address, LowlevelArgv4Val), false); // nominal frequency of the master clock in Hz
                SendSerialByString(GenerateCommandGo(appletAddress), false); // SAM-BA will do an ‘Execute and Wait’ command to run the low-level applet
                // Checked once rather than polled, unlike the write, read and GPNVM steps below:
                // the mailbox must already hold ffffffff and the status word must be zero.
                if (SendSerialByString(GenerateCommandReadInt(MailboxAddress)) != "ffffffff")
                {
                    addToLOGBox("ERROR: did not finish the applet excecution" + Environment.NewLine);
                    return;
                }

                if (SendSerialByString(GenerateCommandReadInt(StatusAddress)) != "00000000")
                {
                    addToLOGBox("ERROR: applet status is not equal to 0" + Environment.NewLine);
                    return;
                }
                addToLOGBox("Lowlevel applet sent and initialized" + Environment.NewLine);
                progressBar1.Value = 28;
                progressBar1.Refresh();

                // Loading the flash applet
                SendFile(appletAddress, flashImage);
                // The flash applet is loaded at the same address, replacing the low-level applet.
                SendSerialByString(GenerateCommandWriteInt(MailboxAddress, appletCommandInit), false); // clear response register
                SendSerialByString(GenerateCommandWriteInt(ARGV0Address, flashArgv0Val), false); // applet specific function mode flag || reserved
                SendSerialByString(GenerateCommandWriteInt(ARGV1Address, flashArgv1Val), false); // Loading address
                SendSerialByString(GenerateCommandWriteInt(ARGV2Address, flashArgv2Val), false); // operation mode
                SendSerialByString(GenerateCommandGo(appletAddress), false); // SAM-BA will do an ‘Execute and Wait’ command to run the flash applet
                if (SendSerialByString(GenerateCommandReadInt(MailboxAddress)) != "ffffffff")
                {
                    addToLOGBox("ERROR: did not finish the applet excecution" + Environment.NewLine);
                    return;
                }

                if (SendSerialByString(GenerateCommandReadInt(StatusAddress)) != "00000000")
                {
                    addToLOGBox("ERROR: applet status is not equal to 0" + Environment.NewLine);
                    return;
                }


                // The flash applet reports its RAM buffer address in ARGV1 and its size in ARGV2;
                // both come back as 8-digit hex text and drive every chunk below.
                BufferAddress = SendSerialByString(GenerateCommandReadInt(ARGV1Address));
                BufferSize = SendSerialByString(GenerateCommandReadInt(ARGV2Address));
                addToLOGBox("flash applet sent and initialized" + Environment.NewLine);
                progressBar1.Value = 43;
                progressBar1.Refresh();


                // Send NanoMIC image

                int bufferInt = Convert.ToInt32(BufferSize, 16);
                // Chunks are bufferInt bytes except the last. With size 00001000 (4096), a
                // 10000-byte image gives chunks of 4096, 4096 and 1808 at offsets 0, 0x1000 and
                // 0x2000.
                int writeBufferIndex = 0;
                int NanoMICImageLength = NanoMICImage.Length;


                while (writeBufferIndex < NanoMICImageLength)
                {
                    byte[] writeBuffer;

                    // Loading Buffer
                    if ((NanoMICImageLength - writeBufferIndex) >= bufferInt)
                    {
                        writeBuffer = NanoMICImage.Skip(writeBufferIndex).Take(bufferInt).ToArray();
                    }
                    else
                    {
                        writeBuffer = NanoMICImage.Skip(writeBufferIndex).Take(NanoMICImageLength - writeBufferIndex).ToArray();
                    }

                    // Each chunk is staged in the applet's buffer, then the write command gets the
                    // buffer, the length and the flash offset, all as 8-digit hex.
                    SendFile(BufferAddress, writeBuffer);

                    SendSerialByString(GenerateCommandWriteInt(MailboxAddress, appletCommandWrite), false); // command to execute: write
                    SendSerialByString(GenerateCommandWriteInt(ARGV0Address, BufferAddress), false);
                    SendSerialByString(GenerateCommandWriteInt(ARGV1Address, writeBuffer.Length.ToString("X8")), false);
                    SendSerialByString(GenerateCommandWriteInt(ARGV2Address, writeBufferIndex.ToString("X8")), false);
                    SendSerialByString(GenerateCommandGo(appletAddress), false);

                    // Polls until the mailbox reads fffffffd. The post-decrement leaves timeout at
                    // 0 or more on a break, and at -1 only when all 4000 polls ran out, which the
                    // check below relies on.
                    int timeout = TIMEOUT_GO_WRITE;
                    while (timeout-- > 0)
                    {
                        Thread.Sleep(1);
                        if (SendSerialByString(GenerateCommandReadInt(MailboxAddress)) == "fffffffd")
                            break;
                    }
                    if (timeout < 0)
                    {
                        addToLOGBox("ERROR: did not finish the applet excecution" + Environment.NewLine);
                        return;
                    }


                    if (SendSerialByString(GenerateCommandReadInt(StatusAddress)) != "00000000")
                    {
                        addToLOGBox("ERROR: applet status is not equal to 0" + Environment.NewLine);
                        return;
                    }
                    // Advancing by the actual chunk length makes the short last chunk end the loop
                    // exactly at the image length.
                    writeBufferIndex += writeBuffer.Length;

                }
                addToLOGBox("NanoMIC file sent" + Environment.NewLine);
                progressBar1.Value = 58;
                progressBar1.Refresh();

                // Read NanoMIC image

                binaryImageRead = new byte[0];
                // Reads back the same length in buffer-sized pieces: the applet copies each flash
                // range into its buffer, then "R" fetches it.
                int readBufferIndex = 0;

                while (binaryImageRead.Length < NanoMICImage.Length)
                {
                    // The last piece is trimmed to what remains, so the total equals
                    // NanoMICImage.Length.
                    int readBufferInt = Math.Min(NanoMICImage.Length - readBufferIndex, Convert.ToInt32(BufferSize, 16));

                    SendSerialByString(GenerateCommandWriteInt(MailboxAddress, appletCommandRead), false); // command to applet - read
                    SendSerialByString(GenerateCommandWriteInt(ARGV0Address, BufferAddress), false);
                    SendSerialByString(GenerateCommandWriteInt(ARGV1Address, readBufferInt.ToString("X8")), false);
                    SendSerialByString(GenerateCommandWriteInt(ARGV2Address, readBufferIndex.ToString("X8")), false); // offset to start reading
                    SendSerialByString(GenerateCommandGo(appletAddress), false); //applet execution
                    int timeout = TIMEOUT_GO_READ;
                    while (timeout-- > 0)
                    {
                        Thread.Sleep(1);
                        if (SendSerialByString(GenerateCommandReadInt(MailboxAddress)) == "fffffffc")
                            break;
                    }
                    if (timeout < 0)
                    {
                        addToLOGBox("ERROR: did not finish the applet excecution" + Environment.NewLine);
                        return;
                    }

                    if (SendSerialByString(GenerateCommandReadInt(StatusAddress)) != "00000000")
                    {
                        addToLOGBox("ERROR: applet status is not equal to 0" + Environment.NewLine);
                        return;
                    }
                    byte[] readChunk = ReadFile(BufferAddress, readBufferInt.ToString("X8"));
                    // A timed-out transfer returns null, and stopping here keeps a short image
                    // from reaching the comparison.
                    if (readChunk == null)
                        return;
                    binaryImageRead = binaryImageRead.Concat(readChunk).ToArray();

                    readBufferIndex += readBufferInt;

                }
                addToLOGBox("flash image read" + Environment.NewLine);
                progressBar1.Value = 72;
                progressBar1.Refresh();

                // Verify that the binaries are equal

                if (!binaryImageRead.SequenceEqual(NanoMICImage))
                {
                    // A mismatch returns before the GPNVM command is sent.
                    addToLOGBox("ERROR: Binaries are different" + Environment.NewLine);
                    return;
                }
                progressBar1.Value = 86;
                progressBar1.Refresh();

                addToLOGBox("Binaries are equal" + Environment.NewLine);

                // Writing GPNVM bits to set the firmware to Boot
                SendSerialByString(GenerateCommandWriteInt(MailboxAddress, appletCommandGPNVM), false); // command to applet - GPNVM
                SendSerialByString(GenerateCommandWriteInt(ARGV0Address, "00000001"), false);
                SendSerialByString(GenerateCommandWriteInt(ARGV1Address, "00000001"), false); // set GPNVM1
                SendSerialByString(GenerateCommandGo(appletAddress), false); // applet execution
                // Same polling scheme as the write loop, expecting fffffff9, but with only 100
                // polls.
                int timeoutGPNVM = GPNVM_TIMEOUT;
                while (timeoutGPNVM-- > 0)
                { 
                    Thread.Sleep(1); 
                    if (SendSerialByString(GenerateCommandReadInt(MailboxAddress)) == "fffffff9")
                        break;
                }
                if (timeoutGPNVM < 0)
                {
                    addToLOGBox("ERROR: did not finish the applet excecution" + Environment.NewLine);
                    return;
                }

                SendSerialByString(GenerateCommandReadInt(StatusAddress));
                if (SendSerialByString(GenerateCommandReadInt(StatusAddress)) != "00000000")
                {
                    addToLOGBox("ERROR: applet status is not equal to 0" + Environment.NewLine);
                    return;
                }
                progressBar1.Value = GPNVM_TIMEOUT;
                progressBar1.Refresh();

                addToLOGBox("Finished." + Environment.NewLine + "!!! REBOOT THE NANOMIC !!!" + Environment.NewLine);
                if (serialPort.IsOpen)
                {
                    try { serialPort.Close(); }
                    catch { }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        #region - TextBox log -

        /// <summary>
        /// Clear button: empties the log box only.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            textBoxLog.Clear();
        }

        /// <summary>
        /// Refresh and the scroll to the caret are needed because the upgrade blocks the UI thread;
        /// without them, new lines would not show until it returns.
        /// </summary>
        private void addToLOGBox(string text)
        {
            textBoxLog.AppendText(text);
            textBoxLog.Refresh();
            textBoxLog.SelectionStart = textBoxLog.Text.Length;
            textBoxLog.ScrollToCaret();
        }


        #endregion

    }
}
