using UnityEngine;
using d2;

namespace game
{
    public class BallisticUnit : BaseUnit {
		
		private const int SOUND_START_FRAME = 50;
		
		private int _halfDist;
		private int _flown;
		private int _lifeFrame;
		
		private bool _immediate;
		
		private Vector _dest = new Vector();
		private BALLISTIC_ANGLE _angle = BALLISTIC_ANGLE.QUARTER;
		
		public BallisticUnit() {
		}
		
		public static BaseUnit Create() {
			return Pool<BallisticUnit>.Instantiate();
		}
		
		/// <summary>
		/// Does not call base.Init. With no physics and zero size, the shell never collides and
		/// only deals splash damage where it lands.
		/// </summary>
		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view) {
			_view = view;
			_props = props;
			_side = side;
			BallisticProps p = (BallisticProps)props;
			
			_dest.Set(p._dest);
			
			_rotation = d2.Physics.LookRotation(pos, _dest);
			Initialize(id, 0x1 << (int)_side, pos, _rotation, 0, 0, false);
			
			_damage = p._damageObj;
			_forward = Vector.CreateByRotation(_rotation, _props._speed);
			int dist = _pos.Distance(_dest);
			// Half the flight distance. Every arc peaks here and returns to the launch altitude at
			// 2 * _halfDist.
			_halfDist = dist / 2;
			
			_flown = 0;
			// Ceiling of dist / speed, so 1000 / 300 gives 4 frames. Needs speed > 0.
			_lifeFrame = (dist / _props._speed) + (dist % _props._speed == 0 ? 0 : 1);

			_altitude = p._firePosHeight;
			
			_immediate = p._immediate;
			_angle = p._angle;
		}

		protected override void OnInitEnd() {
			SetState(STATE.MOVE);
			// Short flights play the sound at launch; longer ones play it when 50 frames remain.
			if(_lifeFrame < SOUND_START_FRAME) {
				_view.OnAttack(0, 0, 0, 0);
			}
		}
		
		protected override void OnMove() {
			if(_state == STATE.DEAD || _state == STATE.DESTROY) {
				return;
			}
			
			if(_immediate == true) {
				Explode();
				return;
			}
			
			if(_lifeFrame == SOUND_START_FRAME) {
				_view.OnAttack(0, 0, 0, 0);
			}
			
			// The shell steps _lifeFrame - 1 times and snaps to _dest on the last frame. The arc
			// below is reached only when dist > speed, so _halfDist is at least 1.
			--_lifeFrame;
			if(_lifeFrame <= 0) {
				Explode();
				return;	
			} 
			
			_pos.Add(_forward);
			_flown += _props._speed;

            // These are parabolas in _flown with peaks at _flown = _halfDist of _halfDist / 4,
            // _halfDist / 2 and _halfDist. For example, _halfDist = 500 gives 125, 250 and 500.
            if (_angle == BALLISTIC_ANGLE.QUARTER) {
                _view.OnMove(_pos, _altitude + (_flown / 2 - _flown * _flown / (4 * _halfDist)));
            } else if(_angle == BALLISTIC_ANGLE.HALF) {
                _view.OnMove(_pos, _altitude + (_flown - _flown * _flown / (2 * _halfDist)));
            } else {
                _view.OnMove(_pos, _altitude + (2 * _flown - _flown * _flown / _halfDist));
            }
        }
        
        private void Explode() {
            if(_state == STATE.DEAD || _state == STATE.DESTROY) {
                return;
            }
          
            // Damage lands on the exact target wherever the stepping stopped. The state guard
            // prevents a second explosion.
            _pos.Set(_dest);
            SplashDamage(_pos, _props._radius, OppLayerMask);
            Die();
        }
		
		protected override void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N) {
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.DEAD);
			OnDie(attackType);
			RemovePhysics();
			
			if(_props._destroyDelayFrame == 0) {
				DestroyUnit();
			}
		}
		
		protected override void DestroyUnit() {
			DestroyBase();
			
			// Releases the props the spawner acquired as well as this unit. Neither may be used
			// after this.
			Pool<BallisticProps>.Destroy((BallisticProps)_props);
			Pool<BallisticUnit>.Destroy(this);
		}
		
	}
}
