/*
 * For objects whose state can be read and later set again as a single opaque value.
 */
namespace LORVIRA.Wiser.Logic.History
{
	public interface TimeTraveler
	{
		object HistoricalState {get; set;}
	}
}
