using LiveSplit.Model;
using LiveSplit.UI.Components;

namespace LiveSplit.Darksiders2
{
	/// <summary>
	/// The timer program finds this public factory in the component's assembly and creates the
	/// component through it.
	/// </summary>
	public class Darksiders2Factory : IComponentFactory
	{
		public string ComponentName => "Darksiders 2 No Loads";
		public string Description => "Removes loads from game time, and starts, splits and resets the timer for Darksiders 2.";

		public IComponent Create(LiveSplitState state)
		{
			return new Darksiders2Component(state, true);
		}
	}
}
