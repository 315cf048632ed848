// Stand-in for what the encoder puts out in operational mode and the box reads into its position buffer
// (MainForm.OperationalMode.cs, SSI_CRC.cs and BiSS.cs are what it must satisfy): the frame of the
// protocol in the encoder's register 64, laid out from its own registers, clocked in as many bits as the box is set to.
using System;
using QuateTec;

namespace NanoMICStandIn
{
	partial class Encoder
	{
		const uint BitErrors = 0x3FFF80, RuntimeErrors = 0x180000;	// the encoder-error and runtime-amplitude flags
		const int BissHeader = 0x2, BissCrcBits = 6;				// two ack bits, start 1, CDS 0

		/// <summary>
		/// The word the box reads with its receiver set to <paramref name="select"/> (NanoMIC ENCODER_PROTOCOL_SELECT:
		/// 3 SSI RS422, 10 SSI RS485 synchronous, 4 A quad B), <paramref name="bits"/> clocks (SSI_MESSAGE_LENGTH) and
		/// <paramref name="lines"/> (ENCODER_A_QUAD_B_LINE_COUNT), right-aligned; 0 when the encoder does not drive that
		/// receiver.
		/// </summary>
		public uint Word(int select, int bits, int lines)
		{
			lock (this)
			{
				uint protocol = ram[64];
				if (select == 4)	// the box counts the quadrature edges of a turn
					return protocol == 4 && lines > 0 ? (uint)(Position(false) * (long)lines / Cpr % lines) : 0;
				if (select != (protocol == 6 ? 10 : 3) || protocol == 4)
					return 0;
				int st = (int)Math.Round(Math.Log(Cpr, 2)), mt = MultiTurnBits, length;
				uint fault = (Flags & BitErrors) != 0 ? 1u : 0, data;
				ulong frame;
				bool bit = (ram[16] & 1) != 0;
				switch (protocol)
				{
					case 5:		// SSi_CRC: [BIT][single-turn][CRC]
						int n = (int)ram[167];
						data = bit ? fault << st | Position(false) : Position(false);
						frame = n > 0 ? (ulong)data << n | SSi_CRC.ssi_calculate_biss_crc_var(data, (uint)n) : data;
						length = (bit ? 1 : 0) + st + n;
						break;
					case 1:		// BiSS: [header][multi-turn, single-turn][error][warning][CRC]
						bool warning = (Flags & RuntimeErrors) != 0, error = (Flags & BitErrors & ~RuntimeErrors) != 0;
						data = Position(true) << 2 | (error ? 2u : 0) | (warning ? 1u : 0);
						length = 4 + st + mt + 2 + BissCrcBits;
						frame = (ulong)BissHeader << length - 4 | (ulong)data << BissCrcBits | SSi_CRC.ssi_calculate_biss_crc_var(data, BissCrcBits);
						break;
					default:	// SSi and SSi_Sync: [BIT][multi-turn][single-turn]
						length = st + mt + (bit ? 1 : 0);
						frame = Position(true) | (bit ? (ulong)fault << st + mt : 0);
						break;
				}
				// The box clocks the frame in most significant bit first: fewer clocks cut its tail, more read zeros after it.
				frame = bits >= length ? frame << bits - length : frame >> length - bits;
				return (uint)(frame & (bits >= 64 ? ulong.MaxValue : (1UL << bits) - 1));
			}
		}
	}
}
