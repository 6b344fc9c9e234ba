using System.Collections.Generic;

namespace d2
{
	/// <summary>
	/// One square of the Grid; holds the physics units whose centre lies in it.
	/// </summary>
	public class Cell {

		public List<Unit> _units = new List<Unit>();

		public void Add(Unit unit) {
			_units.Add(unit);
		}

		public void Remove(Unit unit) {
			_units.Remove(unit);
		}
	}
}
