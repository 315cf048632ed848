/*
 * Runs encoder calibration stages through the fixture bridge and unpacks the data each stage
 * returns. SendSubCommand_0x01 sends a 9-byte perform-stage request and checks the fixed 6-byte
 * status reply. CollectCalibrationData calls SendSubCommand_0x02 repeatedly, validating each reply
 * and appending its payload until a block reports zero length. The Parse_* methods split that
 * joined buffer into fixed-size samples and a trailer, in the shapes the Display delegates take.
 * Validation and parse failures go into _ErrorMessages and into a MessageBox unless
 * Alerts__Silent_mode is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuateTec.QR__AutoCalibration
{
	internal class QR__AutoCalibrator
	{
		/// <summary>
		/// The getter is private, so callers can only assign this value.
		/// </summary>
		internal int RotationVelocity { private get; set; }
		internal string Data_folder { private get; set; }

		private SSiNCP _Encoder;

		/// <summary>
		/// When true, failures are still recorded in _ErrorMessages but no MessageBox is shown.
		/// </summary>
		internal bool Alerts__Silent_mode;

		/// <summary>
		/// This is a snapshot taken in the constructor; later changes on the encoder are not seen.
		/// </summary>
		private bool _TriSpeedMode;

		/// <summary>
		/// Nothing in this class clears the list, so messages from successive steps and parses
		/// accumulate.
		/// </summary>
		private List<string> _ErrorMessages;
		internal string[] ErrorMessages
		{
			// ToArray hands out a copy, so callers cannot change the stored list.
			get { return _ErrorMessages.ToArray(); }
		}

		protected internal Display__Fine_Jitter__Data GUI__Display__Fine_Jitter__Data;
		protected internal Display__Medium_Jitter__Data GUI__Display__Medium_Jitter__Data;
		protected internal Display__Coarse_Jitter__Data GUI__Display__Coarse_Jitter__Data;

		protected internal Display__Fine_Amplitudes__Data GUI__Display__Fine_Amplitudes__Data;
		protected internal Display__Medium_Amplitudes__Data GUI__Display__Medium_Amplitudes__Data;
		protected internal Display__Coarse_Amplitudes__Data GUI__Display__Coarse_Amplitudes__Data;

		protected internal Display__Fine_Offsets__Data GUI__Display__Fine_Offsets__Data;
		protected internal Display__Medium_Offsets__Data GUI__Display__Medium_Offsets__Data;
		protected internal Display__Coarse_Offsets__Data GUI__Display__Coarse_Offsets__Data;

		protected internal Display__LANLEBEX_MAA__Data GUI__Display__LANLEBEX_MAA__Data;

		protected internal Update_Labels_Text GUI__Update_Labels_Text;
		protected internal Display__Total_Duration_Time GUI__Display__Total_Duration_Time;

		/// <summary>
		/// Each 0x02 reply has a 7-byte header: bytes 0 to 2 are checked by validation, bytes 3 to
		/// 6 hold the payload length, and the payload starts at byte 7.
		/// </summary>
		private const int INDEX_OF_DATA_START = 7;

		internal bool Compare__With__SSiNCP_calculations = true;

		internal QR__AutoCalibrator(SSiNCP Encoder)
		{
			_Encoder = Encoder;

			_TriSpeedMode = _Encoder.TriSpeedMode;
			
			_ErrorMessages = new List<string>();
		}

		public byte[] CollectCalibrationData(AUTO_CALIBRATION_STEP step)
		{
			byte[] calibrationData = new byte[0];

			while (true)
			{
				UInt32 numOfBytesRead;
				Byte[] BytesArray;
				SendSubCommand_0x02(out numOfBytesRead, out BytesArray);
				// A null array means SendSubCommand_0x02 caught a transport exception and already
				// showed it, so collection stops by throwing.
				if (BytesArray == null)
					throw new Exception(string.Format("Sub-command 0x02 returned no data at step {0}", step));
				SubCommand_0x02__Validate_Returned_data(step, BytesArray);

				int length_of_data = Data_Length_in_bytes(BytesArray);
				// A block reporting zero length marks the end of the stage's data.
				if (length_of_data == 0)
					break;

				// The buffer grows by each block's length. For example, blocks of 100 and 40 bytes
				// followed by a zero-length block give 140 bytes. Array.Copy throws if a reply is
				// shorter than 7 plus its declared length.
				int startIndex = calibrationData.Length;
				Array.Resize(ref calibrationData, startIndex + length_of_data);
				Array.Copy(BytesArray, INDEX_OF_DATA_START, calibrationData, startIndex, length_of_data);
			}

			return calibrationData;
		}

		/// <summary>
		/// Reads the length big-endian from bytes 3 to 6. For example, bytes 00 00 01 2C give 300.
		/// </summary>
		private int Data_Length_in_bytes(byte[] calibrationData)
		{
			return (calibrationData[3] << 24) | (calibrationData[4] << 16) | (calibrationData[5] << 8) | calibrationData[6];
		}

		/// <summary>
		/// Any transport exception is turned into a message naming the request bytes and rethrown
		/// as a plain Exception. A reply that fails the checks below is reported the same way.
		/// </summary>
		public void SendSubCommand_0x01(AUTO_CALIBRATION_STEP step, out AUTO_CALIBRATION_STEP FWstep, out AUTO_CALIBRATION_STATUS FWstatus)
		{
			UInt16 FixtureReply_lth = 6;
			int numOfBytes = 0;

			Byte[] FixtureCommand_ReadData = Generate_PerformStage_request(step);
			Byte[] buffer = new Byte[100];
			String sExceptionMsg = null;

			FWstep = AUTO_CALIBRATION_STEP.UNKWOWN;
			FWstatus = AUTO_CALIBRATION_STATUS.UNKNOWN;

			try
			{
				numOfBytes = _Encoder.encoderBridge.SendWithResponse(FixtureCommand_ReadData, FixtureCommand_ReadData.Length, buffer, 500, 10000);
			}
			catch (NetCom.EncoderWriteException eX)
			{
				sExceptionMsg = string.Format("NetCom.EncoderWriteException: Request {0} Exception \"{1}\"",
					Functions.Buffer_2_String(FixtureCommand_ReadData, (UInt16)FixtureCommand_ReadData.Length), eX.Message);
			}
			catch (NetCom.EncoderPartialReadException ePR_X)
			{
				sExceptionMsg = string.Format("NetCom.EncoderPartialReadException: Request {0} Exception \"{1}\"",
					Functions.Buffer_2_String(FixtureCommand_ReadData, (UInt16)FixtureCommand_ReadData.Length), ePR_X.Message);
			}
			catch (Exception eX)
			{
				sExceptionMsg = string.Format("Exception: Request {0}\nException \"{1}\"",
					Functions.Buffer_2_String(FixtureCommand_ReadData, (UInt16)FixtureCommand_ReadData.Length), eX.Message);
			}

			if (sExceptionMsg == null)
			{
				// The reply must be exactly 6 bytes, start B0 15 01 and end with the checksum of
				// the first five bytes. Its step byte must be below 0x0C and its status byte below
				// 0x0B before they are cast to the enums.
				if ((numOfBytes != FixtureReply_lth) || (buffer[0] != 0xB0) || (buffer[1] != 0x15) || (buffer[2] != 0x01) || (buffer[3] >= 0x0C) || (buffer[4] >= 0x0B) || (buffer[FixtureReply_lth - 1] != Functions.Buffer_Checksum(buffer, (uint)FixtureReply_lth - 1)))
				{
					sExceptionMsg = String.Format("Wrong sub-command 0x01 response {0}", Functions.Buffer_2_String(buffer, FixtureReply_lth));
				}
				else
				{
					FWstep = (AUTO_CALIBRATION_STEP)buffer[3];
					FWstatus = (AUTO_CALIBRATION_STATUS)buffer[4];
				}
			}

			if (sExceptionMsg != null)
				throw new Exception(sExceptionMsg);
		}

		/// <summary>
		/// The first six bytes are shared with the 0x02 request. Byte 6 selects sub-command 0x01,
		/// byte 7 carries the stage, and byte 8 is the checksum over bytes 0 to 7.
		/// </summary>
		private byte[] Generate_PerformStage_request(AUTO_CALIBRATION_STEP Stage)
		{
			UInt16 buffer_lth = 9;
			Byte[] buffer = new Byte[buffer_lth];

			int indx = 0;
			buffer[indx++] = 0xB0;
			buffer[indx++] = 0x15;
			buffer[indx++] = 0x01;
			buffer[indx++] = 0x02;
			buffer[indx++] = 0x03;
			buffer[indx++] = 0x04;
			buffer[indx++] = 0x01;
			buffer[indx++] = (Byte)Stage;
			buffer[buffer_lth - 1] = Functions.Buffer_Checksum(buffer, (UInt32)(buffer.Length - 1));

			return buffer;
		}

		/// <summary>
		/// On any send or receive exception this shows a MessageBox and returns with BytesArray
		/// null and the count 0. CollectCalibrationData relies on that null. A single reply is
		/// capped by the 10000-byte buffer, and the result is trimmed to the bytes actually
		/// received.
		/// </summary>
		public void SendSubCommand_0x02(out UInt32 numOfBytesRead, out Byte[] BytesArray)
		{
			numOfBytesRead = 0;
			BytesArray = null;

			Byte[] FixtureCommand_ReadData = SubCommand_0x02__Generate_ReadData_request();
			Byte[] buffer = new Byte[10000];

			int numOfBytes;

			try
			{
				numOfBytes = _Encoder.encoderBridge.SendWithResponse(FixtureCommand_ReadData, FixtureCommand_ReadData.Length, buffer, 500, 50000);
			}
			catch (NetCom.EncoderWriteException wX)
			{
				MessageBox.Show("Write data excepted: " + wX.Message, "Sub-command 0x02");
				return;
			}
			catch (NetCom.EncoderPartialReadException rX)
			{
				MessageBox.Show("Read data excepted: " + rX.Message, "Sub-command 0x02");
				return;
			}
			catch (Exception x)
			{
				MessageBox.Show("Exception: " + x.Message, "Sub-command 0x02");
				return;
			}

			numOfBytesRead = (uint)numOfBytes;
			BytesArray = new Byte[numOfBytes];
			Array.Copy(buffer, 0, BytesArray, 0, numOfBytes);
		}

		/// <summary>
		/// This request has the same prefix with byte 6 set to 0x02 and no stage byte, so the
		/// checksum sits at index 7.
		/// </summary>
		private Byte[] SubCommand_0x02__Generate_ReadData_request()
		{
			int nTest_Lth = 8;
			Byte[] FixtureCommand_ReadData = new Byte[nTest_Lth];

			int indx = 0;
			FixtureCommand_ReadData[indx++] = 0xB0;
			FixtureCommand_ReadData[indx++] = 0x15;
			FixtureCommand_ReadData[indx++] = 0x01;
			FixtureCommand_ReadData[indx++] = 0x02;
			FixtureCommand_ReadData[indx++] = 0x03;
			FixtureCommand_ReadData[indx++] = 0x04;
			FixtureCommand_ReadData[indx++] = 0x02;
			FixtureCommand_ReadData[nTest_Lth - 1] = Functions.Buffer_Checksum(FixtureCommand_ReadData, (UInt32)(nTest_Lth - 1));

			return FixtureCommand_ReadData;
		}

		/// <summary>
		/// Each check runs independently, so one bad reply can add up to four messages. The
		/// checksum covers every byte except the last. Byte 2 must be 0x02 here, whereas the 0x01
		/// status reply carries 0x01 there.
		/// </summary>
		private bool SubCommand_0x02__Validate_Returned_data(AUTO_CALIBRATION_STEP Stage, byte[] Rx)
		{
			bool Rx_no_errors = true;

			if (Rx[0] != 0xB0)
			{
				string Msg = string.Format("Perform_Stage({0}): wrong DATA Rx[0]={1} instead 0xB0", Stage, Rx[0]);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg);
				}
				_ErrorMessages.Add(Msg);
				Rx_no_errors = false;
			}

			if (Rx[1] != 0x15)
			{
				string Msg = string.Format("Perform_Stage({0}): wrong DATA Rx[1]={1} instead 0x15", Stage, Rx[1]);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg);
				}
				_ErrorMessages.Add(Msg);
				Rx_no_errors = false;
			}

			if (Rx[2] != 0x02)
			{
				string Msg = string.Format("Perform_Stage({0}): wrong DATA Rx[2]={1} instead 0x02", Stage, Rx[2]);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg);
				}
				_ErrorMessages.Add(Msg);
				Rx_no_errors = false;
			}

			int Rx_length = Rx.Length;
			byte Rx_crc = Rx[Rx_length - 1];
			byte calculated_crc = Functions.Buffer_Checksum(Rx, (uint)(Rx_length - 1));
			if (Rx_crc != calculated_crc)
			{
				string Msg = string.Format("Perform_Stage({0}): DATA CRC {1}, calculated CRC {2}", Stage, Rx_crc, calculated_crc);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg);
				}
				_ErrorMessages.Add(Msg);
				Rx_no_errors = false;
			}

			return Rx_no_errors;
		}

		/// <summary>
		/// Reads three little-endian 16-bit values from bytes 0 to 5, which overwrite the MaxValue
		/// defaults. For example, bytes 10 27 give First_EA 10000. Fewer than 6 bytes throws
		/// IndexOutOfRangeException.
		/// </summary>
		public void Parse_JitterTest_Data(byte[] CalibrationData, out ushort First_EA, out ushort PositiveCounts, out ushort NegativeCounts)
		{
			First_EA = ushort.MaxValue;
			PositiveCounts = ushort.MaxValue;
			NegativeCounts = ushort.MaxValue;

			First_EA = (ushort)((CalibrationData[0]) | (CalibrationData[1] << 8));
			PositiveCounts = (ushort)((CalibrationData[2]) | (CalibrationData[3] << 8));
			NegativeCounts = (ushort)((CalibrationData[4]) | (CalibrationData[5] << 8));
		}

		/// <summary>
		/// Each sample is 5 bytes: a little-endian 32-bit amplitude followed by one potentiometer
		/// byte. For example, 15 bytes give 3 samples and empty data gives empty arrays. A length
		/// that is not a multiple of 5 returns false with both outputs null.
		/// </summary>
		public bool Parse_Amplitudes_Data(byte[] calibrationData, out int[] Max_Amplitudes, out Byte[] Digital_Potentiometers)
		{
			Max_Amplitudes = null;
			Digital_Potentiometers = null;

			int Data_lth = calibrationData.Length;
			if (Data_lth % 5 != 0)
			{
				string Msg = String.Format("Calibrate Amplitudes(): Actual data length is {0}, not multiple 5", Data_lth);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg, "Error");
				}
				_ErrorMessages.Add(Msg);
				return false;
			}

			int Samples_number = Data_lth / 5;
			Max_Amplitudes = new int[Samples_number];
			Digital_Potentiometers = new Byte[Samples_number];
			for (int i = 0; i < Samples_number; i++)
			{
				int start_indx = 5 * i;
				Max_Amplitudes[i] = (int)((calibrationData[start_indx]) | (calibrationData[start_indx + 1] << 8) | (calibrationData[start_indx + 2] << 16) | (calibrationData[start_indx + 3] << 24));
				Digital_Potentiometers[i] = calibrationData[start_indx + 4];
			}

			return true;
		}

		/// <summary>
		/// The data holds 4-byte samples, each an Int16 sine then an Int16 cosine, followed by a
		/// 16-byte trailer. The trailer holds max and min radius as UInt32 and the sine and cosine
		/// offsets as Int32, all read in BitConverter's machine byte order. For example, 56 bytes
		/// give (56-16)/4 = 10 samples with the trailer at offset 40.
		/// </summary>
		public bool Parse_Offsets_Data(byte[] calibrationData, out int[] Sine, out int[] Cosine,
			out uint Max_Radius, out uint Min_Radius, out int Sine_Offset, out int Cosine_Offset)
		{
			Sine = null;
			Cosine = null;
			Max_Radius = 0;
			// On rejection the outputs keep these defaults, so callers must check the return
			// value.
			Min_Radius = UInt32.MaxValue;
			Sine_Offset = int.MaxValue;
			Cosine_Offset = int.MaxValue;

			int shortLen = 2;
			int EndingLength = 4 * 4;
			int samplerLth = 2 * shortLen;
			int Data_lth = calibrationData.Length;
			// Data shorter than the 16-byte trailer is rejected here, since e.g. -12 % 4 == 0 alone
			// would let it pass.
			if ((Data_lth < EndingLength) || ((Data_lth - EndingLength) % (samplerLth) != 0))
			{
				string Msg = String.Format("Parse_Offsets_Data(): data length {0} - {1} is not multiple to {2}", Data_lth, EndingLength, samplerLth);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg, "Error");
				}
				_ErrorMessages.Add(Msg);
				return false;
			}

			int Samples_number = (Data_lth - EndingLength) / (samplerLth);
			Sine = new int[Samples_number];
			Cosine = new int[Samples_number];
			for (int i = 0; i < Samples_number; ++i)
			{
				int start_indx = i * samplerLth;
				Sine[i] = BitConverter.ToInt16(calibrationData, start_indx);
				Cosine[i] = BitConverter.ToInt16(calibrationData, start_indx + shortLen);
			}

			int LastDataIndex = Samples_number * samplerLth;
			Max_Radius = BitConverter.ToUInt32(calibrationData, LastDataIndex);
			Min_Radius = BitConverter.ToUInt32(calibrationData, LastDataIndex + 4);
			Sine_Offset = BitConverter.ToInt32(calibrationData, LastDataIndex + 8);
			Cosine_Offset = BitConverter.ToInt32(calibrationData, LastDataIndex + 12);
			return true;
		}

		/// <summary>
		/// Each 6-byte sample holds fine, medium and coarse Int16 values, followed by an 8-byte
		/// trailer of two UInt32 errors. For example, 38 bytes give (38-8)/6 = 5 samples with the
		/// trailer at offset 30. On rejection the arrays are null and both errors are
		/// UInt32.MaxValue.
		/// </summary>
		public bool Parse_LANLEBEX_MAA_Data(byte[] calibrationData, out int[] Fine_EA, out int[] Medium_EA, out int[] Coarse_EA,
			out uint InterChannel_1_Error, out uint InterChannel_2_Error)
		{
			Fine_EA = null;
			Medium_EA = null;
			Coarse_EA = null;
			InterChannel_1_Error = UInt32.MaxValue;
			InterChannel_2_Error = UInt32.MaxValue;

			int shortLen = 2;
			int FinalSize = 2 * 4;
			int SampleSize = 3 * shortLen;
			int Data_lth = calibrationData.Length;
			if ((Data_lth - FinalSize) % (SampleSize) != 0)
			{
				string Msg = String.Format("Parse_LANLEBEX_MAA_Data(): Actual data length {0} - {1} is not multiple to {2}", Data_lth, FinalSize, SampleSize);
				if (!Alerts__Silent_mode)
				{
					MessageBox.Show(Msg, "Error");
				}
				_ErrorMessages.Add(Msg);
				return false;
			}

			int Samples_number = (Data_lth - FinalSize) / (SampleSize);
			Fine_EA = new int[Samples_number];
			Medium_EA = new int[Samples_number];
			Coarse_EA = new int[Samples_number];
			for (int i = 0; i < Samples_number; ++i)
			{
				int start_indx = i * SampleSize;
				Fine_EA[i] = BitConverter.ToInt16(calibrationData, start_indx);
				Medium_EA[i] = BitConverter.ToInt16(calibrationData, start_indx + shortLen);
				Coarse_EA[i] = BitConverter.ToInt16(calibrationData, start_indx + shortLen * 2);
			}

			int LastDataIndex = Samples_number * SampleSize;
			InterChannel_1_Error = BitConverter.ToUInt32(calibrationData, LastDataIndex);
			InterChannel_2_Error = BitConverter.ToUInt32(calibrationData, LastDataIndex + 4);
			return true;
		}
	}
}
