using System;
using System.Collections.Generic;

/// <summary>
/// Arguments stays null when built with the two-argument constructor.
/// </summary>
public class WiserUrlEventArgs : EventArgs
{
    private IDictionary<string, string> mArguments;
    private string mProtocol = string.Empty;
    private string mName = string.Empty;

    public WiserUrlEventArgs(string eventProtocol, string eventName)
    {
        mProtocol = eventProtocol;
        mName = eventName;
    }

    public WiserUrlEventArgs(string eventProtocol, string eventName, string eventArguments) :
        this(eventProtocol, eventName)
    {
        // Parses text such as "materialId=5&x=1" into two entries. A pair without '=' gets an
        // empty value, a repeated key keeps its last value, and all text after the first '=' is
        // the value.
        string[] strList = eventArguments.Split('&');
        string[] list = null;

        mArguments = new Dictionary<string, string>();
        foreach (string curr in strList)
        {
            list = curr.Split(new char[] { '=' }, 2);
            mArguments[list[0]] = list.Length > 1 ? list[1] : string.Empty;
        }
    }

    public WiserUrlEventArgs(string eventProtocol, string eventName, IDictionary<string, string> eventArguments) :
        this(eventProtocol, eventName)
    {
        // The given dictionary is stored as is, not copied.
        mArguments = eventArguments;
    }

    public string Protocol
    {
        get { return mProtocol; }
    }

    public string Name
    {
        get { return mName; }
    }

    public IDictionary<string, string> Arguments
    {
        get { return mArguments; }
    }

}
