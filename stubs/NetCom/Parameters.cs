// Stand-in for NetCom.Parameters of the box maker's USB library NetCom: the NanoMIC parameters that
// NanoMIC.ReadParameters and NanoMIC.WriteParameters carry. Each type's numeric value is its parameter id on
// the wire (NetCom.cs).
using System.Collections.Generic;

namespace NetCom.Parameters
{
	public enum NanoMicParameterType
	{
		ENCODER_PROTOCOL_SELECT = 10,
		SSI_CLK_FREQUENCY_HZ = 11,
		SSI_COM_TIMEOUT_INTERVAL_MICROSECONDS = 12,
		SSI_MESSAGE_LENGTH = 13,
		ENCODER_RUN_MODE_PARAMETER = 14,
		ENCODER_A_QUAD_B_LINE_COUNT = 15,
	}

	public enum NanoMissionControlParameterType
	{
		WriteData__Master_EnDat__Current_Mode__NormalMode = 0x100,
		WriteData__Master_EnDat__Current_Mode__PowerDown = 0x101,
	}

	public class NanoMicParameter
	{
		internal readonly int Id;
		int value;

		public NanoMicParameter(NanoMicParameterType type, long value) : this((int)type, value) { }

		public NanoMicParameter(NanoMissionControlParameterType type, long value) : this((int)type, value) { }

		internal NanoMicParameter(int id, long value)
		{
			Id = id;
			this.value = unchecked((int)value);
		}

		public int ValueAsInt => value;

		public void SetValue(int value) => this.value = value;
	}

	public class NanoMicParameters : List<NanoMicParameter> { }
}
