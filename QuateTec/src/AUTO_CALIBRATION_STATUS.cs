namespace QuateTec
{
	/// <summary>
	/// Status of the current auto-calibration step as the encoder sends it in the sub-command 0x01
	/// reply (byte 4, below 0x0B). NO_ERROR is the same value as FINISHED. UNKNOWN is never on the
	/// wire.
	/// </summary>
	internal enum AUTO_CALIBRATION_STATUS
	{
		FINISHED = 0,
		NO_ERROR = FINISHED,
		WORKING = 1,
		FAILED_FEATURE_DISABLED = 2,
		FAILED_TIMEOUT = 3,
		FAILED_NOMINAL_AMP_ERROR = 4,
		FAILED_RADII_LIMITS = 5,
		FAILED_OFFSETES_LIMITS = 6,
		FAILED_ROUNDNESS = 7,
		FAILED_JITTER = 8,
		FAILED_ANGLE_ADJUSTMENT_ERROR = 9,
		FAILED_INTERCHANNEL_ERROR = 10,
		UNKNOWN = 0xFF,
	}
}
