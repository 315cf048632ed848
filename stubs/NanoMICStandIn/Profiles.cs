// Stand-in data for the encoders the program tells apart by firmware version: what each family answers and its
// factory register values.
using System;

namespace NanoMICStandIn
{
	class Profile
	{
		public string Name;
		public uint Version;			// 0x12 word: 420 reads as 4.2
		public byte[] Extended;			// 0x19 bytes (major, minor, revision, build); null where the FW has no 0x19
		public int Items;				// 0x0D table length; 0 for FW 3.x, which is read register by register (0x0B)
		public bool Sample27;			// 0x27 sampling (FW 4.3 to 4.5)
		public bool PotResolution;		// 0x28 answers (FW 4.5)
		public bool MultiTurn;			// Multiturn_Flags (register 38) holds and 0x16 01 / 0x16 02 answer (FW 4.2 and up)
		public bool ExtraResolution;	// special flags bits 6 to 8 multiply the resolution (Functions.is_*AdditionalResolutionBits_supported)
		public int EA;					// electrical-angle counts per period: 8192 below FW 3.9, 32768 from 4.0
		public int AdcMax;				// signals are 12-bit below FW 4, 14-bit from 4
		public double Amplitude;		// signal amplitude in counts at the middle potentiometer setting
		public byte PotMax = 64, PotStep = 1;
		public uint[] Registers = new uint[256];

		// K of the program's calibration profile for QuadRaw encoders (MainForm.ToolsAndIdentifiers.cs), and its default for others.
		const double QR_K = 7.180606618e-05, Old_K = 0.000287294417;

		public static readonly string[] Names = { "3.x", "4.2", "4.5", "7.0" };

		public static Profile Get(string name)
		{
			switch (name)
			{
				case "3.x":
					// FW 3.8 revision 6: the 3.8.5 functions, the protocol register and the extra resolution bits.
					var p = new Profile { Name = name, Version = 380, EA = 8192, AdcMax = 2047, Amplitude = Math.Round(0.4 / Old_K), PotMax = 127, ExtraResolution = true };
					uint[] r = p.Registers;
					Set(r, 0, -10, 7, 3, 16, -12, 32, 0, 0, 0, 2);	// 65536 CPR (16 bits)
					Set(r, 17, 1800 * 1800, 1000 * 1000, 1800 * 1800, 1000 * 1000, 100);
					Set(r, 40, 5, -3, 0, 8, 0, 0x7F, 1700 * 1700, 900 * 900, 10);
					r[65] = 0x10;		// digital potentiometer supported
					r[66] = 0x404040;	// potentiometers in the middle of 0..127
					r[69] = 6;
					r[76] = 4500;		// VddLowLimit
					return Common(p, 3801);
				case "4.2":
					// Auto-calibration and multi-turn (12 bits) on.
					p = QuadRaw(name, 420, 82, 4202, 2, "QR", "58", "17", "MT");
					p.MultiTurn = true;
					p.Registers[38] = 0x31;
					return p;
				case "4.5":
					// The evaluation encoder: 0x19, 0x27 sampling, 0x28, filters and excitation frequency, in the factory
					// configuration that its options dialog restores (SSi, BIT off, 21 bits, no multi-turn, no filter).
					p = QuadRaw(name, 450, 167, 4503, 3, "EVL", "58", "21", "SE");
					p.Extended = new byte[] { 4, 5, 3, 17 };
					p.Sample27 = p.PotResolution = p.MultiTurn = p.ExtraResolution = true;
					r = p.Registers;
					Set(r, 5, 16, 0, 0, 0, 0);
					r[16] = 0;
					r[65] = 0x90;		// potentiometer, +2 resolution bits
					r[80] = 0;
					r[149] = (uint)Radius(250, QR_K);
					return p;
				case "7.0":
					// SSi_CRC with 6 CRC bits; needs NanoMIC firmware 2.1.
					p = QuadRaw(name, 700, 168, 7003, 1, "QC", "70", "17", "CRC");
					p.Registers[64] = 5;
					p.Registers[167] = 6;
					return p;
			}
			return null;
		}

		static Profile QuadRaw(string name, uint version, int items, uint identifier, uint revision, params string[] type)
		{
			var p = new Profile { Name = name, Version = version, Items = items, EA = 32768, AdcMax = 8191, Amplitude = Math.Round(0.4 / QR_K) };
			uint[] r = p.Registers;
			Set(r, 0, -12, 9, 3, 20, -15, 32, 0, 0, 4, 3);	// 131072 CPR (17 bits); hysteresis 2^(3-1), that is none
			Set(r, 17, Radius(500, QR_K), Radius(300, QR_K), Radius(500, QR_K), Radius(200, QR_K), 100);
			r[22] = 0x7FF;		// every auto-calibration step enabled
			Set(r, 40, 6, -4, 0, 8, 0, 0x7F, Radius(400, QR_K), Radius(200, QR_K), 10);
			// Auto-calibration limits: jitter counts, radius squared, offsets, inter-channel errors.
			Set(r, 49, 40, 40, 128, Radius(500, QR_K), Radius(300, QR_K), Radius(400, QR_K), Radius(200, QR_K), Radius(500, QR_K), Radius(200, QR_K),
				Counts(25, QR_K), Counts(50, QR_K), Counts(35, QR_K), 8184, 8184);
			r[65] = 0x10;
			r[66] = 0x202020;	// potentiometers in the middle of 0..64
			r[69] = revision;
			for (int i = 0; i < 4; i++)
				r[70 + i] = Text(type[i]);
			return Common(p, identifier);
		}

		static Profile Common(Profile p, uint identifier)
		{
			uint[] r = p.Registers;
			r[12] = p.Version * 1000000 + 1234;	// serial number; its first four digits are above 2434
			r[13] = identifier;
			r[16] = 1;			// BIT enabled
			r[23] = 2003000;	// parameters revision
			Set(r, 24, 100);
			Set(r, 26, 50, 3, 10, 100);
			r[80] = Text("SF");	// catalog postfix 1
			return p;
		}

		static void Set(uint[] r, int first, params int[] values)
		{
			for (int i = 0; i < values.Length; i++)
				r[first + i] = unchecked((uint)values[i]);
		}

		static int Counts(double mV, double K) => (int)Math.Round(mV / 1000 / K);

		// Radius limit registers hold the radius in counts, squared (Functions.mV__2__RadiusLimitRegister_counts).
		static int Radius(double mV, double K) => (int)Math.Round(Math.Pow(mV / 1000 / K, 2));

		// Up to four ASCII characters, the first in the highest byte (Functions.str2num).
		static uint Text(string s)
		{
			uint v = 0;
			foreach (char c in s)
				v = v << 8 | c;
			return v;
		}
	}
}
