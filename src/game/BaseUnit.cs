using System.Collections.Generic;
using d2;

namespace game
{
	/// <summary>
	/// A fighting unit of the simulation. It stands in STOP until started, then follows its start
	/// state: MOVE walks toward the nearest enemy, STOP_ONLY holds; both attack the nearest enemy
	/// between _minRange and _maxRange. ATTACK fires a burst, COOL waits, then the start state again.
	/// </summary>
	public class BaseUnit : d2.Unit, System.IDisposable {

		public enum STATE { STOP, STOP_ONLY, MOVE, MOVE_FORCE, MOVE_ATTACK, MOVE_TARGET, ATTACK, COOL, DEAD, DESTROY }

		protected IUnitView _view;
		protected Props _props;
		protected SIDE _side;
		protected Damage _damage;
		protected Vector _forward = new Vector();
		protected int _altitude;
		protected int _hp;

		protected STATE _state;
		// The last of STOP..MOVE_TARGET set; COOL returns to it.
		protected STATE _startState;
		// Frame of the attack start, the last shot of a burst, or the death.
		protected int _lastAttackFrame;
		protected int _fireCount;
		protected BaseUnit _target;

		protected Vector _firePos = new Vector();
		protected Vector _targetPos = new Vector();
		protected int _turretRotation;
		protected int _firePosDistance;

		public UID Uid { get { return _props._uid; } }
		public int Id { get { return _id; } }
		public SIDE Side { get { return _side; } }
		public UNIT_TYPE Type { get { return _props._type; } }
		public ATTACK_TYPE AttackType { get { return _props._attackType; } }
		public int MultiFireSize { get { return _props._multiFireSize; } }

		protected int OppLayerMask { get { return 1 << (1 - (int)_side); } }

		public static int GetRotationBySide(SIDE side) {
			return side == SIDE.DOWN ? 9000 : 27000;
		}

		public virtual void Init(int id, Vector pos, SIDE side, Props props, IUnitView view) {
			_view = view;
			_props = props;
			_side = side;
			_hp = props._hp;
			_weight = props._weight;
			_damage = Damage.GetDamageObj(props);
			_altitude = 0;
			_rotation = GetRotationBySide(side);
			_turretRotation = _rotation;
			_firePosDistance = new Vector(props._firePosX, props._firePosY).Distance(new Vector());
			_lastAttackFrame = 0;

			Initialize(id, 1 << (int)side, pos, _rotation, props._width, props._width, props._physics);
		}

		/// <summary>
		/// The step after Init: shows the unit, then lets the class pick its first state.
		/// </summary>
		public void PostInit() {
			_view.OnInit(this, _pos, _rotation, _altitude);
			OnInitEnd();
		}

		protected virtual void OnInitEnd() {
			SetState(STATE.STOP);
		}

		public virtual void OnStart(STATE startState) {
			SetState(startState);
		}

		protected void SetState(STATE state) {
			_state = state;
			if(state < STATE.ATTACK) {
				_startState = state;
			}
			_view.OnSetState(state);
		}

		public override void Update() {
			switch(_state) {
				case STATE.STOP:
				case STATE.DESTROY:
					break;
				case STATE.ATTACK:
					OnAttack();
					break;
				case STATE.COOL:
					if(GameLogic.Frame - _lastAttackFrame >= _props._attackCoolFrame) {
						SetState(_startState);
					}
					break;
				case STATE.DEAD:
					if(GameLogic.Frame - _lastAttackFrame >= _props._destroyDelayFrame) {
						DestroyUnit();
					}
					break;
				default:
					OnMove();
					break;
			}
		}

		/// <summary>
		/// Picks the nearest enemy in range and aims at it, attacking once aimed; with none in
		/// range a moving unit turns and drives toward the nearest enemy.
		/// </summary>
		protected virtual void OnMove() {
			BaseUnit nearest = null;
			_target = null;
			int minPow2 = Math.Pow2(_props._minRange);
			int maxPow2 = Math.Pow2(_props._maxRange);
			foreach(BaseUnit unit in GameLogic.GetUnitList((SIDE)(1 - (int)_side))) {
				unit._distancePow2 = _pos.DistancePow2(unit._pos);
				if(nearest == null || CompareDistancePow2(unit, nearest) < 0) {
					nearest = unit;
				}
				if(unit._distancePow2 >= minPow2 && unit._distancePow2 <= maxPow2
					&& (_target == null || CompareDistancePow2(unit, _target) < 0)) {
					_target = unit;
				}
			}

			if(nearest == null) {
				return;
			}

			int look;
			if(_target != null || _state == STATE.STOP_ONLY) {
				_view.OnStop(_pos);
				if(_target == null) {
					return;
				}
				look = Physics.LookRotation(_pos, _target._pos);
				if(_props._turret) {
					Turn(ref _turretRotation, look);
				} else {
					Turn(ref _rotation, look);
					_turretRotation = _rotation;
				}
				_view.OnRotate(_rotation, _turretRotation);
				if(_turretRotation == look) {
					_targetPos.Set(_target._pos);
					Attack();
				}
				return;
			}

			look = Physics.LookRotation(_pos, nearest._pos);
			Turn(ref _rotation, look);
			if(_props._turret) {
				Turn(ref _turretRotation, look);
			} else {
				_turretRotation = _rotation;
			}
			_view.OnRotate(_rotation, _turretRotation);

			_forward.SetByRotation(_rotation, _props._speed);
			Move(_forward);
			if(_collided.Count > 0) {
				// Blocked ahead by a heavier unit: step sideways, away from its centre.
				Vector toBlocker = new Vector().SetByDiff(_collided[0]._pos, _pos);
				_forward.SetByRotation(_rotation + (toBlocker.CheckLeft(_forward) ? -9000 : 9000), _props._speed);
				Move(_forward);
			}
			_view.OnMove(_pos, _altitude);
		}

