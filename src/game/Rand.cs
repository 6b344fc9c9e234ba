namespace game
{
	/// <summary>
	/// The simulation's only random source: the same seed gives the same match.
	/// </summary>
	public static class Rand
	{
		private static System.Random _random = new System.Random(0);

		public static void Init(int seed)
		{
			_random = new System.Random(seed);
		}

		/// <summary>
		/// 0 to max - 1.
		/// </summary>
		public static int Next(int max)
		{
			return _random.Next(max);
		}
	}
}
