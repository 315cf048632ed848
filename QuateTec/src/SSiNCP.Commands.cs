/*
 * Sends short request packets to a device over encoderBridge and decodes its replies, with one
 * public method per command. Most commands follow the same pattern. They clear the shared
 * TransmitBuffer and ReceiveBuffer and discard pending port bytes. They then fill two leading
 * bytes, any arguments and a trailing checksum, and send through SendWithResponse. Finally they
 * check the reply's length, ParseResponse result and checksum before reading fields. Most
 * checksums are the XOR of every preceding byte, a few come from Buffer_Checksum, and multi-byte
 * fields arrive most-significant byte first. Because both buffers are instance state, overlapping
 * calls on one instance would overwrite each other's data. Some commands also update cached state
 * such as currentMode, bITErrorMaskEnabled and the error-flag fields, or reload everything through
 * SetAllProperties or QR__Read_All_Properties.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NetCom;

namespace QuateTec
{
    public partial class SSiNCP
    {
        /// <summary>
        /// Sends a three-byte request and expects a seven-byte reply whose bytes 2–3 and 4–5 hold
        /// two signed 16-bit values, most-significant byte first. Returns false, with both outputs
        /// left at -1, on a short reply, a ParseResponse rejection, a checksum mismatch or any
        /// exception except USBDisconnectedException, which is rethrown to the caller.
        /// </summary>
        public bool ReadAnalogChannels(out int Sine, out int Cosine)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            Sine = -1;
            Cosine = -1;

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x03;
            // The checksum is the XOR of the preceding bytes: 0xB0 ^ 0x03 = 0xB3.
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                // The first argument is the number of request bytes filled above, and the second
                // is the reply length checked on the next line.
                int n = SendWithResponse(3, 7, 50, 150);
                if (n == 7 && ParseResponse(n))
                {
                    // The reply checksum is the XOR of bytes 0–5, so changing any single one of
                    // those bytes makes it differ.
                    if (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
                    {
                        // BitConverter reads the two bytes in host order and NetworkToHostOrder
                        // swaps them on a little-endian host, so bytes 0x01 0x2C give 300 and 0xFF
                        // 0xFE give -2; the short result is then sign-extended into the int.
                        Sine = IPAddress.NetworkToHostOrder((short)BitConverter.ToInt16(ReceiveBuffer, 2));
                        Cosine = IPAddress.NetworkToHostOrder((short)BitConverter.ToInt16(ReceiveBuffer, 4));
                        return true;
                    }
                }
            }
            catch (USBDisconnectedException projectError)
            {
                throw projectError;
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Requests a five-byte reply whose bytes 2–3 hold a signed big-endian value returned in
        /// Index. Unlike ReadAnalogChannels, every exception, USBDisconnectedException included, is
        /// turned into false, and Index stays -1 on any failure.
        /// </summary>
        public bool NMAlgorithm(out int Index)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            Index = -1;

            // The FineOnly check comes after the buffer clearing, so even a refused call discards
            // pending port data before returning false without sending.
            if (aPMode == APMode.FineOnly)
            {
                return false;
            }

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x04;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                // The last argument sits where ServiceMode passes its maximum response latency;
                // 1600 here is well above the 450 used by the mode-change commands.
                int n = SendWithResponse(3, 5, 100, 1600);
                if (n == 5 && ParseResponse(n))
                {
                    if (ReceiveBuffer[4] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3]))
                    {
                        Index = IPAddress.NetworkToHostOrder((short)BitConverter.ToInt16(ReceiveBuffer, 2));
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Switches the device mode and records "Coarse" in currentMode only after a three-byte
        /// reply passes ParseResponse and the XOR check. That way currentMode follows the last
        /// acknowledged switch rather than the last request. Returns false without sending when
        /// aPMode is FineOnly.
        /// </summary>
        public bool ChangeToCoarse()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            if (aPMode == APMode.FineOnly)
            {
                return false;
            }

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x05;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 3, 100, 450);
                if (n == 3 && ParseResponse(n))
                {
                    // A three-byte acknowledgement carries only the two leading bytes and their
                    // XOR.
                    if (ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]))
                    {
                        currentMode = "Coarse";
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Same exchange as ChangeToCoarse with a different second byte; on an acknowledged reply
        /// currentMode becomes "Fine". The FineOnly guard refuses this request too, so no mode
        /// command is sent in that mode.
        /// </summary>
        public bool ChangeToFine()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            if (aPMode == APMode.FineOnly)
            {
                return false;
            }

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x06;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 3, 100, 450);
                if (n == 3 && ParseResponse(n))
                {
                    if (ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]))
                    {
                        currentMode = "Fine";
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Same exchange as ChangeToCoarse, with two guards checked in order: triSpeedMode must be
        /// set, then aPMode must not be FineOnly. Either failing returns false without sending. On
        /// an acknowledged reply currentMode becomes "Medium".
        /// </summary>
        public bool ChangeToMedium()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            if (!triSpeedMode)
            {
                return false;
            }



            if (aPMode == APMode.FineOnly)
            {
                return false;
            }



            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x07;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 3, 100, 450);
                if (n == 3 && ParseResponse(n))
                {
                    if (ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]))
                    {
                        currentMode = "Medium";
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Sends a four-byte request and reports the outcome through CommandStatus, StatusMessage
        /// and ErrorFlags as well as the return value. The bool is true both for a valid reply and
        /// for an error reply, so CommandStatus tells them apart. It is false for exceptions,
        /// invalid replies and the unclassified case.
        /// </summary>
        public bool SpecialSoftwareReset_Only_QQQQQ(
            out CommandStatus CommandStatus,
            out string StatusMessage,
            out uint ErrorFlags)
        {
            CommandStatus = CommandStatus.Undefined;
            ErrorFlags = 0U;
            StatusMessage = null;

            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            byte lengthOfTransmittedPacket = 4;

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x09;

            // The argument byte is 1 when _FW_3_8_5_Functionality__Supported is false and 0 when
            // it is true.
            TransmitBuffer[2] = (byte)(!_FW_3_8_5_Functionality__Supported ? 1 : 0);

            // The checksum covers the three bytes before the checksum slot at index 3.
            TransmitBuffer[lengthOfTransmittedPacket - 1] = Functions.Buffer_Checksum(TransmitBuffer, (uint)(lengthOfTransmittedPacket - 1));

            int numberOfExpectedBytes = 3;
            int initialResponseTimeout = 50;
            int interBytesTimeout = 90;

            int numberOfBytesReceived;
            try
            {
                // Unlike most commands here, this one calls encoderBridge.SendWithResponse
                // directly, passing both buffers and the two timeouts itself.
                numberOfBytesReceived = encoderBridge.SendWithResponse(TransmitBuffer, (int)lengthOfTransmittedPacket, ReceiveBuffer, initialResponseTimeout, interBytesTimeout, numberOfExpectedBytes);
            }
            catch (USBDisconnectedException ex)
            {
                // Each exception path returns false before numberOfBytesReceived is used, so the
                // code below always has a received count.
                CommandStatus = CommandStatus.USBDisconnectedException;
                StatusMessage = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                CommandStatus = CommandStatus.Excepted;
                StatusMessage = ex.Message;
                return false;
            }
            finally
            {
                // The finally block discards the port buffers whether the exchange succeeded or
                // threw, so nothing from this exchange is left for the next command.
                encoderBridge.DiscardInBuffer();
                encoderBridge.DiscardOutBuffer();
            }

            // For firmware whose whole-number part is 6, an exact B0 09 B9 prefix (B9 being 0xB0 ^
            // 0x09) is accepted at once. CommandStatus then stays Undefined and ErrorFlags stays
            // 0.
            if (((int)this.firmwareVersion) == 6
                && (numberOfBytesReceived >= 3)
                && (ReceiveBuffer[0] == 0xB0)
                && (ReceiveBuffer[1] == 0x09)
                && (ReceiveBuffer[2] == 0xB9)
                )
            {
                return true;
            }

            byte code = 9;
            uint numberOfResponseBytesExpected = (uint)numberOfExpectedBytes;
            // ParseResponse__RALROTRA classifies the reply and fills ErrorFlags; its three flags
            // are tested in the order below, so the first true flag decides the result.
            ParseResponse__RALROTRA(code, numberOfResponseBytesExpected, numberOfBytesReceived,
                out bool responseIsValid,
                out bool errorResponseReceived,
                out ErrorFlags,
                out bool invalidResponse,
                out string invalidResponseString);

            if (responseIsValid)
            {
                CommandStatus = CommandStatus.Succeed;
                return true;
            }

            if (errorResponseReceived)
            {
                CommandStatus = CommandStatus.EE_response;
                StatusMessage = $"error flags {ErrorFlags}";
                // An error reply still counts as a completed exchange and returns true, with the
                // flags shown in decimal in StatusMessage.
                return true;
            }

            if (invalidResponse)
            {
                CommandStatus = CommandStatus.InvalidResponse;
                StatusMessage = "Invalid response " + invalidResponseString;
                return false;
            }

            // Reached only when none of the three flags is set; a modal box is shown and false is
            // returned with CommandStatus still Undefined.
            MessageBox.Show($"{nameof(SpecialSoftwareReset_Only_QQQQQ)}()", "DEBUG TRAP");
            return false;
        }




        /// <summary>
        /// Sends a four-byte request carrying Value. The two BIT error-mask options take a separate
        /// path that skips ParseResponse and the checksum, treats a timeout as success and records
        /// the mask state in bITErrorMaskEnabled. Every other option needs a reply that passes
        /// ParseResponse and the XOR check, after which SetAllProperties reloads the cached
        /// properties.
        /// </summary>
        public bool ServiceMode(ServiceModeOptions Value)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x10;
            TransmitBuffer[2] = (byte)Value;
            // With a Value byte of 0x01 the checksum would be 0xB0 ^ 0x10 ^ 0x01 = 0xA1.
            TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);



            // Saving offsets and LANLEBEX to backup memory is allowed 4000 ms instead of 1000 ms.
            var maxResponseLatency = ServiceModeOptions.SaveOffsetsAndLANLEBEXToBackUpMemory == Value ? 4000 : 1000;



            if ((ServiceModeOptions.BITErrorMaskDisable == Value) || (ServiceModeOptions.BITErrorMaskEnable == Value))
            {
                try
                {
                    // Only the reply length is checked here: any count other than 3 fails, while a
                    // TimeoutException falls through and counts as success.
                    var b = SendWithResponse(4, 3, 100, maxResponseLatency);
                    if (b != 3)
                    {
                        return false;
                    }
                }
                catch (TimeoutException)
                {
                }
                catch (Exception)
                {
                    return false;
                }

                // BIT error mask
                this.encoderBridge.DiscardInBuffer();

                this.encoderBridge.DiscardOutBuffer();

                // The mask state is recorded only when the exchange did not fail, so the cached
                // value follows acknowledged or timed-out requests.
                bITErrorMaskEnabled = (ServiceModeOptions.BITErrorMaskEnable == Value);

                return true;
            }

            try
            {
                var n = SendWithResponse(4, 3, 500, maxResponseLatency);
                if (!ParseResponse(n))
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            // The first three reply bytes are checked without testing the count again, relying on
            // ParseResponse(n) having accepted the reply.
            byte checksum = (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]);
            if (ReceiveBuffer[2] == checksum)
            {
                this.encoderBridge.DiscardInBuffer();

                this.encoderBridge.DiscardOutBuffer();

                SetAllProperties();

                return true;
            }

            return false;
        }


        /// <summary>
        /// Sends a seven-byte request with three fixed bytes and PermissionLevel. It succeeds when
        /// a four-byte reply echoes the level in byte 2, followed by the XOR of bytes 0–2. With
        /// OnlySendRequest it returns true right after sending without inspecting the reply, and a
        /// TimeoutException also returns true.
        /// </summary>
        public bool SetPermissionLevel(byte PermissionLevel, bool OnlySendRequest = false)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x11;
            // Bytes 2–4 are the same for every level; only byte 5 varies.
            TransmitBuffer[2] = 0x19;
            TransmitBuffer[3] = 0x09;
            TransmitBuffer[4] = 0x04;
            TransmitBuffer[5] = PermissionLevel;
            TransmitBuffer[6] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2] ^ TransmitBuffer[3] ^ TransmitBuffer[4] ^ TransmitBuffer[5]);

            int n = 0;
            try
            {
                n = SendWithResponse(7, 4, 500, 100);

                if (OnlySendRequest)
                {
                    return true;
                }
                // A ParseResponse rejection clears doISampleThisEncoder but does not end the
                // method; the final length, echo and checksum test still decides the result.
                if (!ParseResponse(n))
                {
                    doISampleThisEncoder = false;
                }
            }
            catch (TimeoutException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }


            // For level 3 a reply B0 11 03 A2 passes, since 0xB0 ^ 0x11 ^ 0x03 = 0xA2.
            if (
                (n == 4)
                && (ReceiveBuffer[2] == PermissionLevel)
                && (ReceiveBuffer[3] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2]))
                )
            {
                return true;
            }

            return false;
        }




        /// <summary>
        /// Repeats a seven-byte request until a recognised reply arrives or maxTimeToTry runs out.
        /// A TimeoutException only starts the next attempt, while any other exception or running
        /// out of time returns false. A reply containing the acknowledgement sequence returns true,
        /// after a follow-up sequence when it ends in a B0 EE frame. A reply holding a well-formed
        /// six-byte B0 EE frame is parsed as an error description and also returns true.
        /// </summary>
        public bool EnterNCPMode(TimeSpan maxTimeToTry)
        {
            // The port buffers are discarded inside the loop rather than here, so every attempt
            // starts with empty port buffers.
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x13;
            TransmitBuffer[2] = (byte)'X';
            TransmitBuffer[3] = (byte)'7';
            TransmitBuffer[4] = 0x25;
            TransmitBuffer[5] = 0x01;
            TransmitBuffer[6] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2] ^ TransmitBuffer[3] ^ TransmitBuffer[4] ^ TransmitBuffer[5]);

            var sw = Stopwatch.StartNew();
            int i = -1;
            // Elapsed time is checked only before an attempt, so the last attempt may start just
            // before the deadline and run past it.
            while (sw.Elapsed <= maxTimeToTry)
            {
                encoderBridge.DiscardInBuffer();

                encoderBridge.DiscardOutBuffer();

                // The counter only decides whether to pause: the first attempt is sent at once and
                // each later one after 200 ms.
                i = checked(i + 1);
                if (i > 0)
                {
                    Thread.Sleep(200);
                }



                int n = 0;
                try
                {
                    // The expected count of 1024 is far above any frame length used here; the
                    // checks below look only at the first n bytes.
                    n = SendWithResponse(7, 1024, 100, 600);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch
                {


                    return false;
                }



                if (n != 0 && n >= 3)
                {
                    // BitConverter.ToString renders the bytes as upper-case hex pairs joined by
                    // hyphens, e.g. B0-13-A3, so a frame can be matched as a substring anywhere in
                    // the reply.
                    string receiveBufferString = BitConverter.ToString(ReceiveBuffer, 0, n);

                    if (receiveBufferString.Contains("B0-13-A3"))
                    {
                        // An ending of B0-EE-5E, where 5E is 0xB0 ^ 0xEE, is a three-byte frame
                        // with the same leading pair as the error frames scanned below; only then
                        // does the follow-up sequence run.
                        if (receiveBufferString.EndsWith("B0-EE-5E"))
                        {
                            bool onlySendRequest = true;
                            // The requests that take onlySendRequest are sent without waiting for
                            // a checked reply, and each is followed by a 100 ms pause.
                            SetPermissionLevel(3, onlySendRequest);
                            Thread.Sleep(100);
                            ServiceMode(ServiceModeOptions.BITErrorMaskEnable);
                            ReadErrorAndUpdateTheErrorFlagsProperty();
                            // The 0x10 bit is cleared from all three error-flag fields only when
                            // the refreshed ErrorFlags__Occured_LastTime has it set. uint.MaxValue
                            // - 0x10 is 0xFFFFFFEF, a mask that keeps every other bit.
                            uint error_sent_during_go_to_serviceMode = 0x10;
                            if ((ErrorFlags__Occured_LastTime & error_sent_during_go_to_serviceMode) == error_sent_during_go_to_serviceMode)
                            {
                                errorFlags &= (uint.MaxValue - error_sent_during_go_to_serviceMode);
                                errorFlags__Occured_FromBegin &= (uint.MaxValue - error_sent_during_go_to_serviceMode);
                                errorFlags__Occured_LastTime &= (uint.MaxValue - error_sent_during_go_to_serviceMode);
                            }
                            ResetError(onlySendRequest);
                            Thread.Sleep(100);
                        }
                        // True is returned once the acknowledgement is seen, whether or not the
                        // follow-up sequence ran.
                        return true;
                    }
                    else if (n >= 6)
                    {
                        // Every start position of a six-byte frame is tried: with n = 8, j runs 0,
                        // 1, 2 and the last window ends at index 7.
                        for (int j = 0; j <= checked(n - 6); j = checked(j + 1))
                        {
                            // A candidate frame is B0 EE, then three data bytes, then the XOR of
                            // those five bytes.
                            byte b = (byte)(ReceiveBuffer[j] ^ ReceiveBuffer[j + 1] ^ ReceiveBuffer[j + 2] ^ ReceiveBuffer[j + 3] ^ ReceiveBuffer[j + 4]);
                            if (checked(
                                    ReceiveBuffer[j] == 0xB0 &&
                                    ReceiveBuffer[j + 1] == 0xEE &&
                                    ReceiveBuffer[j + 5] == b
                                ))
                            {
                                Parse_ErrorResponse(ReceiveBuffer[j + 2], ReceiveBuffer[j + 3], ReceiveBuffer[j + 4]);
                                // The flag is set only on this path, not for the three-byte frame
                                // handled above.
                                this._is_ErrorResponse_Contains_ErrorDescription = true;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }




        /// <summary>
        /// Sends a three-byte request. A three-byte reply that passes ParseResponse and the XOR
        /// check makes SetAllProperties reload every cached property before returning true. Any
        /// other reply or exception returns false.
        /// </summary>
        public bool RestoreFactoryDefaults()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x14;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 3, 100, 400);
                if (!ParseResponse(n))
                {
                    return false;
                }

                if (n == 3)
                {
                    if (ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]))
                    {
                        SetAllProperties();
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// Reads two unsigned 16-bit counts from a seven-byte reply: bytes 2–3 as Vref and 4–5 as
        /// Vcc, both most-significant byte first. They are returned as doubles without scaling, and
        /// -1.0 in both means the read failed.
        /// </summary>
        public bool ReadVrefAndVcc(out double Vref, out double Vcc)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            Vref = -1.0;
            Vcc = -1.0;

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x1A;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 7, 100, 200);
                if (!ParseResponse(n))
                {
                    return false;
                }
                if (n == 7)
                {
                    if (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
                    {
                        // Array.Reverse swaps the two bytes inside ReceiveBuffer before
                        // BitConverter reads them, so on a little-endian host bytes 0x0C 0xE4
                        // become 3300. The buffer keeps the swapped order afterwards.
                        Array.Reverse(ReceiveBuffer, 2, 2);
                        var vRef_uint = BitConverter.ToUInt16(ReceiveBuffer, 2);
                        Vref = (double)(vRef_uint);

                        Array.Reverse(ReceiveBuffer, 4, 2);
                        var vCC_uint = BitConverter.ToUInt16(ReceiveBuffer, 4);
                        Vcc = (double)(vCC_uint);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }




        /// <summary>
        /// The acknowledgement is a three-byte reply carrying the XOR of its first two bytes. A bad
        /// length or checksum, or any exception, shows a message box before returning false; a
        /// ParseResponse rejection returns false without one.
        /// </summary>
        public bool EnterBurningMode()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x1C;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 3, 100, 100);
                if (!ParseResponse(n))
                {
                    return false;
                }
                if (n != 3 || ReceiveBuffer[2] != (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]))
                {
                    MessageBox.Show("Wrong responce checksum", "NCP: Set HW to update mode");

                    return false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Reading request failed", "NCP: Set HW to update mode");

                return false;
            }

            return true;
        }




        /// <summary>
        /// Uses one of two exchanges chosen by FirmwareVersion. For exactly 3.7 the request is sent
        /// twice with a long wait, only the second reply is checked and ParseResponse is not used.
        /// Other versions send once, require ParseResponse and show a message box for each failure.
        /// </summary>
        public bool CleanEEPROM()
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            string testStepInfo = "NCP: Clean EEPROM";

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x1F;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            // This is an exact double comparison: it matches only when FirmwareVersion holds the
            // same double as the literal 3.7.
            if (FirmwareVersion == 3.7)
            {
                try
                {
                    int n = 0;
                    try
                    {
                        // Exceptions from the first send are swallowed; the finally block always
                        // sends again and its count replaces n, so only the second reply is
                        // checked.
                        n = SendWithResponse(3, 3, 100, 10000);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        n = SendWithResponse(3, 3, 100, 10000);
                    }

                    if (n != 3 || !(ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1])))
                    {


                        MessageBox.Show("Wrong responce checksum", testStepInfo);

                        return false;
                    }
                }
                catch (Exception)
                {
                    // An exception from the second send lands here and returns false without a
                    // message box.
                    return false;
                }

                return true;
            }



            try
            {
                var n = SendWithResponse(3, 3, 100, 1000);
                if (!ParseResponse(n))
                {


                    MessageBox.Show("Reading request failed", testStepInfo);

                    return false;
                }

                if (n != 3 || !(ReceiveBuffer[2] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1])))
                {


                    MessageBox.Show("Wrong responce checksum", testStepInfo);

                    return false;
                }

            }
            catch (Exception)
            {

                MessageBox.Show("Reading request failed", testStepInfo);

                return false;
            }

            return true;
        }




        /// <summary>
        /// Channel and Action must each be 0, 1 or 2. Other values, firmware below 3.7, and 3.7
        /// with a revision under 37 all show a message box and return false without sending. The
        /// acknowledgement must echo the request's first two bytes and carry their XOR.
        /// </summary>
        public bool Potentiometer_ChangeAnalogAmplitude(byte Channel, byte Action)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            if ((Channel != 0 && Channel != 1 && Channel != 2) || (Action != 0 && Action != 1 && Action != 2))
            {
                MessageBox.Show($"Illegal input parameters in function Potentiometer_ChangeAnalogAmplitude({Channel}, {Action})");
                return false;
            }

            if (firmwareVersion < 3.7)
            {
                MessageBox.Show("Call Potentiometer_ChangeAnalogAmplitude() for pre- 3.7 FW", "DEBUG TRAP");
                return false;
            }

            if ((3.7 == firmwareVersion) && (firmwareRevision < 37))
            {
                MessageBox.Show($"Function Potentiometer_ChangeAnalogAmplitude() does not support in FW {firmwareVersion}.{firmwareRevision}");
                return false;
            }


            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x21;
            TransmitBuffer[2] = Channel;
            TransmitBuffer[3] = Action;
            TransmitBuffer[4] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2] ^ TransmitBuffer[3]);



            try
            {
                int n = SendWithResponse(5, 3, 100, 100);
                if (!ParseResponse(n))
                {
                    return false;
                }

                var checksum = (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1]);
                // Comparing bytes 0 and 1 with the request rejects a reply whose leading bytes
                // differ from those just sent, even if its checksum is consistent.
                if (ReceiveBuffer[0] != TransmitBuffer[0] || ReceiveBuffer[1] != TransmitBuffer[1] || ReceiveBuffer[2] != checksum)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// Reads a signed 16-bit value from bytes 2–3 of a five-byte reply, most-significant byte
        /// first, into Themperature as a raw count. Themperature is a ref argument written only on
        /// success, so on failure it keeps the caller's value.
        /// </summary>
        public bool ReadTemperature(ref double Themperature)
        {
            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x22;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 5, 100, 50);
                if (!ParseResponse(n))
                {
                    return false;
                }
                if (n != 5)
                {
                    return false;
                }



                // After the in-place byte swap, bytes 0xFF 0xF6 read as -10 on a little-endian
                // host.
                Array.Reverse(ReceiveBuffer, 2, 2);
                short num = BitConverter.ToInt16(ReceiveBuffer, 2);
                Themperature = num;


                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }




        /// <summary>
        /// Decides support from firmwareVersion and firmwareRevision, first by the version's
        /// whole-number part and then, for 4.x and 6.x, by finer checks. Versions with no matching
        /// case throw instead of returning false.
        /// </summary>
        public bool is_ReadTemperature_Supported_InThisFWversion()
        {
            // The int cast truncates, so 4.3 lands in case 4 and 6.2 in case 6; whole parts of 8,
            // above 9, or below 3 reach the default and throw.
            switch ((int)firmwareVersion)
            {
                case 3:
                    {
                        return false;
                    }
                case 4:
                    {
                        switch (firmwareVersion)
                        {
                            case 4.0:
                            case 4.1: { return true; }
                            // For 4.2 the revision must be 2 or more and for 4.3 it must be 6 or
                            // more; a 4.x version not listed, such as 4.8, throws.
                            case 4.2: { return 1 < firmwareRevision; }
                            case 4.3: { return 5 < firmwareRevision; }
                            case 4.4:
                            case 4.5:
                            case 4.6:
                            case 4.7: { return true; }
                            default: { throw new Exception($"SSiNCP: non-supported FW {firmwareVersion:N1}.{firmwareRevision} in the function {nameof(is_ReadTemperature_Supported_InThisFWversion)}()"); }
                        }
                    }
                case 5:
                    {
                        return false;
                    }
                case 6:
                    {
                        // Version 6.0 needs revision 906 or later, while any 6.x above 6.0 is
                        // supported regardless of revision.
                        return ((6.0 == firmwareVersion) && (906 <= firmwareRevision))
                            || (6.0 < firmwareVersion);
                    }
                case 7: { return false; }
                case 9: { return false; }
                default: { throw new Exception($"SSiNCP: non-supported FW {firmwareVersion:N1}.{firmwareRevision} in the function {nameof(is_ReadTemperature_Supported_InThisFWversion)}()"); }
            }
        }




        /// <summary>
        /// Returns null without sending when firmwareVersion is 4.0 or above or when
        /// _FW_3_8_5_Functionality__Supported is false. It also returns null on any failed or
        /// unverified reply. Otherwise the version is a 32-bit value taken from bytes 2–5 of a
        /// seven-byte reply.
        /// </summary>
        public int? Get__CPLD_version()
        {
            if (firmwareVersion >= 4.0)
            {
                return null;
            }

            {
                if (!_FW_3_8_5_Functionality__Supported)
                {
                    return null;
                }
            }

            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x23;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);



            try
            {
                int n = SendWithResponse(3, 7, 100, 50);
                if (!ParseResponse(n))
                {
                    return null;
                }



                // Buffer_Checksum covers bytes 0–5, and the reply must also echo the request's
                // first two bytes.
                byte b = Buffer_Checksum(ReceiveBuffer, 6U);
                if (ReceiveBuffer[6] != b || ReceiveBuffer[0] != TransmitBuffer[0] || ReceiveBuffer[1] != TransmitBuffer[1])
                {
                    return null;
                }



                byte b1 = ReceiveBuffer[2];
                byte b2 = ReceiveBuffer[3];
                byte b3 = ReceiveBuffer[4];
                byte b4 = ReceiveBuffer[5];

                // Bytes are combined most-significant first, so 01 02 03 04 gives 0x01020304; a
                // first byte of 0x80 or above gives a negative int.
                int cpldVersion = (((int)b4) << 0) |
                                  (((int)b3) << 8) |
                                  (((int)b2) << 16) |
                                  (((int)b1) << 24);

                return cpldVersion;
            }
            catch (Exception)
            {
                return null;
            }
        }




        /// <summary>
        /// Unlike the bool-returning commands, failures here surface as an Exception whose message
        /// carries the cause. A 14-byte reply is decoded into two signed big-endian 16-bit values
        /// and a 32-bit big-endian AP from bytes 6–9. Bytes 10–12 are handed to
        /// Parse_ErrorResponse.
        /// </summary>
        public void QR__EEE_Read(out short Sine, out short Cosine, out uint AP, out uint Error_flags)
        {
            // Outputs are zeroed first so they are assigned on every path, including the throw at
            // the end.
            int z = 0;
            {
                Cosine = ((short)z);
                Sine = ((short)z);
                AP = 0;

                Error_flags = 0;
            }


            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            encoderBridge.DiscardInBuffer();

            encoderBridge.DiscardOutBuffer();


            string error_Msg = null;

            // numberOfBytesExpected is passed as the request length of 3 and
            // numberOfResponseBytesExpected as the reply length; the last argument of the call,
            // 0x190, is 400.
            uint numberOfBytesExpected = 3;
            uint numberOfResponseBytesExpected = 14;

            Clear_TransmitBuffer();

            Clear_ReceiveBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x27;
            TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);


            try
            {
                int numberOfBytesReceived = SendWithResponse((int)numberOfBytesExpected, (int)numberOfResponseBytesExpected, 500, 0x190);
                // Both checks give the same message, and each failure or exception becomes
                // error_Msg, so a single throw at the end reports it.
                if (ParseResponse(numberOfBytesReceived) == false)
                {
                    error_Msg = "QR__EEE_Read:\nWrong response.";
                }
                else if (Validate_Response(numberOfResponseBytesExpected) == false)
                {
                    error_Msg = "QR__EEE_Read:\nWrong response.";
                }
                else
                {
                    Sine = (short)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(ReceiveBuffer, 2));
                    Cosine = (short)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(ReceiveBuffer, 4));

                    byte b1 = ReceiveBuffer[6];
                    byte b2 = ReceiveBuffer[7];
                    byte b3 = ReceiveBuffer[8];
                    byte b4 = ReceiveBuffer[9];

                    // For example, bytes 00 01 86 A0 at indices 6–9 give AP = 0x000186A0 = 100000.
                    AP = (((uint)b4) << 0) |
                         (((uint)b3) << 8) |
                         (((uint)b2) << 16) |
                         (((uint)b1) << 24);

                    Parse_ErrorResponse(ReceiveBuffer[0x0A], ReceiveBuffer[0x0B], ReceiveBuffer[0x0C]);
                }
            }
            catch (Exception except)
            {
                error_Msg = "QR__EEE_Read failed:\n" + except.Message;
            }

            if (error_Msg != null)
            {
                throw new Exception(error_Msg);
            }
        }




        /// <summary>
        /// Turns the uint into its four BitConverter bytes and hands them to the private byte-array
        /// overload, which sends them most-significant first. Overload resolution picks this
        /// non-generic method over the generic one for uint arguments.
        /// </summary>
        public void QR__Burn_Parameter(byte Parameter, uint Value, bool UpdateRAM = false)
        {
            var packed = BitConverter.GetBytes(Value);

            this.QR__Burn_Parameter(Parameter, packed, UpdateRAM);
        }




        /// <summary>
        /// Packs Value by its runtime type: bool gives one byte, byte is widened to a 16-bit value
        /// giving two, ushort gives two, and int and uint give four. Any other type throws before
        /// anything is sent. The final call binds to the private byte-array overload because a
        /// non-generic exact match beats this generic method.
        /// </summary>
        public void QR__Burn_Parameter<T>(byte Parameter, T Value, bool UpdateRAM = false)
        {
            byte[] packed = null;

            var TypeOfValue = Value.GetType();

            // The checks use Value's runtime type, so a T of object holding an int is packed as an
            // int.
            if (Value.GetType().Equals(typeof(bool)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToBoolean(Value));
            }
            else if (Value.GetType().Equals(typeof(byte)))
            {
                packed = BitConverter.GetBytes((System.Int16)System.Convert.ToByte(Value));
            }
            else if (Value.GetType().Equals(typeof(ushort)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToUInt16(Value));
            }
            else if (Value.GetType().Equals(typeof(int)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToInt32(Value));
            }
            else if (Value.GetType().Equals(typeof(uint)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToUInt32(Value));
            }
            else
            {
                throw new Exception($"Burning of parameter 0x{Parameter:X} failed: wrong type {TypeOfValue}");
            }

            this.QR__Burn_Parameter(Parameter, packed, UpdateRAM);
        }



        /// <summary>
        /// Builds a nine-byte request: two leading bytes, Parameter, a four-byte value
        /// most-significant first, a fixed 0x01, and a Buffer_Checksum of the first eight bytes.
        /// Any failure, including a rejected reply, is thrown as an Exception naming the parameter
        /// in hex. With UpdateRAM, a confirmed write is followed by QR__Read_All_Properties.
        /// </summary>
        private void QR__Burn_Parameter(byte Parameter, byte[] ValueBytes_From_BitConverter, bool UpdateRAM = false)
        {
            this.Clear_TransmitBuffer();
            this.Clear_ReceiveBuffer();
            this.encoderBridge.DiscardInBuffer();
            this.encoderBridge.DiscardOutBuffer();

            string error_Msg = null;

            // numberOfBytesExpected is the length of the request sent, 9, and also places the
            // checksum slot at index 8.
            uint numberOfBytesExpected = 9;
            uint numberOfResponseBytesExpected = 3;

            this.Clear_TransmitBuffer();
            this.Clear_ReceiveBuffer();

            TransmitBuffer[0] = 0xB0;
            TransmitBuffer[1] = 0x0A;
            TransmitBuffer[2] = Parameter;

            {
                // BitConverter yields the least-significant byte first on a little-endian host, so
                // the bytes are written backwards from index 6: uint 0x12345678 gives 12 34 56 78
                // in indices 3–6. Indices 3–5 are zeroed first because shorter arrays leave them
                // alone, e.g. a one-byte bool fills only index 6.
                int le = ValueBytes_From_BitConverter.Length;
                TransmitBuffer[3] = TransmitBuffer[4] = TransmitBuffer[5] = 0;
                TransmitBuffer[6] = ValueBytes_From_BitConverter[0];
                if (le > 1)
                {
                    TransmitBuffer[5] = ValueBytes_From_BitConverter[1];
                }
                if (le > 2)
                {
                    TransmitBuffer[4] = ValueBytes_From_BitConverter[2];
                }
                if (le > 3)
                {
                    TransmitBuffer[3] = ValueBytes_From_BitConverter[3];
                }

                TransmitBuffer[7] = 0x01;
                TransmitBuffer[numberOfBytesExpected - 1] = Buffer_Checksum(TransmitBuffer, numberOfBytesExpected - 1);
            }


            try
            {
                int numberOfBytesReceived = (SendWithResponse((int)numberOfBytesExpected, (int)numberOfResponseBytesExpected, 100, 200));
                if (ParseResponse(numberOfBytesReceived) == false)
                {
                    error_Msg = String.Format("QR__Burn_Parameter(0x{0:X}):\nWrong response.", Parameter);
                }
                else if (Validate_Response(numberOfResponseBytesExpected) == false)
                {
                    error_Msg = String.Format("QR__Burn_Parameter(0x{0:X}):\nWrong response.", Parameter);
                }
                else if (UpdateRAM)
                {
                    // Runs only after both reply checks pass, so properties are re-read only for a
                    // confirmed write; false goes to the same parameter that
                    // QR__ReadParametersToRAM exposes as Supress_Error_Alert.
                    QR__Read_All_Properties(false);
                }
            }
            catch (Exception except)
            {
                error_Msg = String.Format("QR__Burn_Parameter(0x{0:X}) failed:\n{1}", Parameter, except.Message);
            }

            if (error_Msg != null)
            {
                throw new Exception(error_Msg);
            }

            return;
        }



        /// <summary>
        /// Looks up Parameter_name for the current firmwareVersion and burns Value at that address,
        /// reporting problems through Error_msg instead of exceptions. An unknown name returns with
        /// Error_msg still null and nothing sent. Packing follows the same type rules as the
        /// byte-address generic overload.
        /// </summary>
        public void QR__Burn_Parameter<T>(string Parameter_name, T Value, out string Error_msg, bool UpdateRAM = false)
        {
            Error_msg = null;

            var parameter_Address = QR__ParametersProcessor.Get_Parameter_Address(this.firmwareVersion, Parameter_name);
            if (parameter_Address == null)
            {
                return;
            }
            var TypeOfValue = Value.GetType();
            byte[] packed = null;
            if (Value.GetType().Equals(typeof(bool)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToBoolean(Value));
            }
            else if (Value.GetType().Equals(typeof(byte)))
            {
                packed = BitConverter.GetBytes((System.Int16)System.Convert.ToByte(Value));
            }
            else if (Value.GetType().Equals(typeof(ushort)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToUInt16(Value));
            }
            else if (Value.GetType().Equals(typeof(int)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToInt32(Value));
            }
            else if (Value.GetType().Equals(typeof(uint)))
            {
                packed = BitConverter.GetBytes(System.Convert.ToUInt32(Value));
            }
            else
            {
                Error_msg = "Burning of " + Parameter_name + " failed: wrong type";
                return;
            }

            try
            {
                // Exceptions from the private overload, covering both exchange and reply failures,
                // are caught and turned into Error_msg with the parameter name.
                this.QR__Burn_Parameter((byte)parameter_Address, packed, UpdateRAM);
            }
            catch (Exception e)
            {
                Error_msg = "Burning of " + Parameter_name + " failed: " + e.Message;
            }
        }




        /// <summary>
        /// Re-reads every property through QR__Read_All_Properties, passing the alert-suppression
        /// flag through unchanged.
        /// </summary>
        public void QR__ReadParametersToRAM(bool Supress_Error_Alert = false)
        {
            QR__Read_All_Properties(Supress_Error_Alert);
        }
    }
}
