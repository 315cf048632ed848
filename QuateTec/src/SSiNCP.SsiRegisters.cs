/*
 * Reads encoder configuration and calibration parameters over encoderBridge and caches them in
 * fields of SSiNCP, plus one method that expands a cached BIT mask into individual test flags.
 * Most readers run the same exchange: clear both class buffers, discard pending bytes on
 * encoderBridge, build a request of header 0xB0, a command byte, a parameter id and an XOR
 * checksum, call SendWithResponse for a 7-byte reply, let ParseResponse vet it, then verify the
 * trailing XOR checksum before decoding big-endian bytes into a field. In those readers a field is
 * written only after every check passes, so on failure it keeps its previous value and the method
 * returns false; exceptions inside the exchange are also turned into false.
 * GetCoreClock_and_SsiGap and GetBITMask(ushort) go through ReadParameterValue helpers instead,
 * and BITMask__Update_class_members expects bitMask, firmwareVersion and firmwareRevision to be
 * set before it runs.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using NetCom;

namespace QuateTec
{
#region SsiNCP
	public partial class SSiNCP
	{
        #region Other Methods and Functions
        
        /// <summary>
        /// Maps single bits of bitMask onto the BIT test flags, with bit 0 the least significant,
        /// and the layout depends on firmware. For firmwareVersion 3.7 with revision below 40, bits
        /// 0 to 7 drive eight flags including reportBITinSSiEna. For 3.7 revision 40 or later, and
        /// for any other version, bit 2 is ignored, shaftMovementTest is forced true and
        /// reportBITinSSiEna is left untouched. It only reads the cached bitMask, so call it after
        /// the mask has been read, for instance by GetBITMask.
        /// </summary>
        private void BITMask__Update_class_members()
        // This method reinterlocks the BIT tests
        {
            // This is exact double equality, so only a firmwareVersion holding the same double as
            // the literal 3.7 takes this branch; any other value goes to the final else.
            if (3.7 == firmwareVersion)
            {
                if (firmwareRevision < 40)
                {
                    // Each test masks one bit and shifts it down to 0 or 1; for example bitMask
                    // 0x0B (binary 1011) gives memoryInconsistencyTest true, radiusTest true,
                    // shaftMovementTest false and switchingTest true.
                    if (((bitMask & 1) >> 0) != 1)
						memoryInconsistencyTest = false;
                    else
						memoryInconsistencyTest = true;

                    if (((bitMask & 2) >> 1) != 1)
						radiusTest = false;
                    else
						radiusTest = true;

                    if (((bitMask & 4) >> 2) != 1)
						shaftMovementTest = false;
                    else
						shaftMovementTest = true;

                    if (((bitMask & 8) >> 3) != 1)
						switchingTest = false;
                    else
						switchingTest = true;

                    if (((bitMask & 16) >> 4) != 1)
						coarseToFineErrorTest = false;
                    else
						coarseToFineErrorTest = true;

                    if (((bitMask & 32) >> 5) != 1)
						sectionTest = false;
                    else
						sectionTest = true;

                    if (((bitMask & 64) >> 6) != 1)
						vddTest = false;
                    else
						vddTest = true;

                    // Bit 7 is decoded only on this path; on the two other paths reportBITinSSiEna
                    // keeps whatever value it already had.
                    if (((bitMask & 128) >> 7) != 1)
						reportBITinSSiEna = false;
                    else
						reportBITinSSiEna = true;
                }
                else
                {
                    // Same bits 0, 1 and 3 to 6 as the older revisions, but bit 2 and bit 7 are
                    // not read here.
                    if (((bitMask & 1) >> 0) != 1)
						memoryInconsistencyTest = false;
                    else
						memoryInconsistencyTest = true;

                    if (((bitMask & 2) >> 1) != 1)
						radiusTest = false;
                    else
						radiusTest = true;

					// On this path bit 2 of bitMask has no effect: the shaft movement test is
					// reported as enabled whatever the mask holds.
					shaftMovementTest = true;

                    if (((bitMask & 8) >> 3) != 1)
						switchingTest = false;
                    else
						switchingTest = true;

                    if (((bitMask & 16) >> 4) != 1)
						coarseToFineErrorTest = false;
                    else
						coarseToFineErrorTest = true;

                    if (((bitMask & 32) >> 5) != 1)
						sectionTest = false;
                    else
						sectionTest = true;

                    if (((bitMask & 64) >> 6) != 1)
						vddTest = false;
                    else
						vddTest = true;
                }
            }
            else
            {
                // Same layout as the revision-40 path of 3.7: bits 0, 1 and 3 to 6 are decoded,
                // bits 2 and 7 are not.
                if (((bitMask & 1) >> 0) != 1)
					memoryInconsistencyTest = false;
                else
					memoryInconsistencyTest = true;

                if (((bitMask & 2) >> 1) != 1)
					radiusTest = false;
                else
					radiusTest = true;

				// As with 3.7 revision 40 and later, shaftMovementTest is set true regardless of
				// bit 2.
				shaftMovementTest = true;

                if (((bitMask & 8) >> 3) != 1)
					switchingTest = false;
                else
					switchingTest = true;

                if (((bitMask & 16) >> 4) != 1)
					coarseToFineErrorTest = false;
                else
					coarseToFineErrorTest = true;

                if (((bitMask & 32) >> 5) != 1)
					sectionTest = false;
                else
					sectionTest = true;

                if (((bitMask & 64) >> 6) != 1)
					vddTest = false;
                else
					vddTest = true;
            }
        }

		/// <summary>
		/// Reads parameter 45 (0x2D) directly and stores its 16-bit value in bitMask; it does not
		/// call BITMask__Update_class_members, so the individual test flags stay as they were until
		/// that method runs.
		/// </summary>
		private bool GetBITMask()
		// This method returns the BIT configuration bit mask
		{
			// Both class buffers are emptied first so no byte from an earlier frame survives in
			// TransmitBuffer or ReceiveBuffer, since the checks below index ReceiveBuffer
			// directly.
			this.Clear_TransmitBuffer();
			this.Clear_ReceiveBuffer();

			// Pending bytes on encoderBridge are dropped so a late or partial reply to an earlier
			// request cannot be parsed as the answer to this one.
			this.encoderBridge.DiscardInBuffer();
			this.encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			// Parameter id 45 selects the BIT mask; with it the checksum is 0xB0 ^ 0x0B ^ 0x2D =
			// 0x96.
			TransmitBuffer[2] = 45;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				// Sends the first 4 bytes of TransmitBuffer and asks for a 7-byte reply; the
				// returned position must later equal 7 before any byte is decoded.
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				// ParseResponse receives the returned position and can reject the reply before the
				// checksum is tested here.
				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				// The reply is accepted only if byte 6 equals the XOR of bytes 0 to 5; a mismatch,
				// or any position other than 7, yields false with bitMask untouched.
				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// The mask arrives big-endian in bytes 4 and 5; swapping them lets
					// BitConverter, which reads in machine order, produce the right value on a
					// little-endian host, so bytes 0x00 0x8B become 0x008B = 139.
					Array.Reverse(ReceiveBuffer, 4, 2);
					bitMask = BitConverter.ToUInt16(ReceiveBuffer,	4);

					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				// Any exception from the exchange, including one thrown by SendWithResponse or
				// ParseResponse, reaches the caller only as false.
				return false;
			}
		}
        
		/// <summary>
		/// Reads the same parameter through ReadParameterValue_UINT16 and succeeds only when the
		/// device value equals ExpectedValue; bitMask is updated only on a match, while a failed
		/// read or a different value returns false and leaves it as it was.
		/// </summary>
		private bool GetBITMask(ushort ExpectedValue)
		// This method returns the BIT configuration bit mask
		{
			// Same parameter id 45 that GetBITMask() writes into its raw request.
			byte	ParamID = 45; //0x2D;
			// Starts at 0xFFFF and is passed by reference for ReadParameterValue_UINT16 to fill.
			ushort	ReadValue = 0xFFFF;

			if (!this.ReadParameterValue_UINT16(ParamID, ref ReadValue))
				return false;

			if (ReadValue != ExpectedValue)
				return false;

			this.bitMask = ReadValue;

			return true;
		}

		/// <summary>
		/// Reads the sine and cosine tags with command 0x15, which takes no parameter id, so the
		/// request is only 3 bytes long. Both out values stay -1 unless the whole exchange
		/// succeeds.
		/// </summary>
		public bool ReadAnalogChannelsTag(out int SineTag, out int CosineTag)
		{
			this.Clear_TransmitBuffer();
			this.Clear_ReceiveBuffer();

			this.encoderBridge.DiscardInBuffer();
			this.encoderBridge.DiscardOutBuffer();

			// Set before the firmware check so that each false return, including the early one
			// just below, leaves both outputs at -1.
			SineTag = -1;
			CosineTag = -1;

			// Only firmware versions from 3.23 up to but not including 3.40 are asked; any other
			// returns false without sending, though both buffers and encoderBridge have already
			// been cleared above.
			if ((firmwareVersion < 3.23) || (firmwareVersion >= 3.40))
				return false;

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x15;		// READ MODE                                                                
			// The checksum covers just the two bytes sent: 0xB0 ^ 0x15 = 0xA5.
			TransmitBuffer[2] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1]);	// CHECKSUM BYTE                                                                 

			try
			{
				// The request length is 3 here rather than 4 because no parameter id byte is sent;
				// the reply is still 7 bytes.
				int		ReceivedchkSumReadPos	= this.SendWithResponse(3, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				// Same acceptance rule as the register readers: position 7 and byte 6 equal to the
				// XOR of bytes 0 to 5.
				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// Bytes 2 to 3 and 4 to 5 hold two big-endian signed 16-bit values;
					// NetworkToHostOrder swaps them into host order, so bytes 0xFF 0xF6 yield -10,
					// and widening the short to int keeps the range at -32768 to 32767.
					SineTag		= IPAddress.NetworkToHostOrder((short)BitConverter.ToInt16( ReceiveBuffer,	2 ));
					CosineTag	= IPAddress.NetworkToHostOrder((short)BitConverter.ToInt16( ReceiveBuffer,	4 ));

					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 10 (0x0A) and decodes only byte 5 of the reply: 0 sets mode 0 with
		/// resolutionMode "Binary", 1 sets mode 1 with "Decimal".
		/// </summary>
		private bool GetResolutionMode()
		// This methos returns the resolution mode: Binary or Decimal
		{
			this.Clear_TransmitBuffer();
			this.Clear_ReceiveBuffer();

			this.encoderBridge.DiscardInBuffer();
			this.encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 10;//0x0A
			// Checksum for this request is 0xB0 ^ 0x0B ^ 0x0A = 0xB1.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// Only the lowest byte of the value is examined; bytes 2 to 4 of the reply
					// play no part.
					byte resMode = ReceiveBuffer[5];

					// Any byte other than 0 or 1 returns false and leaves both mode and
					// resolutionMode unchanged, even though the checksum matched.
					if (0 == resMode)
					{
						mode = 0;
						resolutionMode = "Binary";
					}
					else if (1 == resMode)
					{
						mode = 1;
						resolutionMode = "Decimal";
					}
					else
						return false;

					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 14 (0x0E) as a full 32-bit unsigned value from reply bytes 2 to 5 into
		/// aZP.
		/// </summary>
		private bool GetAZP()
		// This methos returns the arc second per LSB
		{
			this.Clear_TransmitBuffer();
			this.Clear_ReceiveBuffer();

			this.encoderBridge.DiscardInBuffer();
			this.encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 14;//0x0E
			// Checksum here is 0xB0 ^ 0x0B ^ 0x0E = 0xB5.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// Reversing all four bytes turns the big-endian value into machine order on a
					// little-endian host: bytes 0x00 0x01 0x86 0xA0 become 0x000186A0 = 100000.
					Array.Reverse(ReceiveBuffer, 2, 4);
					aZP = BitConverter.ToUInt32(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 49 (0x31) into dM_minmax as an unsigned 16-bit value.
		/// </summary>
		private bool GetdM_minmax()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 49;// 0x31;
			// Checksum here is 0xB0 ^ 0x0B ^ 0x31 = 0x8A.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// All four bytes 2 to 5 are reversed but only two are read, so on a
					// little-endian host the result is the big-endian value of bytes 4 and 5, the
					// low half of the 32-bit field: bytes 0x00 0x01 0x02 0x03 reverse to 0x03 0x02
					// 0x01 0x00, and ToUInt16 at index 2 gives 0x0203.
					Array.Reverse(ReceiveBuffer, 2, 4);
					dM_minmax = BitConverter.ToUInt16(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 25 (0x19) into dC_minmax with the same four-byte reverse and 16-bit read
		/// as GetdM_minmax, so bytes 2 and 3 of the reply do not affect the result.
		/// </summary>
		private bool GetdC_minmax()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 25;//0x19;
			// Checksum here is 0xB0 ^ 0x0B ^ 0x19 = 0xA2.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 2, 4);
					dC_minmax = BitConverter.ToUInt16(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Unlike the readers around it, this method returns nothing and has no try block, so
		/// exceptions from ReadParameterValue or from the conversion below reach the caller.
		/// </summary>
		private void GetCoreClock_and_SsiGap()
		// Reads the core clock and SSI response gap. (Bytes 0, 1, and 2)
		{
			// Firmware 3.7 below revision 27 is rejected by throwing, so callers must test the
			// firmware first or catch the exception; the version test is exact double equality as
			// in BITMask__Update_class_members.
			if ((3.7 == firmwareVersion) && (firmwareRevision < 27))            
				throw new Exception(
				string.Format("Function GetCoreClock_and_Ssi_Gap() called for FW {0}.{1}",
				firmwareVersion, firmwareRevision));

			byte ParamID = 0x4E;
			int ParamValue = 0;
			// ParamValue starts at 0 and is passed by reference for ReadParameterValue to fill;
			// its value after the call is what gets stored.
			ReadParameterValue(ParamID, ref ParamValue);

			// The checked cast throws OverflowException for a negative ParamValue instead of
			// wrapping it, so -1 throws rather than giving 4294967295.
			coreClock_and_SsiGap = checked((UInt32)(ParamValue));
		}

		/// <summary>
		/// Reads parameter 22 (0x16) into cFME, taking the low 16 bits of the four big-endian bytes
		/// 2 to 5 as GetdM_minmax does.
		/// </summary>
		private bool GetCFME()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 22;//0x16;
			// Checksum here is 0xB0 ^ 0x0B ^ 0x16 = 0xAD.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 2, 4);
					cFME = BitConverter.ToUInt16(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 33 (0x21) into sineTagOffset as a signed 16-bit value, again from the
		/// low two of the four reversed bytes.
		/// </summary>
		private bool GetSineDiffOffset()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 33;//0x21
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 2, 4);
					// ToInt16 makes the result signed: original bytes 4 and 5 of 0xFF 0x9C land at
					// indexes 3 and 2 after the reverse and give 0xFF9C = -100.
					sineTagOffset = BitConverter.ToInt16(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 34 (0x22) into cosineTagOffset, decoded the same way as sineTagOffset.
		/// </summary>
		private bool GetCosineDiffOffset()
		{
			// Debug.WriteLine is compiled only when DEBUG is defined, so this trace line appears
			// in debug builds alone.
			System.Diagnostics.Debug.WriteLine("GetCosineDiffOffset() call", "DEBUG");
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 34;// 0x22;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 2, 4);
					cosineTagOffset = BitConverter.ToInt16(ReceiveBuffer, 2);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 50 (0x32) into coarseGain. From here on the readers decode only bytes 4
		/// and 5 of the reply as a big-endian 16-bit value and ignore bytes 2 and 3.
		/// </summary>
		private bool GetCoarseGain()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 50;
			// Checksum here is 0xB0 ^ 0x0B ^ 0x32 = 0x89.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					// Swapping just bytes 4 and 5 gives the same 16 bits as the four-byte reverse
					// used above, so 0x01 0xF4 becomes 0x01F4 = 500.
					Array.Reverse(ReceiveBuffer, 4, 2);
					coarseGain = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 51 (0x33) into mediumGain with the same frame and decoding as
		/// GetCoarseGain.
		/// </summary>
		private bool GetMediumGain()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 51;//0x33;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					mediumGain = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 52 (0x34) into fineGain as an unsigned 16-bit value from bytes 4 and 5.
		/// </summary>
		private bool GetFineGain()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 52;// 0x34;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					fineGain = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 53 (0x35) into coarsek3 as an unsigned 16-bit value.
		/// </summary>
		private bool GetCoarsek3()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 53;// 0x35;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					coarsek3 = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 54 (0x36) into coarseSineTheta; ToInt16 below makes it signed, ranging
		/// from -32768 to 32767.
		/// </summary>
		private bool GetCoarseSineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 54;//0x36;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					// Bytes 0x80 0x00 decode here to -32768, while the unsigned readers would give
					// 32768 for the same bytes.
					coarseSineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 55 (0x37) into coarseCosineTheta as a signed 16-bit value.
		/// </summary>
		private bool GetCoarseCosineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 55;//0x37;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					coarseCosineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 56 (0x38) into mediumk3 as an unsigned 16-bit value.
		/// </summary>
		private bool GetMediumk3()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 56;// 0x38;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					mediumk3 = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 57 (0x39) into mediumSineTheta as a signed 16-bit value.
		/// </summary>
		private bool GetMediumSineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 57;//0x39;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					mediumSineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 58 (0x3A) into mediumCosineTheta as a signed 16-bit value.
		/// </summary>
		private bool GetMediumCosineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 58;//0x3A;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					mediumCosineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 59 (0x3B) into finek3 as an unsigned 16-bit value.
		/// </summary>
		private bool GetFinek3()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 59;//0x3B;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					finek3 = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 60 (0x3C) into fineSineTheta as a signed 16-bit value.
		/// </summary>
		private bool GetFineSineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 60;//0x3C;  
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					fineSineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 61 (0x3D) into fineCosineTheta as a signed 16-bit value.
		/// </summary>
		private bool GetFineCosineTheta()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 61;//0x3D;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					fineCosineTheta = BitConverter.ToInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 62 (0x3E) and reduces it to the boolean useVref.
		/// </summary>
		private bool GetUseVref()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 62;//0x3E;
			// Checksum here is 0xB0 ^ 0x0B ^ 0x3E = 0x85.
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					// Any nonzero 16-bit value counts as true, so 0x0001 and 0x8000 both set
					// useVref; only 0x0000 clears it, whatever bytes 2 and 3 hold.
					if (BitConverter.ToUInt16(ReceiveBuffer, 4) == 0)
					{
						useVref = false;
					}
					else
					{
						useVref = true;
					}
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 72 (0x48) into the boolean oversampling, with the same zero or nonzero
		/// rule as GetUseVref.
		/// </summary>
		private bool GetOversampling()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 72;//0x48;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					if (BitConverter.ToUInt16(ReceiveBuffer, 4) == 0)
					{
						oversampling = false;
					}
					else
					{
						oversampling = true;
					}
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 73 (0x49) into oversamplingDegree as an unsigned 16-bit value, separate
		/// from the on or off flag read by GetOversampling.
		/// </summary>
		private bool GetOversamplingDegree()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 73;//0x49;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					oversamplingDegree = BitConverter.ToUInt16(ReceiveBuffer, 4);
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads parameter 63 (0x3F) into the boolean correct2ndHarmony; zero in bytes 4 and 5
		/// clears it, and any other value sets it.
		/// </summary>
		private bool GetCorrect2ndHarmony()
		{
			Clear_TransmitBuffer();
			Clear_ReceiveBuffer();

			encoderBridge.DiscardInBuffer();
			encoderBridge.DiscardOutBuffer();

			TransmitBuffer[0] = 0xB0;		// SSI HEADER - TAG MESSAGE AS PER SSI SPEC EXCEPT THAT WE ARE NOT TAGGING                                                                               
			TransmitBuffer[1] = 0x0B;		// READ MODE                                                                                             
			TransmitBuffer[2] = 63;//0x3F;
			TransmitBuffer[3] = (byte)(TransmitBuffer[0] ^ TransmitBuffer[1] ^ TransmitBuffer[2]);	// CHECKSUM BYTE                                                                 

			try
			{
				int		ReceivedchkSumReadPos	= this.SendWithResponse(4, 7, 100, 80);

				if (!this.ParseResponse(ReceivedchkSumReadPos))
					return false;

				if ((ReceivedchkSumReadPos == 7) && (ReceiveBuffer[6] == (byte)(ReceiveBuffer[0] ^ ReceiveBuffer[1] ^ ReceiveBuffer[2] ^ ReceiveBuffer[3] ^ ReceiveBuffer[4] ^ ReceiveBuffer[5])))
				{
					Array.Reverse(ReceiveBuffer, 4, 2);
					if (BitConverter.ToUInt16(ReceiveBuffer, 4) == 0)
					{
						correct2ndHarmony = false;
					}
					else
					{
						correct2ndHarmony = true;
					}
					return true;
				}
				else
					return false;
			}
			catch (Exception)
			{
				// As in the other readers, a failed exchange returns false and leaves
				// correct2ndHarmony at its previous value.
				return false;
			}
		}
		#endregion //Other Methods and Functions
	}

    #endregion
}
