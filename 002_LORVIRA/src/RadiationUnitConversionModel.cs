using System;
using LORVIRA.Wiser.DataAccess.Data;

public class RadiationUnitConversionModel {
  private const int SCIENTIFIC_NOTATION_DIGIT_COUNT = 9;

  private ExpandedRadiationUnit sourceRadiationUnit;
  private ExpandedRadiationUnit destinationRadiationUnit;
  private RadiationUnitConversion radiationUnitConversion;

  public ExpandedRadiationUnit SourceRadiationUnit {
    get { return sourceRadiationUnit; }
    set { sourceRadiationUnit = value; }
  }

  public ExpandedRadiationUnit DestinationRadiationUnit {
    get { return destinationRadiationUnit; }
    set { destinationRadiationUnit = value; }
  }

  /// <summary>
  /// null if conversion is not needed
  /// </summary>
  public RadiationUnitConversion RadiationUnitConversion {
    get { return radiationUnitConversion; }
    set { radiationUnitConversion = value; }
  }

  public virtual string DestinationRadiationUnitName {
    get {
      if (destinationRadiationUnit != null) {
        return destinationRadiationUnit.Name;
      } else {
        return "- Show All - ";
      }
    }
  }

  public RadiationUnitConversionModel(ExpandedRadiationUnit sourceRadiationUnit, ExpandedRadiationUnit destinationRadiationUnit)
    : this(sourceRadiationUnit, destinationRadiationUnit, null) {
  }

  public RadiationUnitConversionModel(ExpandedRadiationUnit sourceRadiationUnit, ExpandedRadiationUnit destinationRadiationUnit, RadiationUnitConversion radiationUnitConversion) {
    this.sourceRadiationUnit = sourceRadiationUnit;
    this.destinationRadiationUnit = destinationRadiationUnit;
    this.radiationUnitConversion = radiationUnitConversion;
  }

  /// <summary>
  /// Plain conversion with no quality factor applied.
  /// </summary>
  public double Convert(double originalValue) {
    return ConvertValue(originalValue, null);
  }


  /// <summary>
  /// converts origial value to output value
  /// 
  /// Gets the factor to multiple the orignal value by to convert to the output value.
  /// The factor affect the conversion this way:
  /// out_val = (in_val * source_factor)/ destination_factor
  /// 
  /// where:   
  /// out_val = output_value times the output_factor
  /// in_val = input_value * source_factor
  /// 
  /// Takes the following form:
  /// ((UnitConversion, if any, * UnitMultiples of from_unit )/ (UnitMultiples of to_unit )
  ///      
  /// </summary>
  /// <param name="originalValue"></param>
  /// <param name="selectedConversionRatio">null if no conversion ratio is needed</param>
  /// <returns></returns>
  public double ConvertValue(double originalValue, RadiationQualityFactor selectedConversionRatio) {
    double convertedValue = originalValue;
    // A null conversion, or a source that is the conversion's from-unit, runs in the forward
    // direction. Any other source runs the stored conversion in reverse by dividing by its value.
    if (radiationUnitConversion == null || (sourceRadiationUnit.RadiationUnit.RadiationUnitId == radiationUnitConversion.SourceUnit.RadiationUnitId)) {
      // UnitMultiples of from_unit
      if(radiationUnitConversion != null) {
        convertedValue *= radiationUnitConversion.ConversionFactor;
      }
      // A multiple is a scale on the base unit: scale up by the source multiple, then down by the
      // destination. For example, 5 with source multiple 1000, destination 1 and conversion 2
      // gives 5 × 2 × 1000 = 10000.
      if(sourceRadiationUnit.RadiationUnitMultiple != null) {
        convertedValue *= sourceRadiationUnit.RadiationUnitMultiple.Value;
      }

      // UnitMultiples of to_unit 
      if (destinationRadiationUnit.RadiationUnitMultiple != null) {
        convertedValue /= destinationRadiationUnit.RadiationUnitMultiple.Value;
      }
    } else {
      // UnitConversion, if any
      convertedValue /= radiationUnitConversion.ConversionFactor;

      // UnitMultiples of from_unit
      if(sourceRadiationUnit.RadiationUnitMultiple != null) {
        convertedValue *= sourceRadiationUnit.RadiationUnitMultiple.Value;
      }

      // UnitMultiples of to_unit 
      if(destinationRadiationUnit.RadiationUnitMultiple != null) {
        convertedValue /= destinationRadiationUnit.RadiationUnitMultiple.Value;
      }
    }

    // apply conversion ratio
    if (selectedConversionRatio != null && radiationUnitConversion != null) {
      if (sourceRadiationUnit.RadiationUnit.RadiationUnitId == radiationUnitConversion.SourceUnit.RadiationUnitId) {
        convertedValue *= selectedConversionRatio.Value;
      } else {
        convertedValue /= selectedConversionRatio.Value;
      }
    }

    return convertedValue;
  }

  public string FormatDestination(double originalValue) {
    return FormatValue(originalValue, null);
  }

  public string FormatValue(double originalValue, RadiationQualityFactor selectedConversionRatio) {
    double convertedValue = ConvertValue(originalValue, selectedConversionRatio);

    // The last two characters of the "e2" form are read as the exponent. Only positive exponents
    // above 9 switch to scientific notation, since a negative exponent such as "-12" reads as 12
    // only from its last two digits.
    if (Int32.Parse(convertedValue.ToString("e2").Substring(convertedValue.ToString("e2").Length - 2)) >
        SCIENTIFIC_NOTATION_DIGIT_COUNT) {
      return convertedValue.ToString("e2");
    }

    // A fixed-point text longer than 12 characters, separators included, is cut to two decimals.
    // For example, 1234.567891234 becomes "1,234.57".
    if (convertedValue.ToString("#,##0.#########").Length > 12) {
      return convertedValue.ToString("#,##0.##");
    }

    return convertedValue.ToString("#,##0.#########");
  }
}
