using System;
using System.IO;
using System.Linq;

namespace QuateTec
{
	/// <summary>
	/// The dump of an encoder without the QuadRaw table: QR__EncoderDump's file, whose data are
	/// the encoder's registers read one by one, 5 bytes each: the address, then the value
	/// (least significant byte first). The calibration K is not known here and is written as 0.
	/// </summary>
	class EncoderDump : QR__EncoderDump
	{
		internal EncoderDump(SSiNCP Encoder)
		{
			this.Encoder = Encoder;
		}

		/// <summary>
		/// Saves the dump in the data folder, named as the QuadRaw dumps are but with the
		/// identifier for the catalog name, and offers to show it.
		/// </summary>
		internal void CreateDump()
		{
			string File_name = Functions.GenerateTimeStamp() + "__" + Encoder.Identifier + "__" + Encoder.SerialNumber + ".dmp";
			Create_Dump(Functions.Get_Path_for_Save_data() + "\\" + File_name);
			Functions.Open_Folder_with_saved_data__And__Highlight_file(File_name);
		}

		private protected override byte[] Dump_Data()
		{
			MemoryStream Data = new MemoryStream();
			foreach (Parameter Register in Enum.GetValues(typeof(Parameter)).Cast<Parameter>().Distinct())
			{
				byte[] Value;
				// A register that this firmware does not answer is left out.
				if (Encoder.ReadParameter(Register, out Value))
				{
					Data.WriteByte((byte)Register);
					Data.Write(Value, 0, Value.Length);
				}
			}
			return Data.ToArray();
		}
	}
}
