/*
 * Pairs a core Substance with its DisplaySubstance; both are plain settable references that start
 * as null.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	public class SubstancePackage
	{
		private	Substance substance;
		private DisplaySubstance displaySubstance;

		public Substance CoreSubstance
		{
			get{return substance;}
			set{substance=value;}

		}
		public DisplaySubstance DisplaySubstance
		{
			get{return displaySubstance;}

			set{displaySubstance=value;}
		}

	}
}
