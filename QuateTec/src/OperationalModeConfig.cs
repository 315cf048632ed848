/*
 * A mutable settings struct whose nullable CRC_bits can hold no value at all.
 */
namespace QuateTec
{
	internal struct OperationalModeConfig
	{
		internal bool IsBITEnabled;
		internal int EncoderProtocol;
		internal byte Resolution_bits;
		internal byte MT_Resolution_bits;
		internal byte? CRC_bits;
	}
}
