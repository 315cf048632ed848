/*
 * Three options with explicit int values 130, 131 and 132.
 */
namespace QuateTec
{
	public enum ServiceModeOptions
	{
		SaveOffsetsAndLANLEBEXToBackUpMemory = 130,
		BITErrorMaskEnable = 131,
		BITErrorMaskDisable = 132,
	}
}
