namespace d2
{
	/// <summary>
	/// Side bits as Unit.ProcessCollision reads them: the bit of a side is set when the heading runs
	/// toward a blocker resolved on that side. DOWN: heading +y, UP: -y, RIGHT: -x, LEFT: +x.
	/// </summary>
	public static class DIRECTION {

		public const int DOWN = 1;
		public const int UP = 2;
		public const int RIGHT = 4;
		public const int LEFT = 8;

		/// <summary>
		/// Exact axis headings set one bit only; 9000 gives DOWN, 0 gives LEFT.
		/// </summary>
		public static int GetRotationToFlag(int rotation) {
			int flag = 0;
			if(rotation > 0 && rotation < 18000) {
				flag |= DOWN;
			} else if(rotation > 18000) {
				flag |= UP;
			}

			if(rotation > 9000 && rotation < 27000) {
				flag |= RIGHT;
			} else if(rotation < 9000 || rotation > 27000) {
				flag |= LEFT;
			}
			return flag;
		}
	}
}
