using System;

namespace QuateTec
{
	/// <summary>
	/// BiSS frame, right-aligned in the sampled word, most significant bit first: a 4-bit header,
	/// the position (multi-turn above single-turn bits), the error bit, the warning bit and a 6-bit
	/// CRC. The CRC covers position, error and warning and is SSi_CRC's routine. A set error or
	/// warning bit means raised.
	/// </summary>
	class BiSS
	{
		const byte HEADER_BITS = 4;
		const byte NUMBER_OF_CRC_BITS = 6;
		// Error bit, warning bit and CRC: with the header, the 12 bits FormCustomConfig draws.
		const byte TAIL_BITS = 2 + NUMBER_OF_CRC_BITS;

		readonly byte _Position_bits;

		internal static byte Calcutate__Message_length_in_bits(byte Position_bits)
		{
			// Example: 18 position bits give 4 + 18 + 8 = 30.
			return (byte)(HEADER_BITS + Position_bits + TAIL_BITS);
		}

		internal BiSS(byte Position_bits)
		{
			_Position_bits = Position_bits;
		}

		internal int Calcutate__Message_length_in_bits()
		{
			return Calcutate__Message_length_in_bits(_Position_bits);
		}

		/// <summary>
		/// Throws on a bad CRC; the outputs are then left as they were. The header is not checked.
		/// </summary>
		internal void Process_Message(uint Message, ref uint Counts, ref bool Error, ref bool Warning)
		{
			uint CRC_received = Message & ((1u << NUMBER_OF_CRC_BITS) - 1);
			// Position, error and warning bits, without header and CRC.
			uint Data = (Message >> NUMBER_OF_CRC_BITS) & (uint)((1UL << (_Position_bits + 2)) - 1);

			if (CRC_received != SSi_CRC.ssi_calculate_biss_crc_var(Data, NUMBER_OF_CRC_BITS))
			{
				throw new Exception(string.Format("BiSS: bad CRC in message 0x{0:X}", Message));
			}

			Error = (Data & 0x2) == 0x2;
			Warning = (Data & 0x1) == 0x1;
			Counts = Data >> 2;
		}
	}
}
