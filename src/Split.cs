namespace LiveSplit.Darksiders2
{
	/// <summary>
	/// A split point of the game; Active is set from the settings page's split list.
	/// </summary>
	class Split
	{
		public string Name { get; private set; }
		public bool Active { get; set; }

		public Split(string name)
		{
			this.Name = name;
		}
	}
}
