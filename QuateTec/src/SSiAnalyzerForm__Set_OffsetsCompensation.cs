/*
 * Void delegate taking a single bool that switches offsets compensation.
 */
namespace QuateTec
{
	public delegate void SSiAnalyzerForm__Set_OffsetsCompensation(bool Use_OffsetsCompensation);
}
