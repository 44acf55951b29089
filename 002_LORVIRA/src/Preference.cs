/*
 * Holds a preference as a pair of name and value strings, both null until set.
 */
using System;

public class Preference
{
    /** Private data members */
    private String preferenceName;
    private String preferenceValue;

    public Preference()
    {
    }

    public String Name
    {
        get { return preferenceName; }
        set { this.preferenceName = value; }
    }

    public String Value
    {
        get { return preferenceValue; }
        set { this.preferenceValue = value; }
    }
}
