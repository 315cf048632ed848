using System;
using System.Windows.Forms;

namespace QuateTec
{
	public partial class SSiNCP
	{
		#region Single-register readers of Read_All_Properties (0x0B)

		// The boolean readers return false and keep the member as it was when the read fails; the
		// others throw, as ReadParameterValue does.
		bool GetCoarseSineOffset()		{ return ReadParameterValue_INT32((byte)Parameter.CoarseSineOffset, ref coarseSineOffset); }
		bool GetCoarseCosineOffset()	{ return ReadParameterValue_INT32((byte)Parameter.CoarseCosineOffset, ref coarseCosineOffset); }
		bool GetFineSineOffset()		{ return ReadParameterValue_INT32((byte)Parameter.FineSineOffset, ref fineSineOffset); }
		bool GetFineCosineOffset()		{ return ReadParameterValue_INT32((byte)Parameter.FineCosineOffset, ref fineCosineOffset); }
		bool GetMediumSineOffset()		{ return ReadParameterValue_INT32((byte)Parameter.MediumSineOffset, ref mediumSineOffset); }
		bool GetMediumCosineOffset()	{ return ReadParameterValue_INT32((byte)Parameter.MediumCosineOffset, ref mediumCosineOffset); }
		bool GetLANLEBEX()				{ return ReadParameterValue_INT32((byte)Parameter.LANLEBEX, ref lanleBex); }
		bool GetMAA()					{ return ReadParameterValue_INT32((byte)Parameter.MAA, ref mAA); }

		bool GetFHRL()	{ return ReadParameterValue_UINT32((byte)Parameter.FHRL, ref fHRL); }
		bool GetFLRL()	{ return ReadParameterValue_UINT32((byte)Parameter.FLRL, ref fLRL); }
		bool GetCHRL()	{ return ReadParameterValue_UINT32((byte)Parameter.CHRL, ref cHRL); }
		bool GetMHRL()	{ return ReadParameterValue_UINT32((byte)Parameter.MHRL, ref mHRL); }
		bool GetMLRL()	{ return ReadParameterValue_UINT32((byte)Parameter.MLRL, ref mLRL); }

		/// <summary>
		/// Only 1 turns the reduction on, as in QR__Read_All_Properties.
		/// </summary>
		bool GetReduction()
		{
			UInt32 ParameterValue = 0;
			if (!ReadParameterValue_UINT32((byte)Parameter.HiSpeed_ReduceResolution_To_WholeBitResolution, ref ParameterValue))
			{
				return (false);
			}

			hiSpeed_ReduceResolution_To_WholeBitResolution = (1 == ParameterValue);
			return (true);
		}

		void GetCoarseECR()		{ coarseECR = (UInt32)ReadParameterValue(Parameter.CoarseECR); }
		void GetFineECR()		{ fineECR = (UInt32)ReadParameterValue(Parameter.FineECR); }
		void GetMediumECR()		{ mediumECR = (UInt32)ReadParameterValue(Parameter.MediumECR); }
		void GetHysteresis()	{ hysteresisInRegisterTerms = (UInt32)ReadParameterValue(Parameter.HysteresisInRegisterTerms); }
		void GetResolution()	{ resolutionInRegisterTerms = (UInt32)ReadParameterValue(Parameter.ResolutionInRegisterTerms); }

		/// <summary>
		/// Only 0 and 1 are legal; any other value leaves the mode off and is shown in a message box
		/// or thrown.
		/// </summary>
		void GetTriSpeedMode(bool Alert_About_Illegal_Value)
		{
			int ParameterValue = ReadParameterValue(Parameter.TriSpeedMode);

			triSpeedMode = (1 == ParameterValue);

			if (0 != ParameterValue && 1 != ParameterValue)
			{
				string Message = string.Format("Read illegal value 0x{0:X} for parameter TriSpeedMode. May be only 0 or 1.", ParameterValue);
				if (!Alert_About_Illegal_Value)
				{
					throw new Exception(Message);
				}
				MessageBox.Show(Message, "SSiNCP");
			}
		}

		#endregion

		#region ReadParameterValue_UINT32, ReadParameterValue_INT32, ReadParameterValue(Parameter)

		/// <summary>
		/// The 32-bit counterpart of ReadParameterValue_UINT16: on a failed read ParameterValue is
		/// left as the caller passed it.
		/// </summary>
		bool ReadParameterValue_UINT32(byte ParameterID, ref UInt32 ParameterValue)
		{
			if (!ReadParameterValue_To_ReceiveBuffer(ParameterID))
			{
				return (false);
			}

			// The payload is big-endian: 00 00 01 2C gives 300.
			Array.Reverse(ReceiveBuffer, 2, 4);
			ParameterValue = BitConverter.ToUInt32(ReceiveBuffer, 2);
			return (true);
		}

		/// <summary>
		/// Signed: FF FF FF 38 gives -200.
		/// </summary>
		bool ReadParameterValue_INT32(byte ParameterID, ref Int32 ParameterValue)
		{
			UInt32 Value = 0;
			if (!ReadParameterValue_UINT32(ParameterID, ref Value))
			{
				return (false);
			}

			ParameterValue = (Int32)Value;
			return (true);
		}

		int ReadParameterValue(Parameter Parameter)
		{
			int ParameterValue = 0;
			ReadParameterValue((byte)Parameter, ref ParameterValue);
			return ParameterValue;
		}

		#endregion

		#region SetParametersToFlashAndRAM

		/// <summary>
		/// Burns one register (0x0A), reads it back (0x0B) and, when it holds the value, reloads the
		/// class members, so properties such as PotentiometerValues show what the encoder now holds.
		/// False on any failure or on a read-back that differs.
		/// </summary>
		public bool SetParametersToFlashAndRAM(Parameter Parameter, int Value)
		{
			int ReadBack;
			try
			{
				QR__Burn_Parameter<int>((byte)Parameter, Value);
				ReadBack = ReadParameterValue(Parameter);
			}
			catch (Exception)
			{
				return (false);
			}

			if (ReadBack != Value)
			{
				return (false);
			}

			return SetAllProperties();
		}

		#endregion
	}
}
