/*
 * Declares two exception types, each with three constructors that pass their arguments straight to
 * ApplicationException and add no state of their own.
 */
using System;

public class LogicException : ApplicationException
{
    public LogicException()
        : base()
    {
    }

    public LogicException(string message)
        : base(message)
    {
    }

    public LogicException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}

/// <summary>
/// SubstanceElements throws this type, wrapping the ChartException raised when its data loading
/// fails.
/// </summary>
public class SubstanceElementsException : ApplicationException
{
    public SubstanceElementsException()
        : base()
    {
    }

    public SubstanceElementsException(string message)
        : base(message)
    {
    }

    public SubstanceElementsException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
