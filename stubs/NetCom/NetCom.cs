// Stand-in for the box maker's USB library NetCom (namespaces NetCom, NetCom.Parameters), written from its
// callers only. The boxes (NanoMIC, BlueBox M9) are USB serial devices; this library talks to each over its
// serial port (System.IO.Ports.SerialPort) with the framing below, which the stand-in device
// (stubs/NanoMICStandIn) answers.
//
// Wire framing: 921600 baud, 8N1. Every frame, both directions:
//   B2 <op> <len: 3 bytes big-endian> <payload: len bytes>        (no checksum)
// The box answers each request with one frame of the same op; an unknown op or a failure is answered with
// B2 FF <len> <op> <code>.
//   op   request payload                              reply payload
//   00   09 = jump to boot monitor                    09 00  (B2 00 00 00 01 09 is the NanoMIC's boot jump that
//                                                            the NanoMIC Upgrader sends; this library never does)
//   01   -  identify                                  <type> <ASCII name>; type 1 = NanoMIC, 2 = BlueBox M9
//   02   <first id: u16 BE> <count: u16 BE>           count x int32 BE (ids first..first+count-1; unknown read 0)
//   03   n x (<id: u16 BE> <value: int32 BE>)         -  write parameters
//   04   -  apply changes                             -
//   05   00 off / 01 on  (encoder power)              -
//   06   <count u8>  read position buffer             the raw position buffer, 4 bytes a word, little-endian
//   07   bytes for the encoder's UART (bridge)        every byte the encoder answered (empty = no answer)
// Parameter ids: see NanoMicParameterType / NanoMissionControlParameterType; 3, 4, 5 = NanoMIC firmware major,
// firmware minor, hardware revision.
// Timing: a request waits for its answer frame up to the caller's timeout, at least 1 s (identify while
// scanning: 300 ms). Frames of another op found before the answer are late answers and are dropped.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace NetCom
{
	public interface IMIC_Communication : IDisposable
	{
		string getConnectionDescription();
		bool OpenConnection();
		void CloseConnection();
		IEncoderBridge generateBridge();
	}

	/// <summary>Finds the boxes on the serial ports and tells when one comes or goes.</summary>
	public static class Factory
	{
		[Flags]
		public enum MIC_Type
		{
			NANOMIC = 1,
			DALLEREL_BLUEBOX_M9 = 2,
		}

		/// <summary>Raised on a background thread for each box found.</summary>
		public static event EventHandler<IMIC_Communication> DeviceAdded;
		/// <summary>Raised on a background thread when a known box's port is gone.</summary>
		public static event EventHandler<IMIC_Communication> DeviceRemoved;

		static readonly Dictionary<string, IMIC_Communication> boxes = new Dictionary<string, IMIC_Communication>();
		static MIC_Type allowed;
		static Thread watcher;

		/// <summary>
		/// Reports every box of the allowed types that is plugged in now (DeviceAdded), then keeps watching the
		/// ports every second in the background for boxes that come or go.
		/// </summary>
		public static void AutoConnectAll(MIC_Type allowedTypes)
		{
			List<IMIC_Communication> known;
			lock (boxes)
			{
				allowed |= allowedTypes;
				known = boxes.Values.Where(Allowed).ToList();
				if (watcher == null)
				{
					watcher = new Thread(() => { while (true) { Thread.Sleep(1000); Scan(); } }) { IsBackground = true, Name = "NetCom watcher" };
					watcher.Start();
				}
			}
			foreach (IMIC_Communication box in known)
				DeviceAdded?.Invoke(null, box);
			Scan();
		}

		// A port's name can outlive its device (a link to a terminal that is gone); access() follows the link.
		[DllImport("libc")]
		static extern int access(string path, int mode);

		static bool Present(string port) => access(port, 0) == 0;

		static bool Allowed(IMIC_Communication box) =>
			(allowed & (box is NanoMIC ? MIC_Type.NANOMIC : MIC_Type.DALLEREL_BLUEBOX_M9)) != 0;

		/// <summary>Drops the boxes whose port is gone and asks each new port what it is; events come after.</summary>
		static void Scan()
		{
			List<IMIC_Communication> removed = new List<IMIC_Communication>(), added = new List<IMIC_Communication>();
			lock (boxes)
			{
				string[] ports = SerialPort.GetPortNames();
				foreach (KeyValuePair<string, IMIC_Communication> known in boxes.ToList())
				{
					if (ports.Contains(known.Key) && Present(known.Key))
						continue;
					boxes.Remove(known.Key);
					removed.Add(known.Value);
				}
				foreach (string port in ports.Where(p => !boxes.ContainsKey(p) && Present(p)))
				{
					IMIC_Communication box = Link.Probe(port);
					if (box == null)
						continue;
					boxes[port] = box;
					added.Add(box);
				}
			}
			foreach (IMIC_Communication box in removed)
			{
				Link.Of(box).Vanish();
				if (Allowed(box))
					DeviceRemoved?.Invoke(null, box);
			}
			foreach (IMIC_Communication box in added.Where(Allowed))
				DeviceAdded?.Invoke(null, box);
		}
	}

	/// <summary>One box's serial port: opening, closing and one request/answer at a time.</summary>
	internal sealed class Link
	{
		const byte Start = 0xB2, ErrorOp = 0xFF;
		internal readonly string Port, Description;
		readonly object sync = new object();
		SerialPort port;
		volatile bool gone;

		Link(string portName, string description)
		{
			Port = portName;
			Description = description;
		}

		internal static Link Of(IMIC_Communication box) => box is NanoMIC n ? n.link : ((BlueBox)box).link;

		static SerialPort NewPort(string name) =>
			new SerialPort(name, 921600, Parity.None, 8, StopBits.One) { ReadTimeout = 1000, WriteTimeout = 1000 };

		/// <summary>Asks the port what it is; null when nothing known answers.</summary>
		internal static IMIC_Communication Probe(string portName)
		{
			byte[] answer;
			try
			{
				using (SerialPort sp = NewPort(portName))
				{
					sp.Open();
					answer = Transact(sp, 0x01, new byte[0], 300);
				}
			}
			catch (Exception)
			{
				return null;
			}
			if (answer == null || answer.Length < 1)
				return null;
			Link link = new Link(portName, Encoding.ASCII.GetString(answer, 1, answer.Length - 1) + " (" + portName + ")");
			switch (answer[0])
			{
				case 1: return new NanoMIC(link);
				case 2: return new BlueBox(link);
				default: return null;
			}
		}

		internal bool IsOpen
		{
			get { lock (sync) return !gone && port != null && port.IsOpen; }
		}

		/// <summary>Opens the port unless it is open already (true either way); USBDisconnectedException when it can't.</summary>
		internal bool Open()
		{
			lock (sync)
			{
				if (gone)
					throw new USBDisconnectedException(Description + " is gone");
				if (port != null && port.IsOpen)
					return true;
				port = NewPort(Port);
				try
				{
					port.Open();
				}
				catch (Exception e)
				{
					port = null;
					throw new USBDisconnectedException(Description + ": " + e.Message);
				}
				return true;
			}
		}

		internal void Close()
		{
			lock (sync)
			{
				port?.Close();
				port = null;
			}
		}

		internal void Vanish()
		{
			gone = true;
			Close();
		}

		/// <summary>Sends one request and returns the answer's payload.</summary>
		internal byte[] Request(byte op, byte[] payload, int timeout)
		{
			lock (sync)
			{
				if (gone || port == null || !port.IsOpen)
					throw new USBDisconnectedException(Description + " is not connected");
				byte[] answer = Transact(port, op, payload, Math.Max(timeout, 1000));
				if (answer == null)
					throw new TimeoutException(Description + " did not answer");
				return answer;
			}
		}

		/// <summary>One request/answer on an open port; null when no answer came in time.</summary>
		static byte[] Transact(SerialPort sp, byte op, byte[] payload, int timeout)
		{
			DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeout);
			byte[] frame = new byte[5 + payload.Length];
			frame[0] = Start;
			frame[1] = op;
			frame[2] = (byte)(payload.Length >> 16);
			frame[3] = (byte)(payload.Length >> 8);
			frame[4] = (byte)payload.Length;
			payload.CopyTo(frame, 5);
			byte[] head, answer;
			try
			{
				sp.DiscardInBuffer();
				sp.Write(frame, 0, frame.Length);
				do
				{
					head = Read(sp, 5, deadline);
					if (head == null)
						return null;
					if (head[0] != Start)
						throw new USBDisconnectedException(sp.PortName + ": bad frame start " + head[0].ToString("X2"));
					answer = Read(sp, head[2] << 16 | head[3] << 8 | head[4], deadline);
					if (answer == null)
						return null;
				} while (head[1] != op && !(head[1] == ErrorOp && answer.Length >= 2 && answer[0] == op));
			}
			catch (Exception e) when (e is IOException || e is InvalidOperationException || e is UnauthorizedAccessException || e is TimeoutException)
			{
				throw new USBDisconnectedException(sp.PortName + ": " + e.Message);
			}
			if (head[1] == op)
				return answer;
			string message = string.Format("{0}: op {1:X2} failed with code {2:X2}", sp.PortName, op, answer[1]);
			if (op == 0x07)
				throw new EncoderWriteException(message);
			throw new InvalidOperationException(message);
		}

		/// <summary>Reads exactly count bytes; null when the deadline passes first.</summary>
		static byte[] Read(SerialPort sp, int count, DateTime deadline)
		{
			byte[] buffer = new byte[count];
			for (int done = 0; done < count;)
			{
				int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
				if (left <= 0)
					return null;
				sp.ReadTimeout = left;
				int read;
				try
				{
					read = sp.Read(buffer, done, count - done);
				}
				catch (TimeoutException)
				{
					return null;
				}
				if (read == 0)
					throw new IOException("the port was hung up");
				done += read;
			}
			return buffer;
		}
	}
}
