/// <summary>
/// Holds one element category as plain settable properties: id, name, abbreviation, short name and
/// provider class name. The two-argument constructor sets only id and name, so abbreviation, short
/// name and provider class name stay null until assigned. PropertySummaryProvider reads Id and
/// Name.
/// </summary>
public class ElementCategory {

	private int id;

	private string name;

	private string abbreviation;

	private string shortName;

	private string providerClassName;

	public ElementCategory() { }

	public ElementCategory(int id, string name) {
		this.name = name;
		this.id = id;
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public string ShortName {
		get {
			return shortName;
		}
		set {
			shortName = value;
		}
	}

	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public string Abbreviation {
		get {
			return abbreviation;
		}
		set {
			abbreviation = value;
		}
	}

	public string ProviderClassName {
		get {
			return providerClassName;
		}
		set {
			providerClassName = value;
		}
	}
}
