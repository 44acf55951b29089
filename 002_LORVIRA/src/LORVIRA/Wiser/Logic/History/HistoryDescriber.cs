/*
 * Holds a settable description string; it is the base of history slices, which Historian.History
 * exposes as this type.
 */
namespace LORVIRA.Wiser.Logic.History
{
	/// <summary>
	/// Does nothing except to provide an explanation string.
	/// </summary>
	public class HistoryDescriber
	{
		private string mDescription = "";

		public HistoryDescriber(string description) { Description = description; }

		public string Description 
		{	get { return mDescription; }
			set { mDescription = value; }
		}
	}
}
