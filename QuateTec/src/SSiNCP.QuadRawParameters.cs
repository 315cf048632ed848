/*
 * Exchanges framed binary requests with an encoder over encoderBridge. It reads the whole
 * parameter table into this class's properties, writes or zeroes filter coefficients, and reads
 * and writes a 64-byte calibration-settings block. Each request is built in the shared
 * TransmitBuffer, ending with a checksum of the preceding bytes, and is sent through
 * SendWithResponse, which fills the shared ReceiveBuffer. Parameters are 32-bit big-endian words
 * at byte 2 + 4 × index. QR__Read_All_Properties also copies its reply into _QR_ParametersBuffer,
 * and the name-based getter and the filter-coefficient reader read that copy, so they depend on an
 * earlier successful full read. The jitter and noise-test writes are read-modify-write: they fetch
 * the current block, patch bytes, then send it back.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using ZedGraph;
using System.Text;
using NanoMICUpgrader;

namespace QuateTec {
	public partial class SSiNCP {

    /// <summary>
    /// Reads the whole parameter table in one request and assigns each word to its property.
    /// Out-of-range flag words and all-ones words produce warnings. Transport, parse and validation
    /// failures all end in a single exception prefixed with the method name. Supress_Error_Alert
    /// hides only the warning dialog, never the exception.
    /// </summary>
    private void QR__Read_All_Properties(Boolean Supress_Error_Alert = false) {
      const Int32 FLAGS = 2;
      // The number of 4-byte items in the current firmware's table; it is sent as the requested
      // item count and also sizes the expected reply.
      Int32 protocol_offset = QR__ParametersProcessor.Get_Number_Of_4bytes_Items(firmwareVersion);
      const Int32 CHECK_SUM = 1;

      // The int cast truncates, so any 6.x firmware passes this check as 6 even when
      // QuadRaw_supported is false.
      if ((false == QuadRaw_supported) && (6 != (int)firmwareVersion))
        throw new Exception(string.Format("QR__Read_All_Properties() must be called only for FW QR or 6. EncoderFW is {0:N1}.{1}", firmwareVersion, firmwareRevision));

      String eXceptionMessage = null;
      String warningMessage = null;

      uint Tx_Length;
      uint Rx_length;

      // The request is 7 bytes: two header bytes, four argument bytes and one checksum byte.
      Tx_Length = FLAGS + 4 + CHECK_SUM;
      // The reply is two header bytes, the item words and a checksum; for example, 90 items gives
      // 2 + 360 + 1 = 363 bytes.
      Rx_length = (UInt32)(FLAGS + (protocol_offset * 4) + CHECK_SUM);

      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 13;
      // The item count goes big-endian into bytes 2 and 3, so only counts up to 65535 can be
      // expressed. Bytes 4 and 5 stay zero.
      TransmitBuffer[2] = (byte)((protocol_offset & 0xFF00) >> 8);
      TransmitBuffer[3] = (byte)(protocol_offset & 0x00FF);
      TransmitBuffer[4] = 0;
      TransmitBuffer[5] = 0;
      // The checksum covers bytes 0 to 5 and lands in byte 6.
      TransmitBuffer[Tx_Length - 1] = Buffer_Checksum(TransmitBuffer, Tx_Length - 1);

      try {
        int sys_Send_TIMEOUT = 100;
        int sys_Receive_TIMEOUT = 500;

        // Firmware 6 replaces the default 100 send and 500 receive timeouts with its own
        // configurable values.
        if (6 == (int)firmwareVersion) {
          sys_Send_TIMEOUT = _FW_6_Send_timeout;
          sys_Receive_TIMEOUT = _FW_6_Receive_timeout;
        }

        Int32 response = SendWithResponse((Int32)Tx_Length, (Int32)Rx_length, sys_Send_TIMEOUT, sys_Receive_TIMEOUT);

        // The copy is taken before the reply is parsed or validated, so it holds whatever arrived,
        // even on a read that then fails.
        _QR_ParametersBuffer = ReceiveBuffer.Clone() as byte[];

        // A parse failure reaches the error label with no detail text, so the thrown message is
        // only the method-name prefix.
        if (false == ParseResponse(response)) { goto Label__ERROR; }
      }
      catch (Exception e) {
        eXceptionMessage = String.Format("SendWithResponse() failed with exception {0}", e.Message);
        goto Label__ERROR;
      }

      // The header echo and the checksum must match before any word in the reply is used.
      if (!Validate_Response(Rx_length)) {
        eXceptionMessage = "Wrong response.";
        goto Label__ERROR;
      }

      // Each property is compared before it is assigned, so its setter runs only when the device
      // value differs. Signed words are read through the _INT getter and unsigned words through
      // the _UINT getter.
      if (coarseSineOffset != QR__Get_Parameter__INT(0)) { coarseSineOffset = QR__Get_Parameter__INT(0); }
      if (coarseCosineOffset != QR__Get_Parameter__INT(1)) { coarseCosineOffset = QR__Get_Parameter__INT(1); }
      if (coarseECR != QR__Get_Parameter__UINT(2)) { coarseECR = QR__Get_Parameter__UINT(2); }

      if (fineSineOffset != QR__Get_Parameter__INT(3)) { fineSineOffset = QR__Get_Parameter__INT(3); }
      if (fineCosineOffset != QR__Get_Parameter__INT(4)) { fineCosineOffset = QR__Get_Parameter__INT(4); }
      if (fineECR != QR__Get_Parameter__UINT(5)) { fineECR = QR__Get_Parameter__UINT(5); }

      if (lanleBex != QR__Get_Parameter__INT(6)) { lanleBex = QR__Get_Parameter__INT(6); }

      if (UZP != QR__Get_Parameter__UINT(7)) { UZP = QR__Get_Parameter__UINT(7); }

      if (hysteresisInRegisterTerms != QR__Get_Parameter__UINT(8)) {
        hysteresisInRegisterTerms = QR__Get_Parameter__UINT(8);
      }

      if (resolutionInRegisterTerms != QR__Get_Parameter__UINT(9)) { resolutionInRegisterTerms = QR__Get_Parameter__UINT(9); }

      if (_QR__ADC_type != QR__Get_Parameter__UINT(10)) { _QR__ADC_type = QR__Get_Parameter__UINT(10); }

      // The serial number is printed with nine zero-padded digits, so 1234 becomes "000001234";
      // larger values print in full.
      UInt32 u32 = QR__Get_Parameter__UINT(12);
      serialNumber = u32.ToString("000000000");

      if (identifier != QR__Get_Parameter__UINT(13)) { identifier = QR__Get_Parameter__UINT(13); }

      // Word 15 is skipped only when the version equals exactly 5. Any value other than 1 clears
      // the flag, and values above 1 also add a warning.
      if (5 != firmwareVersion) {
        u32 = QR__Get_Parameter__UINT(15);
        if (1 < u32) {
          warningMessage += String.Format("\tReverseRotation: read 0x{0:X}, must be 0 or 1\n", u32);
        }
        reverseRotationEnabled = (1 == u32);
      }

      if (catalog_Num_Postfix__1 != QR__Get_Parameter__UINT(80)) { catalog_Num_Postfix__1 = QR__Get_Parameter__UINT(80); }
      if (catalog_Num_Postfix__2 != QR__Get_Parameter__UINT(81)) { catalog_Num_Postfix__2 = QR__Get_Parameter__UINT(81); }

      u32 = QR__Get_Parameter__UINT(16);
      if (u32 > 255) {
        warningMessage += String.Format("\tBIT Map: read 0x{0:X}, must be less then {1}\n", u32, 255);
      }
      // Only the low byte is kept, so a read of 0x1FF warns and stores 0xFF.
      bitMap = (byte)(u32 & 0xFF);

      if (fHRL != QR__Get_Parameter__UINT(17)) { fHRL = QR__Get_Parameter__UINT(17); }
      if (fLRL != QR__Get_Parameter__UINT(18)) { fLRL = QR__Get_Parameter__UINT(18); }
      if (cHRL != QR__Get_Parameter__UINT(19)) { cHRL = QR__Get_Parameter__UINT(19); }
      if (cLRL != QR__Get_Parameter__UINT(20)) { cLRL = QR__Get_Parameter__UINT(20); }
      if (cFEL != QR__Get_Parameter__UINT(21)) { cFEL = QR__Get_Parameter__UINT(21); }

      // Feature-gated words are read only when their support flag is set; otherwise the property
      // keeps its previous value.
      if (QR__AutoCalibration__Supported) {
        if (QR__AutoCalibration_Flags != QR__Get_Parameter__UINT(22)) { QR__AutoCalibration_Flags = QR__Get_Parameter__UINT(22); }
      }

      if (uUTrevision != QR__Get_Parameter__INT(23)) { uUTrevision = QR__Get_Parameter__INT(23); }

      if (dF_minmax != QR__Get_Parameter__UINT(24)) { dF_minmax = QR__Get_Parameter__UINT(24); }

      if (QR__AUTO_CALIBRATION_FLAGS__02__Supported) {
        if (QR__AutoCalibration_Flags__02 != QR__Get_Parameter__UINT(25)) { QR__AutoCalibration_Flags__02 = QR__Get_Parameter__UINT(25); }
      }

      if (dF1F2 != QR__Get_Parameter__UINT(26)) { dF1F2 = QR__Get_Parameter__UINT(26); }
      if (nM_Trials != QR__Get_Parameter__UINT(27)) { nM_Trials = QR__Get_Parameter__UINT(27); }

      if (minZoneLimit_cnt != QR__Get_Parameter__UINT(28)) { minZoneLimit_cnt = QR__Get_Parameter__UINT(28); }
      if (maxZoneLimit_cnt != QR__Get_Parameter__UINT(29)) { maxZoneLimit_cnt = QR__Get_Parameter__UINT(29); }

      var sn1 = QR__Get_Parameter__UINT(34); var sn2 = QR__Get_Parameter__UINT(35); var sn3 = QR__Get_Parameter__UINT(36); var sn4 = QR__Get_Parameter__UINT(37);

      _QR__SN_string = null;
      // The pieces are joined in order and stop at the first zero word. A zero sn1 leaves
      // _QR__SN_string null, and a zero sn2 drops sn3 and sn4 even when they are nonzero.
      if (0 != sn1) {
        _QR__SN_string = Functions.num2str(sn1);
        if (0 != sn2) {
          _QR__SN_string += Functions.num2str(sn2);
          if (0 != sn3) {
            _QR__SN_string += Functions.num2str(sn3);
            if (0 != sn4) {
              _QR__SN_string += Functions.num2str(sn4);
            }
          }
        }
      }

      if (mediumSineOffset != QR__Get_Parameter__INT(40)) { mediumSineOffset = QR__Get_Parameter__INT(40); }
      if (mediumCosineOffset != QR__Get_Parameter__INT(41)) { mediumCosineOffset = QR__Get_Parameter__INT(41); }

      if (mAA != QR__Get_Parameter__INT(42)) { mAA = QR__Get_Parameter__INT(42); }

      if (mediumECR != QR__Get_Parameter__UINT(43)) { mediumECR = QR__Get_Parameter__UINT(43); }

      u32 = QR__Get_Parameter__UINT(44);
      if (u32 > 1) {
        warningMessage += String.Format("\tTriSpeedMode: read 0x{0:X}, must be 0 or 1\n", u32);
      }
      // Only exactly 1 enables tri-speed mode; a value of 2 warns and leaves the mode off.
      triSpeedMode = (1 == u32);

      u32 = QR__Get_Parameter__UINT(45);
      if (u32 > 65535) {
        warningMessage += String.Format("\tBIT mask: read 0x{0:X}, must be less then {1}\n", u32, 65535);
      }
      // Only the low 16 bits are kept; a read of 0x12345 warns and stores 0x2345.
      bitMask = (UInt16)(u32 & 0xFFFF);

      if (mHRL != QR__Get_Parameter__UINT(46)) { mHRL = QR__Get_Parameter__UINT(46); }
      if (mLRL != QR__Get_Parameter__UINT(47)) { mLRL = QR__Get_Parameter__UINT(47); }

      if (switchDelta != QR__Get_Parameter__UINT(48)) { switchDelta = QR__Get_Parameter__UINT(48); }

      if (QR__AutoCalibrationCfg__Supported) {
        // Words 49 to 62 run in the same order as the fields of the 64-byte calibration block,
        // starting from its second field.
        if (QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS != QR__Get_Parameter__UINT(49)) { QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS = QR__Get_Parameter__UINT(49); }
        if (QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS != QR__Get_Parameter__UINT(50)) { QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS = QR__Get_Parameter__UINT(50); }
        if (QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS != QR__Get_Parameter__UINT(51)) { QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS = QR__Get_Parameter__UINT(51); }

        if (QR__AutoCalibration_FINE_MAX_RADIUS != QR__Get_Parameter__UINT(52)) { QR__AutoCalibration_FINE_MAX_RADIUS = QR__Get_Parameter__UINT(52); }
        if (QR__AutoCalibration_FINE_MIN_RADIUS != QR__Get_Parameter__UINT(53)) { QR__AutoCalibration_FINE_MIN_RADIUS = QR__Get_Parameter__UINT(53); }

        if (QR__AutoCalibration_MEDIUM_MAX_RADIUS != QR__Get_Parameter__UINT(54)) { QR__AutoCalibration_MEDIUM_MAX_RADIUS = QR__Get_Parameter__UINT(54); }
        if (QR__AutoCalibration_MEDIUM_MIN_RADIUS != QR__Get_Parameter__UINT(55)) { QR__AutoCalibration_MEDIUM_MIN_RADIUS = QR__Get_Parameter__UINT(55); }

        if (QR__AutoCalibration_COARSE_MAX_RADIUS != QR__Get_Parameter__UINT(56)) { QR__AutoCalibration_COARSE_MAX_RADIUS = QR__Get_Parameter__UINT(56); }
        if (QR__AutoCalibration_COARSE_MIN_RADIUS != QR__Get_Parameter__UINT(57)) { QR__AutoCalibration_COARSE_MIN_RADIUS = QR__Get_Parameter__UINT(57); }

        if (QR__AutoCalibration_FINE_MAX_OFFSET != QR__Get_Parameter__UINT(58)) { QR__AutoCalibration_FINE_MAX_OFFSET = QR__Get_Parameter__UINT(58); }
        if (QR__AutoCalibration_MEDIUM_MAX_OFFSET != QR__Get_Parameter__UINT(59)) { QR__AutoCalibration_MEDIUM_MAX_OFFSET = QR__Get_Parameter__UINT(59); }
        if (QR__AutoCalibration_COARSE_MAX_OFFSET != QR__Get_Parameter__UINT(60)) { QR__AutoCalibration_COARSE_MAX_OFFSET = QR__Get_Parameter__UINT(60); }

        if (QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_1 != QR__Get_Parameter__UINT(61)) { QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_1 = QR__Get_Parameter__UINT(61); }
        if (QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_2 != QR__Get_Parameter__UINT(62)) { QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_2 = QR__Get_Parameter__UINT(62); }
      }

      if (_protocol != QR__Get_Parameter__INT(64)) { _protocol = QR__Get_Parameter__INT(64); }
      if (_specialFlagsForOblenix != QR__Get_Parameter__INT(65)) { _specialFlagsForOblenix = QR__Get_Parameter__INT(65); }
      if (_potentiometerValues != QR__Get_Parameter__INT(66)) { _potentiometerValues = QR__Get_Parameter__INT(66); }

      u32 = QR__Get_Parameter__UINT(67);
      if (u32 > 1) {
        warningMessage += String.Format("\truntimeBITSticky: read 0x{0:X}, must be 0 or 1\n", u32);
      }
      runtimeBITSticky = (1 == u32);

      UInt32 _type_E = QR__Get_Parameter__UINT(70);
      UInt32 _type_R = QR__Get_Parameter__UINT(71);
      UInt32 _type_D = QR__Get_Parameter__UINT(72);
      UInt32 _type_R1 = QR__Get_Parameter__UINT(73);
      // Four consecutive words, 70 to 73, are combined into the master type name by
      // Functions.Generate_CAT_name.
      _QR__MASTER_type = Functions.Generate_CAT_name(_type_E, _type_R, _type_D, _type_R1);

      UInt32 apModeU32 = QR__Get_Parameter__UINT(74);
      // The limit is the last value Enum.GetValues returns for APMode. Larger reads fall back to
      // 0; for example, with a last value of 3, a read of 7 becomes mode 0.
      if (apModeU32 > (int)Enumerable.Last(Enum.GetValues(typeof(APMode)).Cast<APMode>())) {
        apModeU32 = 0;
      }
      aPMode = (APMode)apModeU32;

      // Stored as read, with no range check.
      aPModeShift = QR__Get_Parameter__INT(75);

      // Words 77 and 79 follow the same 0/1 rule as the other flags: only 1 sets the flag, and
      // anything above 1 warns.
      u32 = QR__Get_Parameter__UINT(77);
      if (u32 > 1) {
        warningMessage += String.Format("\thiSpeed_ReduceResolution_To_WholeBitResolution: read 0x{0:X}, must be 0 or 1\n", u32);
      }
      hiSpeed_ReduceResolution_To_WholeBitResolution = (1 == u32);

      u32 = QR__Get_Parameter__UINT(79);
      if (u32 > 1) {
        warningMessage += String.Format("\tAqB_enabled: read 0x{0:X}, must be 0 or 1\n", u32);
      }
      aqB_enabled = (1 == u32);

      // FW 6 does not contain next settings:
      if (4294967295 == fineECR) {
        // 4294967295 is the all-ones word 0xFFFFFFFF. These checks run after all the reads, so the
        // defaults 32, 8 and 3 replace the value just assigned and the substitution is reported as
        // a warning.
        fineECR = 32;
        warningMessage += string.Format("\tFine ECR: read 0xFFFFFFFF, set to {0}\n", fineECR);
      }

      if (4294967295 == mediumECR) {
        mediumECR = 8;
        warningMessage += string.Format("\tMedium ECR: read 0xFFFFFFFF, set to {0}\n", mediumECR);
      }

      if (4294967295 == coarseECR) {
        coarseECR = 3;
        warningMessage += string.Format("\tCoarse ECR: read 0xFFFFFFFF, set to {0}\n", coarseECR);
      }

      if (4294967295 == hysteresisInRegisterTerms) {
        // Hysteresis and resolution fall back to 0 under the same all-ones rule.
        hysteresisInRegisterTerms = 0;
        warningMessage += string.Format("\tHysteresis in register terms: read 0xFFFFFFFF, set to {0}\n", hysteresisInRegisterTerms);
      }

      if (4294967295 == resolutionInRegisterTerms) {
        resolutionInRegisterTerms = 0;
        warningMessage += string.Format("\tResolution in register terms: read 0xFFFFFFFF, set to {0}\n", resolutionInRegisterTerms);
      }
      // END FW 6 does not contain next settings:

      if ((null != warningMessage) && (false == Supress_Error_Alert)) {
        // Each warning was appended as its own tab-indented line. warningMessage stays null when
        // nothing was appended, so a clean read shows no dialog.
        MessageBox.Show(warningMessage + "\nPlease burn profile.", "Quad Raw");
      }

      if (eXceptionMessage != null) {
        goto Label__ERROR;
      }

      return;

      // All failures converge here. A plain Exception is thrown carrying only the message text,
      // with the caught exception not attached.
      Label__ERROR: ;
      eXceptionMessage = "QR__Read_All_Properties():\n" + eXceptionMessage;
      throw new Exception(eXceptionMessage);
    }

    /// <summary>
    /// Parameter N occupies bytes 2+4N to 5+4N of the live ReceiveBuffer, most significant byte
    /// first, so N = 9 reads bytes 38 to 41. The byte argument limits N to 0 to 255. unchecked lets
    /// 0xFFFFFFFE become -2 instead of throwing. Results are valid only until the next request
    /// clears ReceiveBuffer.
    /// </summary>
    private int QR__Get_Parameter__INT(byte Parameter_Idx) {
      int idx = 2 + (Parameter_Idx * 4);
      UInt32 a = this.ReceiveBuffer[idx];
      UInt32 b = this.ReceiveBuffer[idx + 1];
      UInt32 c = this.ReceiveBuffer[idx + 2];
      UInt32 d = this.ReceiveBuffer[idx + 3];
      return unchecked((Int32)((a << 24) | (b << 16) | (c << 8) | d));
    }

    /// <summary>
    /// Same layout as the signed reader, but the word is returned unsigned, so all-ones reads stay
    /// 4294967295.
    /// </summary>
    private UInt32 QR__Get_Parameter__UINT(byte Parameter_Idx) {
      int idx = 2 + (Parameter_Idx * 4);
      UInt32 a = this.ReceiveBuffer[idx];
      UInt32 b = this.ReceiveBuffer[idx + 1];
      UInt32 c = this.ReceiveBuffer[idx + 2];
      UInt32 d = this.ReceiveBuffer[idx + 3];
      return (UInt32)((a << 24) | (b << 16) | (c << 8) | d);
    }

    /// <summary>
    /// Resolves the name to an address for the current firmware and returns null when the name has
    /// none. It reads the stored reply copy rather than ReceiveBuffer, so later traffic does not
    /// disturb the result.
    /// </summary>
    internal UInt32? QR__Get_Parameter__UINT(String Parameter_name) {
      UInt16? parameter_address = QR__ParametersProcessor.Get_Parameter_Address(this.firmwareVersion, Parameter_name);

      if (!parameter_address.HasValue)
        return null;

      int idx = 2 + (parameter_address.Value * 4);
      UInt32 a = this._QR_ParametersBuffer[idx];
      UInt32 b = this._QR_ParametersBuffer[idx + 1];
      UInt32 c = this._QR_ParametersBuffer[idx + 2];
      UInt32 d = this._QR_ParametersBuffer[idx + 3];

      return (UInt32)((a << 24) | (b << 16) | (c << 8) | d);
    }

    /// <summary>
    /// Returns every coefficient slot from the first through the last address, plus the stored
    /// count word, both taken from the stored reply copy. Each byte cast throws when its name has
    /// no address for this firmware, and keeps only the low 8 bits of the address.
    /// </summary>
    internal (Int32[] Coefficients, int Num_Of_Coefffs) Get_Filter_Coefficients() {
      // FILTER_Coefficient__1 
      byte Coefficients_start_index = (byte)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion,
        "FILTER_Coefficient__1");

      // FILTER_Num_Of_Coefffs
      byte Num_Of_Coefffs_index = (byte)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion,
        "FILTER_Num_Of_Coefffs");

      // FILTER_Coefficient_64
      byte Coefficients_stop_index = (byte)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion,
        "FILTER_Coefficient_64");

      Int32[] Coefficients = null;
      int Num_Of_Coefffs = -1;


      // The array spans all slots regardless of the count word; for example, start 100 and stop
      // 163 give 64 entries.
      Coefficients = new Int32[Coefficients_stop_index - Coefficients_start_index + 1];

      byte Count = 0;
      // Coefficients are read with the same big-endian, unchecked signed conversion as
      // QR__Get_Parameter__INT.
      for (byte parameterIndex = Coefficients_start_index; parameterIndex <= Coefficients_stop_index; ++parameterIndex) {
        int idx = 2 + (parameterIndex * 4);
        UInt32 a = this._QR_ParametersBuffer[idx];
        UInt32 b = this._QR_ParametersBuffer[idx + 1];

        UInt32 c = this._QR_ParametersBuffer[idx + 2];
        UInt32 d = this._QR_ParametersBuffer[idx + 3];

        Int32 value = unchecked((Int32)((a << 24) | (b << 16) | (c << 8) | d));

        Coefficients[Count] = value;
        ++Count;
      }

      int idx_ = 2 + (Num_Of_Coefffs_index * 4);
      UInt32 a_ = this._QR_ParametersBuffer[idx_];
      UInt32 b_ = this._QR_ParametersBuffer[idx_ + 1];

      UInt32 c_ = this._QR_ParametersBuffer[idx_ + 2];
      UInt32 d_ = this._QR_ParametersBuffer[idx_ + 3];

      // The count word is returned separately and is never used to trim the array.
      Num_Of_Coefffs = unchecked((Int32)((a_ << 24) | (b_ << 16) | (c_ << 8) | d_));

      return (Coefficients, Num_Of_Coefffs);
    }

    /// <summary>
    /// Sends one block write that covers the coefficients and the count item that follows them. It
    /// returns false instead of throwing on a send exception, a parse failure or a bad reply.
    /// </summary>
    internal Boolean Burn_Filter_Coefficients(Int32[] Coefficients) {
      int FILTER_Num_Of_Coefffs_idx =
        (Int32)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion, "FILTER_Num_Of_Coefffs");

      int FILTER_Coefficient__1_idx =
        (Int32)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion, "FILTER_Coefficient__1");


      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();

      // Clear queues
      encoderBridge.DiscardInBuffer();
      // Discarding pending bytes in both directions keeps leftover traffic from being taken as
      // this reply.
      encoderBridge.DiscardOutBuffer();

      // The frame spans every item from the first coefficient through the count word. For example,
      // addresses 100 and 164 give 65 items and 6 + 260 + 1 = 267 bytes.
      uint Tx_Length = (uint)(6 + ((FILTER_Num_Of_Coefffs_idx - FILTER_Coefficient__1_idx + 1) * 4) + 1);
      UInt32 Rx_Length = 3;
      int Buffer_index = 0;

      Byte[] tmp;

      TransmitBuffer[Buffer_index++] = 0xB0;
      TransmitBuffer[Buffer_index++] = 12;
      TransmitBuffer[Buffer_index++] = 0;
      // Byte 3 is fixed at 0x41 here; it is the position where Set_Filter_Coefficients_To_Zero
      // puts its computed item count.
      TransmitBuffer[Buffer_index++] = 0x41;
      TransmitBuffer[Buffer_index++] = 0;
      // Only the low byte of the start address is sent, so only addresses below 256 can be
      // targeted.
      TransmitBuffer[Buffer_index++] = BitConverter.GetBytes(FILTER_Coefficient__1_idx)[0]; // Start address
      for (int i = 0; i < Coefficients.Length; i++) {
        // BitConverter returns bytes in machine order; taking index 3 first sends big-endian on
        // little-endian hosts such as x86.
        tmp = BitConverter.GetBytes(Coefficients[i]);
        TransmitBuffer[Buffer_index++] = tmp[3]; // Coefficient
        TransmitBuffer[Buffer_index++] = tmp[2]; // Coefficient
        TransmitBuffer[Buffer_index++] = tmp[1]; // Coefficient
        TransmitBuffer[Buffer_index++] = tmp[0]; // Coefficient
      }
      // The low byte of the coefficient count fills the last byte of the count item, just before
      // the checksum; in a 267-byte frame that is byte 265. Its upper three bytes stay zero from
      // clearing. This relies on Coefficients.Length matching the number of coefficient slots, so
      // the data ends exactly where the count item begins.
      TransmitBuffer[Tx_Length - 2] = BitConverter.GetBytes(Coefficients.Length)[0];
      TransmitBuffer[Tx_Length - 1] = Functions.Buffer_Checksum(TransmitBuffer, Tx_Length - 1);


      try {
        Int32 sys_Send_TIMEOUT = 100;
        Int32 sys_Receive_TIMEOUT = 500;

        // The expected reply is 3 bytes: the two echoed header bytes and a checksum.
        Int32 response = SendWithResponse((Int32)Tx_Length, (Int32)Rx_Length, sys_Send_TIMEOUT, sys_Receive_TIMEOUT);

        if (false == ParseResponse(response)) { return false; }
      }
      catch (Exception) {
        return false;
      }

      if (!Validate_Response(Rx_Length)) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Zeroes every coefficient and the count word. It sends a block write whose data area
    /// Clear_TransmitBuffer has already left all zero.
    /// </summary>
    internal Boolean Set_Filter_Coefficients_To_Zero() {
      // FILTER_Coefficient__1 
      byte Coefficients_start_index_idx =
        (byte)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion, "FILTER_Coefficient__1");

      // FILTER_Num_Of_Coefffs
      byte Num_Of_Coefffs_index_idx = (byte)QR__ParametersProcessor.Get_Parameter_Address(this.FirmwareVersion,
        "FILTER_Num_Of_Coefffs");


      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();

      // Clear queues
      encoderBridge.DiscardInBuffer();
      encoderBridge.DiscardOutBuffer();


      // The count includes the count word itself; for example, addresses 100 and 164 give 65
      // items.
      int Coefficients_count = Num_Of_Coefffs_index_idx - Coefficients_start_index_idx + 1;

      uint Tx_Length = (uint)(6 + (Coefficients_count * 4) + 1);
      UInt32 Rx_Length = 3;
      int Buffer_index = 0;

      
      TransmitBuffer[Buffer_index++] = 0xB0;
      TransmitBuffer[Buffer_index++] = 12;
      TransmitBuffer[Buffer_index++] = 0;
      // The count is a single byte, so only up to 255 items can be expressed.
      TransmitBuffer[Buffer_index++] = (byte)Coefficients_count; // Num of items
      TransmitBuffer[Buffer_index++] = 0;
      TransmitBuffer[Buffer_index++] = Coefficients_start_index_idx; // Start address

      // Bytes 6 up to the checksum are never written, so they go out as zeros.
      TransmitBuffer[Tx_Length - 1] = Functions.Buffer_Checksum(TransmitBuffer, Tx_Length - 1);


      try {
        Int32 sys_Send_TIMEOUT = 100;
        Int32 sys_Receive_TIMEOUT = 500;

        Int32 response = SendWithResponse((Int32)Tx_Length, (Int32)Rx_Length, sys_Send_TIMEOUT, sys_Receive_TIMEOUT);

        if (false == ParseResponse(response)) { return false; }
      }
      catch (Exception) {
        return false;
      }

      if (!Validate_Response(Rx_Length)) {
        return false;
      }

      return true;
    }

    private void Clear_TransmitBuffer() {
      // Clears only the first _buffer_Length bytes; the reply-length and frame-length arithmetic
      // elsewhere must stay within that range.
      Array.Clear(this.TransmitBuffer, 0, _buffer_Length);
    }

    private void Clear_ReceiveBuffer() {
      Array.Clear(this.ReceiveBuffer, 0, _buffer_Length);
    }

    /// <summary>
    /// Compares the reply header against the request, so TransmitBuffer must still hold that
    /// request. Rx_length must be the real reply length, because the checksum is read at Rx_length
    /// - 1.
    /// </summary>
    private Boolean Validate_Response(uint Rx_length) {
      if (this.ReceiveBuffer[0] != this.TransmitBuffer[0]) { return false; }
      if (this.ReceiveBuffer[1] != this.TransmitBuffer[1]) { return false; }

      byte chk = Buffer_Checksum(this.ReceiveBuffer, Rx_length - 1);
      if (this.ReceiveBuffer[Rx_length - 1] != chk) { return false; }

      return true;
    }

    /// <summary>
    /// Returns the largest potentiometer value and outputs its step. It returns null, with step
    /// left at 1, when the firmware is not in the list or the exchange fails.
    /// </summary>
    public byte? QuadRaw__ReadPotentiometerResolution(out byte step) {
      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();

      // Clear queues
      encoderBridge.DiscardInBuffer();
      encoderBridge.DiscardOutBuffer();

      const UInt32 T_length = 3;
      const UInt32 R_length = 5;
      step = 1;

      // Matches exact version values. 4.3 needs revision 6 or later, 5 needs revision exactly 2,
      // the other listed versions pass unconditionally, and every other version returns null.
      switch (this.firmwareVersion) {
        case 4.3:
          if (this.firmwareRevision < 6) {
            return null;
          }
          break;

        case 4.5:
        case 4.6:
        case 4.7:
        case 4.8:
        case 4.9:
        case 5.3:
          break;

        case 5:
          if (this.firmwareRevision != 2) {
            return null;
          }

          break;

        default:
          return null;
      }

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 40;
      // This request's checksum is the XOR of the two header bytes rather than a Buffer_Checksum
      // call.
      TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

      try {
        // Only ParseResponse gates the 5-byte reply; bytes 2 and 3 are then read directly as the
        // value and the step.
        int response = SendWithResponse((int)T_length, (int)R_length, 1000, 500);

        if (false == ParseResponse(response)) { goto Label_FAILED; }

        byte largest_value = ReceiveBuffer[2];
        step = ReceiveBuffer[3];

        return largest_value;
      }
      catch (Exception) {
        goto Label_FAILED;
      }

      Label_FAILED:
      return null;
    }

    /// <summary>
    /// Builds the 64-byte block write and sends it. The SendWithResponse result is discarded, so
    /// the only error that reaches the caller is an exception SendWithResponse throws.
    /// </summary>
    internal void Set_SubCommand_04_Parameters(SubCommand_04_Parameters SubCommand_04_Parameters) {
      Set_Subcommand_03_Parameters__To_TransmitBuffer(SubCommand_04_Parameters);

      // The frame builder clears only TransmitBuffer, so the receive side is cleared here.
      Clear_ReceiveBuffer();

      // 72 bytes = 7 header bytes + 64 block bytes + 1 checksum byte.
      UInt32 T_length = 72;
      UInt32 R_length = 4;

      SendWithResponse((int)T_length, (int)R_length, 500, 2000);
    }

    // TEMPORARY DISABLE NOISE TEST 
    internal void Temporary_Disable_Noise_Test() {
      // Reads the current 64-byte block, with 4 in byte 6 of the request, then writes it back,
      // with 3 in byte 6, after clearing three bits of one byte.
      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();
      byte T_type;
      UInt32 T_length = 8;
      // 0x44 (68) is passed as the reply length to both SendWithResponse and Validate_Response: 3
      // header bytes, 64 block bytes and a checksum.
      T_type = 0x44;

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 4;
      TransmitBuffer[T_length - 1] = Buffer_Checksum(TransmitBuffer, T_length - 1);

      // If the read fails, the method returns without writing anything.
      if (false == ParseResponse(SendWithResponse((int)T_length, T_type, 500, 2000)) || !Validate_Response(T_type)) { return; }


      Clear_TransmitBuffer();
      T_length = 72;
      T_type = 0x04;

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 3;
      // Reply bytes 3 to 5 are the first three bytes of the block.
      TransmitBuffer[7] = ReceiveBuffer[3];
      TransmitBuffer[8] = ReceiveBuffer[4];
      TransmitBuffer[9] = ReceiveBuffer[5];

      // Reply byte 6 is block offset 3, the low byte of auto_calibration_flags in the layout read
      // by Byte_array__2__SubCommand_04_Parameters. Masking with 0xF1 clears bits 1 to 3, so 0x0F
      // becomes 0x01.
      TransmitBuffer[10] = (byte)(ReceiveBuffer[6] & 0xF1);


      // The remaining 60 block bytes, reply bytes 7 to 66, go to frame bytes 11 to 70, so frame
      // bytes 7 to 70 carry the whole 64-byte block.
      Array.Copy(ReceiveBuffer, 7, TransmitBuffer, 11, 60);
      TransmitBuffer[T_length - 1] = Buffer_Checksum(TransmitBuffer, T_length - 1);

      // The receive buffer is cleared only now, because the copies above still read from the
      // previous reply.
      Clear_ReceiveBuffer();

      // Here 0x04 serves as the reply length, a 4-byte acknowledgement.
      SendWithResponse((int)T_length, T_type, 2000, 500);
    }

    /// <summary>
    /// Uses the same read-modify-write sequence as the noise-test routine. It patches the fine and
    /// coarse jitter words and patches the medium word only in tri-speed mode, so otherwise the
    /// device's medium value is sent back unchanged.
    /// </summary>
    internal void Set_Temporary_Jitter_Limits(UInt32 Fine_Jitter_Limit, UInt32 Medium_Jitter_Limit, UInt32 Coarse_Jitter_Limit) {
      Clear_TransmitBuffer();
      Clear_ReceiveBuffer();

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 4;
      TransmitBuffer[7] = Buffer_Checksum(TransmitBuffer, 7);

      // A failed read returns without writing anything.
      if (false == ParseResponse(SendWithResponse(8, 0x44, 500, 2000)) || !Validate_Response(0x44)) { return; }

      const uint BUFFER_LENGTH = 64;
      Byte[] tmpBuff = new byte[BUFFER_LENGTH];
      // Block bytes 3 to 66 of the 68-byte reply are the current settings, in the order used by
      // SubCommand_04_Parameters__2__Byte_array.
      Array.Copy(ReceiveBuffer, 3, tmpBuff, 0, BUFFER_LENGTH);

      Byte[] tmp = new byte[BUFFER_LENGTH];

      Array.Copy(tmpBuff, tmp, BUFFER_LENGTH);


      // The fine limit is written big-endian at block offset 4, the fine-jitter field; for
      // example, 0x00012345 becomes 00 01 23 45.
      tmp[4] = (byte)((Fine_Jitter_Limit & (0xFF << 24)) >> 24);
      tmp[5] = (byte)((Fine_Jitter_Limit & (0xFF << 16)) >> 16);
      tmp[6] = (byte)((Fine_Jitter_Limit & (0xFF << 8)) >> 8);
      tmp[7] = (byte)(Fine_Jitter_Limit & 0xFF);

      if (TriSpeedMode) { // Triple speed
        tmp[8] = (byte)((Medium_Jitter_Limit & (0xFF << 24)) >> 24);
        tmp[9] = (byte)((Medium_Jitter_Limit & (0xFF << 16)) >> 16);
        tmp[10] = (byte)((Medium_Jitter_Limit & (0xFF << 8)) >> 8);
        tmp[11] = (byte)(Medium_Jitter_Limit & 0xFF);
      }

      // The coarse limit goes to offsets 12 to 15, the coarse-jitter field; offsets 0 to 3, the
      // flags word, keep the device's value.
      tmp[12] = (byte)((Coarse_Jitter_Limit & (0xFF << 24)) >> 24);
      tmp[13] = (byte)((Coarse_Jitter_Limit & (0xFF << 16)) >> 16);
      tmp[14] = (byte)((Coarse_Jitter_Limit & (0xFF << 8)) >> 8);
      tmp[15] = (byte)(Coarse_Jitter_Limit & 0xFF);


      Clear_TransmitBuffer();
      // 64 block bytes + 7 header bytes + 1 checksum byte = 72.
      const UInt32 T_length = BUFFER_LENGTH + 7 + 1;
      const UInt32 R_length = 4;

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 3;

      Array.Copy(tmp, 0, TransmitBuffer, 7, BUFFER_LENGTH);

      TransmitBuffer[T_length - 1] = Buffer_Checksum(TransmitBuffer, T_length - 1);

      Clear_ReceiveBuffer();

      SendWithResponse((int)T_length, (int)R_length, 2000, 500);
    }

    /// <summary>
    /// Serializes the parameters to 64 bytes and builds the complete write frame in TransmitBuffer
    /// only. Nothing is sent, and ReceiveBuffer is left untouched.
    /// </summary>
    internal void Set_Subcommand_03_Parameters__To_TransmitBuffer(SubCommand_04_Parameters Parameters) {
      Byte[] array = SubCommand_04_Parameters__2__Byte_array(Parameters);
      Byte_array__2__SubCommand_04_Parameters(array);
      var data_length = (uint)array.Length;


      Clear_TransmitBuffer();
      // For the 64-byte block this gives 7 + 64 + 1 = 72, the length Set_SubCommand_04_Parameters
      // sends.
      UInt32 T_length = 7 + data_length + 1;

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 3;
      Array.Copy(array, 0, TransmitBuffer, 7, data_length);

      TransmitBuffer[T_length - 1] = Buffer_Checksum(TransmitBuffer, T_length - 1);
    }

    internal void Set_Subcommand_03_Parameters(SubCommand_04_Parameters Parameters) {
      MessageBox.Show("THIS CODE IS WRONG (Marshal)");

      int size = Marshal.SizeOf(typeof(SubCommand_04_Parameters));
      byte[] arr = new byte[size];

      IntPtr ptr = IntPtr.Zero;
      try {
        ptr = Marshal.AllocHGlobal(size);
        Marshal.StructureToPtr(Parameters, ptr, true);
        Marshal.Copy(ptr, arr, 0, size);
      }
      finally {
        Marshal.FreeHGlobal(ptr);
      }

      Byte_array__2__SubCommand_04_Parameters(arr);
      // arr is reassigned to the big-endian field serialization, so the frame below carries that
      // layout.
      arr = SubCommand_04_Parameters__2__Byte_array(Parameters);

      // clear memory
      Clear_TransmitBuffer();

      // 72 bytes = 7 header bytes + 64 block bytes + 1 checksum byte, with a 4-byte reply
      // expected.
      UInt32 T_length = 72;
      UInt32 R_length = 4;

      TransmitBuffer[0] = 0xB0;
      TransmitBuffer[1] = 21;
      TransmitBuffer[2] = 1;
      TransmitBuffer[3] = 2;
      TransmitBuffer[4] = 3;
      TransmitBuffer[5] = 4;
      TransmitBuffer[6] = 3;

      Array.Copy(arr, 0, TransmitBuffer, 7, 64);

      TransmitBuffer[T_length - 1] = Buffer_Checksum(TransmitBuffer, T_length - 1);

      Clear_ReceiveBuffer();

      SendWithResponse((int)T_length, (int)R_length, 2000, 500);
    }

    /// <summary>
    /// The inverse of Byte_array__2__SubCommand_04_Parameters: the 16 fields in the same order, each
    /// big-endian, 64 bytes.
    /// </summary>
    internal Byte[] SubCommand_04_Parameters__2__Byte_array(SubCommand_04_Parameters Parameters) {
      UInt32[] fields = {
        Parameters.auto_calibration_flags,
        Parameters.calibration_fine_jitter_test_max_counts,
        Parameters.calibration_medium_jitter_test_max_counts,
        Parameters.calibration_coarse_jitter_test_max_counts,
        Parameters.calibration_fine_max_radius,
        Parameters.calibration_fine_min_radius,
        Parameters.calibration_medium_max_radius,
        Parameters.calibration_medium_min_radius,
        Parameters.calibration_coarse_max_radius,
        Parameters.calibration_coarse_min_radius,
        Parameters.calibration_fine_max_offset,
        Parameters.calibration_medium_max_offset,
        Parameters.calibration_coarse_max_offset,
        Parameters.calibration_max_interchannel_error_1,
        Parameters.calibration_max_interchannel_error_2,
        Parameters.auto_calibration_flags_2,
      };

      // 16 fields × 4 bytes = 64 bytes. Field i fills offsets 4i to 4i+3, most significant first,
      // so 0x01020304 becomes 01 02 03 04.
      Byte[] Data = new Byte[fields.Length * 4];
      for (int i = 0; i < fields.Length; i++) {
        Data[(4 * i) + 0] = (byte)(fields[i] >> 24);
        Data[(4 * i) + 1] = (byte)(fields[i] >> 16);
        Data[(4 * i) + 2] = (byte)(fields[i] >> 8);
        Data[(4 * i) + 3] = (byte)fields[i];
      }
      return Data;
    }

    /// <summary>
    /// Reads 16 big-endian words at offsets 0, 4, …, 60 into the matching fields. Data must hold at
    /// least 64 bytes or indexing throws IndexOutOfRangeException, and any bytes beyond offset 63
    /// are ignored.
    /// </summary>
    internal SubCommand_04_Parameters Byte_array__2__SubCommand_04_Parameters(Byte[] Data) {
      return new SubCommand_04_Parameters {
        auto_calibration_flags = (((UInt32)Data[(0) + 0]) << 24) |
                                 (((UInt32)Data[(0) + 1]) << 16) |
                                 (((UInt32)Data[(0) + 2]) << 8) |
                                 Data[(0) + 3],

        calibration_fine_jitter_test_max_counts = (((UInt32)Data[(4) + 0]) << 24) |
                                                  (((UInt32)Data[(4) + 1]) << 16) |
                                                  (((UInt32)Data[(4) + 2]) << 8) |
                                                  Data[(4) + 3],
        calibration_medium_jitter_test_max_counts = (((UInt32)Data[(8) + 0]) << 24) |
                                                    (((UInt32)Data[(8) + 1]) << 16) |
                                                    (((UInt32)Data[(8) + 2]) << 8) |
                                                    Data[(8) + 3],
        calibration_coarse_jitter_test_max_counts = (((UInt32)Data[(12) + 0]) << 24) |
                                                    (((UInt32)Data[(12) + 1]) << 16) |
                                                    (((UInt32)Data[(12) + 2]) << 8) |
                                                    Data[(12) + 3],

        calibration_fine_max_radius = (((UInt32)Data[(16) + 0]) << 24) |
                                      (((UInt32)Data[(16) + 1]) << 16) |
                                      (((UInt32)Data[(16) + 2]) << 8) |
                                      Data[(16) + 3],
        calibration_fine_min_radius = (((UInt32)Data[(20) + 0]) << 24) |
                                      (((UInt32)Data[(20) + 1]) << 16) |
                                      (((UInt32)Data[(20) + 2]) << 8) |
                                      Data[(20) + 3],

        calibration_medium_max_radius = (((UInt32)Data[(24) + 0]) << 24) |
                                        (((UInt32)Data[(24) + 1]) << 16) |
                                        (((UInt32)Data[(24) + 2]) << 8) |
                                        Data[(24) + 3],
        calibration_medium_min_radius = (((UInt32)Data[(28) + 0]) << 24) |
                                        (((UInt32)Data[(28) + 1]) << 16) |
                                        (((UInt32)Data[(28) + 2]) << 8) |
                                        Data[(28) + 3],

        calibration_coarse_max_radius = (((UInt32)Data[(32) + 0]) << 24) |
                                        (((UInt32)Data[(32) + 1]) << 16) |
                                        (((UInt32)Data[(32) + 2]) << 8) |
                                        Data[(32) + 3],
        calibration_coarse_min_radius = (((UInt32)Data[(36) + 0]) << 24) |
                                        (((UInt32)Data[(36) + 1]) << 16) |
                                        (((UInt32)Data[(36) + 2]) << 8) |
                                        Data[(36) + 3],

        calibration_fine_max_offset = (((UInt32)Data[(40) + 0]) << 24) |
                                      (((UInt32)Data[(40) + 1]) << 16) |
                                      (((UInt32)Data[(40) + 2]) << 8) |
                                      Data[(40) + 3],
        calibration_medium_max_offset = (((UInt32)Data[(44) + 0]) << 24) |
                                        (((UInt32)Data[(44) + 1]) << 16) |
                                        (((UInt32)Data[(44) + 2]) << 8) |
                                        Data[(44) + 3],
        calibration_coarse_max_offset = (((UInt32)Data[(48) + 0]) << 24) |
                                        (((UInt32)Data[(48) + 1]) << 16) |
                                        (((UInt32)Data[(48) + 2]) << 8) |
                                        Data[(48) + 3],

        calibration_max_interchannel_error_1 = (((UInt32)Data[(52) + 0]) << 24) |
                                               (((UInt32)Data[(52) + 1]) << 16) |
                                               (((UInt32)Data[(52) + 2]) << 8) |
                                               Data[(52) + 3],
        calibration_max_interchannel_error_2 = (((UInt32)Data[(56) + 0]) << 24) |
                                               (((UInt32)Data[(56) + 1]) << 16) |
                                               (((UInt32)Data[(56) + 2]) << 8) |
                                               Data[(56) + 3],

        auto_calibration_flags_2 = (((UInt32)Data[(60) + 0]) << 24) |
                                   (((UInt32)Data[(60) + 1]) << 16) |
                                   (((UInt32)Data[(60) + 2]) << 8) |
                                   Data[(60) + 3],
      };
    }
  }
}
