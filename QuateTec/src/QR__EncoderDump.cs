/*
 * Writes an encrypted binary dump of the encoder to a new file. The header holds a format byte of
 * 1, the encoder's firmware version and revision, ResolutionInHumanTerms,
 * ErrorFlags__Occured_FromBegin and K. The length of the Dump_Data bytes and then those bytes
 * follow, and the whole buffer goes through Decryptor.Encrypt_Data.
 */
using System;
using System.IO;

namespace QuateTec
{
	class QR__EncoderDump
	{
		/// <summary>
		/// Create_Dump dereferences this directly, so it must be set before any dump is made.
		/// </summary>
		internal SSiNCP Encoder
		{
			private protected get;
			set;

		}
			internal double K
			{
				private get;
				set;
			}

			internal QR__EncoderDump()
		{ }

		internal void Create_Dump(string File_name)
		{
			byte[] buffer;
			byte[] rawBuffer = Dump_Data();

			MemoryStream outputStream = new MemoryStream(); 
			BinaryWriter outputWriter = new BinaryWriter(outputStream);

			// Binary header
			outputWriter.Write((Byte)1);

			outputWriter.Write(Encoder.FirmwareVersion);

			outputWriter.Write(Encoder.FirmwareRevision);

			outputWriter.Write(Encoder.ResolutionInHumanTerms);

			outputWriter.Write(Encoder.ErrorFlags__Occured_FromBegin);

			outputWriter.Write(K);

			// The int length prefix tells a reader where the raw data ends.
			outputWriter.Write(rawBuffer.Length);

			outputWriter.Write(rawBuffer);

			buffer = outputStream.ToArray();
			outputStream.Close();
			outputStream.Dispose();
			outputWriter.Close();
			outputWriter.Dispose();
			byte[] encArr = QuateTec.Decryptor.Encrypt_Data(buffer);
			// FileMode.CreateNew throws if the file already exists, so an earlier dump is never
			// overwritten.
			FileStream fsOutput = new FileStream(File_name, FileMode.CreateNew, FileAccess.Write);

			fsOutput.Write(encArr, 0, encArr.Length);
			fsOutput.Close();
		}

		/// <summary>
		/// The data after the header: the QuadRaw parameter table as read at connect.
		/// </summary>
		private protected virtual byte[] Dump_Data()
		{
			return Encoder.QR_ParametersBuffer;
		}
	}
}
