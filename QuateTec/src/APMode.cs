namespace QuateTec
{
	/// <summary>
	/// Position mode, the value of register APMode (74). The last member must stay the largest:
	/// QR__Read_All_Properties maps anything above it to 0.
	/// </summary>
	public enum APMode
	{
		NMBased = 0,
		FineOnly = 1,
		HighSpeed = 2,
	}
}
