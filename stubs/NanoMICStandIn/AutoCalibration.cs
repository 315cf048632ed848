// Stand-in for the encoder's auto-calibration, the fixture command B0 15 01 02 03 04 <sub> (QR__AutoCalibrator.cs,
// SSiNCP.QuadRawParameters.cs and AutoCalibration_Form.cs are what it must satisfy). Sub-command 01 walks
// the steps that the flags of the 64-byte block enable and measures each from the channels: the jitter of the
// electrical angle while the shaft stands, the amplitude over the potentiometer's range, the offsets and radii over
// an electrical period while the shaft turns, and the channels' agreement over a coarse period. 02 reads the data of
// the last step, 03 writes a temporary block and 04 reads it. FailStep/FailStatus make a run fail there as a bad
// installation would: the step measures through the fault (noise, low gain, offset) and reports that status.
using System;
using System.Collections.Generic;
using System.Linq;
using QuateTec;

namespace NanoMICStandIn
{
	partial class Encoder
	{
		// The block of sub-commands 03/04: flags (22), jitter limits (49-51), radius limits squared, max and min, of
		// each channel (52-57), offset limits (58-60), inter-channel error limits (61, 62), flags 2 (25).
		static readonly int[] BlockRegisters = { 22, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59, 60, 61, 62, 25 };
		const double JitterSeconds = 0.5, StepTimeout = 20, MaxAlignmentSpeed = 720;
		const int Samples = 64, DataChunk = 256;

		public AUTO_CALIBRATION_STEP FailStep = AUTO_CALIBRATION_STEP.UNKWOWN;
		public AUTO_CALIBRATION_STATUS FailStatus;

		uint[] block;	// the temporary block; null = the registers
		AUTO_CALIBRATION_STEP step;
		AUTO_CALIBRATION_STATUS status;
		bool running, ended;
		double stepTime, stepTheta;
		readonly List<int> angles = new List<int>();
		readonly Dictionary<int, uint> results = new Dictionary<int, uint>();
		List<byte> data = new List<byte>();

		uint Block(int i) => block?[i] ?? ram[BlockRegisters[i]];

		void StopCalibration()
		{
			block = null;
			running = ended = false;
			results.Clear();
			data.Clear();
		}

		byte[] Fixture(byte[] q)
		{
			int n = q.Length;
			if (n < 8 || q[2] != 1 || q[3] != 2 || q[4] != 3 || q[5] != 4)
				return Refuse();
			switch (q[6])
			{
				case 0x01:	// perform the steps up to the one asked for: the step in hand and its status
					if (n != 9 || q[7] > (int)AUTO_CALIBRATION_STEP.FINISH)
						return Refuse();
					Perform((AUTO_CALIBRATION_STEP)q[7]);
					return Frame(0x15, 0x01, (byte)step, (byte)status);
				case 0x02:	// the last step's data, a chunk at a time, then an empty chunk
				{
					int count = Math.Min(DataChunk, data.Count);
					byte[] chunk = data.GetRange(0, count).ToArray();
					data.RemoveRange(0, count);
					return Frame(0x15, Join(new byte[] { 0x02 }, Be(count, 4), chunk));
				}
				case 0x03:	// a temporary block for the runs until the next reset
					if (n != 8 + 64)
						return Refuse();
					block = new uint[16];
					for (int i = 0; i < 16; i++)
						block[i] = Be32(q, 7 + 4 * i);
					return Frame(0x15, 0x03);
				case 0x04:
				{
					var b = new List<byte> { 0x04 };
					for (int i = 0; i < 16; i++)
						b.AddRange(Be(Block(i), 4));
					return Frame(0x15, b.ToArray());
				}
			}
			return Refuse();
		}

		bool Enabled(AUTO_CALIBRATION_STEP s)
		{
			int k = (int)s;
			return s == AUTO_CALIBRATION_STEP.FINISH || (Block(0) & 1u << k) != 0 && ((k - 1) % 3 != 1 || ram[44] == 1);
		}

		void Perform(AUTO_CALIBRATION_STEP target)
		{
			if (ended)
				return;
			if (!running)
			{
				running = true;
				Begin(AUTO_CALIBRATION_STEP.INITIALIZATION);
				return;
			}
			if (status == AUTO_CALIBRATION_STATUS.WORKING)
			{
				AUTO_CALIBRATION_STATUS? result = Measure();
				if (result == null)
					return;
				status = step == FailStep ? FailStatus : result.Value;
				if (status != AUTO_CALIBRATION_STATUS.NO_ERROR)
				{
					ended = true;
					return;
				}
			}
			var next = step + 1;
			while (!Enabled(next))
				next++;
			if (next > target)
			{
				step = target;	// every step up to it is done
				return;
			}
			if (next < AUTO_CALIBRATION_STEP.FINISH)
			{
				Begin(next);
				return;
			}
			foreach (var r in results)
				flash[r.Key] = ram[r.Key] = r.Value;
			step = next;
			ended = true;
		}

