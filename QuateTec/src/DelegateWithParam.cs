/*
 * Declares a void delegate type that takes one int argument.
 */
namespace QuateTec
{
	public delegate void DelegateWithParam(int i1);
}
