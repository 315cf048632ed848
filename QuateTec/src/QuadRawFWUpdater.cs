/*
 * Drives a firmware update of a device over a NetCom.IEncoderBridge serial link. It can first run
 * a binary handshake that switches the device into its boot monitor, then checks the chip ID,
 * uploads a flash applet into SRAM, streams the user image through an SRAM buffer into flash,
 * reads it back, compares the two and sets the GPNVM bits. Text commands are a single letter with
 * hex arguments and a closing '#', and bulk data moves as 133-byte XMODEM-CRC style packets. The
 * applet is driven through a mailbox word and three argument words in SRAM: the host writes a
 * command code and arguments, issues Go, then polls the mailbox and status words. Shared state
 * passes through fields: loadBinaryFile fills the packet list and the sent image, and
 * InitFlashApplet fills the SRAM buffer address and size, which the flash write and read-back
 * steps need.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace QuateTec
{
    public class QuadRawFWUpdater
    {
        // UI delegates
        public delegate void DelegateUpdateProgress(int index);
        /// <summary>
        /// Called with the running progress percentage, which is kept as a double and truncated to
        /// int on each call.
        /// </summary>
        private DelegateUpdateProgress UpdateProgress;

        public delegate void DelegateUpdateStatus(string str);
        /// <summary>
        /// Receives step names and their results as text; every use goes through ?.Invoke, so it
        /// may be null.
        /// </summary>
        private DelegateUpdateStatus UpdateStatus;

        public delegate void DelegateCompleted(bool success);
        /// <summary>
        /// Invoked once at the end of UpgradeFirmware, with true only when the run reaches the
        /// Complete message.
        /// </summary>
        private DelegateCompleted UpdateCompleted;

        /// <summary>
        /// Percentage worth of one byte or one step, set by calcProgressValue; until then it is 0
        /// and every addition to progress adds nothing.
        /// </summary>
        private double progessInterval;
        /// <summary>
        /// Running percentage; it is set only in the constructor and otherwise only grows, so a
        /// second UpgradeFirmware call on the same instance starts from the previous total.
        /// </summary>
        private double progress;

        // Timeouts
        private const int TIMEOUT_MS = 5;
        private const int ESCAPE_TIMEOUT = 2;
        private const int ESCAPE_COUNTER = 2500;
        private const int TIMEOUT_GO_WRITE = 1500;       // In this timeout command applet writing to Flash
        private const int TIMEOUT_GO_READ = 1500;         // In this timeout command applet reading from Flash
        /// <summary>
        /// Used both as the send timeout for fire-and-forget commands and as the pause after the
        /// GPNVM Go command.
        /// </summary>
        private const int GPNVM_TIMEOUT = 100;

        // Update configuration
        private bool _burn_Without_NCP = false;
        /// <summary>
        /// Write-only switch; when true, UpgradeFirmware skips the NCP handshake and goes straight
        /// to the binary-mode step.
        /// </summary>
        public bool Burn_Without_NCP { set { _burn_Without_NCP = value; } }


        // Commands
        const string appletCommandInit = "00000000";
        /// <summary>
        /// Applet command codes written to the mailbox word. After the applet runs, the mailbox is
        /// polled for the bitwise complement of the code: init 0 is confirmed by ffffffff, write 2
        /// by fffffffd, read 3 by fffffffc and GPNVM 6 by fffffff9. appletCommandInit also serves
        /// as the expected zero status.
        /// </summary>
        const string appletCommandWrite = "00000002";
        const string appletCommandRead = "00000003";
        const string appletCommandGPNVM = "00000006";
        /// <summary>
        /// Word read right after entering binary mode; its hex string must start with one of the
        /// accepted IDs below, or the update stops.
        /// </summary>
        const string chipIDAddress = "400E0740";
        const string chipID_289b09e0 = "289b09e0";
        const string chipID_289b09e1 = "289b09e1";
        const string chipID_289b09e2 = "289b09e2";
        const string chipID_289b09e3 = "289b09e3";
        const string chipID_289c0ae1 = "289c0ae1"; // ECOP (this is the chip id that is given after writing over it)

        /// <summary>
        /// Applet load address; the mailbox, status and three argument words follow as consecutive
        /// 4-byte words at offsets 0x40 to 0x50 from it.
        /// </summary>
        const string appletAddress = "20000800";
        const string mailboxAddress = "20000840";
        const string statusAddress = "20000844";
        const string ARGV0Address = "20000848";
        const string ARGV1Address = "2000084C";
        const string ARGV2Address = "20000850";
        /// <summary>
        /// Unpadded length of the last file loaded by loadBinaryFile; the applet upload passes it
        /// as the S command length.
        /// </summary>
        int fileToSendSize = 0;

        /// <summary>
        /// Written as ARGV0 for init and as both GPNVM arguments.
        /// </summary>
        const string communicationType = "00000001";

        /// <summary>
        /// Hex strings read back from ARGV1 and ARGV2 by InitFlashApplet; they stay empty until
        /// then, so the flash write and read-back steps must run after it.
        /// </summary>
        string SbufferAddress = "";
        string SbufferSize = "";

        /// <summary>
        /// Each entry is one 133-byte packet; SendUserFileIntoFlash removes entries from the front
        /// as the applet reports bytes written.
        /// </summary>
        List<byte[]> fileToSendBytesList = new List<byte[]>(); //In order to send the input buffer of the applet
        /// <summary>
        /// Padded image kept by loadBinaryFile for the final compare; binaryImageRead is trimmed to
        /// its length after read-back.
        /// </summary>
        byte[] binaryImageSent = new byte[0];
        byte[] binaryImageRead = new byte[0];

        /// <summary>
        /// Assigned at the start of UpgradeFirmware; every serial helper goes through it, so they
        /// may only run after that assignment.
        /// </summary>
        NetCom.IEncoderBridge EncoderBridge;
        public SSiNCP Encoder { get; private set; }

        /// <summary>
        /// Code page 1252 maps each character used here ('#', 'C', hex digits, command letters) to
        /// one byte, so string commands go out byte for byte.
        /// </summary>
        System.Text.Encoding encoding;

        public QuadRawFWUpdater(DelegateUpdateProgress updateProgress, DelegateUpdateStatus updateStatus, DelegateCompleted completed)
        {
            // Stores the three callbacks; any of them may be null, since every use checks for null
            // first.
            UpdateProgress = updateProgress;
            UpdateStatus = updateStatus;
            UpdateCompleted = completed;
            encoding = System.Text.Encoding.GetEncoding(1252);
            progress = 0;
        }

        /// <summary>
        /// send and get response from serial port according to timeout
        /// command and response in ascii encoding
        /// </summary>
        /// <param name="command">command as a string</param>
        /// <param name="numberOfBytesToRead"> return a string with the amount of bytes</param>
        /// <returns>return: return a string representing the array of bytes that got in the reply</returns>
        /// <remarks>The returned bytes are the Ascii representation of the response </remarks>
        string SendSerialByString(string command, int numberOfBytesToRead, int timeout = 5000)
        {
            // Encodes the text with code page 1252 and hands it to SendSerialByBytes, so it
            // returns the same reversed hex string.
            return SendSerialByBytes(encoding.GetBytes(command), numberOfBytesToRead, timeout);
        }

        /// <summary>
        /// Sleeps 5 ms and clears both buffers so a stale reply cannot be taken for this one, then
        /// sends and waits. A positive byte count is passed on as the expected reply length;
        /// otherwise the overload without it is used. Each reply byte is prepended as lowercase
        /// hex, so the last byte comes first: bytes b0 13 a3 become "a313b0", and a little-endian
        /// word e0 09 9b 28 reads as "289b09e0". An exception becomes a string starting with
        /// "Exception: ", which matches none of the prefixes callers test.
        /// </summary>
        string SendSerialByBytes(byte[] command, int numberOfBytesToRead, int timeout = 5000)
        {
            Thread.Sleep(TIMEOUT_MS);
            string response = "";
            EncoderBridge.DiscardOutBuffer();
            EncoderBridge.DiscardInBuffer();
            byte[] R = new byte[1024];
            try
            {
                int count;
                if (numberOfBytesToRead > 0)
                {
                    count = EncoderBridge.SendWithResponse(command, command.Length, R, 5000, timeout, numberOfBytesToRead);
                }
                else
                {
                    count = EncoderBridge.SendWithResponse(command, command.Length, R, 5000, timeout);
                }
                for (int i = 0; i < count; i++)
                {
                    response = R[i].ToString("x2") + response;
                }
            }
            catch (Exception e)
            {
                return ("Exception: " + e.Message + e.StackTrace);
            }
            return response;
        }

        /// <summary>
        /// Fire-and-forget send used for word writes and for R and G commands whose reply is not
        /// read here. A timeout or other exception is swallowed and reported as "Expected Timeout",
        /// and every caller ignores the returned string.
        /// </summary>
        string SendOnlySerialByString(string command)
        {
            // send without response
            byte[] serialCommand = encoding.GetBytes(command);
            Thread.Sleep(TIMEOUT_MS);
            string response = "";
            EncoderBridge.DiscardOutBuffer();
            EncoderBridge.DiscardInBuffer();
            try
            {
                EncoderBridge.SendWithOutResponse(serialCommand, serialCommand.Length, GPNVM_TIMEOUT);
            }
            catch (Exception)
            {
                return ("Expected Timeout");
            }
            return response;
        }

        /// <summary>
        /// Works like SendSerialByBytes but returns the raw bytes, cut to the count received, and
        /// sets result to "O.K." on success. On an exception it returns an empty array and a result
        /// starting with "Did not got response from the device", which startReading and
        /// ReadFileFromSRAM test for.
        /// </summary>
        byte[] WriteReadSerial(byte[] command, int size, out string result)
        {
            result = "";
            EncoderBridge.DiscardOutBuffer();
            EncoderBridge.DiscardInBuffer();
            Thread.Sleep(TIMEOUT_MS);
            byte[] chunk = new byte[0];
            byte[] readBuffer = new byte[1024];
            try
            {
                int received;
                if (size > 0)
                {
                    received = EncoderBridge.SendWithResponse(command, command.Length, readBuffer, 5000, 5000, size);
                }
                else
                {
                    received = EncoderBridge.SendWithResponse(command, command.Length, readBuffer, 5000, 5000);
                }
                chunk = new byte[received];
                Array.Copy(readBuffer, 0, chunk, 0, received);
                result = "O.K.";
            }
            catch (Exception e)
            {
                result = "Did not got response from the device\n" + e.Message;
            }
            return chunk;
        }

        /// <summary>
        /// Reads the file, keeps its first finishIndx bytes (0 means all), zero-pads them to a
        /// multiple of 128 and splits them into 133-byte packets. Example: a 300-byte file gets 84
        /// zero bytes, giving 384 bytes and three packets, with fileToSendSize 300 and
        /// binaryImageSent 384 bytes long. A finishIndx larger than the file makes Array.Copy
        /// throw, which comes back as the read-error text. Only "file loaded successfuly" means
        /// success.
        /// </summary>
        string loadBinaryFile(string filePath, long finishIndx = 0)
        {
            // Cleared first, so a failed load leaves an empty packet list rather than the previous
            // file's packets.
            fileToSendBytesList.Clear();

            //read file to bin
            try
            {
                if (File.Exists(filePath))
                {

                    using (Stream sourceFileReader = File.OpenRead(filePath))
                    {
                        MemoryStream memoryStream = new MemoryStream();

                        sourceFileReader.CopyTo(memoryStream);
                        if (finishIndx == 0)
                        {
                            finishIndx = memoryStream.Length;
                        }

                        byte[] wholeFile = memoryStream.ToArray();

                        byte[] fileToSend = new byte[finishIndx];
                        Array.Copy(wholeFile, fileToSend, finishIndx);
                        fileToSendSize = fileToSend.Length;

                        // If the file is not divisible by 128, add 0's until it is
                        if (fileToSendSize % 128 != 0)
                        {
                            byte[] zeroPadding = new byte[128 - (fileToSend.Length % 128)];
                            for (int i = 0; i < zeroPadding.Length; i++)
                                zeroPadding[i] = 0;
                            fileToSend = fileToSend.Concat(zeroPadding).ToArray();
                        }

                        // Save the binary image sent for later compare to the binary image read
                        binaryImageSent = fileToSend;

                        // Build the list of bytes to send in the format that we need
                        for (long index = 0; index < fileToSend.Length; index += 128)
                        {
                            byte[] sourceData = new byte[128];
                            Array.Copy(fileToSend, index, sourceData, 0, 128);

                            // Calc Crc. include just the 128 bytes without 3 bytes header
                            short crc = calcCrc(sourceData);
                            // Byte 0 is SOH, bytes 3 to 130 hold the data and the CRC takes the
                            // last two bytes. Bytes 1 and 2 stay zero here; SendFileIntoSRAM
                            // writes the block number and its complement into them just before
                            // sending.
                            byte[] dataToSend = new byte[133]; //SOH+128 data+Crc16
                            dataToSend[0] = 0x01; // SOH

                            Array.Copy(sourceData, 0, dataToSend, 3, 128);

                            // add CRC bytes
                            dataToSend[131] = (byte)((crc >> 8) & 0xff); //high byte
                            dataToSend[132] = (byte)(crc & 0xff); //low byte

                            fileToSendBytesList.Add(dataToSend);
                        }
                    }
                }
                else
                {
                    return "File " + filePath + " not found.";
                }

            }
            catch (Exception e1)
            {
                return "Could not read file from disk. Original error: " + e1.Message;
            }
            return "file loaded successfuly";
        }

        /// <summary>
        /// The monitor's text commands: lowercase w reads one word, W writes one word, S sends a
        /// data block, R requests a data block and G starts execution, each with hex arguments and
        /// a closing '#'. Example: reading the mailbox gives "w20000840,4#".
        /// </summary>
        string GenerateCommandReadInt(string address)
        {
            #region read a Int32 from a memory address (always 4 bytes)

            return "w" + address + ",4#";
            #endregion
        } // Add '#' to the end

        string GenerateCommandWriteInt(string address, string value)
        {
            #region write 4 bytes to memory Address

            return "W" + address + "," + value + "#";
            #endregion
        } // Add '#' to the end

        /// <summary>
        /// S is followed by an XMODEM-CRC upload of the packets; length is a hex byte count such as
        /// "00008000".
        /// </summary>
        string GenerateCommandWriteData(string address, string length)
        {
            return "S" + address + "," + length + "#";
        } // Add '#' to the end

        /// <summary>
        /// R makes the device send the block by XMODEM-CRC; ReadFileFromSRAM and startReading
        /// handle the receiving side.
        /// </summary>
        string GenerateCommandReadData(string address, string length)
        {
            return "R" + address + "," + length + "#";
        } // Add '#' to the end

        string GenerateCommandGo(string address)
        {
            #region the command to execute code on the device
            return "G" + address + "#";
            #endregion
        }  // Add '#' to the end

        /// <summary>
        /// CRC-16 with polynomial 0x1021, initial value 0 and no final XOR, taken most significant
        /// bit first over the 128 data bytes only. The casts back to short drop everything above
        /// bit 15, so the signed type acts as a 16-bit register and the 0x8000 test reads its top
        /// bit.
        /// </summary>
        short calcCrc(byte[] data)
        {
            short crc = 0;

            for (int i = 0; i < data.Length; i++)
            {
                crc ^= (short)(data[i] << 8);

                for (int j = 0; j < 8; j++)
                {
                    if ((crc & 0x8000) != 0)
                    {
                        crc = (short)((crc << 1) ^ 0x1021);
                    }
                    else
                    {
                        crc = (short)(crc << 1);
                    }
                }
            }

            return crc;
        }

        /// <summary>
        /// Uploads packets into device memory. The S command must be answered by 'C' (0x43), the
        /// receiver's request for CRC mode; each packet must then be acknowledged with 0x06, and a
        /// closing EOT (0x04) must also be acknowledged. The first failure ends the method with a
        /// text message, and only "File sent successfully to the SRAM" means success. Progress
        /// grows by each packet's 133 bytes times progessInterval.
        /// </summary>
        string SendFileIntoSRAM(string address, string size, List<byte[]> file)
        {
            //Write into SRAM
            string result = SendSerialByString(GenerateCommandWriteData(address, size), 1);
            if (result == null || !result.StartsWith("43"))
                return "Did not get '43' character. SendSerialByString() respons " + result;


            for (int i = 0; i < file.Count; i++)
            {
                // make sure that there is no miss-alignment
                EncoderBridge.DiscardInBuffer();
                EncoderBridge.DiscardOutBuffer();
                // Block numbers run 1, 2, and so on, wrapping to 0 after 255, and byte 2 holds 255
                // minus the number. The bytes are written into the caller's arrays, so packets
                // shared with fileToSendBytesList are renumbered from 1 on each call.
                file[i][1] = (byte)((i + 1) & 0xFF);// need to add 1 because we want to show the next packet to be 1 and not 0
                file[i][2] = (byte)(255 - ((byte)((i + 1) & 0xFF)));
                result = SendSerialByBytes(file[i], 1);

                if (UpdateProgress != null)
                {
                    // show progress
                    progress += ((file[i].Length) * progessInterval);
                    UpdateProgress((((int)progress)));
                }

                if (result == null || !result.StartsWith("06"))
                {
                    return string.Format("ERROR: did not get '06' character. SendSerialByBytes() response {0}. i={1}. ", result, i);
                }
            }

            // make sure that there is no miss-alignment
            EncoderBridge.DiscardInBuffer();
            EncoderBridge.DiscardOutBuffer();
            // Send the EOT character
            result = SendSerialByBytes(new byte[] { 0x04 }, 1);
            if (result == null || !result.StartsWith("06"))
            {
                return string.Format("ERROR: did not get '06' character. SendSerialByBytes(0x04) response {0}.", result);
            }

            return "File sent successfully to the SRAM";
        }

        /// <summary>
        /// Reads one SRAM buffer back. R is sent without waiting for a reply, then startReading
        /// collects the packets. After the last packet an ACK must be answered by EOT (0x04), and a
        /// final ACK closes the exchange. Returns null with result explaining the failure, or the
        /// data with result "File read successfully from SRAM".
        /// </summary>
        byte[] ReadFileFromSRAM(string address, string bufferSize, out string result)
        {
            SendOnlySerialByString(GenerateCommandReadData(address, bufferSize));
            EncoderBridge.DiscardInBuffer();
            EncoderBridge.DiscardOutBuffer();
            result = "";
            byte[] binaryRead = startReading(out result);
            if (result.StartsWith("Did not got response from the device"))
            {
                return null;
            }
            string notUsedString = "";
            byte[] answer = WriteReadSerial(new byte[] { 0x06 }, 1, out notUsedString);
            if (notUsedString.StartsWith("Did not got response from the device"))
            {
                result = notUsedString;
                return null;
            }
            else if (!(answer.SequenceEqual(new byte[] { 0x04 })))
            {
                result = "Did not get end of transmission";
                return null;
            }
            // GetString of 0x06 yields a one-character string that code page 1252 turns back into
            // the single byte 0x06.
            SendOnlySerialByString(encoding.GetString(new byte[] { 0x06 }));
            result = "File read successfully from SRAM";
            return binaryRead;
        }

        /// <summary>
        /// Starts the receive by sending 'C', then sends ACK for each further packet, expecting 133
        /// bytes per packet and keeping bytes 3 to 130. It stops once the total reaches the
        /// SbufferSize value; with "00008000" it collects 256 packets, 32768 bytes. Any reply not
        /// reported as "O.K." returns null with that text in result.
        /// </summary>
        byte[] startReading(out string result)
        {
            result = "";
            byte[] totalBufferRead = new byte[0];
            string notUsedString = "";
            byte[] bytesRead = WriteReadSerial(encoding.GetBytes('C'.ToString()), (128 + 3 + 2), out notUsedString);// 'them' need it to be C for 16bit CRC
            if (notUsedString != "O.K.")
            {
                result = notUsedString;
                return null;
            }
            //retrieving 128 bytes aligned in 3rd place in the array.
            //first 3 bytes indicate the protocol flag,packet #, and 255-(packet #). we don't need them
            byte[] dataBuffer = new byte[128];

            Array.Copy(bytesRead, 3, dataBuffer, 0, 128);

            totalBufferRead = totalBufferRead.Concat(dataBuffer).ToArray();

            while (totalBufferRead.Length < Convert.ToInt32(SbufferSize, 16))
            {
                //send ack to get next 128 bytes
                bytesRead = WriteReadSerial(new byte[] { 0x06 }, (128 + 3 + 2), out notUsedString);
                if (notUsedString != "O.K.")
                {
                    result = notUsedString;
                    return null;
                }
                //retrieving 128 bytes aligned in 3rd place in the array.
                dataBuffer = new byte[128];

                Array.Copy(bytesRead, 3, dataBuffer, 0, 128);

                totalBufferRead = totalBufferRead.Concat(dataBuffer).ToArray();
            }
            return totalBufferRead;
        }

        /// <summary>
        /// Starts the uploaded applet with the init command. ARGV0 and the mailbox are written, Go
        /// must be acknowledged with 0x06, and then the mailbox must read ffffffff and the status
        /// 0.
        /// </summary>
        string InitFlashApplet()
        {
            Thread.Sleep(TIMEOUT_MS);
            SendOnlySerialByString(GenerateCommandWriteInt(ARGV0Address, communicationType));
            Thread.Sleep(TIMEOUT_MS);
            SendOnlySerialByString(GenerateCommandWriteInt(mailboxAddress, appletCommandInit));
            Thread.Sleep(TIMEOUT_MS);
            EncoderBridge.DiscardInBuffer();
            EncoderBridge.DiscardOutBuffer();
            string result = SendSerialByString(GenerateCommandGo(appletAddress), 1);
            if (!result.StartsWith("06"))
                return "Did not get '06' character after 'Go' command";

            result = SendSerialByString(GenerateCommandReadInt(mailboxAddress), 4);
            if (result != "ffffffff")
                return "Did not finish the applet excecution";

            result = SendSerialByString(GenerateCommandReadInt(statusAddress), 4);
            if (result != appletCommandInit)
                return "Applet status is not equal to 0";

            // Both words are kept as returned, as reversed hex strings, for example "00008000" for
            // a 32768-byte buffer; the write and read-back steps parse them again.
            SbufferAddress = SendSerialByString(GenerateCommandReadInt(ARGV1Address), 4);
            SbufferSize = SendSerialByString(GenerateCommandReadInt(ARGV2Address), 4);

            return "flash applet initialized";
        }

        /// <summary>
        /// Writes the loaded user image to flash one SRAM buffer at a time. Up to SbufferSize/128
        /// packets are uploaded to the buffer, then the applet gets the write command with the
        /// buffer address, the byte count and the flash offset, followed by Go. Afterwards the
        /// mailbox must read fffffffd and the status 0, and ARGV0 holds the number of bytes
        /// written, which decides how far to advance.
        /// </summary>
        string SendUserFileIntoFlash()
        {
            // Only one missing mailbox answer is tolerated over the whole call: the flag is never
            // set back to true, so a second miss in any later buffer ends the method.
            bool needToRepeat = true;
            // Example: a size of "00008000" is 32768, so one buffer holds 256 packets.
            int SBufferSizeLength = Convert.ToInt32(SbufferSize, 16);
            string result = "";
            int argumentSubtraction = 0;
            while (fileToSendBytesList.Count > 0){
                List<byte[]> oneBuffer;
                if (fileToSendBytesList.Count >= SBufferSizeLength / 128)
                    oneBuffer = fileToSendBytesList.Take(SBufferSizeLength / 128).ToList();
                else
                    oneBuffer = fileToSendBytesList.Take(fileToSendBytesList.Count).ToList();
                // Byte count of this batch, sent as eight hex digits; 256 packets give 32768 and
                // "00008000".
                int length = oneBuffer.Count * 128;
                string size = length.ToString("X8");
                result = SendFileIntoSRAM(SbufferAddress, size, oneBuffer);
                if (result != "File sent successfully to the SRAM")
                    return result;
                // Write the data from SRAM into Flash
                while (true)
                {
                    SendOnlySerialByString(GenerateCommandWriteInt(mailboxAddress, appletCommandWrite));
                    SendOnlySerialByString(GenerateCommandWriteInt(ARGV0Address, SbufferAddress));
                    SendOnlySerialByString(GenerateCommandWriteInt(ARGV1Address, size));
                    // ARGV2 is the flash offset of this batch: the running sum of bytes the applet
                    // has reported written.
                    SendOnlySerialByString(GenerateCommandWriteInt(ARGV2Address, argumentSubtraction.ToString("X8")));
                    SendOnlySerialByString(GenerateCommandGo(appletAddress));//Letting the applet burn the file to the flash, we have to wait here 1.5 sec
                    Thread.Sleep(TIMEOUT_GO_WRITE);
                    EncoderBridge.DiscardInBuffer();
                    EncoderBridge.DiscardOutBuffer();
                    result = SendSerialByString(GenerateCommandReadInt(mailboxAddress), 4);
                    if (result.StartsWith("fffffffd"))
                        break;
                    else
                    {
                        if (needToRepeat)
                        {
                            needToRepeat = false;
                        }
                        else
                        {
                            return "Did not finish the applet excecution";
                        }
                    }
                }

                // See that the applet status is 0
                result = SendSerialByString(GenerateCommandReadInt(statusAddress), 4);
                if (result != appletCommandInit)
                    return "Applet status is not equal to 0";

                result = SendSerialByString(GenerateCommandReadInt(ARGV0Address), 4);
                UpdateStatus?.Invoke("Bytes wrote: " + result + Environment.NewLine);
                // n is the applet's byte count, and packets are dropped only in units of n/128; if
                // n covers fewer packets than were sent, the rest go out again in the next batch.
                // Example: with 700 packets and n = 32768 per pass, 256 are removed each time and
                // the offset grows by 32768. The third pass sends the remaining 188, and the loop
                // ends once n/128 is at least 188.
                int n = Convert.ToInt32(result, 16);
                //move to the next set of bytes
                if (fileToSendBytesList.Count <= n / 128)
                    break;// There is no more bytes to write
                fileToSendBytesList.RemoveRange(0, n / 128);
                argumentSubtraction += n;
            }
            return "user file sent successfully into the flash";
        }

        /// <summary>
        /// Reads the flash back into binaryImageRead. For each chunk of at most one buffer it gives
        /// the applet the read command, buffer address, chunk length and flash offset, waits,
        /// checks that the mailbox reads fffffffc and the status 0, then pulls the SRAM buffer over
        /// with ReadFileFromSRAM.
        /// </summary>
        string ReadUserFileFromFlash()
        {
            string result = "";
            binaryImageRead = new byte[0];
            int num = Convert.ToInt32(SbufferSize, 16);
            int size = binaryImageSent.Length;
            int substraction = 0;
            while (binaryImageRead.Length < binaryImageSent.Length)
            {
                // num1 is the number of bytes still to read, capped at one buffer; 70016 padded
                // bytes with a 32768-byte buffer give 32768, 32768 and then 4480.
                int num1 = Math.Min(size - substraction, num);
                SendOnlySerialByString(GenerateCommandWriteInt(mailboxAddress, appletCommandRead));
                SendOnlySerialByString(GenerateCommandWriteInt(ARGV0Address, SbufferAddress));
                SendOnlySerialByString(GenerateCommandWriteInt(ARGV1Address, num1.ToString("X8")));
                SendOnlySerialByString(GenerateCommandWriteInt(ARGV2Address, substraction.ToString("X8")));
                SendOnlySerialByString(GenerateCommandGo(appletAddress));//Letting the applet read the flash into the SRAM, we have to wait here 1.5 sec
                Thread.Sleep(TIMEOUT_GO_READ);
                EncoderBridge.DiscardInBuffer();
                EncoderBridge.DiscardOutBuffer();
                result = SendSerialByString(GenerateCommandReadInt(mailboxAddress), 4);
                if (result == null || !result.StartsWith("fffffffc"))
                    return "Did not finish the applet excecution";

                result = SendSerialByString(GenerateCommandReadInt(statusAddress), 4);
                if (result == null || !result.StartsWith(appletCommandInit))
                    return "Applet status is not equal to 0";

                string resultExtraVerification = "";
                // After the applet have executed we want to read the data from the SRAM
                byte[] oneBufferRead = ReadFileFromSRAM(SbufferAddress, SbufferSize, out resultExtraVerification);
                if (resultExtraVerification == null || resultExtraVerification != "File read successfully from SRAM")
                {
                    return resultExtraVerification;
                }
                //add buffer read to the rest that were read
                binaryImageRead = binaryImageRead.Concat(oneBufferRead).ToArray();
                substraction += num1;
                if (UpdateProgress != null)
                {
                    // show progress
                    progress += ((oneBufferRead.Length) * progessInterval);
                    UpdateProgress(((int)progress));
                }
                // Reports the running total as lowercase hex; 32768 shows as "8000".
                UpdateStatus?.Invoke("Bytes read: " + binaryImageRead.Length.ToString("x2") + Environment.NewLine);
            }
            // Drops the surplus from the last whole-buffer read (98304 cut to 70016 in the
            // example), so the length matches binaryImageSent for the compare.
            binaryImageRead = binaryImageRead.Take(binaryImageSent.Length).ToArray();
            return "User file read successfully from the flash";
        }

        /// <summary>
        /// Runs the applet's GPNVM command with both arguments set to 1. Go must be acknowledged
        /// with 0x06, and then, after a 100 ms pause, the mailbox must read fffffff9 and the status
        /// 0.
        /// </summary>
        string SetGPNVMBits()
        {
            SendOnlySerialByString(GenerateCommandWriteInt(mailboxAddress, appletCommandGPNVM));
            SendOnlySerialByString(GenerateCommandWriteInt(ARGV0Address, communicationType));
            SendOnlySerialByString(GenerateCommandWriteInt(ARGV1Address, communicationType));
            EncoderBridge.DiscardInBuffer();
            EncoderBridge.DiscardOutBuffer();
            string result = SendSerialByString(GenerateCommandGo(appletAddress), 1);
            Thread.Sleep(GPNVM_TIMEOUT);

            if (!result.StartsWith("06"))
                return "Did not get '06' character after 'Go' command";
            result = SendSerialByString(GenerateCommandReadInt(mailboxAddress), 4);
            if (result != "fffffff9")
                return "Did not finish the applet excecution";

            result = SendSerialByString(GenerateCommandReadInt(statusAddress), 4);
            if (result != appletCommandInit)
                return "Applet status is not equal to 0";
            return "GPNVM bits set successfully";
        }

        /// <summary>
        /// Loads both files only to learn their unpadded sizes, then sets one interval so that 2 x
        /// applet size + 2 x user size + 15 units make 100. Example: a 4096-byte applet and a
        /// 65536-byte image give 139279 units, about 0.000718 percent each. This overwrites the
        /// packet list and the sent image, so both files are loaded again before use.
        /// </summary>
        private void calcProgressValue(string flashFilePath, string userFilePath)
        {
            loadBinaryFile(flashFilePath);
            var flashFileSize = fileToSendSize;
            loadBinaryFile(userFilePath);
            var encoderFileSize = fileToSendSize;
            int size = 2 *flashFileSize + 2* encoderFileSize + 15;
            progessInterval = 100.0 / size;
        }

        /// <summary>
        /// Reports one step by prefix: a statusResult starting with successResult adds one interval
        /// and prints Success; otherwise it prints Failure with the text. Either way the current
        /// progress is passed to UpdateProgress.
        /// </summary>
        private bool UpdateProgressStatus(string statusResult, string successResult)
        {
            if (statusResult.StartsWith(successResult))
            {
                UpdateStatus?.Invoke("Success" + Environment.NewLine);
                progress += progessInterval;
                UpdateProgress?.Invoke(((int)progress));
                return true;
            }
            else
            {
                UpdateStatus?.Invoke("Failure " + statusResult + Environment.NewLine);
                UpdateProgress?.Invoke(((int)progress));
                return false;
            }
        }

        ///<summary> Reads a file in bin mode and retrive the content as a byte array. </summary>
        ///<param name = "binFilePath"> Required </param>
        ///<remaks> This method treats the file as binary and will read any kind of file. This method will not work for large files. If the file size is near or bigger than 2Gb then program may crash without any exception/error message. </remaks>
        public static byte[] ReadByteArrayFromBinFile(string binFilePath)
        {
            // Any exception, a missing file among them, is printed to the console and turned into
            // a null return, so null means the read failed.
            try
            {
                using (FileStream fileStream = new FileStream(binFilePath, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader binaryReader = new BinaryReader(fileStream))
                    {
                        return binaryReader.ReadBytes((int)fileStream.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs the whole update in sequence on the calling thread, with Thread.Sleep pauses
        /// throughout, and skips the remaining steps once a gating step fails. Each step's outcome
        /// goes to UpdateStatus, UpdateCompleted gets true only if the GPNVM step succeeds, and the
        /// bridge is disconnected at the end either way.
        /// </summary>
        public void UpgradeFirmware(NetCom.IEncoderBridge EncoderBridge, string flashFilePath, string userFilePath,
                                    NetCom.NanoMIC nanoMic, NetCom.IMIC_Communication parentConnection, bool IsPartialBurn = false, string lutFilePath = null)
        {
            if (lutFilePath != null && lutFilePath.Length > 0)
            {
                byte[] lutFile = ReadByteArrayFromBinFile(lutFilePath);
            }
            this.EncoderBridge = EncoderBridge;
            if (!this.EncoderBridge.isAlive())
            {
                this.EncoderBridge.Reconnect();
            }
            calcProgressValue(flashFilePath, userFilePath);
            string result = "";
            string requestResponse = "";
            int attemptIndex;

            if (!_burn_Without_NCP)
            {
                // Step 1 - switch to NCP
                UpdateStatus?.Invoke("Enter NCP mode: " + Environment.NewLine);
                // The do-while tests attemptIndex-- > 0 after each try, so starting at 5 it makes
                // up to six attempts, 200 ms apart.
                attemptIndex = 5;
                // Wait to make sure the device is done initializing
                do
                {
                    // Each reply is prepended to the earlier ones, so StartsWith tests the newest
                    // reply; the three-byte answer reads "a313b0" in reversed hex form.
                    requestResponse = SendSerialByBytes(new byte[] { 0xB0, 0x13, 0x58, 0x37, 0x25, 0x01, 0xE8 }, 3) + requestResponse;
                    if (requestResponse.StartsWith("a313b0"))
                    {
                        break;
                    }
                    Thread.Sleep(200);
                }
                while (attemptIndex-- > 0);

                // Only this handshake gates the next two commands, and their replies are reported
                // without stopping the update. If the handshake fails, both commands are skipped
                // and the update still goes on to the binary-mode step.
                if (UpdateProgressStatus(requestResponse, "a313b0"))
                {
                    UpdateStatus?.Invoke("NCP set permissions: ");
                    requestResponse = SendSerialByBytes(new byte[] { 0xB0, 0x11, 0x19, 0x09, 0x04, 0x03, 0xB6 }, 4);
                    UpdateProgressStatus(requestResponse, "a20311b0");

                    UpdateStatus?.Invoke("Changing mode to Sam-ba: ");
                    // Sent with a read count of 0, which uses the bridge overload without an
                    // expected length; one resend is made if the reply is not exactly "ac1cb0".
                    requestResponse = SendSerialByBytes(new byte[] { 0xB0, 0x1C, 0x01, 0x02, 0x03, 0x04, 0xA8 }, 0);
                    if (requestResponse != "ac1cb0") { requestResponse = SendSerialByBytes(new byte[] { 0xB0, 0x1C, 0x01, 0x02, 0x03, 0x04, 0xA8 }, 0); }
                    UpdateProgressStatus(requestResponse, "ac1cb0");
                    Thread.Sleep(500);
                }
            }   // end if we do not burn without NCP enabled
            else
            {
                UpdateStatus?.Invoke("Bypass \"Enter NCP mode\": " + Environment.NewLine);
            }

            // Step 2 - switch to Sam-ba
            UpdateStatus?.Invoke("Changing mode to binary: ");
            // Starting at 8, this loop makes up to nine "N#" attempts, 700 ms apart; the newest
            // two-byte reply must read "0d0a" in reversed hex form.
            attemptIndex = 8;
            do
            {
                requestResponse = SendSerialByString("N" + "#", 2) + requestResponse;
                if (requestResponse.StartsWith("0d0a"))
                {
                    break;
                }
                Thread.Sleep(700);
            }
            while (attemptIndex-- > 0);
            // 9 - attemptIndex gives k when the k-th attempt succeeds, since the break skips that
            // attempt's decrement.
            UpdateStatus?.Invoke("Num of Attemps: " + (9 - attemptIndex).ToString() + " ");

            if (UpdateProgressStatus(requestResponse, "0d0a"))
            {
                UpdateStatus?.Invoke("Reading chip ID: ");
                // The word's reversed hex string is matched by prefix against the five accepted
                // chip IDs; anything else ends the update with a Failure message.
                requestResponse = SendSerialByString(GenerateCommandReadInt(chipIDAddress), 4);

                // Check if chip is correct
                if (requestResponse.StartsWith(chipID_289b09e0) ||
                    requestResponse.StartsWith(chipID_289b09e1) ||
                    requestResponse.StartsWith(chipID_289b09e2) ||
                    requestResponse.StartsWith(chipID_289b09e3) ||
                    requestResponse.StartsWith(chipID_289c0ae1)
                    )
                {
                    result = "Success" + Environment.NewLine;
                    progress += progessInterval;
                }
                else if (requestResponse == "Did not got response from the device" || requestResponse == "Got some unexpected bytes from the COM port")
                {
                    result = "Failure" + Environment.NewLine;
                    result += requestResponse + Environment.NewLine;
                }
                else
                {
                    result = "Failure" + Environment.NewLine;
                    result += "Got unexpeced chip ID: " + requestResponse + "Maybe it is another device" + Environment.NewLine;
                }
                UpdateStatus?.Invoke(result);
                UpdateProgress?.Invoke(((int)progress));
                // From here each step runs only if the previous one reported success, so the
                // nesting below is the sequence: load the applet, upload it, initialise it, load
                // the image, write flash, read back, compare, set GPNVM.
                if (!result.StartsWith("Failure" + Environment.NewLine))
                {
                    UpdateStatus?.Invoke("Loading flash applet: ");
                    requestResponse = loadBinaryFile(flashFilePath);
                    if (UpdateProgressStatus(requestResponse, "file loaded successfuly"))
                    {
                        UpdateStatus?.Invoke("Sending flash applet into SRAM: ");
                        // The applet goes to appletAddress with its unpadded length as the S size,
                        // while the packets carry the padded data.
                        requestResponse = SendFileIntoSRAM(appletAddress, fileToSendSize.ToString("X8"), fileToSendBytesList);
                        if (UpdateProgressStatus(requestResponse, "File sent successfully to the SRAM"))
                        {
                            UpdateStatus?.Invoke("Initializing flash applet: ");
                            requestResponse = InitFlashApplet();
                            if (UpdateProgressStatus(requestResponse, "flash applet initialized"))
                            {
                                UpdateStatus?.Invoke("Loading encoder file: ");
                                // Sends the user code file to the flash
                                int indexFrom = IsPartialBurn ? 65536 : 0; // The amount of memory designated for the flash applet 
                                // With IsPartialBurn set, only the first 65536 bytes of the user
                                // file are loaded, and a shorter file yields the read-error text;
                                // otherwise the whole file is loaded.
                                requestResponse = loadBinaryFile(userFilePath, indexFrom);
                                if (UpdateProgressStatus(requestResponse, "file loaded successfuly"))
                                {
                                    UpdateStatus?.Invoke("Sending encoder file into flash: " + Environment.NewLine);
                                    requestResponse = SendUserFileIntoFlash();
                                    if (UpdateProgressStatus(requestResponse, "user file sent successfully into the flash"))
                                    {
                                        UpdateStatus?.Invoke("Reading user file from flash: " + Environment.NewLine);
                                        requestResponse = ReadUserFileFromFlash();
                                        if (UpdateProgressStatus(requestResponse, "User file read successfully from the flash"))
                                        {
                                            UpdateStatus?.Invoke("Comparing Sent & Read user file: ");
                                            // Compares the padded image that was sent with the
                                            // read-back image, which ReadUserFileFromFlash has
                                            // already cut to the same length.
                                            if (binaryImageRead.SequenceEqual(binaryImageSent))
                                            {
                                                result = "Success" + Environment.NewLine;
                                                progress += progessInterval;
                                            }
                                            else
                                            {
                                                result = "Failure" + Environment.NewLine;
                                            }
                                            UpdateStatus?.Invoke(result);
                                            UpdateProgress?.Invoke(((int)progress));
                                            if (!result.StartsWith("Failure" + Environment.NewLine))
                                            {
                                                UpdateStatus?.Invoke("Setting GPNVM bits: ");
                                                // Up to five GPNVM attempts; attempt reaches 5 only
                                                // when all of them fail, and result then lacks the
                                                // "Complete" prefix.
                                                int attempt = 0;
                                                do
                                                {
                                                    requestResponse = SetGPNVMBits();
                                                    if (UpdateProgressStatus(requestResponse, "GPNVM bits set successfully"))
                                                    {
                                                        break;
                                                    }
                                                    attempt += 1;
                                                } while (attempt < 5);
                                                if (attempt == 5)
                                                {
                                                    result = "Failure";
                                                }
                                                else
                                                {
                                                    result = "Complete." + Environment.NewLine + "Reboot the Encoder.";
                                                    UpdateStatus?.Invoke(result);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Only the "Complete." text set after a successful GPNVM step counts as success; any
            // other value, including a "Success" left by the chip ID or compare step, reports
            // failure.
            if (!(result.StartsWith("Complete")))
            {
                UpdateCompleted?.Invoke(false);
            }
            else
            {
                UpdateCompleted?.Invoke(true);
            }
            // The bridge is disconnected on success and failure alike, followed by a one-second
            // pause before returning.
            EncoderBridge.Disconnect();
            Thread.Sleep(1000);
        }

        /// <summary>
        /// Shows an informational message box owned by the first visible form, moving onto that
        /// form's UI thread if needed. The owner is made topmost and brought to the front for the
        /// dialog, then its TopMost value is restored; with no visible form, an unowned box is
        /// shown.
        /// </summary>
        private void ShowModalMessageBox(string text, string caption)
        {
            Form activeForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);

            if (activeForm != null)
            {
                // Ensure we're operating on the UI thread and with Form context
                if (activeForm.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has shown and closed the dialog, and this
                    // call then returns without showing a second one.
                    activeForm.Invoke(new Action(() => ShowModalMessageBox(text, caption)));
                    return;
                }

                // Temporarily force the owner in front
                bool originalTopMost = activeForm.TopMost;
                activeForm.TopMost = true;
                activeForm.BringToFront();

                // Show this instance's MessageBox manually
                MessageBox.Show(activeForm, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Restore the form's TopMost state after dialog closes
                activeForm.TopMost = originalTopMost;
            }
            else
            {
                // Fall back to a generic MessageBox in case no forms are visible
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
