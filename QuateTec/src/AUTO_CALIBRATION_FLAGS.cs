/*
 * Unpacks a flags word into one bool per bit for bits 0 to 10, each tested with its own mask.
 */
namespace QuateTec
{
	/// <summary>
	/// The auto-calibration flags word (register 22), one bool per bit; bits above 10 are ignored.
	/// </summary>
	internal struct AUTO_CALIBRATION_FLAGS
	{
		internal bool bit_00__GLOBAL_ENABLE;

		/// <summary>
		/// Bits 1 to 9 come in fine, medium and coarse groups of three, for the jitter tests, the
		/// amplitudes and the offsets.
		/// </summary>
		internal bool bit_01__FINE_JITTER_TEST_EN;
		internal bool bit_02__MEDIUM_JITTER_TEST_EN;
		internal bool bit_03__COARSE_JITTER_TEST_EN;

		internal bool bit_04__FINE_AMP_EN;
		internal bool bit_05__MEDIUM_AMP_EN;
		internal bool bit_06__COARSE_AMP_EN;

		internal bool bit_07__FINE_OFFSETS_EN;
		internal bool bit_08__MEDIUM_OFFSETS_EN;
		internal bool bit_09__COARSE_OFFSETS_EN;

		internal bool bit_10__LANLEBEX_MAA_EN;

		/// <summary>
		/// A field is true only when its mask bit is set. A value of 0 leaves every field false.
		/// For example, 0x0801 sets only bit_00__GLOBAL_ENABLE, because 0x0800 matches no mask.
		/// </summary>
		internal AUTO_CALIBRATION_FLAGS(uint Flags_value)
		{
			bit_00__GLOBAL_ENABLE = ((Flags_value & 0x0001) == 0x0001);

			bit_01__FINE_JITTER_TEST_EN = ((Flags_value & 0x0002) == 0x0002);
			bit_02__MEDIUM_JITTER_TEST_EN = ((Flags_value & 0x0004) == 0x0004);
			bit_03__COARSE_JITTER_TEST_EN = ((Flags_value & 0x0008) == 0x0008);

			bit_04__FINE_AMP_EN = ((Flags_value & 0x0010) == 0x0010);
			bit_05__MEDIUM_AMP_EN = ((Flags_value & 0x0020) == 0x0020);
			bit_06__COARSE_AMP_EN = ((Flags_value & 0x0040) == 0x0040);

			bit_07__FINE_OFFSETS_EN = ((Flags_value & 0x0080) == 0x0080);
			bit_08__MEDIUM_OFFSETS_EN = ((Flags_value & 0x0100) == 0x0100);
			bit_09__COARSE_OFFSETS_EN = ((Flags_value & 0x0200) == 0x0200);

			bit_10__LANLEBEX_MAA_EN = ((Flags_value & 0x0400) == 0x0400);
		}
	}
}
