/*
 * Talks to an encoder over IEncoderBridge with short byte frames: each request is built in
 * TransmitBuffer as a leading byte, a command byte, optional parameters and a final XOR checksum,
 * and each reply lands in ReceiveBuffer. Connect__RALROTRA runs a fixed start-up sequence (error
 * read with retries, permission level, bit mask enable, error reset, firmware version and
 * revision), then picks a register-reading path by firmware version and refreshes the derived
 * class members. ParseResponse checks every reply's leading byte, checksum and error frames, and
 * it merges reported error bits into errorFlags and the two Occured accumulators, which
 * DisplayErrorMessageBox later lists. The buffers and flags are shared fields, so only one
 * exchange may be in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
		private readonly int _FW_6_Send_timeout = 10000;             // 10 seconds - the value was taken as result of "Spining Encoder" test - in general it takes ~22 seconds for SnS encoder
		private readonly int _FW_6_Receive_timeout = 10000;          // 10 seconds

		/// <summary>
		/// This flag is used when there is an issue with communication. We set it to "false" if Encoder response is unknown.
		/// </summary>
		private bool ShouldTheDoISampleThisEncoderEverBeSet = true;

		/// <summary>
		/// Gates the error-response pop-up in ParseResponse; the constructor sets it to false, so
		/// that dialog stays off unless something changes it later.
		/// </summary>
		private bool shouldPopUpMessagesDuringReadShouldBeEnabled = true;

		/// <summary>
		/// One shared 700-byte frame area: every command writes its frame from index 0 and sends
		/// only the first messageSize bytes, so leftover bytes past that length do no harm.
		/// </summary>
		private byte[] TransmitBuffer = new byte[700];
		private byte[] TempTransmitBuffer = new byte[700];
		/// <summary>
		/// Overwritten by each exchange, so a reply has to be fully parsed before the next send
		/// starts.
		/// </summary>
		private byte[] ReceiveBuffer = new byte[700];
		/// <summary>
		/// Cleared by ParseResponse when a reply has the wrong leading byte, a bad checksum or an
		/// error frame, as long as ShouldTheDoISampleThisEncoderEverBeSet is true.
		/// </summary>
		private bool doISampleThisEncoder = true;
		private string currentMode = "Fine";
		private string serialNumber = "0";
		private int _ADC_bits = 12;
		private string resolutionMode = "Binary";
		private ushort dM_minmax = 65535, dC_minmax = 65535;
		/// <summary>
		/// The -1 values mark fields that no register read has filled in yet.
		/// </summary>
		private double sineTagOffset = -1, cosineTagOffset = -1, coarseGain = -1, mediumGain = -1, fineGain = -1, coarsek3 = -1, coarseSineTheta = -1, coarseCosineTheta = -1, mediumk3 = -1, mediumSineTheta = -1, mediumCosineTheta = -1, finek3 = -1, fineSineTheta = -1, fineCosineTheta = -1;
		/// <summary>
		/// 0x2000 is 8192 (2^13) and 0x1F40 is 8000, the binary and decimal resolution values.
		/// </summary>
		private readonly uint _EA_Resolution__Binary = 0x2000;        //Binary
		private readonly uint _EA_Resolution__Decimal = 0x1F40;       //Decimal
		private string bITType = "";

		public SSiNCP(IEncoderBridge encoderBridge)
		{
			this.encoderBridge = encoderBridge;
			// Pop-ups during reads are off for every instance made through this constructor.
			shouldPopUpMessagesDuringReadShouldBeEnabled = false;
			ShouldTheDoISampleThisEncoderEverBeSet = true;
		}

		/// <summary>
		/// Tries to connect to the NCP port.
		/// </summary>
		/// <returns>false if an error accured.</returns>
		public bool Connect__RALROTRA(bool Alert_About_StartUp_Errors = true)
		{
			// Makes sure a live link exists before anything is sent; a dead bridge gets one
			// Reconnect attempt, and its result is not checked here.
			Functions.Echo("SSiNCP.Connect with (" + encoderBridge.getConnectionDescription() + ")");

			if (!encoderBridge.isAlive())
				encoderBridge.Reconnect();

			// Drops stale bytes in both directions so the first reply can't be confused with
			// leftovers from an earlier session.
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			Clear_TransmitBuffer();
			uint messageSize;
			int bytesRead;
			int timeout, receiveTimeout, ERR;

			//------------------NET SOS ONLY------------------------------------
			// Issue a clear-BIT command right after establishing a communication
			//  with the encoder. This way, we clear possibly set bit 10 (by START_UP).
			// > This command should be placed in the beginning of the communication
			//   transaction. This should also make our code work with the future
			//   update to the SnS firmware.
			// --------------------
			// Run read error command to clear the START_UP bit and all bits.
			// Trying it up to 4 times. The timeout value comes from NCP vol 3
			int maxValidateCount = 4;
			// Seven-byte frame: six bytes of command and parameters, with the checksum of those
			// six written into index 6. The frame is built once and resent unchanged on every
			// retry.
			messageSize = 7;
			TransmitBuffer[0] = 0xB0;
			TransmitBuffer[1] = 0x13;
			TransmitBuffer[2] = 0x58;
			TransmitBuffer[3] = 0x37;
			TransmitBuffer[4] = 0x25;
			TransmitBuffer[5] = 0x01;
			TransmitBuffer[messageSize - 1] = Buffer_Checksum(TransmitBuffer, messageSize - 1);

			int i;
			// Tries up to four times. A recognized reply ends the loop with break; anything else
			// moves on to the next attempt.
			for (i = 1; i <= maxValidateCount; i++)
			{
				//clear the receive buffer
				Clear_ReceiveBuffer();
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();

				// -1 means no reply came back. This value picks the message text in the catch
				// below.
				bytesRead = -1;         // -1 - issue, 0 - Empty response
				ERR = -1;
				try
				{
					//---------------
					ERR = 1024;
					// 100 ms to send and 1200 ms to wait for the reply. As in the private
					// SendWithResponse, the last argument is the read quantity, here 1024.
					timeout = 100;
					receiveTimeout = 1200;

					bytesRead = encoderBridge.SendWithResponse(TransmitBuffer, (int)messageSize, ReceiveBuffer, timeout, receiveTimeout, ERR);
				}
				catch (Exception ex)
				{
					string ErrorMessage;
					const string MessageTitle = "Connection";


					// Builds the message from how far the exchange got, then either throws or
					// shows a dialog. In both cases Connect stops with false right away and no
					// further attempt is made.
					if (bytesRead == -1)
						ErrorMessage = ex.Message + "\n\nLooks like bad connection.\nPlease validate COM port is correct.";
					else if (bytesRead == 0)
						ErrorMessage = ex.Message + "\n\nEncoder response is empty.";
					else
						ErrorMessage = string.Format("{0}\n\nReceived {1} from {2}.", ex.Message, bytesRead, ERR);

					if (_Use_Exception_Instead_MessageBox)
						throw new Exception(ErrorMessage);
					else
					{
						ErrorMessage += "\n\nPress OK to continue";
						MessageBox.Show(ErrorMessage, MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

					return false;
				}
				//parsing the received buffer

				if (bytesRead >= 3)
				{
					// BitConverter.ToString gives uppercase hex pairs joined by hyphens, for
					// example "B0-13-A3". Contains matches anywhere in the reply, so extra bytes
					// before the frame are tolerated.
					string responseBufer = BitConverter.ToString(ReceiveBuffer, 0, bytesRead);

					// error response with parameter ID - error description
					if (responseBufer.Contains("B0-13-A3"))
						break;
					// unknown error response
					else if (bytesRead >= 6)
					{
						// Reads the last six received bytes as the frame B0 EE B4 B3 B2 CHK. It is
						// accepted only when CHK is the XOR of the five bytes before it.
						if (responseBufer.Contains("B0-EE"))
						{
							byte CHK = ReceiveBuffer[bytesRead - 1];
							byte B2 = ReceiveBuffer[bytesRead - 2];
							byte B3 = ReceiveBuffer[bytesRead - 3];
							byte B4 = ReceiveBuffer[bytesRead - 4];
							byte B5 = ReceiveBuffer[bytesRead - 5];
							byte B0 = ReceiveBuffer[bytesRead - 6];

							if ((B0 == 0xB0) && (B5 == 0xEE))
								if (CHK == (byte)(B0 ^ B5 ^ B4 ^ B3 ^ B2))
								{
									// B4 is the high byte and B2 the low byte. Example: B0 EE 00
									// 10 00 4E gives errorFlags 0x1000, and the shaft-movement
									// check later in Connect rejects that value.
									errorFlags = (uint)B2 | ((uint)B3 << 8) | ((uint)B4 << 16);
									if (errorFlags == 0)
										break;
									else
									{
										// Any nonzero flags are merged into both accumulators
										// before the loop exits, so DisplayErrorMessageBox can
										// report them afterwards.
										errorFlags__Occured_FromBegin |= errorFlags; errorFlags__Occured_LastTime |= errorFlags;
										break;
									}
								}
						}
						// The 200 ms pause happens only after an unrecognized reply of six bytes
						// or more. Shorter replies are retried at once.
						Thread.Sleep(200);
					}
				}
			}


			// i ends up as 5 only when all four attempts ran without a break, which means no
			// recognized reply arrived.
			if (i > maxValidateCount)
				return false;

			Thread.Sleep(100);
			//--------------------------------
			// Send Level Permission
			//--------------------------------
			try
			{
				// Permission level 3 goes in the last parameter byte, just before the checksum.
				byte _PermissionLevel = 0x03;
				Clear_TransmitBuffer();
				Clear_ReceiveBuffer();
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();

				messageSize = 7;
				TransmitBuffer[0] = 0xB0;
				TransmitBuffer[1] = 0x11;
				TransmitBuffer[2] = 0x19;
				TransmitBuffer[3] = 0x09;
				TransmitBuffer[4] = 0x04;
				TransmitBuffer[5] = _PermissionLevel;
				TransmitBuffer[messageSize - 1] = Functions.Buffer_Checksum(TransmitBuffer, messageSize - 1);

				//---------------
				timeout = 500;
				// No reply is read. A send failure is reported, but Connect still carries on to
				// the next step.
				encoderBridge.SendWithOutResponse(TransmitBuffer, (int)messageSize, timeout);
			}
			catch (Exception ex)
			{
				if (_Use_Exception_Instead_MessageBox)
					throw new Exception("Set Permission Level: " + ex.Message);
				else
					MessageBox.Show(ex.Message, "Set Permission Level");
			}
			finally
			{
				// Clears both buffers and the port whether or not the send threw, so the error
				// read that follows starts clean.
				Clear_TransmitBuffer();
				Clear_ReceiveBuffer();
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();
			}
			Thread.Sleep(100);

			// Run read error command to clear the START_UP bit and all bits
			bool encounteredProblem = ReadErrorAndUpdateTheErrorFlagsProperty();

			Thread.Sleep(100);
			//--------------------------------
			// Send ENABLE Bit Mask
			//--------------------------------
			try
			{
				Clear_TransmitBuffer();
				Clear_ReceiveBuffer();
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();
				// Four-byte frame: leading byte, command, one parameter and checksum.
				messageSize = (uint)4;
				TransmitBuffer[0] = 0xB0;
				TransmitBuffer[1] = 0x10;
				TransmitBuffer[2] = 0x83;
				TransmitBuffer[messageSize - 1] = Buffer_Checksum(TransmitBuffer, messageSize - 1);

				timeout = 100;
				encoderBridge.SendWithOutResponse(TransmitBuffer, (int)messageSize, timeout);
				// Set only after the send returned without throwing.
				bITErrorMaskEnabled = true;
			}
			catch (Exception ex)
			{
				// This failure is always shown in a dialog, whatever
				// _Use_Exception_Instead_MessageBox is set to.
				MessageBox.Show(ex.Message);
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();
				return false;
			}
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			Thread.Sleep(100); // Works around a rare hardware issue of some CPLD boards
			//--------------------------------
			// Send Reset Error Flags
			//--------------------------------
			try
			{
				Clear_TransmitBuffer();
				Clear_ReceiveBuffer();
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();
				// Three-byte frame with no parameters: leading byte, command and checksum.
				messageSize = (uint)3;
				TransmitBuffer[0] = 0xB0;
				TransmitBuffer[1] = 0x0F;
				TransmitBuffer[messageSize - 1] = Buffer_Checksum(TransmitBuffer, messageSize - 1);

				//Using a timeout value from the NCP protocl vol 3.
				timeout = 500;

				encoderBridge.SendWithOutResponse(TransmitBuffer, (int)messageSize, timeout);
			}
			catch (Exception ex)
			{
				if (_Use_Exception_Instead_MessageBox)
					throw new Exception(ex.Message);
				else
					MessageBox.Show(ex.Message);
				encoderBridge.DiscardInBuffer();
				encoderBridge.DiscardOutBuffer();

				return false;
			}
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			Thread.Sleep(100);
			//--------------------------------
			// Send Firmware Version
			//--------------------------------
			encounteredProblem = GetFirmwareVersion();
			// Decided by the base version before any extended-version rewrite. ParseResponse reads
			// this flag on every later reply.
			_is_ErrorResponse_Contains_ErrorDescription = Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8);
			// Only versions from 4.5 up to, but not including, 5 ask for the extended version,
			// which can supply major, minor and revision in one reply.
			if (firmwareVersion >= 4.5 && firmwareVersion < 5)
			{
				if (GetExtendedFirmwareVersion())
				{
					if (FirmwareRevisionVersionNumber.HasValue)
					{
						// Rebuilds the number with a "." separator and parses it with the
						// invariant culture, so the local decimal separator can't change the
						// result. Example: major 4 and minor 7 give 4.7.
						firmwareVersion = Convert.ToDouble(string.Format("{0}.{1}", FirmwareMajorVersionNumber, FirmwareMinorVersionNumber), CultureInfo.InvariantCulture);
						firmwareRevision = FirmwareRevisionVersionNumber.Value;
					}
				}
			}

			if (!encounteredProblem)
			{
				if (_Use_Exception_Instead_MessageBox)
					throw new Exception("Unable to obtain FW version.");
				else
					MessageBox.Show("Unable to obtain FW version.");
				return false;
			}

			// The separate revision read runs only when the extended read did not provide a
			// revision. Its failure ends the connect.
			if (!FirmwareRevisionVersionNumber.HasValue)        // In case it did NOT succeed in GetExtendedFirmwareVersion()
			{
				Thread.Sleep(100);
				if (!GetFirmwareRevision())
				{
					if (_Use_Exception_Instead_MessageBox)
						throw new Exception("Unable to obtain FW revision.");
					else
						MessageBox.Show("Unable to obtain FW revision.");
					return false;
				}
			}


			// Runs after version and revision are known and before the QuadRaw_supported and
			// _FW_3_8_5_Functionality__Supported checks further down.
			Analyze__Backward_compatibility();

			// Uses whatever errorFlags holds after the exchanges above. Bit 0x1000 aborts the
			// connect with a request to stop moving the shaft.
			if ((errorFlags & 0x1000) == 0x1000)
			{
				MessageBox.Show("Shaft movement was detected.\nPlease stop rotate the shaft, and press \"Connect\" button next time", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}


			Thread.Sleep(100);
			//--------------------------------
			// Read properties
			//--------------------------------
			string ErrorMessagesFromReadingNCpRegisters = null;
			// The cast to int truncates, so any version from 6.0 up to 6.99 takes the Quad Raw
			// path.
			if (QuadRaw_supported || (int)firmwareVersion == 6)
			{
				try
				{
					QR__Read_All_Properties(false);
				}
				catch (Exception ex)
				{
					ErrorMessagesFromReadingNCpRegisters += "\nQuad Raw issue: " + ex.Message;
				}
			}
			else
			{
				// Exact double comparison: only a version parsed as exactly 3.7 reads the older
				// registers, and it reads them before the common set.
				if (3.7 == firmwareVersion)
					Read_37_Obsolete_Properties(ref ErrorMessagesFromReadingNCpRegisters);
				Read_All_Properties(ref ErrorMessagesFromReadingNCpRegisters);
			}

			// Refreshes the BIT map and mask members from the values just read, whichever branch
			// ran.
			BITMap__Update_class_members();
			BITMask__Update_class_members();
			if (_FW_3_8_5_Functionality__Supported)
			{
				SpecialFlags_1__Update_class_members();
				Potentiometer__Update_class_members();
			}

			// The test uses the latest errorFlags, but the dialog lists bits from
			// errorFlags__Occured_LastTime.
			if (errorFlags != 0)
			{
				if (Alert_About_StartUp_Errors)
				{
					DisplayErrorMessageBox();
				}
			}


			return true;
		}


		/// <summary>
		/// Performs disconenct to SnSSiS via NCP port.
		/// </summary>
		public void Disconnect()
		{
			encoderBridge.Disconnect();
		}
		/// <summary>
		/// Performs connection(if necessary) to SnSSiS via NCP port.
		/// </summary>
		/// <returns>false if an error accured.</returns>
		private bool Reconnect()
		{
			// Reconnects only when the link is not alive. The result is true if the link is alive
			// or the reconnect reports success.
			return (encoderBridge.isAlive() ||
			 encoderBridge.Reconnect());
		}

		// Shows the customer errors at the end of the connection
		public void DisplayErrorMessageBox()
		{
			bool shouldShow = false;
			string errorMessageToBeDisplayed = null;

			// Maps each error bit to a list whose first two entries are a name and a description,
			// and the table depends on the firmware version. Each bit present in
			// errorFlags__Occured_LastTime adds one block to the message. Example: with 0x1000
			// accumulated and a 0x1000 key in the table, that entry's name and description are
			// listed.
			var customerErrors = NCP_protocol.CustomerErrors(firmwareVersion);
			foreach (KeyValuePair<uint, List<string>> Error in customerErrors)
			{
				uint errorBit = Error.Key;
				if ((errorFlags__Occured_LastTime & errorBit) != 0)        // is error appeared on LastTime
				{
					shouldShow = true;
					var value = Error.Value;
					string name = value[0];
					string description = value[1];

					errorMessageToBeDisplayed = errorMessageToBeDisplayed + "\n" + name + ":\n" + description + "\n";
				}
			}

			// When none of the accumulated bits appear in the table, no dialog is shown at all.
			if (shouldShow)
				MessageBox.Show("WARNING:\n\n" + errorMessageToBeDisplayed + "\n\n", "BIT Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}


		/// <summary>
		/// Appends one line per failed read to ErrorMsg and never stops early. Example: revision 30
		/// runs both blocks, revision 38 runs only the second, and revision 45 runs neither.
		/// </summary>
		private void Read_37_Obsolete_Properties(ref string ErrorMsg)
		{
			if (firmwareRevision < 37)
			{
				if (!GetResolutionMode())
					ErrorMsg = ErrorMsg + "\n" + "GetResolutionMode() failed";
				if (!GetAZP())
					ErrorMsg = ErrorMsg + "\n" + "GetAZP() failed";
				if (!GetCFME())
					ErrorMsg = ErrorMsg + "\n" + "GetCFME() failed";
				if (!GetdC_minmax())
					ErrorMsg = ErrorMsg + "\n" + "GetdC_minmax() failed";
				if (!GetdM_minmax())
					ErrorMsg = ErrorMsg + "\n" + "GetdM_minmax() failed";
				if (!GetCoarseGain())
					ErrorMsg = ErrorMsg + "\n" + "GetCoarseGain() failed";
				if (!GetMediumGain())
					ErrorMsg = ErrorMsg + "\n" + "GetMediumGain() failed";
				if (!GetFineGain())
					ErrorMsg = ErrorMsg + "\n" + "GetFineGain() failed";
				if (!GetCoarsek3())
					ErrorMsg = ErrorMsg + "\n" + "GetCoarsek3() failed";
				if (!GetCoarseSineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetCoarseSineTheta() failed";
				if (!GetCoarseCosineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetCoarseCosineTheta() failed";
				if (!GetMediumk3())
					ErrorMsg = ErrorMsg + "\n" + "GetMediumk3() failed";
				if (!GetMediumSineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetMediumSineTheta() failed";
				if (!GetMediumCosineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetMediumCosineTheta() failed";
				if (!GetFinek3())
					ErrorMsg = ErrorMsg + "\n" + "GetFinek3() failed";
				if (!GetFineSineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetFineSineTheta() failed";
				if (!GetFineCosineTheta())
					ErrorMsg = ErrorMsg + "\n" + "GetFineCosineTheta() failed";
				if (!GetUseVref())
					ErrorMsg = ErrorMsg + "\n" + "GetUseVref() failed";
				if (!GetCorrect2ndHarmony())
					ErrorMsg = ErrorMsg + "\n" + "GetCorrect2ndHarmony() failed";
				if (!GetCorrect4thHarmony())
					ErrorMsg = ErrorMsg + "\n" + "GetCorrect4thHarmony() failed";
				if (!GetUseSWQEP())
					ErrorMsg = ErrorMsg + "\n" + "GetUseSWQEP() failed";
				if (!GetOversampling())
					ErrorMsg = ErrorMsg + "\n" + "GetOversampling() failed";
				if (!GetOversamplingDegree())
					ErrorMsg = ErrorMsg + "\n" + "GetOversamplingDegree() failed";
			}
			// Revisions 27 through 39 also read core clock and SSI gap. This getter reports
			// failure by throwing, so it is wrapped in try/catch instead of being tested for
			// false.
			if (firmwareRevision >= 27 && firmwareRevision < 40)
			{
				try
				{
					GetCoreClock_and_SsiGap();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "GetCoreClock_and_SsiGap() failed: " + ex.Message;
				}
			}
		}

		/// <summary>
		/// This function read all SnSSiS parameters. if not null, the [out] ErrorMsg variable should be treated.
		/// </summary>
		/// <param name="ErrorMsg">Collects the failure messages; this variable should be treated!</param>
		private void Read_All_Properties(ref string ErrorMsg)
		{
			// Two kinds of getters are used here: the ones that return bool are tested for false,
			// and the ones that throw are wrapped in try/catch. Both kinds add a line to ErrorMsg
			// and the reading continues.
			if (!GetCoarseSineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetCoarseSineOffset() failed";
			if (!GetCoarseCosineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetCoarseCosineOffset() failed";
			try
			{
				GetCoarseECR();
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "GetCoarseECR() failed: " + ex.Message;
			}
			if (!GetFineSineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetFineSineOffset() failed";
			if (!GetFineCosineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetFineCosineOffset() failed";
			try
			{
				GetFineECR();
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "GetFineECR() failed: " + ex.Message;
			}
			if (!GetLANLEBEX())
				ErrorMsg = ErrorMsg + "\n" + "GetLANLEBEX() failed";
			if (!GetUZP())
				ErrorMsg = ErrorMsg + "\n" + "GetUZP() failed";
			// Hysteresis is read for 3.8 and later, or for 3.7 except revisions 40 through 43.
			if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8) || ((3.7 == firmwareVersion) && ((firmwareRevision <= 39) || (firmwareRevision >= 44))))
			{
				try
				{
					GetHysteresis();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "GetHysteresis() failed: " + ex.Message;
				}
			}
			try
			{
				GetResolution();
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "GetResolution() failed: " + ex.Message;
			}
			if (!GetSerialNumber())
				ErrorMsg = ErrorMsg + "\n" + "GetSerialNumber() failed";
			if (!GetIdentifier())
				ErrorMsg = ErrorMsg + "\n" + "GetIdentifier() failed";
			if (!GetReverseRotationStatus())
				ErrorMsg = ErrorMsg + "\n" + "GetReverseRotationStatus() failed";
			if (!GetBITMap())
				ErrorMsg = ErrorMsg + "\n" + "GetBITMap() failed";
			if (!GetFHRL())
				ErrorMsg = ErrorMsg + "\n" + "GetFHRL() failed";
			if (!GetFLRL())
				ErrorMsg = ErrorMsg + "\n" + "GetFLRL() failed";
			if (!GetCHRL())
				ErrorMsg = ErrorMsg + "\n" + "GetCHRL() failed";
			if (!GetCLRL())
				ErrorMsg = ErrorMsg + "\n" + "GetCLRL() failed";
			if (!GetCFEL())
				ErrorMsg = ErrorMsg + "\n" + "GetCFEL() failed";
			if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8))
			{
				try
				{
					GetUUTrevision();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "GetUUTrevision() failed: " + ex.Message;
				}
			}
			if (!GetdF_minmax())
				ErrorMsg = ErrorMsg + "\n" + "GetdF_minmax() failed";
			if (!GetdF1F2())
				ErrorMsg = ErrorMsg + "\n" + "GetdF1F2() failed";
			if (!GetNM_Trials())
				ErrorMsg = ErrorMsg + "\n" + "GetNM_Trials() failed";
			if (!GetMinZoneLimit())
				ErrorMsg = ErrorMsg + "\n" + "GetMinZoneLimit() failed";
			if (!GetMaxZoneLimit())
				ErrorMsg = ErrorMsg + "\n" + "FGetMaxZoneLimit() failed";
			// Exact match: only version 3.9 reads the ADC bit count. Every other version keeps the
			// current _ADC_bits, which starts at 12.
			if (firmwareVersion == 3.9)
			{
				try
				{
					Get__Number_of__ADC_bits();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "Get__Number_of__ADC_bits() failed: " + ex.Message;
				}
			}
			if (is__Amplitude_treshold__Supported())
			{
				try
				{
					Get__Amplitude_Treshold();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "Get__Amplitude_Treshold() failed: " + ex.Message;
				}
			}
			if (!GetMediumSineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetMediumSineOffset() failed";
			if (!GetMediumCosineOffset())
				ErrorMsg = ErrorMsg + "\n" + "GetMediumCosineOffset() failed";
			if (!GetMAA())
				ErrorMsg = ErrorMsg + "\n" + "GetMAA() failed";
			try
			{
				GetMediumECR();
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "GetMediumECR() failed: " + ex.Message;
			}
			try
			{
				GetTriSpeedMode(false);
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "GetTriSpeedMode() failed: " + ex.Message;
			}
			if (!GetBITMask())
				ErrorMsg = ErrorMsg + "\n" + "GetBITMask() failed";
			if (!GetMHRL())
				ErrorMsg = ErrorMsg + "\n" + "GetMHRL() failed";
			if (!GetMLRL())
				ErrorMsg = ErrorMsg + "\n" + "GetMLRL() failed";
			if (!GetSwitchDelta())
				ErrorMsg = ErrorMsg + "\n" + "GetSwitchDelta() failed";
			try
			{
				Get__Protocol();
			}
			catch (Exception ex)
			{
				ErrorMsg = ErrorMsg + "\n" + "Get__Protocol() failed: " + ex.Message;
			}
			if (_FW_3_8_5_Functionality__Supported)
			{
				try
				{
					Get__SpecialFlags();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "Get__SpecialFlags() failed: " + ex.Message;
				}
				try
				{
					Get__DigitalPotentiometer_Values();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "Get__DigitalPotentiometer_Values() failed: " + ex.Message;
				}
			}

			if (!GetRuntimeBITSticky())
				ErrorMsg = ErrorMsg + "\n" + "GetRuntimeBITSticky() failed";
			if (!GetAPMode())
				ErrorMsg = ErrorMsg + "\n" + "GetAPMode() failed";
			if (!GetAPModeShift())
				ErrorMsg = ErrorMsg + "\n" + "GetAPModeShift() failed";
			// Version 3.7 reads the Vdd low limit from revision 20 on, and AqB below from revision
			// 27 on. Version 3.8 and later always reads both.
			if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8) || ((3.7 == firmwareVersion) && (firmwareRevision >= 20)))
			{
				try
				{
					GetVddLowLimit();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "GetVddLowLimit() failed: " + ex.Message;
				}
			}
			if (!GetReduction())
				ErrorMsg = ErrorMsg + "\n" + "GetReduction() failed";
			if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8) || ((3.7 == firmwareVersion) && (firmwareRevision >= 27)))
			{
				try
				{
					GetAqB_enable();
				}
				catch (Exception ex)
				{
					ErrorMsg = ErrorMsg + "\n" + "GetAqB_enable() failed: " + ex.Message;
				}
			}
			if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8))
			{
				if (!Get__Catalog_Num_Postfix_1())
					ErrorMsg = ErrorMsg + "\n" + "Get__Catalog_num_Postfix_1() failed";
				if (!Get__Catalog_Num_Postfix_2())
					ErrorMsg = ErrorMsg + "\n" + "Get__Catalog_num_Postfix_2() failed";
			}
		}

		/// <summary>
		/// Reads all properties values from the encoder and updates the class members. Always returns true.
		/// </summary>
		private bool SetAllProperties()
		{
			// Collects failure text, but the method returns true no matter what was collected.
			string exceptionMessages = null;

			if (!GetFirmwareVersion())
				exceptionMessages += "\nGetFirmwareVersion() failed";
			if (!GetFirmwareRevision())
				exceptionMessages += "\nGetFirmwareRevision() failed";
			Analyze__Backward_compatibility();

			// Unlike Connect, this checks only QuadRaw_supported and does not look at firmware
			// version 6.
			if (QuadRaw_supported)
			{
				try
				{
					QR__Read_All_Properties(false);
				}
				catch (Exception ex)
				{
					exceptionMessages = exceptionMessages + "\nQuad Raw issue: " + ex.Message;
				}
			}
			else
			{
				string ErrorMessagesFromReadingNCpRegisters = null;
				if (3.7 == firmwareVersion)
				{
					Read_37_Obsolete_Properties(ref ErrorMessagesFromReadingNCpRegisters);
					// The older-register messages are added right away, and the same string then
					// keeps growing through Read_All_Properties. Because of this, the second
					// append can repeat those lines.
					if (!string.IsNullOrWhiteSpace(ErrorMessagesFromReadingNCpRegisters))
						exceptionMessages += ErrorMessagesFromReadingNCpRegisters;
				}
				Read_All_Properties(ref ErrorMessagesFromReadingNCpRegisters);
				if (!string.IsNullOrWhiteSpace(ErrorMessagesFromReadingNCpRegisters))
					exceptionMessages += ErrorMessagesFromReadingNCpRegisters;
			}
			
			BITMap__Update_class_members();
			BITMask__Update_class_members();
			if (_FW_3_8_5_Functionality__Supported)
			{
				SpecialFlags_1__Update_class_members();
				Potentiometer__Update_class_members();
			}
			return true;
		}

		/// <summary>
		/// Performs send and waits(blocking) for response. This function should be used when 
		/// the needed response is known => NCP protocol" <response> field" .
		/// </summary>
		/// <param name="SendQuantity">amount of bytes to send to encoder.</param>
		/// <param name="ExpectedReadQuantity">"read buffer" length.</param>
		/// <returns>
		///  -1 if an error accured;
		///  0 if there where no errors but the amount of read bytes is not 
		///   [equal][to][ExpectedReadQuantity];
		///  [Received_bytes] - greater then 0 if there were no errors and number of read 
		///   bytes is [equal][to][ExpectedReadQuantity]
		/// </returns>
		private int SendWithResponse(int SendQuantity, int ExpectedReadQuantity, int SendTimeout, int ReceiveTimeout)
		{
			// Clears the receive buffer and both port queues first, so stale bytes from an earlier
			// exchange can't be read as this reply.
			Clear_ReceiveBuffer();
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();
			return encoderBridge.SendWithResponse(TransmitBuffer, SendQuantity, ReceiveBuffer, SendTimeout, ReceiveTimeout, ExpectedReadQuantity);
		}


		/// <summary>
		/// Performs send without waiting for response.
		/// </summary>
		/// <param name="SendQuantity">amount of bytes to send to encoder.</param>
		/// <returns>
		/// true if "took" all SendQuantity Bytes
		/// false - either issue OR not all bytes have been sent.
		/// </returns>
		private bool SendWithoutResponse(int SendQuantity, int SendTimeout)
		{
			try
			{
				// A TimeoutException counts as success, as does a normal return. Any other
				// exception gives false.
				encoderBridge.SendWithOutResponse(TransmitBuffer, SendQuantity, SendTimeout);
				return true;
			}
			catch (TimeoutException)
			{
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Performs parse the received buffer. Parsing consists of:
		///  a) Verifying correct response
		///  b) Verifying Ack or Neg Ack and handling accordingly
		/// </summary>
		/// <param name="ActualReadBytes">
		///  -1 issue, 
		///  0 if there where no errors but the amount of response received<(NCP protocol) "response" field>,
		///  -2 if there where an error response received,
		///  x greater then 0 if there were no errors and number of read bytes is [equal][to][-1(NCP protocol) "response" field]
		/// </param>
		private bool ParseResponse(int ActualReadBytes)
		{
			// Also reused below as a running XOR accumulator for the checksum check on normal
			// replies.
			uint errorFlags__LastUpdate = 0;
			// Callers pass this only when the read count matched the expected length. A count of 0
			// is rejected before any byte is looked at.
			if (ActualReadBytes == 0)
				return false;

			//Compare TX buffer[1](7 bit of CMD)
			if (TransmitBuffer[0] != ReceiveBuffer[0])
			{
				if (ShouldTheDoISampleThisEncoderEverBeSet)
					doISampleThisEncoder = false;
				return false;
			}

			// The checksum is the XOR of every byte except the last. Example: for the reply B0 02
			// 01 00 the expected last byte is B0^02^01^00 = B3.
			int checksumCalculated = 0;
			for (int ByteIndex = 0; ByteIndex < ActualReadBytes - 1; ByteIndex++)
				checksumCalculated = checksumCalculated ^ ReceiveBuffer[ByteIndex];

			//Compating the calculated CHSUM with the received CHCKS
			if (ReceiveBuffer[ActualReadBytes - 1] != (byte)checksumCalculated)
			{
				if (ShouldTheDoISampleThisEncoderEverBeSet)
					doISampleThisEncoder = false;
				return false;
			}
			else
			{
				// a full error responsse
				if (_is_ErrorResponse_Contains_ErrorDescription)
				{
					// 238 is 0xEE, the same error marker Connect looks for as "B0-EE". This error
					// frame always has its own checksum at index 5, whatever the read length was.
					if (238 == ReceiveBuffer[1])
					{
						if (ReceiveBuffer[5] != (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4]))
						{
							ResetError(false);
							return false;
						}
						byte[] Buff = { ReceiveBuffer[0], ReceiveBuffer[1], ReceiveBuffer[2], ReceiveBuffer[3], ReceiveBuffer[4], ReceiveBuffer[5] };

						// Reverses bytes 2 to 4 and zeroes the top byte, so that little-endian
						// BitConverter reads byte 2 as the most significant. Example: B0 EE 01 02
						// 03 gives 0x00010203.
						Array.Reverse(Buff, 2, 3); //revert param2 and param3
						Buff[5] = 0;
						errorFlags = BitConverter.ToUInt32(Buff, 2);
						errorFlags__Occured_FromBegin |= errorFlags;
						errorFlags__Occured_LastTime |= errorFlags;



						ResetError(false);

						// The NM flag is found by its description text in the firmware's error
						// table. If only that flag is set, the reply counts as success; if any
						// other bit is also set, it returns false.
						var Errors = NCP_protocol.ErrorBitMask(firmwareVersion);
						if (Errors.ContainsValue("NM algorithm failure"))
						{
							uint NM_flag = Errors.First(x => x.Value == "NM algorithm failure").Key;
							if (((NM_flag & errorFlags) == NM_flag))
							{
								if (shouldIRaiseNotBITWarning)
									MessageBox.Show("Bit #14 was raised: NM Algorithm Error.", "Error!!!");
								if (NM_flag == errorFlags)
									return true;
							}
						}
						return false;
					}
					else if ((Byte)176 != ReceiveBuffer[0] || TransmitBuffer[1] != ReceiveBuffer[1])
					{
						if (ShouldTheDoISampleThisEncoderEverBeSet)
							doISampleThisEncoder = false;
						return false;
					}
					else
					{
						errorFlags__LastUpdate = 0;

						for (int ByteIndex = 0; ByteIndex < ActualReadBytes - 1; ByteIndex++)
							errorFlags__LastUpdate = errorFlags__LastUpdate ^ ReceiveBuffer[ByteIndex];

						//Compating the calculated CHSUM with the received CHCKS
						if ((byte)errorFlags__LastUpdate != ReceiveBuffer[ActualReadBytes - 1])
						{
							return false;
						}
					}
				}
				// a new repsonse with a minimum of 3 bytes; the old response with NO descrition is applied. a Byte 2 = 176 and there should not be a separte error anymore
				else if (ReceiveBuffer[1] == 238)
				{
					if (ReceiveBuffer[1] == 238)
					{
						ReadErrorAndUpdateTheErrorFlagsProperty();//read errors
						if (((errorFlags >> 14) & 1) == 1)
						{
							if (shouldIRaiseNotBITWarning)
								MessageBox.Show("Bit #14 was raised: NM Algorithm Error.", "Error!!!");
							ResetError(false);
							encoderBridge.DiscardInBuffer();
							encoderBridge.DiscardOutBuffer();
							return true;
						}
					}
					if (shouldPopUpMessagesDuringReadShouldBeEnabled)
						MessageBox.Show("NCP Error Response was received. Error ID #3496.", "Error!!!");
					if (ShouldTheDoISampleThisEncoderEverBeSet)
						doISampleThisEncoder = false;
					return false;
				}
			}

			// On success the port queues are drained, so leftover bytes can't spill into the next
			// exchange.
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();
			return true;
		}



		public bool ReadAbsolutePosition(out int AbsolutePosition)
		{
			byte msb;
			byte second_msb;
			byte second_lsb;
			byte lsb;
			int SendTimeout, ReceiveTimeout;

			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			// Stays -1 on every failure path, so the return value, not this number, tells whether
			// a position was read.
			AbsolutePosition = -1;
			TransmitBuffer[0] = 0xB0;
			TransmitBuffer[1] = 1;

			//------------------------------------------
			// Calculate and add checksum to buffer
			//------------------------------------------
			TransmitBuffer[2] = ((byte)(TransmitBuffer[0] ^ TransmitBuffer[1]));
			try
			{
				SendTimeout = 50;
				ReceiveTimeout = 60;
				// Three bytes are sent and seven expected: leading byte, command, four position
				// bytes and checksum. Any other count fails without parsing.
				int bytesRead = SendWithResponse(3, 7, SendTimeout, ReceiveTimeout);
				if ((bytesRead == 7) && ParseResponse(bytesRead) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					lsb = ReceiveBuffer[5];
					second_lsb = ReceiveBuffer[4];
					second_msb = ReceiveBuffer[3];
					msb = ReceiveBuffer[2];
					/*******************************************/
					AbsolutePosition = (((int)msb) << 24) | (((int)second_msb) << 16) | (((int)second_lsb) << 8) | (((int)lsb));
					return true;
				}
			}
			catch (USBDisconnectedException ex)
			{
				// A USB disconnect is passed on to the caller, while every other exception turns
				// into false.
				throw ex;
			}
			catch (Exception)
			{
				return false;
			}
			return false;
		}

		public bool ReadElectricAngle(out int ElectricAngle)
		{
			int SendTimeout, ReceiveTimeout;
			//------------------------------------------

			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();
			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();
			ElectricAngle = -1;
			TransmitBuffer[0] = 0xB0;
			TransmitBuffer[1] = 2;

			//------------------------------------------
			// Calculate and add checksum to buffer
			//------------------------------------------
			TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

			try
			{
				SendTimeout = 50;
				ReceiveTimeout = 150;
				// Five bytes are expected: leading byte, command, two angle bytes and checksum.
				int bytesRead = SendWithResponse(3, 5, SendTimeout, ReceiveTimeout);
				if (bytesRead == 5 && ParseResponse(bytesRead) && (ReceiveBuffer[4] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3])))
				{
					// The two bytes are big-endian. NetworkToHostOrder swaps them into host order
					// as a signed 16-bit value. Example: 01 00 gives 256, and FF FF gives -1, the
					// same value as the failure default.
					ElectricAngle = (int)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(ReceiveBuffer, 2));
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
