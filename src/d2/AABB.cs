namespace d2
{
	/// <summary>
	/// An axis-aligned box centred on a unit. Edges sit at pos ± size / 2, the same halves the
	/// flush positions in Unit use.
	/// </summary>
	public class AABB {

		private int _halfWidth;
		private int _halfHeight;

		private int _minX;
		private int _minY;
		private int _maxX;
		private int _maxY;

		public void Init(int width, int height) {
			_halfWidth = width / 2;
			_halfHeight = height / 2;
		}

		public void Set(Vector pos) {
			_minX = pos._x - _halfWidth;
			_maxX = pos._x + _halfWidth;
			_minY = pos._y - _halfHeight;
			_maxY = pos._y + _halfHeight;
		}

		/// <summary>
		/// Boxes that only touch do not overlap.
		/// </summary>
		public bool CheckOverlap(AABB rhs) {
			return _minX < rhs._maxX && _maxX > rhs._minX && _minY < rhs._maxY && _maxY > rhs._minY;
		}

		/// <summary>
		/// Touching counts, so a unit left flush against a blocker still meets it on its next move.
		/// </summary>
		public bool CheckCollision(AABB rhs) {
			return _minX <= rhs._maxX && _maxX >= rhs._minX && _minY <= rhs._maxY && _maxY >= rhs._minY;
		}
	}
}
