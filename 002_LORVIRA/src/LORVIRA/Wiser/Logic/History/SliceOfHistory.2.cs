/*
 * Records one navigation history step: a description, the saved state object and the TimeTraveler
 * that can restore it. All three are set only in the constructor and exposed through read-only
 * properties.
 */
namespace LORVIRA.Wiser.Logic.History {
	/// <summary>
	/// Encapsulates all the information that makes up a history event.  Your code
	/// addes SliceOfHistory objects along the way on a normal course of operation.
	/// If your application lets the user edit something, your code would add a SliceOfHistory
	/// object when the user commits a change and saves the edit.  To support navigation,
	/// the SliceOfHistory object includes a reference to the traveler object that you should
	/// call the Reconstruct() method on to restore the application state.
	/// </summary>
	internal class SliceOfHistory : HistoryDescriber {

		
		//* Private fields
		string mDescription;
		object mHistoricalState;
		TimeTraveler mTraveler;

		public SliceOfHistory(string description, object historicalState, TimeTraveler traveler) {
			// A null description is stored as an empty string, so Description never returns null.
			mDescription = description == null ? string.Empty : description;
			mHistoricalState = historicalState;
			mTraveler = traveler;
		}

		/// <summary>
		/// Entries built without a description therefore report an empty Description.
		/// </summary>
		public SliceOfHistory(object historicalState, TimeTraveler traveler) : this(null, historicalState, traveler) {
		}

		#region properties
		
		public string Description {
			get { return mDescription; }
		}

		public object HistoricalState { 
			get { return mHistoricalState; }
		}

		public TimeTraveler Traveler {
			get { return mTraveler; }
		}
		#endregion
	}
}
