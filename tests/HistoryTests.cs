/*
 * Checks that NavigationHistory pops its entries last in, first out, each Pop writing that entry's
 * state back into its holder until none are left.
 */
using Xunit;

public class HistoryTests
{
	private class View : IHistoricalStateHolder
	{
		public object HistoricalState { get; set; }
	}

	[Fact]
	public void EachPopInARowRestoresTheStateOfItsEntry()
	{
		NavigationHistory history = new NavigationHistory();
		View view = new View();
		history.Add(view, "first", null);
		history.Add(view, "second", null);

		history.Pop();
		Assert.Equal("second", view.HistoricalState);
		history.Pop();
		Assert.Equal("first", view.HistoricalState);
		Assert.Equal(0, history.Count);
	}
}
