/*
 * An immutable history record that holds a description, an opaque state object and the holder the
 * state belongs to. A null description is stored as an empty string, and the two-argument
 * constructor passes null to the three-argument one.
 */
using System;

internal class NavigationEntry : IHistoricalEntry {
	private string _description;

	private object _historicalState;

	private IHistoricalStateHolder _traveler;

	public NavigationEntry(string description, object historicalState, IHistoricalStateHolder traveler) {
		// Normalizing null here means Description never returns null.
		_description = description == null ? String.Empty : description;
		_historicalState = historicalState;
		_traveler = traveler;
	}

	public NavigationEntry(object historicalState, IHistoricalStateHolder traveler) : this(null, historicalState, traveler) {
	}

	public string Description {
		get {
			return _description;
		}
	}

	public object HistoricalState {
		get {
			return _historicalState;
		}
	}

	public IHistoricalStateHolder Traveler {
		get {
			return _traveler;
		}
	}
}