		/// <summary>
		/// Turns rotation toward look the short way, by at most _rotateSpeed.
		/// </summary>
		private void Turn(ref int rotation, int look) {
			int diff = look - rotation;
			if(diff > 18000) {
				diff -= 36000;
			} else if(diff < -18000) {
				diff += 36000;
			}
			Rotate(ref rotation, Math.Clamp(diff, -_props._rotateSpeed, _props._rotateSpeed));
		}

		protected virtual void Attack() {
			_fireCount = 0;
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.ATTACK);
		}

		/// <summary>
		/// Shot n of the burst leaves _attackStartFrame + n * _multiFireCoolFrame frames after the
		/// attack started. A target that died ends the burst.
		/// </summary>
		protected virtual void OnAttack() {
			_view.OnStop(_pos);
			if(_target._state >= STATE.DEAD) {
				SetState(_startState);
				return;
			}
			if(GameLogic.Frame - _lastAttackFrame < _props._attackStartFrame + _fireCount * _props._multiFireCoolFrame) {
				return;
			}

			GetFirePos(_firePos);
			_view.OnAttack(_rotation, _turretRotation, 0, _fireCount);

			_targetPos.Set(_target._pos);
			if(GetAccuracy() == false) {
				_targetPos.Set(ApplyScatter(_targetPos._x), ApplyScatter(_targetPos._y));
			}
			// The shell owns the pooled props and releases them when destroyed.
			BallisticProps prop = Pool<BallisticProps>.Instantiate();
			prop.Init(_props._deploy, _damage, _props._muzzleVelocity, _props._radius, _props._firePosHeight, _targetPos, false);
			GameLogic.EnqueueCreateUnit(_props._deploy, _side, prop, _firePos);

			if(++_fireCount >= _props._multiFireSize) {
				_lastAttackFrame = GameLogic.Frame;
				SetState(STATE.COOL);
			}
		}

		/// <summary>
		/// The fire position: _firePosY ahead along the turret, _firePosX to its right.
		/// </summary>
		protected void GetFirePos(Vector firePos) {
			firePos.SetByRotation(_turretRotation, _props._firePosY, _pos);
			firePos.Add(Vector.CreateByRotation(_turretRotation - 9000, _props._firePosX));
		}

		protected bool GetAccuracy() {
			return Rand.Next(100) < _props._accuracy;
		}

		protected int ApplyScatter(int value) {
			return value + Rand.Next(_props._scatter * 2 + 1) - _props._scatter;
		}

		/// <summary>
		/// Hits every live unit of layerMask whose centre lies within radius of pos.
		/// </summary>
		protected void SplashDamage(Vector pos, int radius, int layerMask) {
			for(int side=0;side<2;++side) {
				if((layerMask & (1 << side)) == 0) {
					continue;
				}
				// Backward, because a unit that dies leaves the list.
				List<BaseUnit> units = GameLogic.GetUnitList((SIDE)side);
				for(int i=units.Count - 1;i>=0;--i) {
					if(pos.CheckInRangePow2(units[i]._pos, Math.Pow2(radius))) {
						Hit(units[i]);
					}
				}
			}
		}

		/// <summary>
		/// Takes this unit's damage off the target's hp; at 0 the target dies.
		/// </summary>
		protected void Hit(BaseUnit target) {
			bool critical;
			target._hp -= _damage.Calc(target, out critical);
			if(target._hp <= 0 && target._state < STATE.DEAD) {
				target.Die(_damage.AttackType);
			}
		}

		/// <summary>
		/// Leaves physics and the side counts (ON_DIE, units only), then waits _destroyDelayFrame.
		/// </summary>
		protected virtual void Die(ATTACK_TYPE attackType = ATTACK_TYPE.N) {
			_lastAttackFrame = GameLogic.Frame;
			SetState(STATE.DEAD);
			OnDie(attackType);
			RemovePhysics();
			if(Uid.Check()) {
				GameLogic.SendMessage(MESSAGE_TYPE.ON_DIE, new int[] { _id, (int)_side });
			}
			if(_props._destroyDelayFrame == 0) {
				DestroyUnit();
			}
		}

		protected virtual void OnDie(ATTACK_TYPE attackType) {
			_view.OnDie(attackType);
		}

		protected virtual void DestroyUnit() {
			DestroyBase();
			Pool<BaseUnit>.Destroy(this);
		}

		/// <summary>
		/// Releases the view; the world drops the unit at the end of its step.
		/// </summary>
		protected void DestroyBase() {
			SetState(STATE.DESTROY);
			_view.OnDestroyUnit();
			Destroy();
		}

		/// <summary>
		/// Drops the references a pooled instance must not carry into its next Init.
		/// </summary>
		public void Dispose() {
			_view = null;
			_props = null;
			_damage = null;
			_target = null;
		}
	}
}
