namespace QuateTec
{
	/// <summary>
	/// Outcome of a command that reports more than success, as SpecialSoftwareReset_Only_QQQQQ does.
	/// </summary>
	public enum CommandStatus
	{
		Undefined,
		Succeed,
		EE_response,
		InvalidResponse,
		Excepted,
		USBDisconnectedException,
	}
}
