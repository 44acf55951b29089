/// <summary>
/// Response guide page, formula and name of a gas.
/// </summary>
public class  GuideEntry
{
    /// <summary>
    /// Set by the three-argument constructor or the setters, since the properties below are
    /// read-only.
    /// </summary>
    private int guidePage;
    private string formula;
    private string gasName;

    public GuideEntry() {}

    /// <summary>
    /// The gasFormula argument is stored in the formula field that Formula returns.
    /// </summary>
    public GuideEntry(int guidePage, string gasFormula, string gasName)
    {
        this.guidePage = guidePage;
        formula = gasFormula;
        this.gasName = gasName;
    }

    public int GuidePage
    {
        get
        {
            return guidePage;
        }
    }

    /// <summary>
    /// The only way to change the page after construction, because GuidePage has no setter.
    /// </summary>
    public void SetGuidePage(int page)
    {
        guidePage = page;
    }

    public string Formula
    {
        get
        {
            return formula;
        }
    }

    public void SetFormula(string gasFormula)
    {
        formula = gasFormula;
    }

    public string GasName
    {
        get
        {
            return gasName;
        }
    }

    public void SetGasName(string name)
    {
        gasName = name;
    }
}