		void Begin(AUTO_CALIBRATION_STEP s)
		{
			step = s;
			status = AUTO_CALIBRATION_STATUS.WORKING;
			stepTime = Now;
			stepTheta = Theta;
			angles.Clear();
		}

		bool Fault(AUTO_CALIBRATION_STATUS s) => step == FailStep && FailStatus == s;

		static byte[] Le(long value, int bytes)
		{
			var b = new byte[bytes];
			for (int i = 0; i < bytes; i++)
				b[i] = (byte)(value >> 8 * i);
			return b;
		}

		/// <summary>Measures the step in hand: null while it needs more time or rotation, else its outcome; its data is left for 02.</summary>
		AUTO_CALIBRATION_STATUS? Measure()
		{
			int k = (int)step, ch = (k - 1) % 3;
			data = new List<byte>();
			if (step == AUTO_CALIBRATION_STEP.INITIALIZATION)
				return (Block(0) & 1) != 0 ? AUTO_CALIBRATION_STATUS.NO_ERROR : AUTO_CALIBRATION_STATUS.FAILED_FEATURE_DISABLED;
			int ea = Profile.EA;
			if (step <= AUTO_CALIBRATION_STEP.COARSE_JITTER_TEST)
			{
				// The electrical angle of the standing shaft, sampled at each poll; noise shakes it by the limit.
				int limit = (int)Block(1 + ch), noise = Fault(AUTO_CALIBRATION_STATUS.FAILED_JITTER) ? (angles.Count % 2 == 0 ? limit : -limit) : 0;
				angles.Add((int)(ElectricalAngle(ch) / 360 * ea) + noise);
				if (Now - stepTime < JitterSeconds)
					return null;
				int up = 0, down = 0;
				foreach (int a in angles)
				{
					int d = (int)Mod(a - angles[0] + ea / 2, ea) - ea / 2;
					up = Math.Max(up, d);
					down = Math.Max(down, -d);
				}
				up = Math.Min(up, ushort.MaxValue);
				down = Math.Min(down, ushort.MaxValue);
				data.AddRange(Join(Le((long)Mod(angles[0], ea), 2), Le(up, 2), Le(down, 2)));
				return up + down > limit ? AUTO_CALIBRATION_STATUS.FAILED_JITTER : AUTO_CALIBRATION_STATUS.NO_ERROR;
			}
			double gain = Fault(AUTO_CALIBRATION_STATUS.FAILED_NOMINAL_AMP_ERROR) || Fault(AUTO_CALIBRATION_STATUS.FAILED_RADII_LIMITS) ? 0.4 : 1;
			int sineOffset = (int)ram[SineRegister[ch]], cosineOffset = (int)ram[CosineRegister[ch]];
			Func<double, double> radius = theta => gain * Math.Sqrt(Math.Pow(Signal(ch, false, theta) - sineOffset, 2) + Math.Pow(Signal(ch, true, theta) - cosineOffset, 2));
			double maxRadius = Math.Sqrt(Block(4 + 2 * ch)), minRadius = Math.Sqrt(Block(5 + 2 * ch));
			if (step <= AUTO_CALIBRATION_STEP.COARSE_AMP)
			{
				// The potentiometer from its lowest setting up; the setting nearest the middle of the radius limits stays.
				double nominal = (maxRadius + minRadius) / 2, best = double.MaxValue;
				int setting = wiper[ch];
				for (int w = 0; w <= Profile.PotMax; w += Profile.PotStep)
				{
					wiper[ch] = (byte)w;
					double r = radius(Theta);
					data.AddRange(Join(Le((long)Math.Round(r), 4), new[] { (byte)w }));
					if (Math.Abs(r - nominal) < Math.Abs(best - nominal))
					{
						best = r;
						setting = w;
					}
				}
				wiper[ch] = (byte)setting;
				results[66] = (results.TryGetValue(66, out uint pots) ? pots : ram[66]) & ~(0xFFu << 8 * ch) | (uint)setting << 8 * ch;
				return best >= minRadius && best <= maxRadius ? AUTO_CALIBRATION_STATUS.NO_ERROR : AUTO_CALIBRATION_STATUS.FAILED_NOMINAL_AMP_ERROR;
			}
			// The rest needs the shaft turned through an electrical period of the channel (offsets) or of the coarse channel.
			int sweepChannel = step == AUTO_CALIBRATION_STEP.LANLEBEX_MAA ? 2 : ch;
			double sweep = 360.0 / ram[EcrRegister[sweepChannel]], turned = Theta - stepTheta;
			if (Math.Abs(turned) < sweep)
				return Now - stepTime < StepTimeout ? (AUTO_CALIBRATION_STATUS?)null : AUTO_CALIBRATION_STATUS.FAILED_TIMEOUT;
			var at = new double[Samples];
			for (int i = 0; i < Samples; i++)
				at[i] = stepTheta + Math.Sign(turned) * sweep * i / Samples;
			if (step <= AUTO_CALIBRATION_STEP.COARSE_OFFSETS)
			{
				// The offsets are the middles of the sine's and cosine's ranges; the radii are taken around them.
				int bias = Fault(AUTO_CALIBRATION_STATUS.FAILED_OFFSETES_LIMITS) ? 2 * (int)Block(10 + ch) : 0;
				var s = new int[Samples];
				var c = new int[Samples];
				for (int i = 0; i < Samples; i++)
				{
					s[i] = (int)Math.Round(gain * Signal(ch, false, at[i])) + bias;
					c[i] = (int)Math.Round(gain * Signal(ch, true, at[i]));
					data.AddRange(Join(Le(s[i], 2), Le(c[i], 2)));
				}
				int so = (s.Max() + s.Min()) / 2, co = (c.Max() + c.Min()) / 2;
				long max = 0, min = long.MaxValue;
				for (int i = 0; i < Samples; i++)
				{
					long r2 = (long)(s[i] - so) * (s[i] - so) + (long)(c[i] - co) * (c[i] - co);
					max = Math.Max(max, r2);
					min = Math.Min(min, r2);
				}
				data.AddRange(Join(Le(max, 4), Le(min, 4), Le(so, 4), Le(co, 4)));
				results[SineRegister[ch]] = (uint)so;
				results[CosineRegister[ch]] = (uint)co;
				if (max > Block(4 + 2 * ch) || min < Block(5 + 2 * ch))
					return AUTO_CALIBRATION_STATUS.FAILED_RADII_LIMITS;
				return Math.Abs(so) > Block(10 + ch) || Math.Abs(co) > Block(10 + ch) ? AUTO_CALIBRATION_STATUS.FAILED_OFFSETES_LIMITS : AUTO_CALIBRATION_STATUS.NO_ERROR;
			}
			// LANLEBEX and MAA: how far the fine and medium angles lie from where the coarse angle puts them, the shaft
			// being taken at the nearest of the coarse period's candidate angles.
			if (Math.Abs(speed) > MaxAlignmentSpeed)
				return AUTO_CALIBRATION_STATUS.FAILED_ANGLE_ADJUSTMENT_ERROR;
			long[] worst = new long[2], sum = new long[2];
			uint coarseEcr = ram[EcrRegister[2]];
			foreach (double theta in at)
			{
				var e = new int[3];
				for (int j = 0; j < 3; j++)
					e[j] = (int)(ElectricalAngle(j, theta) / 360 * ea);
				data.AddRange(Join(Le(e[0], 2), Le(e[1], 2), Le(e[2], 2)));
				for (int j = 0; j < 2; j++)
				{
					long nearest = ea;
					for (int candidate = 0; candidate < coarseEcr; candidate++)
					{
						double expected = ((double)e[2] + ea * candidate) / coarseEcr * ram[EcrRegister[j]];
						long d = (long)Mod(e[j] - expected + ea / 2, ea) - ea / 2;
						if (Math.Abs(d) < Math.Abs(nearest))
							nearest = d;
					}
					worst[j] = Math.Max(worst[j], Math.Abs(nearest));
					sum[j] += nearest;
				}
			}
			data.AddRange(Join(Le(worst[0], 4), Le(worst[1], 4)));
			results[6] = (uint)(sum[0] / Samples);
			results[42] = (uint)(sum[1] / Samples);
			return worst[0] > Block(13) || (ram[44] == 1 && worst[1] > Block(14)) ? AUTO_CALIBRATION_STATUS.FAILED_INTERCHANNEL_ERROR : AUTO_CALIBRATION_STATUS.NO_ERROR;
		}
	}
}
