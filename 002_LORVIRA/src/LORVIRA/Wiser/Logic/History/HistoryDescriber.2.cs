/*
 * Read-only description paired with an opaque state object, read through a history entry.
 */
namespace LORVIRA.Wiser.Logic.History
{
	public interface HistoryDescriber
	{
		string Description 
		{
			get;
		}

		object HistoricalState 
		{
			get;
		}
	}
}
