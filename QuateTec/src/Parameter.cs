/*
 * Byte-backed identifiers, one per device parameter. Most members number themselves one above the
 * previous member. Explicit values reset the count in places, so some numbers in the range have no
 * name and must not be assumed to map to a parameter. Appending a member takes the next number
 * after the last one.
 */
namespace QuateTec
{
	public enum Parameter : byte
	{
		CoarseSineOffset,
		CoarseCosineOffset,
		CoarseECR,
		FineSineOffset,
		FineCosineOffset,
		FineECR,
		LANLEBEX,
		UZP,
		HysteresisInRegisterTerms,
		ResolutionInRegisterTerms,
		Mode,
		/// <summary>
		/// SerialNumber is pinned to 12, so 11 has no member and Identifier becomes 13.
		/// </summary>
		SerialNumber = 12,
		Identifier,
		AZP,
		ReverseRotation,
		Bitmap,
		FHRL,
		FLRL,
		CHRL,
		CLRL,
		CFEL,
		CFME,
		UUTrevision,
		dF_minmax,
		dC_minmax,
		dF1F2,
		NM_Trials,
		MinZoneLimit,
		MaxZoneLimit,
		/// <summary>
		/// The jump to 33 leaves 30 to 32 unnamed after MaxZoneLimit at 29.
		/// </summary>
		ADC_bits = 33,
		AmplitudeTreshold,
		/// <summary>
		/// The jump to 40 leaves 35 to 39 unnamed after AmplitudeTreshold at 34.
		/// </summary>
		MediumSineOffset = 40,
		MediumCosineOffset,
		MAA,
		MediumECR,
		TriSpeedMode,
		BITMask,
		MHRL,
		MLRL,
		SwitchDelta,
		dM_minmax,
		CoarseGain,
		MediumGain,
		FineGain,
		CoarseK3,
		CoarseSineTheta,
		CoarseCosineTheta,
		MediumK3,
		MediumSineTheta,
		MediumCosineTheta,
		FineK3,
		FineSineTheta,
		FineCosineTheta,
		UseVref,
		/// <summary>
		/// The jump to 64 leaves 63 unnamed, since UseVref counts to 62.
		/// </summary>
		Protocol = 64,
		SpecialflagsForOblenix,
		PotentiometerValues,
		RunTimeBITSticky,
		/// <summary>
		/// The jump to 69 leaves 68 unnamed after RunTimeBITSticky at 67.
		/// </summary>
		FWRevision = 69,
		EncoderType_1,
		EncoderType_2,
		Oversampling,
		OversamplingDegree,
		APMode,
		APModeShift,
		VddLowLimit,
		HiSpeed_ReduceResolution_To_WholeBitResolution,
		CoreClock_and_SsiGap,
		AqB_enabled,
		Catalog_Num_Postfix__1,
		Catalog_Num_Postfix__2,
		/// <summary>
		/// ReadParameter refuses it before anything is sent.
		/// </summary>
		Max_resolution_12bit,
	}
}
