/*
 * Base class for objects whose state the Historian stores and later writes back through
 * HistoricalState. The base versions return null and an empty description, and the setter ignores
 * assignments.
 */
namespace LORVIRA.Wiser.Logic.History
{
	/// <summary>
	/// A base class for managing history.
	/// Remember to put the attribute:
	/// [XmlInclude(typeof(<class of descendent>))]
	/// to let the serializer know about the descendent class.
	/// </summary>
	public class TimeTraveler 
	{
        public TimeTraveler() { }

		// Base implementation to return a history object (typically created on the spot), that
		// indicates the current traveller's state.
		public virtual object HistoricalState { get { return null; } set { } }

		// Base implementation to return a description on the spot, indicating the current traveller's state.
		public virtual string Description { get { return ""; } }
	}
}
