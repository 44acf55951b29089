/*
 * Holds a Substance together with a DisplaySubstance in two settable properties, with no checks.
 */
using LORVIRA.Wiser.DataAccess.Data;

public class SubstancePair
{
    private Substance substance;
    private DisplaySubstance displaySubstance;

    public Substance Substance
    {
        get { return substance; }
        set { substance = value; }
    }

    public DisplaySubstance DisplaySubstance
    {
        get { return displaySubstance; }
        set { displaySubstance = value; }
    }
    
}
