// Stand-in for the encoder bridge of the box maker's USB library NetCom: a byte pipe through the box (op 07,
// NetCom.cs) to the encoder's UART, with an input queue of its own like a serial port's.
using System;
using System.Collections.Generic;

namespace NetCom
{
	public interface IEncoderBridge
	{
		int SendWithResponse(byte[] dataToSend, int ToSendNumberOfBytes, byte[] receivedData, int byteToStartTimeout, int timeout, int ToReadNumberOfBytes = 0);
		void SendWithOutResponse(byte[] data, int count, int timeout);
		void DiscardInBuffer();
		void DiscardOutBuffer();
		bool isAlive();
		bool Reconnect();
		void Disconnect();
		string getConnectionDescription();
	}

	internal sealed class EncoderBridge : IEncoderBridge
	{
		readonly IMIC_Communication box;
		readonly Link link;
		readonly List<byte> input = new List<byte>();

		internal EncoderBridge(IMIC_Communication box, Link link)
		{
			this.box = box;
			this.link = link;
		}

		/// <summary>
		/// Sends the bytes and returns how many of the queued answer bytes were copied into receivedData: up to
		/// ToReadNumberOfBytes (all of them when it is 0 or less), never past the buffer. TimeoutException when
		/// nothing came.
		/// </summary>
		public int SendWithResponse(byte[] dataToSend, int ToSendNumberOfBytes, byte[] receivedData, int byteToStartTimeout, int timeout, int ToReadNumberOfBytes = 0)
		{
			lock (input)
			{
				Send(dataToSend, ToSendNumberOfBytes, Math.Max(byteToStartTimeout, timeout));
				int count = Math.Min(input.Count, receivedData.Length);
				if (ToReadNumberOfBytes > 0)
					count = Math.Min(count, ToReadNumberOfBytes);
				if (count == 0)
					throw new TimeoutException("No answer from the encoder on " + link.Description);
				input.CopyTo(0, receivedData, 0, count);
				input.RemoveRange(0, count);
				return count;
			}
		}

		/// <summary>Sends the bytes; the answer stays queued until DiscardInBuffer.</summary>
		public void SendWithOutResponse(byte[] data, int count, int timeout)
		{
			lock (input)
				Send(data, count, timeout);
		}

		void Send(byte[] data, int count, int timeout)
		{
			byte[] payload = new byte[count];
			Array.Copy(data, payload, count);
			input.AddRange(link.Request(0x07, payload, timeout));
		}

		public void DiscardInBuffer()
		{
			lock (input)
				input.Clear();
		}

		/// <summary>Writes complete before Send returns, so nothing waits to be discarded.</summary>
		public void DiscardOutBuffer() { }

		public bool isAlive() => link.IsOpen;

		public bool Reconnect()
		{
			try
			{
				return box.OpenConnection();
			}
			catch (USBDisconnectedException)
			{
				return false;
			}
		}

		/// <summary>Drops this bridge's queue; the box's port stays with its owner.</summary>
		public void Disconnect() => DiscardInBuffer();

		public string getConnectionDescription() => link.Description;
	}
}
