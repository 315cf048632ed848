using System.Collections.Generic;
using System.Linq;
using NetCom;

namespace QuateTec
{
	/// <summary>
	/// NanoMIC firmware compatibility checks
	/// </summary>
	public static class NanoMICExtension
	{
		/// <summary>
		/// Reports SW_UpdateNeeded when the list is empty or the device hardware revision is newer
		/// than every listed one, No_FW_UpdateNeeded when a matching entry is met, and
		/// FW_UpdateNeeded otherwise, with found set to that hardware's first entry, or null when
		/// none is listed.
		/// </summary>
		public static HWVer_FWVer_FwRev_compare IsSupportedVersion(this NanoMIC MICCom, string CompatibilityVersionString, out HWVer_FWVer_FwRev found)
		{
			found = null;
			if (string.IsNullOrEmpty(CompatibilityVersionString))
			{
				return HWVer_FWVer_FwRev_compare.SW_UpdateNeeded;
			}
			List<HWVer_FWVer_FwRev> list = HWVer_FWVer_FwRev.split(CompatibilityVersionString);
			if (list.Count == 0)
			{
				return HWVer_FWVer_FwRev_compare.SW_UpdateNeeded;
			}
			NetCom.Parameters.NanoMicParameters nanoMicParameters;
			MICCom.ReadParameters(3, 21, out nanoMicParameters);
			// A sentinel value in the hardware revision slot is treated as revision 0, so it then
			// matches entries listed with hardware 0.
			bool flag = nanoMicParameters[2].ValueAsInt == -559038737;
			if (flag)
			{
				nanoMicParameters[2].SetValue(0);
			}
			// All over a non-empty list, so this is true only when no listed hardware revision is
			// equal to or above the device's.
			bool flag2 = list.All((HWVer_FWVer_FwRev z) => nanoMicParameters[2].ValueAsInt > z.HW_Revision);
			HWVer_FWVer_FwRev_compare result;
			if (flag2)
			{
				result = HWVer_FWVer_FwRev_compare.SW_UpdateNeeded;
			}
			else
			{
				bool flag3 = list.Any(delegate(HWVer_FWVer_FwRev z)
				{
					bool result2;
					if (nanoMicParameters[2].ValueAsInt == z.HW_Revision)
					{
						// Version and revision are compared as a pair, so 3.9 passes against 3.5
						// and 4.0 passes against 3.9.
						result2 = (nanoMicParameters[0].ValueAsInt > z.FW_Version || (nanoMicParameters[0].ValueAsInt == z.FW_Version && nanoMicParameters[1].ValueAsInt >= z.FW_Revision));
					}
					else
					{
						result2 = false;
					}
					return result2;
				});
				if (flag3)
				{
					result = HWVer_FWVer_FwRev_compare.No_FW_UpdateNeeded;
				}
				else
				{
					// Possibly no entry has the device's hardware revision, and then found stays
					// null; the first such entry is returned even if several exist.
					found = list.FirstOrDefault((HWVer_FWVer_FwRev z) => nanoMicParameters[2].ValueAsInt == z.HW_Revision);
					result = HWVer_FWVer_FwRev_compare.FW_UpdateNeeded;
				}
			}
			return result;
		}
	}
}
