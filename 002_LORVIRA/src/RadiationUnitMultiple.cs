/// <summary>
/// Data holder for one multiple of a radiation unit: an id, a prefix, its abbreviation and a
/// numeric value, set either one property at a time or all together through the four-argument
/// constructor.
/// </summary>
public class RadiationUnitMultiple
{
    private int multipleId;
    private string prefix;
    private string abbreviation;
    private double value;

    public int MultipleId
    {
        get { return multipleId; }
        set { multipleId = value; }
    }

    public string Prefix
    {
        set { prefix = value; }
        get { return prefix; }
    }


    public string Abbreviation
    {
        set { abbreviation = value; }
        get { return abbreviation; }
    }


    public double Value
    {
        get { return value; }
        set { this.value = value; }
    }

    /// <summary>
    /// Leaves the fields at their defaults: 0 for the id and value, null for the strings.
    /// </summary>
    public RadiationUnitMultiple()
    {
    }

    /// <summary>
    /// Constructor that populates/initializes all class properties.
    /// </summary>
    /// <param name="multipleId">multipleId</param>
    /// <param name="prefix">prefix</param>
    /// <param name="abbreviation">abbreviation</param>
    /// <param name="value">value</param>
    public RadiationUnitMultiple(int multipleId, string prefix, string abbreviation, double value)
    {
        // Assigns through the properties, which store the values unchanged and without checks.
        this.MultipleId = multipleId;
        this.Prefix = prefix;
        this.Abbreviation = abbreviation;
        this.Value = value;
    }
}
