/*
 * Holds the firmware version and revision detected for a connected unit together with the
 * configuration and test values read from it, and works out from the version which features apply.
 * Analyze__Backward_compatibility must run once firmwareVersion is set; it throws while the
 * version is still zero, and it caches the protocol, 3.8.5 and auto-calibration flags that the
 * public getters then return. Other checks, such as EA_Resolution and the serial-number choice,
 * compare the version on every call. The resolution properties combine the ECR fields, the
 * register resolution, the version-dependent EA_Resolution base and the additional-resolution
 * special-flag bits. ParseResponse__RALROTRA sorts a received buffer into a standard reply, a
 * checksummed error frame or an invalid reply, and Delay_After_Power_ON picks a delay from the
 * major version.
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
		/// Stays null until assigned elsewhere; EncoderConnDescription and IsEncoderAlive both test
		/// for null before using it.
		/// </summary>
		public  IEncoderBridge	encoderBridge = null;

		private const int _buffer_Length = 700; // for 50 Register indexes in sweep mode
		private uint			errorFlags = 0; // aka "Slow register result of BIT"
		/// <summary>
		/// Cleared only through Reset_ErrorFlags__Occured_LastTime, while the FromBegin field below
		/// has no reset member in this part of the class.
		/// </summary>
		private uint			errorFlags__Occured_LastTime = 0;
		private uint			errorFlags__Occured_FromBegin = 0;
		private Int16			mode;
		private Int32			uUTrevision;
		private double			firmwareVersion;
		private UInt32			firmwareRevision;
		private bool			_FW_3_8_5_Functionality__Supported;
		public bool FW_3_8_5_Functionality__Supported { get { return _FW_3_8_5_Functionality__Supported; } }

		/// <summary>
		/// Versions below 3.8 give false and versions above 3.8 give true; only exactly 3.8 looks
		/// at the revision, accepting 5, 6, 650–660 and 978–990. For example, 3.8 revision 655
		/// gives true and 3.8 revision 700 gives false.
		/// </summary>
		private bool is__3_8_5_Functionality__Supported()
		{
			if (this.firmwareVersion			<	 3.8)		return false;
			if (this.firmwareVersion			>	 3.8)		return true;

			if (
				(this.firmwareRevision			==   5)		||
				((this.firmwareRevision			>= 650) &&
				 (this.firmwareRevision			<= 660))	||
				((this.firmwareRevision			>= 978) &&
				 (this.firmwareRevision			<= 990))	||
				(this.firmwareRevision			==   6)
				)
			{
				return true;
			}
			return false;
		}

		private bool	_Protocol_parameter__Supported;
		private bool	_is_ErrorResponse_Contains_ErrorDescription;
		public bool Protocol_parameter__Supported { get { return _Protocol_parameter__Supported; } }
		/// <summary>
		/// The 3.11 check must come before the "greater than 3.8" test, because as a double 3.11 is
		/// above 3.8 and would otherwise return true. For 3.8 the accepted revisions are 5, 6,
		/// 650–660 and anything from 964 up. Any other version below 3.8 except 3.7 falls through
		/// to the debug message box and returns false.
		/// </summary>
		private bool is__Protocol_parameter__Supported()
		{
			if (3.11 == this.firmwareVersion) return false;
			if (3.7 == this.firmwareVersion) return false;	// Added 10.12.2012
			if (3.8 == this.firmwareVersion)
			{
				// supported only for MASTER 046 049 CMBpc REV.B 3.8
				if (// MASTER 046
						(  5 == firmwareRevision)
					||
						// MASTER 046.018
						(firmwareRevision >= 650 && firmwareRevision <= 660)
					||  
						// MASTER 046.019
						firmwareRevision >= 964
					||
						// MASTER 049
						(  6 == firmwareRevision)
					)
				{
					return true;
				}
				return false;
			}
			if (3.8 < this.firmwareVersion) return true;

			MessageBox.Show(string.Format("BiSS_Header:\nFunction SSiNCP.Is__Protocol_parameter__Supported() was called for FW = {0:N1}.{1}", firmwareVersion, firmwareRevision), "DEBUG TRAP");
			return false;
		}
		/// <summary>
		/// True only for the exact pair 3.8 revision 650, compared as a double.
		/// </summary>
		public bool is__Amplitude_treshold__Supported()
		{
			return 3.8  == firmwareVersion && 650 == firmwareRevision;
		}

		public bool		QuadRaw_supported { get; private set; }

		// Autocalibration
		public bool QR__AutoCalibration__Supported { get; private set; }
		public bool QR__AUTO_CALIBRATION_FLAGS__02__Supported { get; private set; }
		public bool QR__AutoCalibrationCfg__Supported { get; private set; }	// aka VLSB test for FW 9.0

		/// <summary>
		/// The feature stays hidden unless the unit has the 3.8.6 additional resolution bits, is
		/// QuadRaw, or has major version 6. It must then be supported through either special-flag
		/// bit 0 or bit 4, and special-flag bit 5 hides it even when those conditions hold.
		/// </summary>
		public bool DigitalPotentiometer__is_Show_to_customer()
		{
			// Requested 2013.12.10 - show it for FW 3.6.1 too
			if (!this.is_386_AdditionalResolutionBits_supported() && !QuadRaw_supported && 6 != (int)this.firmwareVersion)
			{
				return false;
			}

			if (!this.DigitalPotentiometer__is_Supported()) return false;

			return !this._specialFlags_bit_05__DigitalPotentiomer_Hide;
		}
		public bool DigitalPotentiometer__is_Supported()
		{
			return this._specialFlags_bit_00__DigitalPotentiomer_Supported_OLD || this._specialFlags_bit_04__DigitalPotentiomer_Supported_NEW;
		}

		public bool is_386_AdditionalResolutionBits_supported()
		{
			return QuateTec.Functions.is_386_AdditionalResolutionBits_supported(this.firmwareVersion, this.firmwareRevision);
		}

		/// <summary>
		/// Call only after the firmware version has been read, because zero is treated as "not
		/// detected yet" and throws. All three auto-calibration flags are reset to false first, so
		/// major versions with no switch case, such as 3, 5, 7 and 8, keep them false.
		/// </summary>
		void	Analyze__Backward_compatibility()
		{
			if (0 == this.firmwareVersion)
			{
				throw new Exception("BUG in SSiNCP. Analyze__Backward_compatibility() called before detecting of FW version");
			}

			this._FW_3_8_5_Functionality__Supported		= this.is__3_8_5_Functionality__Supported();

			this._Protocol_parameter__Supported			= this.is__Protocol_parameter__Supported();

			bool	b;
			this.QR__AutoCalibrationCfg__Supported			= 
			this.QR__AUTO_CALIBRATION_FLAGS__02__Supported	=
			this.QR__AutoCalibration__Supported				= b = false;

			// The integer part of the version is used, so 4.1 and 4.2 both count as major 4.
			this.QuadRaw_supported = (4 == (int)this.firmwareVersion || 5 == (int)this.firmwareVersion || 7 == (int)this.firmwareVersion || 9 == (int)this.firmwareVersion);

			switch ((int)this.firmwareVersion)
			{
				case 4:
					// Version 4.1 is gated by revision: revision 0 gives only AutoCalibration,
					// revision 1 adds Cfg, and revision 2 or higher also adds FLAGS__02. Version
					// 4.0 matches neither branch and keeps all three false.
					if (4.1 == this.firmwareVersion)
					{
						this.QR__AutoCalibration__Supported = true;
						if (this.firmwareRevision >= 1)
						{
							this.QR__AutoCalibrationCfg__Supported = true;
						}
						if (this.firmwareRevision >= 2)
						{
							this.QR__AUTO_CALIBRATION_FLAGS__02__Supported = true;
						}
					}
					else if (this.firmwareVersion > 4.1)
					{
						this.QR__AutoCalibrationCfg__Supported
						= this.QR__AUTO_CALIBRATION_FLAGS__02__Supported
						= this.QR__AutoCalibration__Supported = true;
					}
					break;
				case 6:	// Added 19.09.2013 - another exception
					// Major 6 enables all three flags from 6.1 up; 6.0 leaves them false.
					if (6.1 <= this.firmwareVersion)
					{
						this.QR__AutoCalibrationCfg__Supported
						= this.QR__AUTO_CALIBRATION_FLAGS__02__Supported
						= this.QR__AutoCalibration__Supported = true;
					}
					break;
				case 5:
				case 7:
				case 8:
					break;
				case 9:	// Added 31.10.2022
					this.QR__AutoCalibrationCfg__Supported
					= this.QR__AUTO_CALIBRATION_FLAGS__02__Supported
					= this.QR__AutoCalibration__Supported = true;
					break;
			}
		}

		internal bool Is_FW_6()
		{
			// The version is truncated, so any 6.x returns true.
			return (6 == (int)this.firmwareVersion);
		}

		/// <summary>
		/// A setter only; the stored flag is read elsewhere in the class.
		/// </summary>
		public bool ShouldIRaiseNotBITWarning
		{
			set
			{
				this.shouldIRaiseNotBITWarning = value;
			}
		}

		public string EncoderConnDescription { get { return this.encoderBridge?.getConnectionDescription(); } }
		public bool IsEncoderAlive
		{
			get
			{
				// Returns false without asking the bridge when this encoder is not being sampled
				// or when no bridge has been assigned.
				return doISampleThisEncoder ? (this.encoderBridge == null ? false : this.encoderBridge.isAlive()) : false;
			}
		}
		public uint ErrorFlags { get { return this.errorFlags; } }

		public uint ErrorFlags__Occured_LastTime { get { return this.errorFlags__Occured_LastTime; } }
		public void	Reset_ErrorFlags__Occured_LastTime() { this.errorFlags__Occured_LastTime = 0; }

		public uint ErrorFlags__Occured_FromBegin { get { return this.errorFlags__Occured_FromBegin; } }

		bool	shouldIRaiseNotBITWarning = false;

		public string CurrentMode { get { return currentMode; } }
		public Int16 Mode { get { return mode; } }

		/// <summary>
		/// Firmware 4.0 and above always returns 0. Below 4.0 the result is 375·√counts /
		/// (512·2.55); for example, 10000 counts gives 375·100 / 1305.6 ≈ 28.72.
		/// </summary>
		internal double Radius_counts2millivolts(UInt32 RadiusInCounts)
		{
			if (firmwareVersion >= 4.0d)
			{
				return 0d;
			}

			double	max_mV = 2550d / 1000;	// 2.55 V / 1000 = 2.55 mV -> Max = 2550 mV = 2.55 V

			const double max_RADIUS_pc = 512;
			const double min_RADIUS_pc = 375;
			
			return (min_RADIUS_pc * Math.Sqrt(RadiusInCounts) / (max_RADIUS_pc * max_mV));
		}

		UInt32	identifier;
		bool	reverseRotationEnabled;
		UInt32	catalog_Num_Postfix__1;
		UInt32	catalog_Num_Postfix__2;
		bool	triSpeedMode;	// TRISPEED_EN
		UInt32	hysteresisInRegisterTerms;

		public Int32		UUTrevision			{ get { return uUTrevision; } }
		public double		FirmwareVersion		{ get { return firmwareVersion; } }
		public UInt32		FirmwareRevision	{ get { return firmwareRevision; } }

		public byte?		FirmwareMajorVersionNumber { get; private set; }
		public byte?		FirmwareMinorVersionNumber { get; private set; }
		public byte?		FirmwareRevisionVersionNumber { get; private set; }
		public byte?		FirmwareBuildVersionNumber { get; private set; }

		public string SerialNumber
		{
			get
			{
				// QuadRaw units and major-6 units prefer the QR serial string, but only when it
				// holds visible text; otherwise the value falls back to the general serialNumber
				// field.
				if (this.QuadRaw_supported || 6 == (int)this.firmwareVersion)
				{
					if (!string.IsNullOrWhiteSpace(this._QR__SN_string))
					{
						return _QR__SN_string;
					}
				}

				return this.serialNumber;	// Required for FW 7 and more, not only 9, 2015.01.11
			}
		}
		public UInt32		Identifier				{ get { return identifier; } }
		public bool			ReverseRotationEnabled	{ get { return reverseRotationEnabled; } }
		public UInt32		Catalog_Num_Postfix__1	{ get { return catalog_Num_Postfix__1; } }
		public UInt32		Catalog_Num_Postfix__2	{ get { return catalog_Num_Postfix__2; } }
		public bool			TriSpeedMode			{ get { return triSpeedMode; } }
		public UInt32		HysteresisInRegisterTerms	{ get { return hysteresisInRegisterTerms; } }
		/// <summary>
		/// The division is done in double, so a zero ResolutionInHumanTerms gives infinity or NaN
		/// here instead of throwing.
		/// </summary>
		public double		HysteresisInHumanTerms		{ get { return 360d * this.hysteresisInRegisterTerms / this.ResolutionInHumanTerms; } }

		int	fineSineOffset;		//need sign
		int	fineCosineOffset;	// need sign
		int	mediumSineOffset;	//need sign
		int	mediumCosineOffset;	//need sign
		int	coarseSineOffset;	//need sign
		int	coarseCosineOffset;	//need sign

		public int			FineSineOffset		{ get { return this.fineSineOffset; } }
		public int			FineCosineOffset	{ get { return this.fineCosineOffset; } }
		public int			MediumSineOffset	{ get { return this.mediumSineOffset; } }
		public int			MediumCosineOffset	{ get { return this.mediumCosineOffset; } }
		public int			CoarseSineOffset	{ get { return this.coarseSineOffset; } }
		public int			CoarseCosineOffset	{ get { return this.coarseCosineOffset; } }

		UInt32	fineECR;
		UInt32	mediumECR;
		UInt32	coarseECR;
		Int32	lanleBex;
		Int32	mAA;

		public UInt32		FineECR		{ get { return this.fineECR; } }
		public UInt32		MediumECR	{ get { return this.mediumECR; } }
		public UInt32		CoarseECR	{ get { return this.coarseECR; } }
		public Int32		LANLEBEX			{ get { return this.lanleBex; } }
		public Int32		MAA			{ get { return this.mAA; } }
		public UInt32		UZP { get; private set; }

		// b01 - DigitalPotentiomer_Inversed //from 03,04-08,09-09
		// b02 - LUT_was_corrected
		// b03 - OPR_was_clean
		// b04 - DigitalPotentiomer_Supported_NEW	// 51 (1) Revision B FW 3.8 Rev.650, 3.9 Rev.3 (REV.E) and for 4.Х и 5.X
		// b05 - DigitalPotentiomer_Hide
		// ┌ From REV.5 FW 3.9?
		// │ b06 - AdditionalResolutionBit_0	// Additional resolution bits 0 и 1 supported for FW 3.8 Rev.650 and FW 3.9 Rev.3 (REV.E) and 4-9
		// │ b07 - AdditionalResolutionBit_1	//actually the REAL resolution is a=2^(16...13)*value
		// │ b08 - AdditionalResolutionBit_2	// For FW 4-9 - additional resolution bit 2
		// └─
		// For latest FW 5.Х... 9.0 
		// b09-OPRcorrection
		// b10-Special

		//use SpecialFlags_bit_NN__XXX

		int	_protocol;
		int	_specialFlagsForOblenix;
		public int			Protocol		{ get { return this._protocol; } }
		public int			SpecialFlags	{ get { return this._specialFlagsForOblenix; } }

		bool _specialFlags_bit_00__DigitalPotentiomer_Supported_OLD;		bool _specialFlags_bit_01__DigitalPotentiomer_Inversed;
		bool _specialFlags_bit_02__LUT_was_corrected;
		bool _specialFlags_bit_03__OPR_was_clean;
		bool _specialFlags_bit_04__DigitalPotentiomer_Supported_NEW;
		bool _specialFlags_bit_05__DigitalPotentiomer_Hide;
		bool _specialFlags_bit_06__AdditionalResolutionBit_0;
		bool _specialFlags_bit_07__AdditionalResolutionBit_1;
		bool _specialFlags_bit_08__AdditionalResolutionBit_2;

		public bool			SpecialFlags_bit_00__DigitalPotentiomer_Supported_OLD		{ get { return this._specialFlags_bit_00__DigitalPotentiomer_Supported_OLD; } }
		public bool			SpecialFlags_bit_01__DigitalPotentiomer_Inversed			{ get { return this._specialFlags_bit_01__DigitalPotentiomer_Inversed; } }
		public bool			SpecialFlags_bit_02__LUT_was_corrected						{ get { return this._specialFlags_bit_02__LUT_was_corrected; } }
		public bool			SpecialFlags_bit_03__OPR_was_clean							{ get { return this._specialFlags_bit_03__OPR_was_clean; } }
		public bool			SpecialFlags_bit_04__DigitalPotentiomer_Supported_NEW		{ get { return this._specialFlags_bit_04__DigitalPotentiomer_Supported_NEW; } }
		public bool			SpecialFlags_bit_05__DigitalPotentiomer_Hide				{ get { return this._specialFlags_bit_05__DigitalPotentiomer_Hide; } }
		public bool			SpecialFlags_bit_06__AdditionalResolutionBit_0				{ get { return this._specialFlags_bit_06__AdditionalResolutionBit_0; } }
		public bool			SpecialFlags_bit_07__AdditionalResolutionBit_1				{ get { return this._specialFlags_bit_07__AdditionalResolutionBit_1; } }
		public bool			SpecialFlags_bit_08__AdditionalResolutionBit_2				{ get { return this._specialFlags_bit_08__AdditionalResolutionBit_2; } }
		public bool			SpecialFlags_bit_09__OPR_correction	{ get; private set; }
		public bool			SpecialFlags_bit_10__Special		{ get; private set; }

		int	_potentiometerValues;
		byte	_potentiometer__Fine_value;
		byte	_potentiometer__Medium_value;
		byte	_potentiometer__Coarse_value;

		public int		PotentiometerValues { get { return this._potentiometerValues; } }
		public byte		Potentiometer__Fine_value { get { return this._potentiometer__Fine_value; } }
		public byte		Potentiometer__Medium_value { get { return this._potentiometer__Medium_value; } }
		public byte		Potentiometer__Coarse_value { get { return this._potentiometer__Coarse_value; } }

		/// <summary>
		/// Only exactly version 3.9 returns the stored value; any other version throws, so callers
		/// must check the version first.
		/// </summary>
		public int ADC_bits
		{
			get
			{
				if (this.firmwareVersion != 3.9)
				{
					throw new Exception("SSiNCP.ADC_bits has been called for FW " + this.firmwareVersion.ToString());
				}

				return this._ADC_bits;
			}
		}

		//For 04 and higher need correction -bit
		int	_amplitude_treshold;
		public int Amplitude_treshold { get { return this._amplitude_treshold; } }

		/// <summary>
		/// True for every version from 4.0 up, false below.
		/// </summary>
		public bool is14bitTable
		{
			get
			{
				bool	b = false;

				// Modified in order to remove FW 3.9 exception 2016.06.10
				if (this.FirmwareVersion >= 4.0)
				{
					b = true;
				}

				return b;
			}
		}

		uint	_QR__ADC_type;
		string	_QR__MASTER_type;
		string	_QR__SN_string;

		public uint ADC_type { get { return this._QR__ADC_type; } }
		public string MASTER_type { get { return this._QR__MASTER_type; } }
		public string SN_string { get { return this._QR__SN_string; } }

		public uint QR__AutoCalibration_Flags			{ get; private set; }	// Not counts!!!
		public uint QR__AutoCalibration_Flags__02		{ get; private set; }	// Not counts!!!
		public uint QR__AutoCalibration_FINE_JITTER_TEST_MAX_COUNTS		{ get; private set; }	// Setting that changes limit of the noise while "Exciter" become active in scalar fine channel
		public uint QR__AutoCalibration_MEDIUM_JITTER_TEST_MAX_COUNTS	{ get; private set; }	// Setting that changes limit of the noise while "Exciter" become active in scalar medium channel
		public uint QR__AutoCalibration_COARSE_JITTER_TEST_MAX_COUNTS	{ get; private set; }	// Setting that changes limit of the noise while "Exciter" become active in scalar coarse channel

		public uint QR__AutoCalibration_FINE_MAX_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x76*2^6, equal 7296*2^6; FINE Radius in counts == 1.9
		public uint QR__AutoCalibration_FINE_MIN_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x4E*2^6, equal 4992*2^6; FINE Radius in counts == 1.3
		public uint QR__AutoCalibration_MEDIUM_MAX_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x76*2^6, equal 7296*2^6; MEDIUM Radius in counts == 1.9
		public uint QR__AutoCalibration_MEDIUM_MIN_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x4E*2^6, equal 4992*2^6; MEDIUM Radius in counts == 1.3
		public uint QR__AutoCalibration_COARSE_MAX_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x77*2^6, equal 7296*2^6; COARSE Radius in counts == 1.9
		public uint QR__AutoCalibration_COARSE_MIN_RADIUS	{ get; private set; } //HEX; for counts for feedback table add 2^14; Default = 0x4F*2^6, equal 7296*2^6; COARSE Radius in counts == 1.3

		public uint QR__AutoCalibration_FINE_MAX_OFFSET		{ get; private set; }	// HEX; for counts for feedback table add (2^15); Default = 0x3e8*2^6, equal 19200*2^6 - FINE Maximum sine or cosine channel offset == 25.0
		public uint QR__AutoCalibration_MEDIUM_MAX_OFFSET	{ get; private set; }	// HEX; for counts for feedback table add (2^15); Default = 0x3E8*2^6, equal 19200*2^6 - MEDIUM Maximum sine or cosine channel offset == 25.0
		public uint QR__AutoCalibration_COARSE_MAX_OFFSET	{ get; private set; }	// HEX; for counts for feedback table add (2^15); Default = 0x3E8*2^6, equal 19200*2^6 - COARSE Maximum sine or cosine channel offset == 25.0
		public uint QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_1	{ get; private set; }	// HEX; for counts for feedback table add (2^15); Default = 0x3FF*2^3, equal 16392*2^3 - Maximum interchannel phase error - 1 == 9.1
		public uint QR__AutoCalibration_MAX_INTERCHANNEL_ERROR_2	{ get; private set; }	// HEX; for counts for feedback table add (2^15); Default = 0x3FF*2^3, equal 16392*2^3 - Maximum interchannel phase error - 2 == 9.1

		byte[] _QR_ParametersBuffer;
		/// <summary>
		/// Each read returns a new copy, so callers cannot change the stored buffer through this
		/// property.
		/// </summary>
		internal byte[] QR_ParametersBuffer { get { return this._QR_ParametersBuffer.Clone() as byte[]; } }

		uint	aZP;
		UInt16	cFME;
		bool	vddTest;
		bool	reportBITinSSiEna;
		UInt32	coreClock_and_SsiGap;
		bool	correct2ndHarmony;
		bool	correct4thHarmony;
		bool	useVref;
		bool	useSWQEP;
		bool	oversampling;
		UInt32	oversamplingDegree;

		public string	ResolutionMode			{ get { return resolutionMode; } }
		public UInt32	AZP						{ get { return aZP; } }
		public UInt16	DM_minmax				{ get { return dM_minmax; } }
		public UInt16	DC_minmax				{ get { return dC_minmax; } }
		public UInt16	CFME					{ get { return cFME; } }
		public bool		VddTest					{ get { return vddTest; } }
		public bool		ReportBITinSSiENA		{ get { return reportBITinSSiEna; } }
		public UInt32	CoreClock_and_SsiGap	{ get { return coreClock_and_SsiGap; } }
		public double	SineTagOffset			{ get { return sineTagOffset; } }
		public double	CosineTagOffset			{ get { return cosineTagOffset; } }
		public double	CoarseGain				{ get { return coarseGain; } }
		public double	MediumGain				{ get { return mediumGain; } }
		public double	FineGain				{ get { return fineGain; } }
		public double	Coarsek3				{ get { return coarsek3; } }
		public double	CoarseSineTheta			{ get { return coarseSineTheta; } }
		public double	CoarseCosineTheta		{ get { return coarseCosineTheta; } }
		public double	Mediumk3				{ get { return mediumk3; } }
		public double	MediumSineTheta			{ get { return mediumSineTheta; } }
		public double	MediumCosineTheta		{ get { return mediumCosineTheta; } }
		public double	Finek3					{ get { return finek3; } }
		public double	FineSineTheta			{ get { return fineSineTheta; } }
		public double	FineCosineTheta			{ get { return fineCosineTheta; } }
		public bool		Correct2ndHarmony		{ get { return correct2ndHarmony; } }
		public bool		Correct4thHarmony		{ get { return correct4thHarmony; } }
		public bool		UseVref					{ get { return useVref; } }
		public bool		UseSWQEP				{ get { return useSWQEP; } }
		public bool		Oversampling			{ get { return oversampling; } }
		public UInt32	OversamplingDegree		{ get { return oversamplingDegree; } }

		UInt32	resolutionInRegisterTerms;
		/// <summary>
		/// Only the low byte of the stored register value is exposed.
		/// </summary>
		public byte		ResolutionInRegisterTerms { get { return (byte)(this.resolutionInRegisterTerms & 0xFFUL); } }

		public Int32 ResolutionInHumanTerms
		{
			get
			{
				// In high-speed mode the coarse ECR and the EA base are used. With whole-bit
				// reduction the value is ECR·EA / 2^res · 2 / ECR in integer arithmetic; for
				// example, ECR 3, EA 32768 and res 4 give 98304/16 = 6144, then ·2 = 12288, then
				// /3 = 4096. A zero coarse ECR throws on that final division.
				if (this.APMode == APMode.HighSpeed)
				{
					if (this.hiSpeed_ReduceResolution_To_WholeBitResolution)
					{
						// Default = fhrl*(2^26)/(2^resolution)*(2/fECR)
						return (int)((long)this.CoarseECR * (int)CoarseBinaryResolution / (int)Math.Pow(2, this.resolutionInRegisterTerms) * 2 / (long)this.coarseECR);
					}
					else
					{
						// Without reduction the result is simply CoarseECR·EA / 2^res in int
						// arithmetic.
						return (int)CoarseECR * (int)CoarseBinaryResolution / (int)Math.Pow(2, this.resolutionInRegisterTerms);
					}
				}

				if( resolutionMode == "Binary" )
				{
					// The division is done in double and then truncated; for example, fineECR 4,
					// EA 32768 and res 3 give 16384.
					int	ret = (int)(this.fineECR * FineBinaryResolution / Math.Pow(2, this.resolutionInRegisterTerms) );

					if (is_386_AdditionalResolutionBits_supported() || QuateTec.Functions.is_QR_AdditionalResolutionBits_supported(firmwareVersion, firmwareRevision))
					{
						// For Bit 6 and 7 - real resolution will be increased in "Additional resolution bits 0 and 1" * 2 or * 4 times.
						if (this._specialFlags_bit_06__AdditionalResolutionBit_0)
						{
							ret <<= 1;
						}
						if (this._specialFlags_bit_07__AdditionalResolutionBit_1)
						{
							ret <<= 2;
						}
						if (this._specialFlags_bit_08__AdditionalResolutionBit_2)
						{
							ret <<= 4;
						}
					}

					return ret;
				}
				else
				{
					// Outside binary mode the fine ECR is scaled by 8000 instead of by the EA
					// base.
					return (int)this.fineECR * 8000 / (int)Math.Pow(2, this.resolutionInRegisterTerms);
				}
			}
		}
		public double ResolutionInBits
		{
			get
			{
				// Outside binary mode no bit count is defined, so 0 is returned.
				if (resolutionMode != "Binary")
				{
					return 0;
				}
				// With fineECR 4, EA 32768 and res 3, log2(16384) gives 14.
				double	ret = Math.Log(
					(int)this.fineECR * FineBinaryResolution / (int)Math.Pow(2, this.resolutionInRegisterTerms), 2
					);

				// A zero fine ECR makes the logarithm negative infinity, which is reported as 0.
				if (ret == double.NegativeInfinity || ret == double.PositiveInfinity)
				{
					return 0;
				}

				// The same three flag bits as in ResolutionInHumanTerms add 1, 2 and 4 bits; these
				// match the ×2, ×4 and ×16 factors applied there. In the example, bit 0 turns 14
				// into 15.
				if (is_386_AdditionalResolutionBits_supported() || QuateTec.Functions.is_QR_AdditionalResolutionBits_supported(firmwareVersion, firmwareRevision))
				{
					if (this._specialFlags_bit_06__AdditionalResolutionBit_0)
					{
						ret += 1;
					}
					if (this._specialFlags_bit_07__AdditionalResolutionBit_1)
					{
						ret += 2;
					}
					if (this._specialFlags_bit_08__AdditionalResolutionBit_2)
					{
						ret += 4;
					}
				}

				return ret;
			}
		}

		/// <summary>
		/// Gives the base count per version: 8192 below 3.9, the stored binary value at exactly
		/// 3.9, and 32768 from 4.0 up. A version strictly between 3.9 and 4.0 matches none of these
		/// and returns 0 after the debug message box.
		/// </summary>
		uint EA_Resolution()
		{
			if (this.firmwareVersion < 3.9)
			{
				return 8192;
			}

			if (this.firmwareVersion == 3.9)
			{
				return this._EA_Resolution__Binary;
			}

			if (this.firmwareVersion >= 4.0)
			{
				return 32768;
			}

			MessageBox.Show("ERROR:\nWrong FW version " + this.firmwareVersion.ToString() + " passed to SSiNCP.EA_Resolution()", "DEBUG TRAP");
			return 0;
		}

		/// <summary>
		/// All four resolution properties share the same version-based value.
		/// </summary>
		public double FineBinaryResolution		=> EA_Resolution();
		public double CoarseBinaryResolution	=> EA_Resolution();
		public double MediumResolution			=> EA_Resolution();
		public double CoarseResolution			=> EA_Resolution();

		UInt32	fHRL;	public UInt32	FHRL_cnt { get { return this.fHRL; } }
		UInt32	fLRL;	public UInt32	FLRL_cnt { get { return this.fLRL; } }
		UInt32	mHRL;	public UInt32	MHRL_cnt { get { return this.mHRL; } }
		UInt32	mLRL;	public UInt32	MLRL_cnt { get { return this.mLRL; } }
		UInt32	cHRL;	public UInt32	CHRL_cnt { get { return this.cHRL; } }
		UInt32	cLRL;	public UInt32	CLRL_cnt { get { return this.cLRL; } }
		UInt32	cFEL;	public UInt32	CFEL     { get { return this.cFEL; } }

		byte	bitMap;	public byte		BitMap   { get { return this.bitMap; } }
		ushort	bitMask;public ushort	BitMask  { get { return this.bitMask; } }

		/// <summary>
		/// BIT counts as effective either when it is enabled in the configuration or when the
		/// firmware is at least 3.8.
		/// </summary>
		public bool is_BIT_Effective()
		{
			return
				bITEnabled ||
				Functions.FW_A__More_Or_Equal__FW_B(this.firmwareVersion, 3.8);
		}

		bool	excitationEnabled;	public bool ExcitationEnabled	{ get { return excitationEnabled; } }
		bool	bITEnabled;			public bool BITEnabled			{ get { return bITEnabled; } }
									public string BITType			{ get { return bITType; } }
		bool	resetLineEnabled;	public bool ResetLineEnabled	{ get { return resetLineEnabled; } }
		bool	swapCoarseAtNM;		public bool SwapCoarseAtNM		{ get { return swapCoarseAtNM; } }
		bool	memoryInconsistencyTest;public bool MemoryInconsistencyTest	{ get { return memoryInconsistencyTest; } }
		bool	radiusTest;				public bool RadiusTest				{ get { return radiusTest; } }
		bool	shaftMovementTest;		public bool ShaftMovementTest		{ get { return shaftMovementTest; } }
		bool	switchingTest;			public bool SwitchingTest			{ get { return switchingTest; } }
		bool	coarseToFineErrorTest;	public bool CoarseToFineErrorTest	{ get { return coarseToFineErrorTest; } }
		bool	sectionTest;			public bool SectionTest				{ get { return sectionTest; } }
		UInt32	dF_minmax;				public UInt32 DF_minmax				{ get { return dF_minmax; } }
		UInt32	dF1F2;					public UInt32 DF1F2					{ get { return dF1F2; } }
		UInt32	nM_Trials;				public UInt32 NM_Trials				{ get { return nM_Trials; } }
		UInt32	switchDelta;			public UInt32 SwitchDelta			{ get { return switchDelta; } }
		UInt32	minZoneLimit_cnt;		public UInt32 MinZoneLimit_cnt		{ get { return minZoneLimit_cnt; } }
		UInt32	maxZoneLimit_cnt;		public UInt32 MaxZoneLimit_cnt		{ get { return maxZoneLimit_cnt; } }
		bool	bITErrorMaskEnabled;	public bool BITErrorMaskEnabled		{ get { return bITErrorMaskEnabled; } }
		bool	runtimeBITSticky;		public bool RuntimeBITSticky		{ get { return runtimeBITSticky; } }

		APMode	aPMode;					public APMode APMode				{ get { return aPMode; } }
		int		aPModeShift;			public int APModeShift				{ get { return aPModeShift; } }
		uint	vddLowLimit;			public uint VddLowLimit				{ get { return vddLowLimit; } }
		bool	hiSpeed_ReduceResolution_To_WholeBitResolution;	public bool HiSpeed_ReduceResolution_To_WholeBitResolution	{ get { return hiSpeed_ReduceResolution_To_WholeBitResolution; } }
		bool	aqB_enabled;				public bool AqB_enabled				{ get { return aqB_enabled; } }

		internal bool		_Use_Exception_Instead_MessageBox = false;

		/// <summary>
		/// The out values are set to defaults first, so every path leaves them assigned. A standard
		/// reply leaves Response null; the other two outcomes put the hex dump of the received
		/// bytes into Response.
		/// </summary>
		private void ParseResponse__RALROTRA(
			byte	Command,
			uint	LengthOfStandardResponse,
			int		ActualReceived,
			out bool	StandardResponse,
			out bool	ResponseErrorState,
			out uint	ErrorFlags,
			out bool	ResponseIsInvalid,
			out string Response)
		{
			StandardResponse	= false;
			ResponseErrorState	= false;
			ErrorFlags			= 0;
			ResponseIsInvalid	= false;
			Response			= null;
			string	BufStr		= BitConverter.ToString(ReceiveBuffer, 0, ActualReceived);
			bool	ResponseProcessed = false;

			// A standard reply needs the exact expected length, a first byte of 0xB0, the command
			// echoed in the second byte, and a last byte equal to the checksum of all the bytes
			// before it.
			if ((ActualReceived == LengthOfStandardResponse) &&	// 15 == 15
				(ReceiveBuffer[0] == 0xB0) &&					// 0xB0 == 0xB0
				(ReceiveBuffer[1] == Command) &&				// 0xB9 == 0xB9
				(ReceiveBuffer[LengthOfStandardResponse - 1] ==
				 Functions.Buffer_Checksum(ReceiveBuffer, LengthOfStandardResponse - 1)
				)
			   )
			{
				StandardResponse = true;
			}
			else
			{
				// The "B0-EE" text search runs over the whole hyphen-separated hex dump, but the
				// frame is then decoded only from the last six bytes received.
				if (ActualReceived >= 6 && BufStr.Contains("B0-EE"))
				{
					byte	currentError	= ReceiveBuffer[ActualReceived - 1];
					byte	secondError		= ReceiveBuffer[ActualReceived - 2];
					byte	firstError		= ReceiveBuffer[ActualReceived - 3];
					byte	miscError		= ReceiveBuffer[ActualReceived - 4];
					byte	commandCode		= ReceiveBuffer[ActualReceived - 5];
					byte	start			= ReceiveBuffer[ActualReceived - 6];

					// The final byte must equal the XOR of the five bytes before it; if it does
					// not, the reply falls through and is marked invalid.
					if (start == 0xB0 && commandCode == 0xEE &&
						currentError == (byte)(start ^ commandCode ^ miscError ^ firstError ^ secondError))
					{
						// The bytes are packed with misc in bits 16–23, first in bits 8–15 and
						// second in bits 0–7; for example, misc 0x01, first 0x02 and second 0x04
						// give 0x010204.
						ErrorFlags = (uint)(secondError | (firstError << 8) | (miscError << 16));
						ResponseErrorState = true;
						Response = BufStr;
						ResponseProcessed = true;
					}
				}

				if (!ResponseProcessed)
				{
					ResponseIsInvalid = true;
					Response = BufStr;
				}
			}
		}

		/// <summary>
		/// Reuses the 700 buffer-length constant as the returned value when no version is given or
		/// the major version is 6 or 9. Major 8 returns 5000 and every other major returns 250,
		/// with the version truncated before comparison.
		/// </summary>
		internal static int Delay_After_Power_ON(double? FW_Version = null)
		{
			// SM.TEST.BISS DID NOT work with a long delay (for FW 3.9)
			if (!FW_Version.HasValue)
			{
				return _buffer_Length;
			}
			if ((int)FW_Version.Value == 6)
			{
				return _buffer_Length;
			}
			if ((int)FW_Version.Value == 8)
			{
				return 5000;
			}
			if ((int)FW_Version.Value == 9)
			{
				return _buffer_Length;
			}
			return 250;
		}
	}
}
