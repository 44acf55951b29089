/*
 * Search kinds with fixed numbers 1 to 4, so each member keeps its number when stored or compared.
 */
namespace LORVIRA.Wiser.DataAccess.Data
{
	public enum SearchType
	{
		PROPERTY = 1,
		SYMPTOM = 2,
		NFPA = 3,
		SUBSTANCE_CATEGORY = 4
	}

}
