/*
 * Reads the encoder's firmware parameters and identity values over the encoderBridge link and
 * stores each decoded result in a class member. Every reader follows one exchange: it clears the
 * shared TransmitBuffer and ReceiveBuffer, drops pending port bytes, builds a request frame ending
 * in an XOR checksum, calls SendWithResponse and then ParseResponse, checks the 7-byte reply's XOR
 * checksum and decodes payload bytes 2 to 5. The bool readers turn every failure into false, while
 * ReadParameterValue and the Get__ helpers built on it throw instead. Several readers rely on
 * state set by others: firmwareVersion and firmwareRevision gate version checks and timeouts, cFEL
 * feeds the 3.7 revision lookup, and the flag and potentiometer splitters need their raw word read
 * first. All readers share the two buffers, so calls must not overlap.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using NetCom;

namespace QuateTec
{
    public partial class SSiNCP 
    {
      /// <summary>
      /// Reads parameter 0x14 into cLRL and returns true. It returns false on any send, parse,
      /// length or checksum failure and leaves cLRL unchanged in that case. The same request and
      /// decode steps recur in most readers below.
      /// </summary>
      bool GetCLRL()
      {
        // Both shared buffers are reset so that no bytes from an earlier exchange end up in the
        // new frame or in the checksum check.
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        // Pending port bytes are dropped in both directions so that the reply read next belongs to
        // this request and not to an earlier one.
        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        // Request frame: header 0xB0, read command 0x0B, parameter ID, then a checksum byte.
        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00010100;
        // The checksum is the XOR of the first three bytes. Example for ID 0x14: 0xB0 ^ 0x0B =
        // 0xBB, and 0xBB ^ 0x14 = 0xAF.
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          // The 4 and 7 match the request frame length and the reply length checked below. The
          // result is the number of bytes actually read.
          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          // A false result from ParseResponse ends the read before any field is touched.
          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          // The reply is accepted only at full length and with byte 6 equal to the XOR of bytes 0
          // to 5. A truncated or corrupted reply therefore leaves cLRL as it was.
          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            // Bytes 2 to 5 arrive most significant first. Reversing them in place lets
            // BitConverter read the value on a little-endian host. Example: 00 00 01 2C becomes 2C
            // 01 00 00 and reads as 300. ReceiveBuffer keeps the swapped order afterwards.
            Array.Reverse(ReceiveBuffer, 2, 4);
            cLRL = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          // Any exception from the exchange, such as a port error, becomes a false result.
          return (false);
        }
      }

      /// <summary>
      /// Same exchange as GetCLRL for parameter 0x15, storing the result in cFEL.
      /// UUTRevision__Get__3_7_C__ParametersRevision reads this value later.
      /// </summary>
      bool GetCFEL()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00010101;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            cFEL = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x18; the 32-bit value goes to dF_minmax.
      /// </summary>
      bool GetdF_minmax()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00011000;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            dF_minmax = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x1A; the value is stored in dF1F2.
      /// </summary>
      bool GetdF1F2()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00011010;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            dF1F2 = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x30; the value is stored in switchDelta.
      /// </summary>
      bool GetSwitchDelta()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00110000;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            switchDelta = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x1C; the unsigned result is stored in minZoneLimit_cnt.
      /// </summary>
      bool GetMinZoneLimit()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00011100;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            minZoneLimit_cnt = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x1D; the unsigned result is stored in maxZoneLimit_cnt.
      /// </summary>
      bool GetMaxZoneLimit()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00011101;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            maxZoneLimit_cnt = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Same exchange for parameter 0x1B; the value is stored in nM_Trials.
      /// </summary>
      bool GetNM_Trials()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00011011;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }
          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            nM_Trials = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }


      /// <summary>
      /// Reads parameter 0x4A but uses only the low 16 bits of the payload. That number is cast to
      /// the APMode enum with no check that it names a defined member.
      /// </summary>
      bool GetAPMode()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B01001010; // 0x4A; // decimal 74;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            // Only bytes 4 and 5, the low half of the big-endian payload, are swapped. Example:
            // bytes 2 to 5 = 00 00 00 02 put 02 00 at offset 4, which reads as 2.
            Array.Reverse(ReceiveBuffer, 4, 2);
            aPMode = (APMode)BitConverter.ToUInt16(ReceiveBuffer, 4);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Reads parameter 0x4B and keeps its low 16 bits as a signed number widened to int.
      /// </summary>
      bool GetAPModeShift()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B01001011; // 0x4B; // decimal 75;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            // ToInt16 keeps the sign. Bytes 4 and 5 = FF FE become FE FF and read as -2, so
            // aPModeShift can be negative.
            Array.Reverse(ReceiveBuffer, 4, 2);
            aPModeShift = (int)BitConverter.ToInt16(ReceiveBuffer, 4);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      /// <summary>
      /// Reads parameter 0x0F and sets reverseRotationEnabled from it.
      /// </summary>
      bool GetReverseRotationStatus()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00001111; // 15;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            // Only exactly 1 counts as enabled. A 0, a 2 or any other value sets the flag to
            // false, and the method still returns true.
            if (System.BitConverter.ToUInt32(ReceiveBuffer, 2) == 1)
            {
              reverseRotationEnabled = true;
            }
            else
            {
              reverseRotationEnabled = false;
            }
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      #region GetUZP

      /// <summary>
      /// Reads parameter 0x07 into UZP with the usual exchange. The receive timeout here is 500
      /// rather than the 80 used by the other parameter reads.
      /// </summary>
      bool GetUZP()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00000111; // 7;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 500;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            Array.Reverse(ReceiveBuffer, 2, 4);
            this.UZP = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }


      #endregion

      #region ReadParameterValue_To_ReceiveBuffer

      /// <summary>
      /// Generic form of the exchange for any parameter ID. On success it leaves the raw,
      /// unreversed 7-byte reply in ReceiveBuffer for the caller to decode. It returns false on
      /// failure, and a bad length or checksum also shows a debug message box first.
      /// </summary>
      bool ReadParameterValue_To_ReceiveBuffer(byte ParameterID)
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = ParameterID;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          int SEND_TIMEOUT = 100;
          int RECEIVE_TIMEOUT = 80;

          // Firmware version 6 takes its timeouts from _FW_6_Send_timeout and
          // _FW_6_Receive_timeout. The cast truncates, so any version from 6.0 up to but not
          // including 7 takes this branch.
          if ((int)firmwareVersion == 6)
          {
            SEND_TIMEOUT = _FW_6_Send_timeout;
            RECEIVE_TIMEOUT = _FW_6_Receive_timeout;
          }

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 && ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            return (true);
          }
          else
          {
            // The message box appears only for the length or checksum case. An exception or a
            // false ParseResponse returns silently.
            MessageBox.Show(string.Format("Failed to read value of parameter 0x{0:X} from the FW", ParameterID), "SSiNCP DEBUG");
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }

      #endregion

      #region ReadParameterValue_UINT16

      /// <summary>
      /// Reads a parameter through ReadParameterValue_To_ReceiveBuffer and returns its low 16 bits
      /// in ParameterValue. On failure, ParameterValue keeps whatever value the caller passed in.
      /// </summary>
      bool ReadParameterValue_UINT16(byte ParameterID, ref UInt16 ParameterValue)
      {
        if (!ReadParameterValue_To_ReceiveBuffer(ParameterID))
        {
          return (false);
        }

        // This relies on the buffer still being in wire order, which holds because
        // ReadParameterValue_To_ReceiveBuffer does not reverse it. Example: payload 00 00 01 2C
        // gives 300.
        Array.Reverse(ReceiveBuffer, 4, 2);
        ParameterValue = BitConverter.ToUInt16(ReceiveBuffer, 4);
        return (true);
      }

      #endregion

      #region ReadParameterValueNEW

      /// <summary>
      /// Throwing variant used by the Get__ helpers: it raises an exception instead of returning
      /// false. It builds the signed 32-bit value by shifting rather than through BitConverter, so
      /// ReceiveBuffer stays in wire order.
      /// </summary>
      public void ReadParameterValue(byte ParameterID, ref int ParameterValue)
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = ParameterID;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        int NumberOfBytesReceived;
        try
        {
          int SEND_TIMEOUT = 100;
          int RECEIVE_TIMEOUT = 80;

          // Uses the same firmware-6 timeout choice as ReadParameterValue_To_ReceiveBuffer.
          if ((int)firmwareVersion == 6)
          {
            SEND_TIMEOUT = _FW_6_Send_timeout;
            RECEIVE_TIMEOUT = _FW_6_Receive_timeout;
          }

          NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);
          if (!ParseResponse(NumberOfBytesReceived))
          {
            // This exception is raised inside the try, so the catch below wraps it again. Callers
            // see the send message, with the parse message as its InnerException.
            throw new Exception(string.Format("Parsing Error for SendWithResponse() of parameter 0x{0:X} from the FW", ParameterID));
          }
        }
        catch (Exception Ex)
        {
          throw new Exception(string.Format("SendWithResponse() of parameter 0x{0:X} from the FW", ParameterID), Ex);
        }

        // This check sits outside the try, so a length or checksum failure reaches the caller
        // unwrapped.
        if (!(NumberOfBytesReceived == 7 &&
             ReceiveBuffer[6] == (ReceiveBuffer[0]
                               ^ReceiveBuffer[1]
                               ^ReceiveBuffer[2]
                               ^ReceiveBuffer[3]
                               ^ReceiveBuffer[4]
                               ^ReceiveBuffer[5])))
        {
          throw new Exception(string.Format("Bad checksum in the read response for value of parameter 0x{0:X} from the FW", ParameterID));
        }

        byte byte3 = ReceiveBuffer[5];
        byte byte2 = ReceiveBuffer[4];
        byte byte1 = ReceiveBuffer[3];
        byte byte0 = ReceiveBuffer[2];
        // Byte 2 is shifted up as the most significant byte. Example: 00 00 01 2C gives
        // ((0·256+0)·256+1)·256+44 = 300. With default unchecked arithmetic, FF FF FF FF gives -1,
        // which GetVddLowLimit tests for.
        int ParameterValueReal = (((((byte0 << 8) + byte1) << 8) + byte2) << 8) + byte3;

        // Выход
        ParameterValue = ParameterValueReal;
      }

      #endregion 
      #region ReadParameter

      /// <summary>
      /// Reads the given Parameter and hands back its four payload bytes, least significant first.
      /// When the read fails or is refused, it returns false and Answer is null.
      /// </summary>
      public bool ReadParameter(Parameter Parameter, out byte[] Answer)
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        // Answer is set to null before any return, so every false result leaves it null.
        Answer = null;

        // This parameter is refused without sending anything, although both buffers and the port
        // were already cleared above.
        if (Parameter.Max_resolution_12bit == Parameter)
        {
          return (false);
        }

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = (byte)Parameter;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        try
        {
          const int SEND_TIMEOUT = 100;
          const int RECEIVE_TIMEOUT = 80;

          int NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

          if (NumberOfBytesReceived == 7 &&
             ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
          {
            // Answer[0] takes the last payload byte, so the array is in little-endian order.
            // Example: payload 00 00 01 2C gives Answer = 2C 01 00 00. ReceiveBuffer itself is not
            // reversed.
            Answer = new byte[4];
            Answer[0] = ReceiveBuffer[5];
            Answer[1] = ReceiveBuffer[4];
            Answer[2] = ReceiveBuffer[3];
            Answer[3] = ReceiveBuffer[2];
            return (true);
          }
          else
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
      }
      #endregion

      #region Protocol

      /// <summary>
      /// When _Protocol_parameter__Supported is set, reads the protocol parameter into _protocol.
      /// Otherwise it forces _protocol to 0 without touching the port. Exceptions from
      /// ReadParameterValue propagate and leave _protocol unchanged.
      /// </summary>
      void Get__Protocol()
      {
        if (!_Protocol_parameter__Supported)
        {
          _protocol = 0;
          return;
        }

        byte ParameterID = (byte)Parameter.Protocol;

        int ParameterValue = 0;

        ReadParameterValue(ParameterID, ref ParameterValue);


        // The value is stored before the range test, so an out-of-range reading still lands in
        // _protocol.
        _protocol = ParameterValue;

        if (ParameterValue < 0 || ParameterValue > 1)
        {
          string Message = string.Format("Illegal \"BiSS_Header\" value 0x{0:X}. May be only 0 or 1.", ParameterValue);
        }
      }
      #endregion

      #region FW : from .8.5

      #region SpecialFlags

      /// <summary>
      /// Reads the special-flags word into _specialFlagsForOblenix, throwing at once if
      /// _FW_3_8_5_Functionality__Supported is not set. The individual bit members change only when
      /// SpecialFlags_1__Update_class_members is called after this read.
      /// </summary>
      void Get__SpecialFlags()
      {
        if (!_FW_3_8_5_Functionality__Supported)
        {
          throw new Exception("New 3.8.5 function was called for old FW");
        }

        byte ParameterID = (byte)Parameter.SpecialflagsForOblenix;

        int ParameterValue = 0;

        ReadParameterValue(ParameterID, ref ParameterValue);

        _specialFlagsForOblenix = ParameterValue;
      }
      #endregion
      #region SpecialFlags_1__Set_or_Get__Individual_bits

      /// <summary>
      /// Splits _specialFlagsForOblenix into one bool per bit for bits 0 to 10; higher bits are
      /// ignored. Each test compares the masked word with that bit's weight, so it is true exactly
      /// when the bit is set. Example: a word of 0x41 (65) sets only bit 0 and bit 6.
      /// </summary>
      void SpecialFlags_1__Update_class_members()
      {
        _specialFlags_bit_00__DigitalPotentiomer_Supported_OLD = (1 == (_specialFlagsForOblenix & 0B00000_0000_0001));
        _specialFlags_bit_01__DigitalPotentiomer_Inversed = (2 == (_specialFlagsForOblenix & 0B00000_0000_0010));
        _specialFlags_bit_02__LUT_was_corrected = (4 == (_specialFlagsForOblenix & 0B00000_0000_0100));
        _specialFlags_bit_03__OPR_was_clean = (8 == (_specialFlagsForOblenix & 0B00000_0000_1000));

        _specialFlags_bit_04__DigitalPotentiomer_Supported_NEW = (16 == (_specialFlagsForOblenix & 0B00000_0001_0000));
        _specialFlags_bit_05__DigitalPotentiomer_Hide = (32 == (_specialFlagsForOblenix & 0B00000_0010_0000));

        _specialFlags_bit_06__AdditionalResolutionBit_0 = (64 == (_specialFlagsForOblenix & 0B00000_0100_0000));
        _specialFlags_bit_07__AdditionalResolutionBit_1 = (128 == (_specialFlagsForOblenix & 0B00000_1000_0000));
        _specialFlags_bit_08__AdditionalResolutionBit_2 = (256 == (_specialFlagsForOblenix & 0B00001_0000_0000));

        SpecialFlags_bit_09__OPR_correction = (512 == (_specialFlagsForOblenix & 0B00010_0000_0000));
        SpecialFlags_bit_10__Special = (1024 == (_specialFlagsForOblenix & 0B00100_0000_0000));
      }
      #endregion

      #region DigitalPotentiometer_Values

      /// <summary>
      /// Reads the packed potentiometer settings into _potentiometerValues, guarded by the same
      /// 3.8.5 support flag as Get__SpecialFlags. Potentiometer__Update_class_members splits the
      /// result afterwards.
      /// </summary>
      void Get__DigitalPotentiometer_Values()
      {
        if (!_FW_3_8_5_Functionality__Supported)
        {
          throw new Exception("New 3.8.5 function was called for old FW");
        }

        byte ParameterID = (byte)Parameter.PotentiometerValues;

        int ParameterValue = 0;

        ReadParameterValue(ParameterID, ref ParameterValue);

        _potentiometerValues = ParameterValue;
      }


      /// <summary>
      /// Unpacks three 8-bit settings: Fine from bits 0 to 7, Medium from bits 8 to 15 and Coarse
      /// from bits 16 to 23; the top byte is ignored. Example: 0x00123456 gives Fine 0x56, Medium
      /// 0x34 and Coarse 0x12.
      /// </summary>
      void Potentiometer__Update_class_members()
      {
        _potentiometer__Fine_value = (byte)(_potentiometerValues & 0B00000000_00000000_00000000_11111111);
        _potentiometer__Medium_value = (byte)((_potentiometerValues & 0B00000000_00000000_11111111_00000000) >> 8);
        _potentiometer__Coarse_value = (byte)((_potentiometerValues & 0B00000000_11111111_00000000_00000000) >> 16);
      }

      #endregion
      #region NumberOfADCBits
      /// <summary>
      /// Reads the ADC bit count into _ADC_bits. Firmware versions below 3.9 throw before any
      /// exchange.
      /// </summary>
      void Get__Number_of__ADC_bits()
      {
        if (firmwareVersion < 3.9)
        {
          throw new Exception(string.Format("New FW 3.9 function was called for FW {0:N1}.{1}", firmwareVersion, firmwareRevision));
        }

        byte ParameterID = (byte)Parameter.ADC_bits;

        int ParameterValue = 0;

        ReadParameterValue(ParameterID, ref ParameterValue);

        _ADC_bits = ParameterValue;

      }
      #endregion

      #region AmplitudeThreshold

      /// <summary>
      /// Reads the amplitude threshold into _amplitude_treshold once
      /// is__Amplitude_treshold__Supported accepts the firmware. Otherwise it throws without
      /// sending.
      /// </summary>
      void Get__Amplitude_Treshold()
      {
        if (!is__Amplitude_treshold__Supported())
        {
          throw new Exception(string.Format("Amplitude treshold does not supported by FW {0}.{1}", firmwareVersion, firmwareRevision));
        }

        byte ParameterID = (byte)Parameter.AmplitudeTreshold;

        int ParameterValue = 0;

        ReadParameterValue(ParameterID, ref ParameterValue);

        _amplitude_treshold = ParameterValue;
      }
      #endregion

      #endregion

      #region FW.3.7.20+ Parameter VDD_LowLimit

      #region GetVddLowLimit
      /// <summary>
      /// Reads the VDD low limit into vddLowLimit. Only firmware 3.7 with revision below 20 is
      /// refused, so the check depends on GetFirmwareVersion and GetFirmwareRevision having run
      /// first.
      /// </summary>
      void GetVddLowLimit()
      {
        if (3.7 == firmwareVersion && firmwareRevision < 20)
        {
          throw new Exception(string.Format("Error: GetVddLowLimit() called for FW {0}.{1}", firmwareVersion, firmwareRevision));
        }

        byte ParameterNumber = (byte)Parameter.VddLowLimit;

        int ParameterValue = 0;

        ReadParameterValue(ParameterNumber, ref ParameterValue);

        // A payload of FF FF FF FF becomes -1 in ReadParameterValue. That value resets vddLowLimit
        // to 0 before throwing, so a caller that catches the exception sees 0.
        if (-1 == ParameterValue)
        {
          vddLowLimit = 0;
          throw new Exception(string.Format("Read illegal value 0x{0:X} for parameter 0x{1:X}. vddLowLimit was set to {2}", ParameterValue, ParameterNumber, vddLowLimit));
        }

        vddLowLimit = (uint)ParameterValue;
      }
      #endregion
      #endregion

      #region FW.3.7.27 Parameter AqB_enabled

      #region GetAqB_enable

      /// <summary>
      /// Reads AqB_enabled as a strict boolean. Firmware 3.7 below revision 27 is refused before
      /// anything is sent.
      /// </summary>
      void GetAqB_enable()
      {
        if (3.7 == firmwareVersion && firmwareRevision < 27)
        {
          throw new Exception(string.Format("Function GetAqB_enable() called for FW {0}.{1}", firmwareVersion, firmwareRevision));
        }

        byte ParameterNumber = (byte)Parameter.AqB_enabled;

        int ParameterValue = 0;

        ReadParameterValue(ParameterNumber, ref ParameterValue);


        // Only 0 and 1 are accepted. Any other value forces aqB_enabled to false and then throws,
        // so a caller that catches still sees false.
        if (0 == ParameterValue)
        {
          aqB_enabled = false;
        }
        else if (1 == ParameterValue)
        {
          aqB_enabled = true;
        }
        else
        {
          aqB_enabled = false;
          throw new Exception(string.Format("Read illegal value 0x{0:X} for parameter 0x{1:X}. AqB_enabled set to {2}", ParameterValue, ParameterNumber, aqB_enabled));

        }
      }
      #endregion

      #endregion

      #region GetUUTrevision


      /// <summary>
      /// Reads the UUT revision number into uUTrevision with no firmware check; errors from
      /// ReadParameterValue propagate.
      /// </summary>
      void GetUUTrevision()
      {
        byte ParameterNumber = (byte)Parameter.UUTrevision;

        int ParameterValue = 0;

        ReadParameterValue(ParameterNumber, ref ParameterValue);

        uUTrevision = ParameterValue;
      }
      #endregion

      #region UUTrevision__3_7_C__ParametersVersion

      /// <summary>
      /// Derives a parameters-revision string for firmware 3.7 from identifier, cFEL and
      /// switchingTest, so those must already be loaded (cFEL by GetCFEL). For any other firmware
      /// it shows a message box and returns null.
      /// </summary>
      string UUTRevision__Get__3_7_C__ParametersRevision()
      {
        if (3.7 != firmwareVersion)
        {
          MessageBox.Show("ERROR:\nSSiNCP.UUTRevision__3_7_C__ParametersVersion() is called for non 3.7 FW", "DEBUG TRAP");
          return (null);
        }


        // For identifier 10905 the result depends on cFEL: 50 gives "1.0", 90 gives "2.0", and any
        // other value shows a warning and returns null.
        if (10905 == identifier)
        {
          if (50 == cFEL)
          {
            return ("1.0");
          }
          else if (90 == cFEL)
          {
            return ("2.0");
          }
          else
          {
            MessageBox.Show("WARNING:\nCFEL is " + cFEL.ToString(), "SSiNCP.UUTRevision__3_7_C__ParametersVersion");
            return (null);
          }

        }
        else if (10014 == identifier ||
                 10049 == identifier)
        {
          // Identifiers 10014 and 10049 choose by switchingTest: true gives "1.01" and false gives
          // "1.02".
          return (switchingTest ? "1.01" : "1.02");

        }
        else if (10062 == identifier)
        {
          return ("1.02");
        }

        // Identifiers not listed above return null without a message.
        return (null);
      }


      /// <summary>
      /// Public entry point for the parameters revision. Firmware exactly 3.7 uses the lookup
      /// above, and 3.8 or later, as judged by Functions.FW_A__More_Or_Equal__FW_B, returns
      /// UUTrevision as text. Any other version returns null.
      /// </summary>
      public string UUTRevision__Get__C__ParametersRevision()
      {
        if (3.7 == firmwareVersion)
        {
          return (UUTRevision__Get__3_7_C__ParametersRevision());
        }
        else if (Functions.FW_A__More_Or_Equal__FW_B(firmwareVersion, 3.8))
        {
          return ((UUTrevision).ToString());
        }
        else
        {
          return (null);
        }
      }
      #endregion

      #region FirmwareVersionModelAndRevision

      #region GetFirmwareVersion
      /// <summary>
      /// Reads the firmware version using the short request 0xB0, 0x12 plus checksum, then scales
      /// the raw number into firmwareVersion.
      /// </summary>
      bool GetFirmwareVersion()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00010010;
        // This command has no parameter byte, so the checksum covers two bytes and the frame is 3
        // bytes long, matching the 3 passed to SendWithResponse.
        TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

        int NumberOfBytesReceived = 0;

        try
        {
          const int SEND_TIMEOUT = 40;
          const int RECEIVE_TIMEOUT = 50;

          NumberOfBytesReceived = SendWithResponse(3, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }
        // The checksum is compared over bytes 0 to 5 of ReceiveBuffer as it stands after the
        // exchange.
        if (ReceiveBuffer[6] != (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))
        {
          return (false);
        }

        Array.Reverse(ReceiveBuffer, 2, 4);
        firmwareVersion = System.BitConverter.ToUInt32(ReceiveBuffer, 2);

        // Three-digit raw values are divided by 100 and four-digit values by 1000. Examples: 370
        // becomes 3.7 and 3850 becomes 3.85. Raw values above 9999 make the method return false.
        if (firmwareVersion <= 999)
        {
          firmwareVersion /= 100;
        }
        else if (firmwareVersion <= 9999)
        {
          firmwareVersion /= 1000;
        }
        else
        {
          return (false);
        }

        return (true);
      }
      #endregion

      #region GetExtendedFirmwareVersion

      /// <summary>
      /// Reads the four-part firmware version with command 0x19. Payload bytes 2 to 5 become the
      /// major, minor, revision and build numbers.
      /// </summary>
      bool GetExtendedFirmwareVersion()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00011001;
        TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);

        int NumberOfBytesReceived = 0;

        try
        {
          const int SEND_TIMEOUT = 40;
          const int RECEIVE_TIMEOUT = 50;

          NumberOfBytesReceived = SendWithResponse(3, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }

        }
        catch (Exception)
        {
          return (false);
        }

        // ParseResponse has checked the reply's checksum; a short reply can still pass it.
        if (NumberOfBytesReceived != 7)
        {
          return (false);
        }
        // Each part is one raw byte, so it ranges from 0 to 255.
        FirmwareBuildVersionNumber = (byte)ReceiveBuffer[5];
        FirmwareRevisionVersionNumber = (byte)ReceiveBuffer[4];
        FirmwareMinorVersionNumber = (byte)ReceiveBuffer[3];
        FirmwareMajorVersionNumber = (byte)ReceiveBuffer[2];

        return (true);
      }

      #endregion

      #region GetFirmwareRevision

      /// <summary>
      /// Reads the firmware revision (parameter 0x45) into firmwareRevision. GetVddLowLimit and
      /// GetAqB_enable compare against this value in their 3.7 checks.
      /// </summary>
      bool GetFirmwareRevision()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B01000101; // 0x45, decimal 69
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        int NumberOfBytesReceived = 0;

        try
        {
          const int SEND_TIMEOUT = 40;
          const int RECEIVE_TIMEOUT = 80;

          NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }


        if (!(NumberOfBytesReceived == 7 &&
             ReceiveBuffer[6] == (ReceiveBuffer[0]
                               ^ ReceiveBuffer[1]
                               ^ ReceiveBuffer[2]
                               ^ ReceiveBuffer[3]
                               ^ ReceiveBuffer[4]
                               ^ ReceiveBuffer[5])))
        {
          return (false);
        }

        // Beyond the checksum, the reply must echo the 0xB0 header and the 0x0B command. This
        // rejects a reply with a valid checksum that carries a different header or command.
        if (!(ReceiveBuffer[0] == 0xB0 && ReceiveBuffer[1] == 0x0B))
        {
          return (false);
        }

        Array.Reverse(ReceiveBuffer, 2, 4);
        firmwareRevision = System.BitConverter.ToUInt32(ReceiveBuffer, 2);

        return (true);
      }
      #endregion
      #endregion

      #region GetSerialNumber

      /// <summary>
      /// Reads parameter 0x0C and stores it as a zero-padded decimal string of at least nine
      /// digits.
      /// </summary>
      bool GetSerialNumber()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = 0B00001100;
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        int BytesReceived = 0;

        try
        {
          const int SEND_TIMEOUT = 40;
          const int RECEIVE_TIMEOUT = 50;

          BytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(BytesReceived))
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);
        }

        if (BytesReceived == 7 &&
           ReceiveBuffer[6] == (ReceiveBuffer[0]
                             ^ ReceiveBuffer[1]
                             ^ ReceiveBuffer[2]
                             ^ ReceiveBuffer[3]
                             ^ ReceiveBuffer[4]
                             ^ ReceiveBuffer[5]))
        {
          Array.Reverse(ReceiveBuffer, 2, 4);
          uint SN = System.BitConverter.ToUInt32(ReceiveBuffer, 2);
          // Example: 12345 becomes "000012345". A number above 999999999 prints all its digits, so
          // the string can be up to ten characters long.
          serialNumber = SN.ToString("000000000");
          return (true);
        }
        else
        {
          return (false);
        }
      }
      #endregion

      #region GetRuntimeBITSticky
      /// <summary>
      /// Reads parameter 0x43 and sets runtimeBITSticky from bit 0 of the payload; all other bits
      /// are ignored.
      /// </summary>
      bool GetRuntimeBITSticky()
      {
        Clear_TransmitBuffer();
        Clear_ReceiveBuffer();

        encoderBridge.DiscardInBuffer();
        encoderBridge.DiscardOutBuffer();

        TransmitBuffer[0] = 0xB0;
        TransmitBuffer[1] = 0B00001011;
        TransmitBuffer[2] = (byte)0x43; // 67
        TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);

        int NumberOfBytesReceived = 0;

        try
        {
          const int SEND_TIMEOUT = 40;
          const int RECEIVE_TIMEOUT = 80;

          NumberOfBytesReceived = SendWithResponse(4, 7, SEND_TIMEOUT, RECEIVE_TIMEOUT);

          if (!ParseResponse(NumberOfBytesReceived))
          {
            return (false);
          }
        }
        catch (Exception)
        {
          return (false);

        }

        if (NumberOfBytesReceived == 7 &&
           ReceiveBuffer[6] == (ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5]))

        {
          Array.Reverse(ReceiveBuffer, 2, 4);

          // After the reversal, offsets 2 and 3 hold the two least significant payload bytes, so
          // ToInt16 reads the low 16 bits. Example: payload 00 00 00 01 becomes 01 00 00 00 and
          // reads as 1, which sets the flag.
          if ((System.BitConverter.ToInt16(ReceiveBuffer, 2) & 0x01) == 0x01)
          {
            runtimeBITSticky = true;
          }
          else
          {
            runtimeBITSticky = false;
          }
          return (true);
        }
        else
        {
          return (false);
        }
      }
      #endregion
    }
  }
