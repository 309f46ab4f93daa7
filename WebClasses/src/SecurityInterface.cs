namespace SecurityInterface
{
	/// <summary>
	/// Outcome of a logon. The member names are written into the XML of StandaloneLogonResult,
	/// so they are spelled as the callers spell them.
	/// </summary>
	public enum LogonErrors
	{
		LogonSucceeded,
		NoGroups,
		VaildationError
	}
}
