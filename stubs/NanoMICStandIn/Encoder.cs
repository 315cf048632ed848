// Stand-in for the encoder on the box's encoder port: it answers the NCP commands that SSiNCP*.cs sends
// from its own state: a register file with RAM, flash and backup copies, a shaft
// that turns, the signals of its channels, potentiometers, error flags and a multi-turn counter.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace NanoMICStandIn
{
	partial class Encoder
	{
		public readonly Profile Profile;
		readonly uint[] ram = new uint[256], flash = new uint[256], backup = new uint[256], factory;
		readonly byte[] wiper = new byte[3];
		readonly Stopwatch clock = Stopwatch.StartNew();
		double theta0, t0, speed, mtOrigin;	// shaft angle (degrees) at t0 (seconds), speed (degrees per second)
		uint latched, condition;			// error flags raised since the last clear, and those the hardware keeps raising
		bool ncp, bitErrorMask;
		byte permission;
		int channel;						// 0 fine, 1 medium, 2 coarse (the potentiometer's numbering, SettingsForm.cs)

		// Per channel (fine, medium, coarse): ECR, sine offset and cosine offset registers.
		static readonly int[] EcrRegister = { 5, 43, 2 }, SineRegister = { 3, 40, 0 }, CosineRegister = { 4, 41, 1 };
		// What 0x10 0x82 saves to backup memory and 0x14 restores: offsets, LANLEBEX and MAA.
		static readonly int[] Vital = { 0, 1, 3, 4, 40, 41, 6, 42 };
		// "Rotation on start-up: overspeed on start up" (NCP_protocol.cs): the shaft turning faster at start-up than
		// the channels can be aligned at.
		const uint ShaftMovedAtStartUp = 0x1000;

		public Encoder(Profile profile, double speed)
		{
			Profile = profile;
			factory = (uint[])profile.Registers.Clone();
			Array.Copy(factory, flash, 256);
			Array.Copy(factory, backup, 256);
			this.speed = speed;
			PowerOn();
		}

		/// <summary>Start-up after power on or a soft reset: RAM from flash, out of NCP mode, start-up tests.</summary>
		public void PowerOn()
		{
			lock (this)
			{
				Array.Copy(flash, ram, 256);
				ncp = false;
				updater = null;
				StopCalibration();
				channel = 0;
				latched = Math.Abs(speed) > MaxAlignmentSpeed ? ShaftMovedAtStartUp : 0;
				for (int ch = 0; ch < 3; ch++)
					wiper[ch] = (byte)(ram[66] >> 8 * ch);
			}
		}

		/// <summary>Bytes from the encoder's UART; returns every byte it answers (none for what it ignores).</summary>
		public byte[] Receive(byte[] request)
		{
			lock (this)
				return (updater != null ? updater(request) : Ncp(request)) ?? new byte[0];
		}

		// ---- what the user's hardware does on its own ----

		public void SetSpeed(double degreesPerSecond) { lock (this) { theta0 = Theta; t0 = Now; speed = degreesPerSecond; } }
		public void SetAngle(double degrees) { lock (this) { theta0 = degrees; t0 = Now; } }
		public void SetCondition(uint flags) { lock (this) condition = flags & 0xFFFFFF; }

		public string Status()
		{
			lock (this)
				return string.Format("shaft {0:F2} deg at {1} deg/s, AP {2} of {3} counts, full position {4}, error flags 0x{5:X6}, {6}, BIT error mask {7}",
					Theta, speed, Position(false), Cpr, Position(true), latched | condition, ncp ? "NCP mode" : "not in NCP mode", bitErrorMask ? "on" : "off");
		}

		// ---- the shaft and its signals ----

		double Now => clock.Elapsed.TotalSeconds;
		double Theta => theta0 + speed * (Now - t0);

		static double Mod(double a, double m) => a - m * Math.Floor(a / m);

		/// <summary>Counts per turn, computed as SSiNCP.ResolutionInHumanTerms does from FineECR, register 9 and the special flags.</summary>
		long Cpr
		{
			get
			{
				long cpr = (long)(ram[5] * (double)Profile.EA / Math.Pow(2, ram[9]));
				if (Profile.ExtraResolution)
				{
					if ((ram[65] & 0x40) != 0) cpr <<= 1;
					if ((ram[65] & 0x80) != 0) cpr <<= 2;
					if ((ram[65] & 0x100) != 0) cpr <<= 4;
				}
				return Math.Max(cpr, 1);
			}
		}

		int MultiTurnBits => Profile.MultiTurn && (ram[38] & 1) != 0 ? (int)(ram[38] >> 2 & 0x1F) : 0;

		/// <summary>
		/// Counts from the user zero point (register 7) in the direction register 15 chooses: within one turn
		/// (0 &lt;= AP &lt; CPR), or with the multi-turn bits above them when those are on.
		/// </summary>
		public uint Position(bool multiTurn)
		{
			lock (this)
			{
				long cpr = Cpr;
				double turns = (ram[15] == 1 ? -Theta : Theta) / 360;
				long p = (long)Math.Floor(turns * cpr) - ram[7];
				long range = cpr << (multiTurn ? MultiTurnBits : 0);
				return (uint)(p - range * (long)Math.Floor((double)p / range));
			}
		}

		double ElectricalAngle(int ch) => ElectricalAngle(ch, Theta);
		double ElectricalAngle(int ch, double theta) => Mod(theta * ram[EcrRegister[ch]], 360);

		/// <summary>Sine then cosine of a channel, both at one shaft angle, as the encoder samples them.</summary>
		byte[] SineCosine(int ch) { double theta = Theta; return Join(Be(Signal(ch, false, theta), 2), Be(Signal(ch, true, theta), 2)); }

		/// <summary>Sine or cosine of a channel: the physical offset plus the amplitude its potentiometer sets.</summary>
		short Signal(int ch, bool cosine, double theta)
		{
			double amplitude = Profile.Amplitude * (0.5 + (double)wiper[ch] / Profile.PotMax);
			double angle = ElectricalAngle(ch, theta) * Math.PI / 180;
			int offset = (int)factory[cosine ? CosineRegister[ch] : SineRegister[ch]];
			double v = offset + amplitude * (cosine ? Math.Cos(angle) : Math.Sin(angle));
			return (short)Math.Max(-Profile.AdcMax - 1, Math.Min(Profile.AdcMax, Math.Round(v)));
		}

		uint Flags { get { latched |= condition; return latched; } }

		// ---- NCP ----

		static byte Xor(byte[] b, int count)
		{
			byte x = 0;
			for (int i = 0; i < count; i++)
				x ^= b[i];
			return x;
		}

		/// <summary>B0 cmd data... chk, the checksum being the XOR of every byte before it.</summary>
		static byte[] Frame(byte cmd, params byte[] data)
		{
			var f = new byte[data.Length + 3];
			f[0] = 0xB0;
			f[1] = cmd;
			data.CopyTo(f, 2);
			f[f.Length - 1] = Xor(f, f.Length - 1);
			return f;
		}

		static byte[] Be(long value, int bytes)
		{
			var b = new byte[bytes];
			for (int i = 0; i < bytes; i++)
				b[i] = (byte)(value >> 8 * (bytes - 1 - i));
			return b;
		}

		static uint Be32(byte[] b, int at) => (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]);

		static byte[] Join(params byte[][] parts)
		{
			var all = new List<byte>();
			foreach (var p in parts)
				all.AddRange(p);
			return all.ToArray();
		}

		/// <summary>The error frame B0 EE e2 e1 e0 chk: the encoder's answer to what it cannot carry out.</summary>
		byte[] Refuse() => Frame(0xEE, Be(Flags, 3));

		byte[] Ncp(byte[] q)
		{
			int n = q.Length;
			if (n < 3 || q[0] != 0xB0 || Xor(q, n - 1) != q[n - 1])
				return null;	// not a frame: no answer
			byte cmd = q[1];
			if (!ncp && cmd != 0x13)
				return null;	// outside NCP mode only "enter NCP" is heard
			latched |= condition;
			switch (cmd)
			{
				case 0x01:	// absolute position
					return n == 3 ? Frame(cmd, Be(Position(false), 4)) : Refuse();
				case 0x02:	// electrical angle of the selected channel
					return n == 3 ? Frame(cmd, Be((long)(ElectricalAngle(channel) / 360 * Profile.EA), 2)) : Refuse();
				case 0x03:	// sine and cosine of the selected channel
					return n == 3 ? Frame(cmd, SineCosine(channel)) : Refuse();
				case 0x04:	// NM algorithm: the fine period the shaft is in
					return n == 3 ? Frame(cmd, Be((long)(Mod(Theta, 360) * ram[5] / 360), 2)) : Refuse();
				case 0x05:	// coarse
				case 0x06:	// fine
				case 0x07:	// medium, on tri-speed encoders only
					if (n != 3 || (cmd == 0x07 && ram[44] != 1))
						return Refuse();
					channel = cmd == 0x06 ? 0 : cmd == 0x07 ? 1 : 2;
					return Frame(cmd);
				case 0x09:	// soft reset: answers, then starts again from flash
					if (n != 4)
						return Refuse();
					var ack = Frame(cmd);
					PowerOn();
					return ack;
				case 0x0A:	// write one register; flag 01 writes flash too, so the value survives a reset
					if (n != 9)
						return Refuse();
					ram[q[2]] = Be32(q, 3);
					if (q[7] == 1)
						flash[q[2]] = ram[q[2]];
					return Frame(cmd);
				case 0x0B:	// read one register
					return n == 4 ? Frame(cmd, Be(ram[q[2]], 4)) : Refuse();
				case 0x0C:	// write a block of registers to RAM and flash
				{
					int count = q[2] << 8 | q[3], first = q[4] << 8 | q[5];
					if (n != 7 + 4 * count || first + count > 256)
						return Refuse();
					for (int i = 0; i < count; i++)
						flash[first + i] = ram[first + i] = Be32(q, 6 + 4 * i);
					return Frame(cmd);
				}
				case 0x0D:	// read the parameter table
				{
					int count = q[2] << 8 | q[3], first = q[4] << 8 | q[5];
					if (n != 7 || count == 0 || first + count > Profile.Items)
						return Refuse();
					var data = new List<byte>();
					for (int i = 0; i < count; i++)
						data.AddRange(Be(ram[first + i], 4));
					return Frame(cmd, data.ToArray());
				}
				case 0x0E:	// error flags
					return n == 3 ? Frame(cmd, Be(Flags, 3)) : Refuse();
				case 0x0F:	// clear error flags; what the hardware keeps raising comes back at once
					if (n != 3)
						return Refuse();
					latched = condition;
					return Frame(cmd);
				case 0x10:	// service mode
					if (n != 4 || q[2] < 0x82 || q[2] > 0x84)
						return Refuse();
					if (q[2] == 0x82)
						foreach (int r in Vital)
							backup[r] = ram[r];
					else
						bitErrorMask = q[2] == 0x83;
					return Frame(cmd);
				case 0x11:	// permission level
					if (n != 7 || q[2] != 0x19 || q[3] != 0x09 || q[4] != 0x04)
						return Refuse();
					permission = q[5];
					return Frame(cmd, permission);
				case 0x12:	// firmware version
					return n == 3 ? Frame(cmd, Be(Profile.Version, 4)) : Refuse();
				case 0x13:	// enter NCP mode
					if (n != 7 || q[2] != 0x58 || q[3] != 0x37 || q[4] != 0x25 || q[5] != 0x01)
						return null;
					ncp = true;
					return Frame(cmd);
				case 0x14:	// restore the vital parameters from backup memory
					if (n != 3)
						return Refuse();
					foreach (int r in Vital)
						flash[r] = ram[r] = backup[r];
					return Frame(cmd);
				case 0x15:
					return Fixture(q);
				case 0x16:
					return MultiTurn(q);
				case 0x1C:
					return EnterUpdate(q);
				case 0x19:	// extended firmware version
					return n == 3 && Profile.Extended != null ? Frame(cmd, Profile.Extended) : Refuse();
				case 0x1A:	// Vref and Vcc
					return n == 3 ? Frame(cmd, Join(Be(2500, 2), Be(5000, 2))) : Refuse();
				case 0x21:	// digital potentiometer of a channel: up, down or save
				{
					if (n != 5 || q[2] > 2 || q[3] > 2)
						return Refuse();
					int ch = q[2], w = wiper[ch];
					if (q[3] == 2)
					{
						uint mask = 0xFFu << 8 * ch;
						flash[66] = ram[66] = ram[66] & ~mask | (uint)w << 8 * ch;
					}
					else
						wiper[ch] = (byte)Math.Max(0, Math.Min(Profile.PotMax, w + (q[3] == 0 ? Profile.PotStep : -Profile.PotStep)));
					return Frame(cmd);
				}
				case 0x22:	// temperature
					return n == 3 ? Frame(cmd, Be(25, 2)) : Refuse();
				case 0x27:	// one sample: sine, cosine, position (full multi-turn position when that is on), error flags
					if (n != 3 || !Profile.Sample27)
						return Refuse();
					return Frame(cmd, Join(SineCosine(channel), Be(Position(true), 4), Be(Flags, 3)));
				case 0x28:	// potentiometer range and step
					return n == 3 && Profile.PotResolution ? Frame(cmd, Profile.PotMax, Profile.PotStep) : Refuse();
			}
			return Refuse();
		}

		/// <summary>0x16: tacho (B0 16 chk), multi-turn position (B0 16 01 chk), or the tunnel to the multi-turn module (B0 16 02 ...).</summary>
		byte[] MultiTurn(byte[] q)
		{
			int n = q.Length;
			if (n == 3)	// tacho: counts per second
				return Frame(0x16, Be((long)(speed / 360 * Cpr), 4));
			if (!Profile.MultiTurn)
				return Refuse();
			if (n == 4 && q[2] == 0x01)
				return Frame(0x16, Join(new byte[] { 0x01 }, Be(Position(true), 4)));
			// B0 16 02 <length of cmd> <bytes to answer> <timeout> <cmd...> chk; answer B0 16 02 <failed> <data> chk.
			if (n < 7 || q[2] != 0x02 || n != 7 + q[3])
				return Refuse();
			int answer = q[4];
			byte[] data;
			bool failed = false;
			switch (q[6])
			{
				case 0x01:	// counter: three steps per turn
					data = Be((long)Math.Floor(3 * (Theta - mtOrigin) / 360), 4);
					break;
				case 0x04:	// reset the counter
					mtOrigin = Theta;
					data = new byte[] { 0x04 };
					break;
				default:
					data = new byte[0];
					failed = true;
					break;
			}
			Array.Resize(ref data, answer);
			return Frame(0x16, Join(new byte[] { 0x02, (byte)(failed ? 1 : 0) }, data));
		}
	}
}
