/*
 * Parses a semicolon-separated compatibility string into entries that each hold a hardware
 * revision, a firmware version and a firmware revision. Any part that is missing or not a number
 * stays 0, because int.TryParse writes 0 when it fails.
 */
using System;
using System.Collections.Generic;

namespace QuateTec
{
	/// <summary>
	/// Unique Firmware Identifier Class
	/// </summary>
	public class HWVer_FWVer_FwRev
	{
		public int HW_Revision;

		public int FW_Version;

		public int FW_Revision;

		/// <summary>
		/// split
		/// </summary>
		internal static List<HWVer_FWVer_FwRev> split(string CompatibilityVersionString)
		{
			List<HWVer_FWVer_FwRev> list = new List<HWVer_FWVer_FwRev>();
			// Empty entries, such as those left by ";;", are dropped. For example, "3_2.7;4_1"
			// gives (3, 2, 7) and (4, 1, 0), and any text after a second '_' or '.' is ignored.
			foreach (string text in CompatibilityVersionString.Split(new char[]
			{
				';'
			}, StringSplitOptions.RemoveEmptyEntries))
			{
				HWVer_FWVer_FwRev hwver_FWVer_FwRev = new HWVer_FWVer_FwRev();
				string[] array2 = text.Split(new char[]
				{
					'_'
				}, StringSplitOptions.None);
				if (array2.Length > 0)
				{
					int.TryParse(array2[0], out hwver_FWVer_FwRev.HW_Revision);
					if (array2.Length > 1)
					{
						string[] array3 = array2[1].Split(new char[]
						{
							'.'
						}, StringSplitOptions.None);
						if (array3.Length > 0)
						{
							int.TryParse(array3[0], out hwver_FWVer_FwRev.FW_Version);
							if (array3.Length > 1)
							{
								int.TryParse(array3[1], out hwver_FWVer_FwRev.FW_Revision);
							}
						}
					}
				}
				list.Add(hwver_FWVer_FwRev);
			}
			return list;
		}
	}
}
