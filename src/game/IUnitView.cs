using d2;

namespace game
{
	/// <summary>
	/// What a unit tells its view. UnitController is the base view.
	/// </summary>
	public interface IUnitView
	{
		void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude);
		void OnSetState(BaseUnit.STATE state);
		void OnMove(Vector pos, int altitude);
		void OnStop(Vector pos);
		void OnRotate(int rotation, int turretRotation);
		void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount);
		void OnExplode(BaseUnit target, Vector hitPos, int hitHeight);
		void OnDie(ATTACK_TYPE attackType);
		void OnDestroyUnit();
	}
}
