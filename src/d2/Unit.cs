/*
 * Gives each game object an integer position, box size and rotation and, when physics is on, an
 * AABB kept in a grid cell so nearby units can be pushed apart. Initialize resolves any starting
 * overlap before the unit is put in a cell. Move then shifts the position, resolves collisions,
 * and clamps and rebins through PostMove. Neighbours no heavier than the mover are collected
 * during the scan and each is shoved clear afterwards through AdjustPosition. The scratch lists
 * _cells, _collided and _moved are static, so every Unit shares them and each pass clears or
 * refills them first.
 */
using System;
using System.Collections.Generic;

namespace d2
{
    /// <summary>
    /// Equality and hashing go by _id alone, so two instances with the same id are equal in
    /// collections.
    /// </summary>
    public class Unit : IEquatable<Unit>   {
	
        public int _id;
		public int _layerMask;
		public Vector _pos;
		public int _width;
		public int _height;
		public int _rotation;
		public int _distancePow2;
		public bool _destroyed;
		
		public bool _physics;
		public int _weight;

		/// <summary>
		/// Null for non-physics units, so SetAABB and Move need _physics to have been true at
		/// Initialize.
		/// </summary>
		public AABB _aabb;

        private Cell _cell;
		
		private const int SLIDE = 2;
		
		private static List<Cell> _cells = new List<Cell>();
		
		/// <summary>
		/// _collided holds units hit on a side the rotation faces (overlapped units during
		/// ProcessInitOverlap); _moved holds neighbours no heavier than the mover, shoved after the
		/// scan.
		/// </summary>
		protected static List<Unit> _collided = new List<Unit>();
		protected static List<Unit> _moved = new List<Unit>();

		public Unit() {
			
		}

		public Cell getCell() {
			return _cell;
		}

		public void Initialize(int id, int layerMask, Vector pos,  int rotation, int width, int height, bool physics) {
			_id = id;
			_layerMask = layerMask;
			// Copied so later changes to the caller's vector do not move this unit.
			this._pos = new Vector(pos);
			_rotation = rotation;
			_width = width;
			_height = height;
			_physics = physics;
			
			if(_physics) {
				_aabb = new AABB();
        		_aabb.Init(_width, _height);

				// The box must be placed before the overlap checks; ProcessInitOverlap may move
				// _pos, so the second SetAABB brings the box to the final spot.
				SetAABB();
				ProcessInitOverlap();
				SetAABB();
	
				// The unit joins a cell only after overlap resolution, so the cell matches the
				// settled position.
				_cell = Grid.GetCell(this._pos);
				_cell.Add(this);
				
				Physics.AddChecker(_id);
			} else {
				_aabb = null;
			}
			
			Physics.Add(this);
			
			_destroyed = false;
		}
		
		public void RemovePhysics() {
			if(_physics) {
				// A second call does nothing because _physics is now false; _aabb is kept.
				_cell.Remove(this);
				_physics = false;
				Physics.RemoveChecker(_id);
			}
		}

        public void Destroy() {
            _destroyed = true;
        }

		public virtual void OnRemove() {
		}
	
		/// <summary>
		/// Expects a physics unit, because collision uses _aabb and _cell. The order matters:
		/// move the box along, resolve against other units, then clamp and rebin.
		/// </summary>
		public void Move(Vector rhs) {
			_pos.Add(rhs);
			SetAABB();
			
			ProcessCollision();
			PostMove();
		}
		
		protected void PostMove() {
			// Clamping after collision keeps pushes from leaving the bounds: x in -2600..2600, y
			// in -4000..4000.
			_pos._x = Math.Clamp(_pos._x, -2600, 2600);
			_pos._y = Math.Clamp(_pos._y, -4000, 4000);

			SetAABB();
			
			// The unit is moved between cell lists only when it crosses into a different cell.
			Cell cell = Grid.GetCell(_pos);
			if(_cell.Equals(cell) == false) {
				_cell.Remove(this);
				
				_cell = cell;
				_cell.Add(this);
			}
		}
		
		public void Rotate(int deg100) {
			Rotate(ref _rotation, deg100);
		}
		
