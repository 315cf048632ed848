/*
 * A plain data record pairing a name and 16-bit address with a value type and firmware-version
 * bounds.
 */
using System;

namespace QuateTec
{
	internal struct NCP_Parameter
	{
		internal string Name;
		internal UInt16 Address;
		internal Type Type;
		internal double Minimal_FW_version;
		internal double Maximal_FW_version;
	}
}
