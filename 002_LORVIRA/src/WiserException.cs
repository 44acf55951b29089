/// <summary>
/// Base exception of the application.
/// </summary>
public class WiserException : System.ApplicationException
{
	public WiserException()
	{
	}

	public WiserException(string message) : base(message)
	{
	}

	public WiserException(string message, System.Exception innerException) : base(message, innerException)
	{
	}
}
