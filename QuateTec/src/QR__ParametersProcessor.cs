/*
 * Maps a firmware version to the device's NCP parameters, each with a name, an address and a value
 * type, and answers address lookups and item-count queries for that version.
 * Get_Firmware_NCP_parameters chooses one static table by the integer part of the version, then
 * keeps the entries whose version window contains the full version. Get_Parameter_Address searches
 * that filtered list for a name. Get_Number_Of_4bytes_Items does not use the tables; it matches
 * exact version values to an end address. The tables are static, shared by every call and never
 * written here, while each filtering call builds a new result array.
 */
using System;

namespace QuateTec
{
	/// <summary>
	/// Every member is static, so callers use the class without creating an instance.
	/// </summary>
	class QR__ParametersProcessor
	{
		/// <summary>
		/// Entries carry a minimal and optional maximal firmware version inside the 4.x range; a
		/// maximal version of 0 means no upper bound.
		/// </summary>
		private static readonly NCP_Parameter[] FW_4__NCP_Parameters = new NCP_Parameter[]
				{
                new NCP_Parameter() {Name = "ParametersRevision", Address = 23, Type = typeof(UInt32), Minimal_FW_version = 4.0 },
                new NCP_Parameter() {Name = "Auto_Calibration_Flags_2", Address = 25, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "Multiturn_Flags", Address = 38, Type = typeof(UInt32), Minimal_FW_version = 4.2 },
                new NCP_Parameter() {Name = "Multiturn_MTAA", Address = 39, Type = typeof(UInt32), Minimal_FW_version = 4.2 },
                new NCP_Parameter() {Name = "Customer_Calibration_Fine_Jitter_Test", Address = 49, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "Customer_Calibration_Medium_Jitter_Test", Address = 50, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "Customer_Calibration_Coarse_Jitter_Test", Address = 51, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalFineRadius", Address = 52, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalFineRadius", Address = 53, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalMediumRadius", Address = 54, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalMediumRadius", Address = 55, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalCoarseRadius", Address = 56, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalCoarseRadius", Address = 57, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumFineSineOffset", Address = 58, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumMediumSineOffset", Address = 59, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "MaximumCoarseSineOffset", Address = 60, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_1", Address = 61, Type = typeof(UInt32), Minimal_FW_version = 4.1 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_2", Address = 62, Type = typeof(UInt32), Minimal_FW_version = 4.1 },

                new NCP_Parameter() {Name = "FILTER_Coefficient__1", Address = 82, Type = typeof(Int32), Minimal_FW_version = 4.5 },
                new NCP_Parameter() {Name = "FILTER_Coefficient_64", Address = 145, Type = typeof(Int32), Minimal_FW_version = 4.5 },
                new NCP_Parameter() {Name = "FILTER_Num_Of_Coefffs", Address = 146, Type = typeof(UInt32), Minimal_FW_version = 4.5 },

                new NCP_Parameter() {Name = "EXCITATION_FREQ", Address = 148, Type = typeof(UInt32), Minimal_FW_version = 4.5 },
                new NCP_Parameter() {Name = "FLRL_OP", Address = 149, Type = typeof(UInt32), Minimal_FW_version = 4.5 },

                new NCP_Parameter() {Name = "Number_of_CRC_bits", Address = 167, Type = typeof(UInt32), Minimal_FW_version = 4.4, Maximal_FW_version = 4.4 },
				};
		/// <summary>
		/// Major version 5 lists only this entry, so other names return no address on 5.x.
		/// </summary>
		private static readonly NCP_Parameter[] FW_5__NCP_Parameters = new NCP_Parameter[]
				{
                new NCP_Parameter() {Name = "Postfix_2", Address = 81, Type = typeof(UInt32), Minimal_FW_version = 5.0 }
				};
		/// <summary>
		/// Every entry starts at 6.0 except NCP_Baud_Rate, so 6.0 yields 17 entries and 6.1 or
		/// later yields 18.
		/// </summary>
		private static readonly NCP_Parameter[] FW_6__NCP_Parameters = new NCP_Parameter[]
				{
                new NCP_Parameter() {Name = "ParametersRevision", Address = 23, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Auto_Calibration_Flags_2", Address = 25, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Fine_Jitter_Test", Address = 49, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Medium_Jitter_Test", Address = 50, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Coarse_Jitter_Test", Address = 51, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalFineRadius", Address = 52, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalFineRadius", Address = 53, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalMediumRadius", Address = 54, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalMediumRadius", Address = 55, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalCoarseRadius", Address = 56, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalCoarseRadius", Address = 57, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumFineSineOffset", Address = 58, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumMediumSineOffset", Address = 59, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "MaximumCoarseSineOffset", Address = 60, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_1", Address = 61, Type = typeof(UInt32), Minimal_FW_version = 6.0 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_2", Address = 62, Type = typeof(UInt32), Minimal_FW_version = 6.0 },

                new NCP_Parameter() {Name = "Postfix_2", Address = 81, Type = typeof(UInt32), Minimal_FW_version = 6.0 },

                new NCP_Parameter() {Name = "NCP_Baud_Rate", Address = 164, Type = typeof(UInt32), Minimal_FW_version = 6.1 },
				};
		/// <summary>
		/// Major version 7 exposes only the CRC bit count.
		/// </summary>
		private static readonly NCP_Parameter[] FW_7__NCP_Parameters = new NCP_Parameter[]
				{
                new NCP_Parameter() {Name = "Number_of_CRC_bits", Address = 167, Type = typeof(UInt32), Minimal_FW_version = 7.0 },
				};
		/// <summary>
		/// Every entry starts at 9.0, so every 9.x version yields the same 17 entries; there is no
		/// table for major version 8, so 8.x throws.
		/// </summary>
		private static readonly NCP_Parameter[] FW_9__NCP_Parameters = new NCP_Parameter[]
				{
                new NCP_Parameter() {Name = "ParametersRevision", Address = 23, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Auto_Calibration_Flags_2", Address = 25, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Fine_Jitter_Test", Address = 49, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Medium_Jitter_Test", Address = 50, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Customer_Calibration_Coarse_Jitter_Test", Address = 51, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalFineRadius", Address = 52, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalFineRadius", Address = 53, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalMediumRadius", Address = 54, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalMediumRadius", Address = 55, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumCustomerNominalCoarseRadius", Address = 56, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MinimumCustomerNominalCoarseRadius", Address = 57, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumFineSineOffset", Address = 58, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumMediumSineOffset", Address = 59, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "MaximumCoarseSineOffset", Address = 60, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_1", Address = 61, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
                new NCP_Parameter() {Name = "Calibration_Max_Interchannel_Error_2", Address = 62, Type = typeof(UInt32), Minimal_FW_version = 9.0 },

                new NCP_Parameter() {Name = "Postfix_2", Address = 81, Type = typeof(UInt32), Minimal_FW_version = 9.0 },
				};

		/// <summary>
		/// Picks the table by the integer part, so 4.5 uses the 4.x table, then filters entries by
		/// the full version. For 4.2 the result holds revision, flags and the 4.1 thresholds but no
		/// filter or CRC entries. Major versions other than 4, 5, 6, 7 and 9 throw.
		/// </summary>
		internal static NCP_Parameter[] Get_Firmware_NCP_parameters(double FW_version)
		{
			// The cast truncates toward zero, so 4.99 selects the 4.x table and 10.0 or above
			// reaches the exception.
			int iFW_version = (int)FW_version;

			NCP_Parameter[] original_list;

			if (4 == iFW_version)
			{
				original_list = FW_4__NCP_Parameters;
			}
			else if (5 == iFW_version)
			{
				original_list = FW_5__NCP_Parameters;
			}
			else if (6 == iFW_version)
			{
				original_list = FW_6__NCP_Parameters;
			}
			else if (7 == iFW_version)
			{
				original_list = FW_7__NCP_Parameters;
			}
			else if (9 == iFW_version)
			{
				original_list = FW_9__NCP_Parameters;
			}
			else
			{
				// Major versions 8 and 10 or more end here with a plain Exception whose message
				// carries the version; callers get no empty list in that case.
				throw new Exception(string.Format("Wrong argument in " +
					"QR__ParametersProcessor.Get_Firmware_NCP_parameters({0})", FW_version));
			}

			// Matches are collected in table order, so the result keeps the table's order; if
			// nothing matches, the result is an empty array, not null.
			System.Collections.ArrayList parameters = new System.Collections.ArrayList();
			foreach (NCP_Parameter param in original_list)
			{
				// The lower bound is inclusive. At 4.4 the 4.0, 4.1 and 4.2 entries pass and the
				// CRC entry passes (minimum 4.4, maximum 4.4), but the 4.5 filter and excitation
				// entries fail. At 4.5 those pass, and the CRC entry fails its cap.
				if (FW_version >= param.Minimal_FW_version)
				{
					double Maximal_FW_version = param.Maximal_FW_version;

					// A maximal version of 0 means no upper bound; any other value caps the entry
					// inclusively.
					if (0 == Maximal_FW_version ||
						FW_version <= Maximal_FW_version)
					{
						parameters.Add(param);
					}
				}
			}
			return (NCP_Parameter[])parameters.ToArray(typeof(NCP_Parameter));
		}

		/// <summary>
		/// Returns null for versions below 4 and for names absent from that version's filtered
		/// list, so callers must handle null. Versions at or above 4 with an unhandled major
		/// version throw instead of returning null.
		/// </summary>
		internal static ushort? Get_Parameter_Address(double FW_version, string Parameter_Name)
		{
			// Versions below 4 return before any table is chosen, so 3.x never reaches the
			// exception in Get_Firmware_NCP_parameters.
			if (4 > FW_version)
			{
				return null;
			}
			// The filtered list is rebuilt on every call, so repeated lookups repeat the
			// filtering.
			NCP_Parameter[] list = Get_Firmware_NCP_parameters(FW_version);
			foreach (NCP_Parameter param in list)
			{
				// String == is an ordinal, case-sensitive comparison, and a null name matches
				// nothing. Names are unique within each table, so the first match is the only one.
				if (Parameter_Name == param.Name)
				{
					return param.Address;
				}
			}
			// A name in the table whose window excludes this version also lands here; for example,
			// NCP_Baud_Rate at 6.0 returns null although 6.1 has it at address 164.
			return null;
		}

		/// <summary>
		/// Number of 4 byte items
		/// </summary>
		internal static int Get_Number_Of_4bytes_Items(double FW_version)
		{
			// The start is fixed at 0, so the count is always the end address plus one.
			ushort BEGIN_OF_PARAMETERS = 0;
			ushort END_OF_PARAMETERS;
			// Exact double comparisons: the version must come in as one of these literal values,
			// since 4.25 or a computed value off by rounding falls through to the exception.
			if (FW_version == 4 ||
				FW_version == 4.1 ||
				FW_version == 4.2)
			{
				// Range from 0 to 81 inclusive gives 82 items.
				END_OF_PARAMETERS = 81;
			}
			else if (FW_version == 4.3)
			{
				// 4.3 gives 165 items even though the 4.x table has no entry at an address above
				// 149 other than the CRC entry.
				END_OF_PARAMETERS = 164;
			}
			else if (FW_version == 4.4)
			{
				// This end reaches address 167, the address of the CRC entry that the 4.x table
				// keeps only for 4.4.
				END_OF_PARAMETERS = 167;
			}
			else if (FW_version == 4.5)
			{
				// Here 4.5 ends below 4.4 and 4.3 is not the same as 6.1, so each version's end is
				// set on its own rather than growing with the version.
				END_OF_PARAMETERS = 166;
			}
			else if (5 == FW_version ||
				5.1 == FW_version)
			{
				// Only 5.0 and 5.1 are counted (82 items each); other 5.x versions that the table
				// lookup accepts throw here.
				END_OF_PARAMETERS = 81;
			}
			else if (6 == FW_version)
			{
				// The 6.0 end stops at address 81, which covers Postfix_2 but not NCP_Baud_Rate at
				// 164; that entry also starts only at 6.1.
				END_OF_PARAMETERS = 81;
			}
			else if (6.1 == FW_version)
			{
				// Raising the end to 164 for 6.1 matches NCP_Baud_Rate, which starts at that
				// version: 165 items.
				END_OF_PARAMETERS = 164;
			}
			else if (7 == FW_version)
			{
				// Only exactly 7.0 counts, giving 168 items, which covers the CRC entry at address
				// 167.
				END_OF_PARAMETERS = 167;
			}
			else if (9 == FW_version)
			{
				// Only exactly 9.0 counts (82 items); 9.1 is accepted by
				// Get_Firmware_NCP_parameters but throws here.
				END_OF_PARAMETERS = 81;
			}
			else
			{
				// Versions such as 4.6, 6.2 or 7.1 that pass the integer-part table lookup still
				// land here, so a caller using both methods must handle the exception from this
				// one separately.
				throw new Exception(string.Format("Unhandled FW version {0}", FW_version));
			}
			// Both ends are inclusive, so the count is one more than the difference, for example
			// 167 - 0 + 1 = 168 items.
			return END_OF_PARAMETERS - BEGIN_OF_PARAMETERS + 1;
		}
	}
}
