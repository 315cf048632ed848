// Stand-in for what the encoder speaks after 0x1C "enter burning mode" until its power is cycled
// (UpdateFWForm.cs and QuadRawFWUpdater.cs are what it must satisfy): below
// FW 4 the S-record bootstrapper, which echoes every byte, stores the 16-bit words of S1/S2/S3 records and answers
// the verify and erase records; from FW 4 the SAM-BA style monitor with XMODEM-CRC transfers and a flash applet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace NanoMICStandIn
{
	partial class Encoder
	{
		Func<byte[], byte[]> updater;	// what the encoder speaks instead of NCP; null = NCP
		Bootstrapper bootstrapper;
		BootMonitor monitor;			// kept, as its flash is, across power cycles
		public string FlashFile;		// where the encoder's flash is written out after each update write

		/// <summary>B0 1C chk (FW 3.x) or B0 1C 01 02 03 04 chk (QuadRaw): answers, then leaves NCP.</summary>
		byte[] EnterUpdate(byte[] q)
		{
			bool quadRaw = Profile.Version >= 400;
			if (quadRaw ? q.Length != 7 || q[2] != 1 || q[3] != 2 || q[4] != 3 || q[5] != 4 : q.Length != 3)
				return Refuse();
			if (quadRaw)
				updater = (monitor ??= new BootMonitor(0x400E0740, 0x289B09E0, 0x20000800, 0x20004000, 0x1000, true) { FlashFile = FlashFile }).Receive;
			else
				updater = (bootstrapper ??= new Bootstrapper { FlashFile = FlashFile }).Receive;
			return Frame(0x1C);
		}
	}

	class Bootstrapper
	{
		readonly Dictionary<uint, ushort> words = new Dictionary<uint, ushort>();
		readonly StringBuilder record = new StringBuilder();
		string verified;	// the words a verify record asked for, sent after the NUL that ends it
		public string FlashFile;

		ushort Word(uint address) => words.TryGetValue(address, out ushort w) ? w : (ushort)0xFFFF;

		public byte[] Receive(byte[] data)
		{
			var output = new List<byte>();
			foreach (byte b in data)
			{
				output.Add(b);
				if (verified != null)
				{
					output.AddRange(Encoding.ASCII.GetBytes(verified));
					verified = null;
					continue;
				}
				if (record.Length == 0 && b != 'S' && b != 's')
					continue;
				record.Append((char)b);
				if (record.Length < 4)
					continue;
				// The count field: the bytes after it, two hex digits each.
				if (!int.TryParse(record.ToString(2, 2), NumberStyles.HexNumber, null, out int count))
					record.Clear();
				else if (record.Length == count * 2 + 4)
				{
					try
					{
						Store(record.ToString());
					}
					catch (FormatException)
					{
					}
					record.Clear();
				}
			}
			return output.ToArray();
		}

		/// <summary>S1/S2/S3: words from the address on. S0 at FFFB: verify (address, word count); S0 at FFFD: erase the flash.</summary>
		void Store(string r)
		{
			int digits = "0123".IndexOf(r[1]) < 0 ? 0 : r[1] == '0' ? 4 : 2 + 2 * (r[1] - '0');
			if (digits == 0)
				return;
			uint address = Convert.ToUInt32(r.Substring(4, digits), 16);
			string data = r.Substring(4 + digits, r.Length - 6 - digits);
			if (r[1] == '0')
			{
				if (address == 0xFFFB)
				{
					uint from = Convert.ToUInt32(data.Substring(0, 8), 16);
					int count = Convert.ToInt32(data.Substring(8, 4), 16);
					verified = string.Concat(Enumerable.Range(0, count).Select(i => Word(from + (uint)i).ToString("X4")));
				}
				else if (address == 0xFFFD)
					words.Clear();
				return;
			}
			for (int i = 0; i + 4 <= data.Length; i += 4)
				words[address + (uint)i / 4] = Convert.ToUInt16(data.Substring(i, 4), 16);
			// The flash as written: each word big-endian at twice its address, unwritten words erased (FFFF).
			if (FlashFile != null && words.Count > 0)
				File.WriteAllBytes(FlashFile, Enumerable.Range(0, (int)words.Keys.Max() + 1).SelectMany(a => new[] { (byte)(Word((uint)a) >> 8), (byte)Word((uint)a) }).ToArray());
		}
	}
}
