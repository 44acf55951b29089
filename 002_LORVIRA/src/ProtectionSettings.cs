/// <summary>
/// Holds the isolation and day / night protection values.
/// </summary>
public class ProtectionSettings
{
    /// <summary>
    /// Values are kept as the strings that were set, with no parsing or range checks.
    /// </summary>
    private string isolation;
    private string protd_day;
    private string protd_night;

    /// <summary>
    /// All three values stay null until their setters are called.
    /// </summary>
    public ProtectionSettings()
    {
    }

    public string Isolation
    {
        get { return isolation; }
        set { isolation = value; }
    }
    public string ProtectionDay
    {
        get { return protd_day; }
        set { protd_day = value; }
    }
    public string ProtectionNight
    {
        get { return protd_night; }
        set { protd_night = value; }
    }
}
