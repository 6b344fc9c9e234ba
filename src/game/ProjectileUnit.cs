using System.Collections.Generic;
using d2;

namespace game
{
	/// <summary>
	/// A straight shell (GunProjectile, CannonProjectile, RocketProjectile). It flies from the fire
	/// position toward its aim point and hits the first enemy physics unit it reaches, or lands at
	/// the point without damage.
	/// </summary>
	public class ProjectileUnit : BaseUnit {

		// The longest hit-test step, below half of the narrowest unit, so no unit is flown over.
		private const int STEP = 25;

		private static List<Cell> _hitCells = new List<Cell>();

		private Vector _start = new Vector();
		private Vector _dest = new Vector();
		private int _dist;
		private int _flown;

		public static BaseUnit Create() {
			return Pool<ProjectileUnit>.Instantiate();
		}

		/// <summary>
		/// Does not call base.Init: no physics, and a point box for the hit tests.
		/// </summary>
		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view) {
			_view = view;
			_props = props;
			_side = side;
			BallisticProps p = (BallisticProps)props;

			_dest.Set(p._dest);
			_rotation = d2.Physics.LookRotation(pos, _dest);
			Initialize(id, 0x1 << (int)_side, pos, _rotation, 0, 0, false);
			_start.Set(pos);
			_dist = _pos.Distance(_dest);
			_flown = 0;

			_damage = p._damageObj;
			_altitude = p._firePosHeight;
			_aabb = new AABB();
			_aabb.Init(0, 0);
		}

		protected override void OnInitEnd() {
			SetState(STATE.MOVE);
		}

		/// <summary>
		/// Flies _speed a frame in steps of at most STEP, each set from the start so that rounding
		/// does not add up; the last step ends on the aim point.
		/// </summary>
		protected override void OnMove() {
			for(int left = _props._speed; left > 0; left -= STEP) {
				_flown = System.Math.Min(_flown + System.Math.Min(left, STEP), _dist);
				_pos.SetByRotation(_rotation, _flown, _start);
				if(_flown == _dist) {
					_pos.Set(_dest);
				}
				SetAABB();

				BaseUnit target = FindHit();
				if(target != null || _flown == _dist) {
					Explode(target);
					return;
				}
			}
			_view.OnMove(_pos, _altitude);
		}

		private BaseUnit FindHit() {
			Grid.GetCellList(_pos, _hitCells);
			foreach(Cell cell in _hitCells) {
				foreach(Unit unit in cell._units) {
					if((unit._layerMask & OppLayerMask) != 0 && _aabb.CheckCollision(unit._aabb)) {
						return (BaseUnit)unit;
					}
				}
			}
			return null;
		}

		private void Explode(BaseUnit target) {
			if(target != null) {
				Hit(target);
			}
			_view.OnExplode(target, _pos, _altitude);
			Die();
		}

		protected override void DestroyUnit() {
			DestroyBase();

			Pool<BallisticProps>.Destroy((BallisticProps)_props);
			Pool<ProjectileUnit>.Destroy(this);
		}
	}
}