		/// <summary>
		/// A single correction keeps the result in 0..35999 when the step is under 36000 in
		/// magnitude, e.g. 35900 + 200 gives 100 and 100 - 300 gives 35800.
		/// </summary>
		public static void Rotate(ref int rotation, int deg100) {
			rotation = rotation + deg100;
			if(rotation < 0) {
				rotation = rotation + 360 * 100;
			} else if (rotation >= 360 * 100) {
				rotation = rotation - 360 * 100;
			}
		}

		public void SetAABB() {
			_aabb.Set(_pos);
		}

		public virtual void Update() {
		}

		public static int CompareDistancePow2(Unit x, Unit y) {
			// Sorts ascending by squared distance; equal distances fall back to _id order.
			int compare = x._distancePow2 - y._distancePow2;
			return compare == 0 ? x._id - y._id : compare;
		}

		public override bool Equals(object obj) {
			if(obj == null) {
				return false;
			}

			var unit = obj as Unit;
			if(unit == null) {
				return false;
			}

			return Equals(unit);
		}

		public bool Equals(Unit rhs) {
			if(rhs == null) {
				return false;
			}
			
			return this._id == rhs._id;
		}

		public override int GetHashCode () {
			return this._id;
		}
		
		private void ProcessInitOverlap() {
			Grid.GetCellList(_pos, _cells);

			// At most five passes; each pass recomputes the blocked sides, so a shove onto another
			// unit can be corrected, but overlap may remain after the fifth.
			for(int i=0;i<5;++i) {
				_collided.Clear();
				
				// Bits for the sides where overlapping units sit, taken from the larger axis of
				// the centre offset; e.g. offset (3, -10) sets DOWN.
				int direction = 0;
				for(int k=0;k<_cells.Count;++k) {
					foreach (Unit unit in _cells[k]._units) {
						if(unit == this || _aabb.CheckOverlap(unit._aabb) == false) {
							continue;
						}
				
						int width = _pos._x - unit._pos._x;
						int height = _pos._y - unit._pos._y;
						
						if(Math.Abs(height) > Math.Abs(width)) {
							if(height > 0) {
								direction |= DIRECTION.UP;
							} else {
								direction |= DIRECTION.DOWN;
							}
						} else {
							if(width > 0) {
								direction |= DIRECTION.RIGHT;
							} else {
								direction |= DIRECTION.LEFT;
							}
						}

						_collided.Add(unit);
					}
				}

				int slide = 0;
				// Blocked on both sides of one axis, the unit slides along the other: with up and
				// down blocked, x > 0 picks slide 4 (lower x), else slide 8, so it moves toward x
				// = 0. Unlisted combinations leave slide 0, which separates along each unit's own
				// major axis.
				switch(direction) {
					case 0: return;
					case 3: slide = _pos._x > 0 ? 4 : 8; break; // DOWN | UP
					case 7: slide = 8; break; // DOWN | UP | RIGHT
					case 11: slide = 4; break; // DOWN | UP | LEFT
					case 12: slide = _pos._y > 0 ? 2 : 1; break; // RIGHT | LEFT
					case 13: slide = 2; break; // RIGHT | LEFT | DOWN
					case 14: slide = 1; break; // RIGHT | LEFT | UP
					case 15: slide = _pos._y > 0 ? 2 : 1; break; // DOWN | UP | RIGHT | LEFT
				}
				
				foreach (Unit unit in _collided) {
					// Max and Min only push away from the other unit, so with several units the
					// strongest push wins.
					if(slide == 0) {
						int width = _pos._x - unit._pos._x;
						int height = _pos._y - unit._pos._y;

						if(Math.Abs(height) > Math.Abs(width)) {
							if(height > 0) {
								_pos._y = System.Math.Max(unit._pos._y + _height / 2 + unit._height / 2, _pos._y);
							} else {
								_pos._y = System.Math.Min(unit._pos._y - _height / 2 - unit._height / 2, _pos._y);
							}
						} else {
							if(width > 0) {
								_pos._x = System.Math.Max(unit._pos._x + _width / 2 + unit._width / 2, _pos._x);
							} else {
								_pos._x = System.Math.Min(unit._pos._x - _width / 2 - unit._width / 2, _pos._x);
							}
						}
					} else if(slide == 1) {
						// Slides 1 and 2 raise or lower y past the unit's edge, 8 and 4 do the
						// same for x; e.g. _height 20 and a neighbour of height 40 at y 100 make
						// slide 1 give y of at least 130.
						_pos._y = System.Math.Max(unit._pos._y + _height / 2 + unit._height / 2, _pos._y);
					} else if(slide == 2) {
						_pos._y = System.Math.Min(unit._pos._y - _height / 2 - unit._height / 2, _pos._y);
					} else if(slide == 8) {
						_pos._x = System.Math.Max(unit._pos._x + _width / 2 + unit._width / 2, _pos._x);
					} else if(slide == 4) {
						_pos._x = System.Math.Min(unit._pos._x - _width / 2 - unit._width / 2, _pos._x);
					}
				}
				
				SetAABB();
			}
		}
		
