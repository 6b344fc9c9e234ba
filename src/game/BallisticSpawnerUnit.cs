/*
 * Fires shells as separate units. Attack starts a shot once the cooldown has passed, and
 * SpawnBallistic fixes the aim point and enters ATTACK. OnAttack waits _attackStartFrame frames,
 * fills pooled BallisticProps, queues the _props._deploy unit at the fire position and enters
 * COOL.
 */
using UnityEngine;
using d2;

namespace game
{
    public class BallisticSpawnerUnit : BaseUnit {
		
		protected Vector _aimPos = new Vector();
		
		public BallisticSpawnerUnit() {
			
		}
		
		public static BaseUnit Create() {
			return Pool<BallisticSpawnerUnit>.Instantiate();
		}
		
		public override void Init(int id, Vector pos, SIDE side, Props props, IUnitView view) {
			base.Init(id, pos, side, props, view);
		}
		
		protected override void OnInitEnd() {
			SetState(STATE.STOP);
		}
		
		public override void OnStart(STATE startState) {
			SetState(startState);
		}
		
		protected override void Attack() {
			// E.g. a cooldown of 30 with the last shot at frame 100 allows the next one at frame
			// 130.
			if(GameLogic.Frame - _lastAttackFrame < _props._attackCoolFrame ) {
				return;
			}

			SpawnBallistic();
		}
		
		protected void SpawnBallistic() {
			GetFirePos(_firePos);
			
			_view.OnAttack(_rotation, _turretRotation, 0, 0);
			_lastAttackFrame = GameLogic.Frame;
			
			// A miss scatters each axis separately. _aimPos keeps this aim point until the
			// shell is created.
			if(GetAccuracy()) {
				_aimPos.Set(_targetPos);
			} else {
				_aimPos.Set(ApplyScatter(_targetPos._x), ApplyScatter(_targetPos._y));
			}
			
			_lastAttackFrame = GameLogic.Frame;
			
			SetState(STATE.ATTACK);
		}
		
		protected override void OnAttack() {
			_view.OnStop(_pos);
			if(GameLogic.Frame - _lastAttackFrame < _props._attackStartFrame) {
				return;
			}
			
			// An aim point nearer than the fire position's distance marks the shell immediate.
			bool immediate = _firePosDistance > _pos.Distance(_aimPos);
			BallisticProps prop = Pool<BallisticProps>.Instantiate();
			// U_Mortar gets the FULL arc and every other shooter gets HALF; Init copies _aimPos,
			// so the next shot can reuse it.
			prop.Init(_props._deploy, _damage, _props._muzzleVelocity, _props._radius, _props._firePosHeight, _aimPos, immediate, _props._uid == UID.U_Mortar ? BALLISTIC_ANGLE.FULL : BALLISTIC_ANGLE.HALF);
	
			GameLogic.EnqueueCreateUnit(_props._deploy, _side, prop, _firePos);
			
			SetState(STATE.COOL);
		}
		
		protected override void DestroyUnit() {
			DestroyBase();
			
			Pool<BallisticSpawnerUnit>.Destroy(this);
		}
	}
}
