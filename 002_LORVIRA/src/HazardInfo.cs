/// <summary>
/// Holds a hazard's numeric value together with its label, description and name text as plain
/// settable properties. Value starts at -1 until it is assigned.
/// </summary>
public class HazardInfo
{
	private int hazardValue = -1;
	private string hazardLabel, hazardDescription, hazardName;

	public int Value
	{
		get { return hazardValue; }
		set { hazardValue = value; }
	}
	public string Label
	{
		get { return hazardLabel; }
		set { hazardLabel = value; }
	}
	public string Description
	{
		get { return hazardDescription; }
		set { hazardDescription = value; }
	}
	public string Name
	{
		get { return hazardName; }
		set { hazardName = value; }
	}
}
