// Stand-in for the boxes of the box maker's USB library NetCom: NanoMIC (parameters, apply, encoder power,
// position buffer) and BlueBox M9 (a bridge only). Each keeps its serial port (Link, NetCom.cs).
using System;
using NetCom.Parameters;

namespace NetCom
{
	public class NanoMIC : IMIC_Communication
	{
		internal readonly Link link;

		internal NanoMIC(Link link) => this.link = link;

		public string getConnectionDescription() => link.Description;

		/// <summary>Opens the port; the encoder is powered at open, as the box does.</summary>
		public bool OpenConnection()
		{
			if (!link.IsOpen)
			{
				link.Open();
				setEncoderPower(1);
			}
			return true;
		}

		public void CloseConnection() => link.Close();

		public IEncoderBridge generateBridge() => new EncoderBridge(this, link);

		public void Dispose() => link.Close();

		/// <summary>Reads count parameters from id first on, in id order.</summary>
		public void ReadParameters(int first, int count, out NanoMicParameters parameters)
		{
			byte[] answer = link.Request(0x02, new[] { (byte)(first >> 8), (byte)first, (byte)(count >> 8), (byte)count }, 1000);
			parameters = new NanoMicParameters();
			for (int i = 0; i < count; i++)
				parameters.Add(new NanoMicParameter(first + i, answer[4 * i] << 24 | answer[4 * i + 1] << 16 | answer[4 * i + 2] << 8 | answer[4 * i + 3]));
		}

		/// <summary>Writes the parameters; they take effect at ApplyChanges.</summary>
		public void WriteParameters(NanoMicParameters parameters)
		{
			byte[] payload = new byte[6 * parameters.Count];
			for (int i = 0; i < parameters.Count; i++)
			{
				int id = parameters[i].Id, value = parameters[i].ValueAsInt;
				payload[6 * i] = (byte)(id >> 8);
				payload[6 * i + 1] = (byte)id;
				payload[6 * i + 2] = (byte)(value >> 24);
				payload[6 * i + 3] = (byte)(value >> 16);
				payload[6 * i + 4] = (byte)(value >> 8);
				payload[6 * i + 5] = (byte)value;
			}
			link.Request(0x03, payload, 1000);
		}

		public void ApplyChanges() => link.Request(0x04, new byte[0], 1000);

		/// <summary>0 turns the encoder's power off, 1 on.</summary>
		public void setEncoderPower(int on) => link.Request(0x05, new[] { (byte)(on != 0 ? 1 : 0) }, 1000);

		/// <summary>The raw position buffer of count words, 4 bytes each, little-endian.</summary>
		public void ReadUUTPositionBuffer(int count, out byte[] data) => data = link.Request(0x06, new[] { (byte)count }, 1000);
	}

	public class BlueBox : IMIC_Communication
	{
		internal readonly Link link;

		internal BlueBox(Link link) => this.link = link;

		public string getConnectionDescription() => link.Description;

		public bool OpenConnection() => link.Open();

		public void CloseConnection() => link.Close();

		public IEncoderBridge generateBridge() => new EncoderBridge(this, link);

		public void Dispose() => link.Close();
	}
}
