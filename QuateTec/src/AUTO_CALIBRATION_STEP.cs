namespace QuateTec
{
	/// <summary>
	/// Auto-calibration step as the encoder sends it in the sub-command 0x01 reply (byte 3, below
	/// 0x0C). Steps below FINE_OFFSETS are the jitter and amplitude part. WARMUP and UNKWOWN are
	/// never on the wire.
	/// </summary>
	internal enum AUTO_CALIBRATION_STEP
	{
		INITIALIZATION = 0,
		FINE_JITTER_TEST = 1,
		MEDIUM_JITTER_TEST = 2,
		COARSE_JITTER_TEST = 3,
		FINE_AMP = 4,
		MEDIUM_AMP = 5,
		COARSE_AMP = 6,
		FINE_OFFSETS = 7,
		MEDIUM_OFFSETS = 8,
		COARSE_OFFSETS = 9,
		LANLEBEX_MAA = 10,
		FINISH = 11,
		WARMUP = 12,
		UNKWOWN = 0xFF,
	}
}
