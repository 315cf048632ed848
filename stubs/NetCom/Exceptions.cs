// Stand-in for the exceptions of the box maker's USB library NetCom.
using System;

namespace NetCom
{
	/// <summary>The box's port vanished, or a read or write on it failed.</summary>
	public class USBDisconnectedException : Exception
	{
		public USBDisconnectedException(string message) : base(message) { }
	}

	/// <summary>The box refused to pass bytes to the encoder (an error frame answered the bridge).</summary>
	public class EncoderWriteException : Exception
	{
		public EncoderWriteException(string message) : base(message) { }
	}

	/// <summary>Part of an encoder reply was lost.</summary>
	public class EncoderPartialReadException : Exception
	{
		public EncoderPartialReadException(string message) : base(message) { }
	}
}
