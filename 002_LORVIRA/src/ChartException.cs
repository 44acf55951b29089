/// <summary>
/// Application exception with the usual empty, message, and message-plus-inner-exception
/// constructors, each passing its arguments straight to the base class.
/// </summary>
public class ChartException : System.ApplicationException
{
    public ChartException()
    {
    }

    public ChartException(string message)
        : base(message)
    {
    }

    public ChartException(string message, System.Exception innerException)
        : base(message, innerException)
    {
    }
}