		/// <summary>
		/// Each colliding neighbour either goes into _moved or pushes this unit out along the
		/// larger axis of the centre offset. The box is not refreshed inside the loop, so every
		/// test uses the box set before the call.
		/// </summary>
		protected void ProcessCollision() {
			Grid.GetCellList(_pos, _cells);

			int direction = DIRECTION.GetRotationToFlag(_rotation);
			
			_collided.Clear();
			_moved.Clear();
			
			for(int i=0;i<_cells.Count;++i) {
				foreach (Unit unit in _cells[i]._units) {
					if(unit == this || _aabb.CheckCollision(unit._aabb) == false) {
						continue;
					}

					// Ties go to the mover: a neighbour of equal weight is shoved, not this unit.
					if(_weight >= unit._weight) {
						_moved.Add(unit);
						continue;
					}
					
					int width = _pos._x - unit._pos._x;
					int height = _pos._y - unit._pos._y;
					
					if(Math.Abs(height) > Math.Abs(width)) {
						if(height > 0) { // UP
							_pos._y = System.Math.Max(unit._pos._y + _height / 2 + unit._height / 2, _pos._y);
							if((direction & DIRECTION.UP) != 0) {
								_collided.Add(unit);
							}
						} else { // DOWN
							_pos._y = System.Math.Min(unit._pos._y - _height / 2 - unit._height / 2, _pos._y);
							if((direction & DIRECTION.DOWN) != 0) {
								_collided.Add(unit);
							}
						}
					} else {
						if(width > 0) { // RIGHT
							_pos._x = System.Math.Max(unit._pos._x + _width / 2 + unit._width / 2, _pos._x);
							if((direction & DIRECTION.RIGHT) != 0) {
								_collided.Add(unit);
							}
						} else { // LEFT
							_pos._x = System.Math.Min(unit._pos._x - _width / 2 - unit._width / 2, _pos._x);
							if((direction & DIRECTION.LEFT) != 0) {
								_collided.Add(unit);
							}
						}
					}
				}
			}

			// AdjustPosition refills the shared _cells, so this runs only after the cell loop has
			// finished.
			for(int i=0;i<_moved.Count;++i) {
				_moved[i].AdjustPosition();
			}
		}

		public void AdjustPosition() {
			ProcessOverlap();
			PostMove();
		}
		
		/// <summary>
		/// Unlike the other passes, this sets the position to exactly touching and adds a SLIDE
		/// nudge on the other axis away from the neighbour's centre; e.g. offset (5, 30) snaps y
		/// above the neighbour and adds 2 to x.
		/// </summary>
		protected void ProcessOverlap() {
			Grid.GetCellList(_pos, _cells);
			
			for(int i=0;i<_cells.Count;++i) {
				foreach (Unit unit in _cells[i]._units) {
					if(unit == this || _aabb.CheckOverlap(unit._aabb) == false) {
						continue;
					}
	
					int width = _pos._x - unit._pos._x;
					int height = _pos._y - unit._pos._y;
					
					if(Math.Abs(height) > Math.Abs(width)) {
						if(height > 0) {
							_pos._y = unit._pos._y + _height / 2 + unit._height / 2;
						} else {
							_pos._y = unit._pos._y - _height / 2 - unit._height / 2;
						}
						_pos._x += width > 0 ? SLIDE : -SLIDE;
					} else {
						if(width > 0) {
							_pos._x = unit._pos._x + _width / 2 + unit._width / 2;
						} else {
							_pos._x = unit._pos._x - _width / 2 - unit._width / 2;
						}
						_pos._y += height > 0 ? SLIDE : -SLIDE;
					}
				}
			}
		}
    }
}
