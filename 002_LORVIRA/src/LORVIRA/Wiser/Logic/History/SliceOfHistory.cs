/*
 * One history entry: it pairs a traveler with the state to restore into it, plus the inherited
 * description. It stores the state reference it is given, not a copy.
 */
namespace LORVIRA.Wiser.Logic.History
{
	/// <summary>
	/// Existential state.  Stores objects relevant to a certain state in the history list.
	/// </summary>
	public class SliceOfHistory : HistoryDescriber
	{
		private object mHistoricalState;
		private TimeTraveler mTraveler;

        public SliceOfHistory(string description, object historicalState, TimeTraveler traveler)
            : base(description)
		{
			HistoricalState	= historicalState;
			Traveler		= traveler;
		}

		public object HistoricalState
		{	get { return mHistoricalState; }
			set { mHistoricalState = value; }
		}

		public TimeTraveler Traveler
		{	get { return mTraveler; }
			set { mTraveler = value; }
		}
	}
}
