// Stand-in device: an interface box with an encoder on it, for a machine without
// either. It opens a pseudo-terminal, links it as /dev/ttyUSB<N> so that SerialPort.GetPortNames() lists it, and
// answers the host there as the box would. Lines typed on its console do what the user's hardware does on its own
// (the shaft turns, an error is raised). Ctrl+C, the end of its input or "quit" remove the link, as unplugging would.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using QuateTec;

namespace NanoMICStandIn
{
	static class Program
	{
		[StructLayout(LayoutKind.Sequential)]
		struct PollFd { public int fd; public short events, revents; }

		[DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
		[DllImport("libc")] static extern int grantpt(int fd);
		[DllImport("libc")] static extern int unlockpt(int fd);
		[DllImport("libc")] static extern IntPtr ptsname(int fd);
		[DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc")] static extern void cfmakeraw(byte[] termios);
		[DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
		[DllImport("libc")] static extern int poll(ref PollFd fd, uint count, int timeout);
		[DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
		[DllImport("libc")] static extern int close(int fd);
		[DllImport("libc")] static extern int symlink(string target, string link);
		[DllImport("libc")] static extern int unlink(string path);
		[DllImport("libc")] static extern IntPtr readlink(string path, byte[] buffer, IntPtr size);

		const int O_RDWR = 2, O_NOCTTY = 0x100;
		const short POLLIN = 1, POLLHUP = 0x10;

		static volatile bool stop;

		const string Usage =
			"NanoMICStandIn [--port N] [--profile 3.x|4.2|4.5|7.0] [--box nanomic|bluebox] [--speed DEG_PER_S] [--error HEX] [--verbose]\n" +
			"  [--autocal-fail STEP:STATUS] [--flash FILE]\n" +
			"Console: speed DEG_PER_S | angle DEG | error HEX (0 clears) | status | quit";

		static int Main(string[] args)
		{
			int port = 0;
			string profileName = "4.2";
			bool blueBox = false, verbose = false;
			double speed = 0;
			uint error = 0;
			string flashFile = null;
			var failStep = AUTO_CALIBRATION_STEP.UNKWOWN;
			var failStatus = AUTO_CALIBRATION_STATUS.NO_ERROR;
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--port": port = int.Parse(args[++i]); break;
						case "--profile": profileName = args[++i]; break;
						case "--box": blueBox = args[++i] == "bluebox"; break;
						case "--speed": speed = double.Parse(args[++i], CultureInfo.InvariantCulture); break;
						case "--error": error = ParseHex(args[++i]); break;
						case "--verbose": verbose = true; break;
						case "--autocal-fail":
							string[] at = args[++i].Split(':');
							failStep = (AUTO_CALIBRATION_STEP)Enum.Parse(typeof(AUTO_CALIBRATION_STEP), at[0]);
							failStatus = (AUTO_CALIBRATION_STATUS)Enum.Parse(typeof(AUTO_CALIBRATION_STATUS), at[1]);
							break;
						case "--flash": flashFile = args[++i]; break;
						default: throw new ArgumentException(args[i]);
					}
				}
			}
			catch (Exception)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}
			Profile profile = Profile.Get(profileName);
			if (profile == null)
			{
				Console.Error.WriteLine("Unknown profile {0}; one of {1}", profileName, string.Join(", ", Profile.Names));
				return 2;
			}

			var encoder = new Encoder(profile, speed) { FailStep = failStep, FailStatus = failStatus, FlashFile = flashFile };
			encoder.SetCondition(error);
			var box = new Box(encoder, blueBox) { Verbose = verbose, FlashFile = flashFile };

			int master = posix_openpt(O_RDWR | O_NOCTTY);
			if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
			{
				Console.Error.WriteLine("No pseudo-terminal");
				return 1;
			}
			string slave = Marshal.PtrToStringAnsi(ptsname(master));
			var termios = new byte[256];
			tcgetattr(master, termios);
			cfmakeraw(termios);
			tcsetattr(master, 0, termios);

			string link = "/dev/ttyUSB" + port;
			if (readlink(link, new byte[1], (IntPtr)1).ToInt64() >= 0)
				unlink(link);	// a link left by a stand-in that was killed
			if (symlink(slave, link) != 0)
			{
				Console.Error.WriteLine("Cannot link {0} (it exists, or this is not root)", link);
				close(master);
				return 1;
			}
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop = true; };
			Console.WriteLine("{0} on {1} ({2}); encoder FW {3}.{4} (profile {5}), identifier {6}, serial number {7}",
				box.Name, link, slave, profile.Version / 100, profile.Version % 100 / 10, profile.Name, profile.Registers[13], profile.Registers[12]);
			Console.WriteLine(Usage);
			new Thread(() => Commands(encoder)) { IsBackground = true }.Start();

			try
			{
				Serve(master, box);
			}
			finally
			{
				var target = new byte[256];
				long n = readlink(link, target, (IntPtr)target.Length).ToInt64();
				if (n > 0 && Encoding.ASCII.GetString(target, 0, (int)n) == slave)
					unlink(link);
				close(master);
				Console.WriteLine("{0} removed", link);
			}
			return 0;
		}

		/// <summary>Reads the host's bytes and writes the box's answers until stopped. No slave open (POLLHUP) = port closed.</summary>
		static void Serve(int master, Box box)
		{
			var fd = new PollFd { fd = master, events = POLLIN };
			var buffer = new byte[65536];
			bool open = false;
			while (!stop)
			{
				fd.revents = 0;
				if (poll(ref fd, 1, 50) <= 0)
					continue;
				if ((fd.revents & POLLIN) != 0)
				{
					long n = read(master, buffer, (IntPtr)buffer.Length).ToInt64();
					if (n > 0)
					{
						if (!open)
							box.Opened();
						open = true;
						var data = new byte[n];
						Array.Copy(buffer, data, n);
						byte[] answer = box.Receive(data);
						for (int done = 0; done < answer.Length;)
						{
							var rest = new byte[answer.Length - done];
							Array.Copy(answer, done, rest, 0, rest.Length);
							long w = write(master, rest, (IntPtr)rest.Length).ToInt64();
							if (w <= 0)
								break;
							done += (int)w;
						}
						continue;
					}
				}
				if ((fd.revents & POLLHUP) != 0)
				{
					if (open)
						box.Closed();
					open = false;
					Thread.Sleep(20);
				}
			}
		}

		static uint ParseHex(string s) => uint.Parse(s.StartsWith("0x") ? s.Substring(2) : s, NumberStyles.HexNumber);

		/// <summary>What the user's hardware does on its own, one line at a time; the end of input quits.</summary>
		static void Commands(Encoder encoder)
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				try
				{
					switch (w.Length == 0 ? "" : w[0])
					{
						case "": continue;
						case "speed": encoder.SetSpeed(double.Parse(w[1], CultureInfo.InvariantCulture)); break;
						case "angle": encoder.SetAngle(double.Parse(w[1], CultureInfo.InvariantCulture)); break;
						case "error": encoder.SetCondition(ParseHex(w[1])); break;
						case "status": break;
						case "quit": stop = true; return;
						default: Console.WriteLine(Usage); continue;
					}
					Console.WriteLine(encoder.Status());
				}
				catch (Exception)
				{
					Console.WriteLine(Usage);
				}
			}
			stop = true;
		}
	}
}
