using System.Collections.Generic;

namespace d2
{
	/// <summary>
	/// The d2 world: every unit in creation order, and the ids of the units in collision.
	/// </summary>
	public static class Physics {

		private static List<Unit> _units = new List<Unit>();
		private static HashSet<int> _checkers = new HashSet<int>();

		/// <summary>
		/// Empties the world and the grid.
		/// </summary>
		public static void Init() {
			_units.Clear();
			_checkers.Clear();
			Grid.Init();
		}

		public static void Add(Unit unit) {
			_units.Add(unit);
		}

		public static void AddChecker(int id) {
			_checkers.Add(id);
		}

		public static void RemoveChecker(int id) {
			_checkers.Remove(id);
		}

		/// <summary>
		/// One world step: runs Update of every unit not destroyed, then drops the destroyed ones,
		/// calling OnRemove on each, keeping the order of the rest.
		/// </summary>
		public static void Update() {
			for(int i=0;i<_units.Count;++i) {
				if(_units[i]._destroyed == false) {
					_units[i].Update();
				}
			}

			int kept = 0;
			for(int i=0;i<_units.Count;++i) {
				if(_units[i]._destroyed) {
					_units[i].OnRemove();
				} else {
					_units[kept++] = _units[i];
				}
			}
			_units.RemoveRange(kept, _units.Count - kept);
		}

		/// <summary>
		/// Rotation from one point toward another in [0, 36000); equal points give 0.
		/// </summary>
		public static int LookRotation(Vector from, Vector to) {
			double rad = System.Math.Atan2(to._y - from._y, to._x - from._x);
			int rotation = (int)System.Math.Round(rad * 18000 / System.Math.PI);
			return rotation < 0 ? rotation + 36000 : rotation;
		}
	}
}
