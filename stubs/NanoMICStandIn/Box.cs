// Stand-in for the interface box on its USB serial port: one NanoMIC (or a BlueBox M9) speaking NetCom's framing
// (HELPER_BRIEF.md, "NetCom wire framing"): identity, the NanoMIC parameter store and apply, encoder power, the
// position buffer, and the bridge that carries the encoder's bytes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NanoMICStandIn
{
	class Box
	{
		public readonly bool BlueBox;
		public readonly Encoder Encoder;
		public bool Verbose;
		// Written values, and the values the last apply made current.
		readonly Dictionary<int, int> written = new Dictionary<int, int>(), applied;
		readonly HashSet<int> changed = new HashSet<int>();
		readonly List<byte> input = new List<byte>();
		readonly BootMonitor monitor = new BootMonitor();
		bool power, boot;

		const int FirmwareMajor = 3, FirmwareMinor = 4, HardwareRevision = 5;
		const int ProtocolSelect = 10, MessageLength = 13, RunMode = 14, LineCount = 15, NormalMode = 0x100, PowerDown = 0x101;
		const byte UnknownOp = 1, BadRequest = 2;

		public Box(Encoder encoder, bool blueBox)
		{
			Encoder = encoder;
			BlueBox = blueBox;
			written[FirmwareMajor] = 2;
			written[FirmwareMinor] = 1;
			written[HardwareRevision] = 0;
			written[11] = 1000000;	// SSI clock (Hz)
			written[12] = 100;		// SSI timeout (us)
			applied = new Dictionary<int, int>(written);
			power = true;
		}

		/// <summary>Where the boot monitor writes the NanoMIC's flash out.</summary>
		public string FlashFile { set => monitor.FlashFile = value; }

		public string Name => BlueBox ? "BlueBox M9" : "NanoMIC";

		/// <summary>The host opened the port: the NanoMIC powers its encoder.</summary>
		public void Opened() => SetPower(true);

		/// <summary>The host closed the port: as after unplugging, half-read frames are dropped and a box in boot mode starts normally.</summary>
		public void Closed()
		{
			input.Clear();
			boot = false;
		}

		void SetPower(bool on)
		{
			if (on && !power)
				Encoder.PowerOn();
			power = on || BlueBox;
		}

		/// <summary>Bytes from the host; returns the bytes the box sends back.</summary>
		public byte[] Receive(byte[] data)
		{
			var output = new List<byte>();
			input.AddRange(data);
			while (!boot)
			{
				int start = input.IndexOf(0xB2);
				input.RemoveRange(0, start < 0 ? input.Count : start);
				if (input.Count < 5)
					break;
				int length = input[2] << 16 | input[3] << 8 | input[4];
				if (input.Count < 5 + length)
					break;
				byte op = input[1];
				byte[] payload = input.GetRange(5, length).ToArray();
				input.RemoveRange(0, 5 + length);
				byte[] reply = Answer(op, payload);
				if (Verbose)
					Console.WriteLine("{0} {1:X2} {2} -> {3}", Name, op, Hex(payload), Hex(reply));
				output.AddRange(reply);
			}
			// After the boot jump the port speaks the NanoMIC's boot monitor.
			if (boot)
			{
				monitor.Verbose = Verbose;
				output.AddRange(monitor.Receive(input));
				input.Clear();
			}
			return output.ToArray();
		}

		static string Hex(byte[] b) => b.Length == 0 ? "-" : BitConverter.ToString(b).Replace("-", " ");

		/// <summary>B2 op length(3 bytes, big-endian) payload.</summary>
		static byte[] Frame(byte op, byte[] payload)
		{
			int n = payload.Length;
			return new byte[] { 0xB2, op, (byte)(n >> 16), (byte)(n >> 8), (byte)n }.Concat(payload).ToArray();
		}

		class Refused : Exception
		{
			public readonly byte Code;
			public Refused(byte code) { Code = code; }
		}

		byte[] Answer(byte op, byte[] p)
		{
			try
			{
				return Frame(op, Handle(op, p));
			}
			catch (Refused r)
			{
				return Frame(0xFF, new[] { op, r.Code });
			}
		}

		byte[] Handle(byte op, byte[] p)
		{
			switch (op)
			{
				case 0x00:	// box control: 09 = jump to the boot monitor
					if (BlueBox || p.Length != 1 || p[0] != 0x09)
						break;
					boot = true;
					return new byte[] { 0x09, 0x00 };
				case 0x01:	// identify
					return new[] { (byte)(BlueBox ? 2 : 1) }.Concat(Encoding.ASCII.GetBytes(Name)).ToArray();
				case 0x07:	// bridge: the encoder answers only while powered
					return power ? Encoder.Receive(p) : new byte[0];
			}
			if (BlueBox || op > 0x07)
				throw new Refused(UnknownOp);
			switch (op)
			{
				case 0x02:	// read parameters: first id, count
				{
					if (p.Length != 4)
						break;
					int first = p[0] << 8 | p[1], count = p[2] << 8 | p[3];
					var values = new List<byte>();
					for (int id = first; id < first + count; id++)
					{
						written.TryGetValue(id, out int v);
						values.AddRange(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
					}
					return values.ToArray();
				}
				case 0x03:	// write parameters: id, value
					if (p.Length % 6 != 0)
						break;
					for (int i = 0; i < p.Length; i += 6)
					{
						int id = p[i] << 8 | p[i + 1];
						written[id] = p[i + 2] << 24 | p[i + 3] << 16 | p[i + 4] << 8 | p[i + 5];
						changed.Add(id);
					}
					return new byte[0];
				case 0x04:	// apply; a mission-control write or RUN_MODE=1 powers the encoder
					foreach (int id in changed)
						applied[id] = written[id];
					if (changed.Contains(NormalMode) || changed.Contains(PowerDown) || (changed.Contains(RunMode) && applied[RunMode] == 1))
						SetPower(true);
					changed.Clear();
					return new byte[0];
				case 0x05:	// encoder power
					if (p.Length != 1 || p[0] > 1)
						break;
					SetPower(p[0] == 1);
					return new byte[0];
				case 0x06:	// position buffer: count words, each little-endian
				{
					if (p.Length != 1)
						break;
					var words = new List<byte>();
					for (int i = 0; i < p[0]; i++)
						words.AddRange(BitConverter.GetBytes(PositionWord()));
					return words.ToArray();
				}
			}
			throw new Refused(BadRequest);
		}

		/// <summary>The word the box reads from the encoder in the applied protocol; 0 when the encoder is unpowered or no protocol is selected.</summary>
		uint PositionWord()
		{
			applied.TryGetValue(ProtocolSelect, out int protocol);
			if (!power || protocol == 0)
				return 0;
			applied.TryGetValue(MessageLength, out int bits);
			applied.TryGetValue(LineCount, out int lines);
			return Encoder.Word(protocol, bits, lines);
		}
	}
}
