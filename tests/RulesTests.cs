/*
 * Checks rules that need no device or window: BiSS message decoding, the auto-calibration flag
 * bits, and which step and status numbers the auto-calibrator accepts from a reply built by Reply,
 * a bridge that always returns one fixed frame.
 */
using System;
using NetCom;
using QuateTec.QR__AutoCalibration;
using Xunit;

namespace QuateTec.Tests
{
	/// <summary>Rules that the operational mode and the auto-calibration rest on.</summary>
	public class RulesTests
	{
		[Fact]
		public void BiSS_decodes_position_error_and_warning_and_throws_on_a_bad_CRC()
		{
			// Header 1001, 18 position bits 0x2ABCD, error 0, warning 1, CRC-6 (x^6+x+1, inverted) 0x04.
			var biss = new BiSS(18);
			// 30 bits: 4 header, 18 position, one error, one warning and 6 CRC bits.
			Assert.Equal(30, biss.Calcutate__Message_length_in_bits());
			uint counts = 0;
			bool error = true, warning = false;

			// Below the two zero top bits come 1001, then 2ABCD in 18 bits, error 0, warning 1 and
			// the CRC 000100.
			biss.Process_Message(0x26ABCD44, ref counts, ref error, ref warning);
			Assert.Equal((0x2ABCDu, false, true), (counts, error, warning));

			// Only the error bit differs (the last byte is C4 instead of 44), so the CRC no longer
			// fits and decoding throws.
			Assert.ThrowsAny<Exception>(() => biss.Process_Message(0x26ABCDC4, ref counts, ref error, ref warning));
		}

		[Fact]
		public void Auto_calibration_flags_follow_their_bit_numbers()
		{
			// 0x0411 sets bits 0, 4 and 10 and no others.
			var flags = new AUTO_CALIBRATION_FLAGS(0x0411);
			Assert.True(flags.bit_00__GLOBAL_ENABLE && flags.bit_04__FINE_AMP_EN && flags.bit_10__LANLEBEX_MAA_EN);
			Assert.False(flags.bit_01__FINE_JITTER_TEST_EN || flags.bit_05__MEDIUM_AMP_EN || flags.bit_09__COARSE_OFFSETS_EN);
		}

		[Theory]
		[InlineData(0x0B, 0x0A, true)]   // FINISH, FAILED_INTERCHANNEL_ERROR: the highest numbers on the wire
		[InlineData(0x03, 0x00, true)]   // COARSE_JITTER_TEST, NO_ERROR
		[InlineData(0x0C, 0x00, false)]  // WARMUP is never on the wire
		public void Step_and_status_numbers_pass_the_sub_command_1_parsing(byte step, byte status, bool accepted)
		{
			// The reply's last two bytes before the checksum carry the step and status under test.
			var calibrator = new QR__AutoCalibrator(new SSiNCP(new Reply(0xB0, 0x15, 0x01, step, status)));
			AUTO_CALIBRATION_STEP fwStep = AUTO_CALIBRATION_STEP.UNKWOWN;
			AUTO_CALIBRATION_STATUS fwStatus = AUTO_CALIBRATION_STATUS.UNKNOWN;

			Exception thrown = Record.Exception(() => calibrator.SendSubCommand_0x01(AUTO_CALIBRATION_STEP.FINISH, out fwStep, out fwStatus));

			if (accepted)
				Assert.Equal((null, (AUTO_CALIBRATION_STEP)step, (AUTO_CALIBRATION_STATUS)status), (thrown, fwStep, fwStatus));
			else
				Assert.Contains("Wrong sub-command 0x01 response", thrown?.Message);
		}

		/// <summary>An encoder bridge that answers every request with one frame and its XOR checksum.</summary>
		class Reply : IEncoderBridge
		{
			readonly byte[] frame;

			public Reply(params byte[] head)
			{
				frame = new byte[head.Length + 1];
				head.CopyTo(frame, 0);
				// The checksum byte is computed over the head and appended last.
				frame[head.Length] = Functions.Buffer_Checksum(frame, (uint)head.Length);
			}

			public int SendWithResponse(byte[] dataToSend, int ToSendNumberOfBytes, byte[] receivedData, int byteToStartTimeout, int timeout, int ToReadNumberOfBytes = 0)
			{
				// The request is ignored; receivedData must hold at least the frame's length, or
				// CopyTo throws.
				frame.CopyTo(receivedData, 0);
				return frame.Length;
			}
			public void SendWithOutResponse(byte[] data, int count, int timeout) { }
			public void DiscardInBuffer() { }
			public void DiscardOutBuffer() { }
			public bool isAlive() => true;
			public bool Reconnect() => true;
			public void Disconnect() { }
			public string getConnectionDescription() => "test";
		}
	}
}
