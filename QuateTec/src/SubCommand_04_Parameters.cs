/*
 * Sixteen unsigned 32-bit fields and no methods: jitter-count, radius, offset and
 * interchannel-error limits for the fine, medium and coarse channels.
 */
using System;

namespace QuateTec
{
	internal struct SubCommand_04_Parameters
	{
		/// <summary>
		/// One of two flag words; the second, auto_calibration_flags_2, is the last field.
		/// </summary>
		internal UInt32 auto_calibration_flags;
		internal UInt32 calibration_fine_jitter_test_max_counts;
		internal UInt32 calibration_medium_jitter_test_max_counts;
		internal UInt32 calibration_coarse_jitter_test_max_counts;
		internal UInt32 calibration_fine_max_radius;
		internal UInt32 calibration_fine_min_radius;
		internal UInt32 calibration_medium_max_radius;
		internal UInt32 calibration_medium_min_radius;
		internal UInt32 calibration_coarse_max_radius;
		internal UInt32 calibration_coarse_min_radius;
		internal UInt32 calibration_fine_max_offset;
		internal UInt32 calibration_medium_max_offset;
		internal UInt32 calibration_coarse_max_offset;
		internal UInt32 calibration_max_interchannel_error_1;
		internal UInt32 calibration_max_interchannel_error_2;
		internal UInt32 auto_calibration_flags_2;
	}
}
