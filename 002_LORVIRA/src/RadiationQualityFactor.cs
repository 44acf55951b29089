/*
 * Holds a named radiation quality factor with an integer ID and an integer value, set through the
 * constructor or the setters.
 */
using System;

public class RadiationQualityFactor
{
    private int radiationQualityFactorId;
    private String name;
    private int value;

    public int RadiationQualityFactorId
    {
        get { return radiationQualityFactorId; }
        set { this.radiationQualityFactorId = value; }
    }

    public String Name
    {
        get { return name; }
        set { this.name = value; }
    }

    public int Value
    {
        get { return this.value; }
        // this.value is the field and bare value is the setter's implicit parameter, so without
        // this the field would not change.
        set { this.value = value; }
    }

    public RadiationQualityFactor(int radiationQualityFactorId, String name, int value)
    {
        this.radiationQualityFactorId = radiationQualityFactorId;
        this.name = name;
        this.value = value;
    }
}
