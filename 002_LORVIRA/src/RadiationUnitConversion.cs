/// <summary>
/// Holds one stored conversion between two radiation units: its id, the source and destination
/// units, a conversion factor and a flag for using a quality factor. The constructor sets all five
/// values, and each stays settable afterwards. ExpandedRadiationUnit compares its unit with
/// SourceUnit to pick the opposite side, so a conversion can be reached from either unit.
/// </summary>
public class RadiationUnitConversion {
	private int radiationUnitConversionId;

	private RadiationUnit sourceRadiationUnit;

	private RadiationUnit destinationRadiationUnit;

	private double conversionFactor;

	private bool useQualityFactor;

	public int RadiationUnitConversionId {
		get {
			return radiationUnitConversionId;
		}
		set {
			radiationUnitConversionId = value;
		}
	}

	public RadiationUnit SourceUnit {
		get {
			return sourceRadiationUnit;
		}
		set {
			sourceRadiationUnit = value;
		}
	}

	public RadiationUnit DestinationUnit {
		get {
			return destinationRadiationUnit;
		}
		set {
			destinationRadiationUnit = value;
		}
	}

	public double ConversionFactor {
		get {
			return conversionFactor;
		}
		set {
			conversionFactor = value;
		}
	}

	public bool UseQualityFactor {
		get {
			return useQualityFactor;
		}
		set {
			useQualityFactor = value;
		}
	}

	public RadiationUnitConversion(int radiationUnitConversionId, RadiationUnit sourceRadiationUnit, RadiationUnit destinationRadiationUnit,
		double conversionFactor, bool useQualityFactor) {
		this.RadiationUnitConversionId = radiationUnitConversionId;
		this.SourceUnit = sourceRadiationUnit;
		this.DestinationUnit = destinationRadiationUnit;
		this.ConversionFactor = conversionFactor;
		this.UseQualityFactor = useQualityFactor;
	}
}
