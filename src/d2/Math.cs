namespace d2
{
	/// <summary>
	/// Integer helpers. Rotations are in hundredths of a degree, 0 = +x, 9000 = +y.
	/// </summary>
	public static class Math {

		public static int Abs(int value) {
			return value < 0 ? -value : value;
		}

		public static int Clamp(int value, int min, int max) {
			return value < min ? min : (value > max ? max : value);
		}

		public static int Pow2(int value) {
			return value * value;
		}

		public static double Cos(int rotation) {
			return System.Math.Cos(rotation * System.Math.PI / 18000);
		}

		public static double Sin(int rotation) {
			return System.Math.Sin(rotation * System.Math.PI / 18000);
		}
	}
}
