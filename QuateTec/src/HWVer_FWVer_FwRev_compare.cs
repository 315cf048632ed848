/*
 * A three-valued enum, implicitly numbered 0, 1 and 2, for update-need results.
 */
namespace QuateTec
{
	public enum HWVer_FWVer_FwRev_compare
	{
		FW_UpdateNeeded,
		No_FW_UpdateNeeded,
		SW_UpdateNeeded,
	}
}
