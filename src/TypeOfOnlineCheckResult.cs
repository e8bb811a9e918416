/// <summary>
/// Result of a server step; None means nothing has gone wrong yet.
/// </summary>
public enum TypeOfOnlineCheckResult
{
	None = 0,
	Success = 1,
	Error = 2,
	NewVersion = 3
}
