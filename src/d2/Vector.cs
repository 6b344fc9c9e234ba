/*
 * Mutable integer 2D vector for positions and offsets: Add, Set and SetByRotation change the
 * instance in place, while + and - and CreateByRotation return new ones. Range checks use squared
 * distances, so only Distance takes a square root. Equal compares components; == is not overloaded
 * and compares references.
 */
using System;

namespace d2
{
    public class Vector  {
		
        public int _x;
		public int _y;

        public Vector() {
			_x = 0;
			_y = 0;
        }

        public Vector(int x100, int y100) {
			_x = x100;
			_y = y100;
        }

        public Vector(Vector rhs) {
			_x = rhs._x;
			_y = rhs._y;
        }

		/// <summary>
		/// Offset of the given magnitude from Math.Cos and Math.Sin of rotation, each product
		/// passed to Convert.ToInt32; the overload with pos adds the offset to it.
		/// </summary>
		public static Vector CreateByRotation(int rotation, int magnitude) {
			return new Vector(
				Convert.ToInt32(Math.Cos(rotation) * magnitude), 
				Convert.ToInt32(Math.Sin(rotation) * magnitude)
			);
		}
		
		public static Vector CreateByRotation(int rotation, int magnitude, Vector pos) {
			return new Vector(
				pos._x + Convert.ToInt32(Math.Cos(rotation) * magnitude), 
				pos._y + Convert.ToInt32(Math.Sin(rotation) * magnitude)
			);
		}
		
		public void Add(Vector rhs) {
			_x += rhs._x;
			_y += rhs._y;
		}
		
		public void Set(Vector rhs) {
			_x = rhs._x;
			_y = rhs._y;
		}
		
		public void Set(int x, int y) {
			_x = x;
			_y = y;
		}
		
		public void SetByRotation(int rotation, int magnitude) {
			_x = Convert.ToInt32(Math.Cos(rotation) * magnitude);
			_y = Convert.ToInt32(Math.Sin(rotation) * magnitude);
		}
		
		public void SetByRotation(int rotation, int magnitude, Vector pos) {
			_x = pos._x + Convert.ToInt32(Math.Cos(rotation) * magnitude);
			_y = pos._y + Convert.ToInt32(Math.Sin(rotation) * magnitude);
		}
		
		/// <summary>
		/// Returns this, so v1 - v2 can be used in the same expression without a new allocation.
		/// </summary>
		public Vector SetByDiff(Vector v1, Vector v2) {
			_x = v1._x - v2._x;
			_y = v1._y - v2._y;
			return this;
		}
		
		public bool CheckInRangePow2(Vector rhs, int maxRangePow2) {
			return (DistancePow2(rhs) <= maxRangePow2);
		}
		
		public bool CheckBetweenRangePow2(Vector rhs, int minRangePow2, int maxRangePow2) {
			int dist = DistancePow2(rhs);
			return  (dist <= maxRangePow2 && dist >= minRangePow2);
		}
		
		/// <summary>
		/// E.g. (0,0) to (3,4) gives 25, so CheckInRangePow2 with 25 is true and with 24 false.
		/// </summary>
		public int DistancePow2(Vector rhs) {
			return Math.Pow2(_x - rhs._x) + Math.Pow2(_y - rhs._y);
		}
		
		public int Distance(Vector rhs) {
			// Convert.ToInt32 rounds the double square root to nearest; (0,0) to (1,1) gives 1.
			return Convert.ToInt32(System.Math.Sqrt(Math.Pow2(_x - rhs._x) + Math.Pow2(_y - rhs._y)));
		}
		
		public static Vector operator+(Vector v1, Vector v2) {
			return new Vector(v1._x + v2._x, v1._y + v2._y);
		}
		
		public static Vector operator-(Vector v1, Vector v2) {
			return new Vector(v1._x - v2._x, v1._y - v2._y);
		}
		
		/// <summary>
		/// Inclusive on all four edges.
		/// </summary>
		public bool Between(Vector minPos, Vector maxPos) {
			return (_x >= minPos._x && _y >= minPos._y && _x <= maxPos._x && _y <= maxPos._y);
		}

		/// <summary>
		/// True when the dot product is positive, e.g. (1,0) with (1,1) gives 1; perpendicular
		/// vectors give 0 and false.
		/// </summary>
		public bool CheckBehind(Vector rhs) {
			return (_x * rhs._x + _y * rhs._y > 0);
		}
		
		/// <summary>
		/// E.g. this (0,1) with rhs (1,0) gives 1 and true, while (1,0) with (0,1) gives -1 and
		/// false.
		/// </summary>
		public bool CheckLeft(Vector rhs) {
			return (_x * -rhs._y + _y * rhs._x > 0);
		}
		
		public bool Equal(Vector rhs) {
			return _x == rhs._x && _y == rhs._y;
		}
		
		public override string ToString() {
			return Convert.ToString(_x) + "," + Convert.ToString(_y);
        }
    }
}
