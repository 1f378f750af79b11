using System.Collections.Generic;

namespace LiveSplit.Darksiders2
{
	/// <summary>
	/// The game's split points in the order the game reaches them. The settings page lists them in
	/// this order, and GameMemory reads one byte for each in this order.
	/// </summary>
	static class SplitsManager
	{
		public static readonly List<Split> SplitList = new List<Split>
		{
			new Split("The Guardian"),
			new Split("Bheithir"),
			new Split("Gorewood"),
			new Split("The Wailing Host"),
			new Split("Avatar of Chaos"),
			new Split("Archon"),
			new Split("Absalom"),
		};
	}
}
