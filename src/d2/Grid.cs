using System.Collections.Generic;

namespace d2
{
	/// <summary>
	/// Cells of SIZE over the field x ±2600, y ±4000. SIZE is above every unit's width, so units
	/// that touch lie in the same or neighbouring cells. Positions outside use the edge cells.
	/// </summary>
	public static class Grid {

		public const int SIZE = 500;

		private const int COLS = 5200 / SIZE + 1;
		private const int ROWS = 8000 / SIZE + 1;

		private static Cell[] _cells;

		static Grid() {
			Init();
		}

		public static void Init() {
			_cells = new Cell[COLS * ROWS];
			for(int i=0;i<_cells.Length;++i) {
				_cells[i] = new Cell();
			}
		}

		public static Cell GetCell(Vector pos) {
			return _cells[Row(pos._y) * COLS + Col(pos._x)];
		}

		/// <summary>
		/// Fills cells with the cell of pos and its neighbours, row by row.
		/// </summary>
		public static void GetCellList(Vector pos, List<Cell> cells) {
			cells.Clear();
			int col = Col(pos._x);
			int row = Row(pos._y);
			for(int r=System.Math.Max(row - 1, 0);r<=System.Math.Min(row + 1, ROWS - 1);++r) {
				for(int c=System.Math.Max(col - 1, 0);c<=System.Math.Min(col + 1, COLS - 1);++c) {
					cells.Add(_cells[r * COLS + c]);
				}
			}
		}

		private static int Col(int x) {
			return Math.Clamp((x + 2600) / SIZE, 0, COLS - 1);
		}

		private static int Row(int y) {
			return Math.Clamp((y + 4000) / SIZE, 0, ROWS - 1);
		}
	}
}
