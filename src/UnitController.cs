using UnityEngine;
using d2;
using game;

/// <summary>
/// The base view of a unit: follows the unit's position and rotation, and gives itself back to
/// MyPool when the unit is destroyed.
/// </summary>
public class UnitController : MonoBehaviour, IUnitView
{
	// Name of the ragdoll prefab spawned on death; empty for none.
	public string _ragdoll;

	protected BaseUnit _unit;
	protected Renderer[] _renderers;

	protected void SetAllRenderers()
	{
		_renderers = GetComponentsInChildren<Renderer>(true);
	}

	protected void Show()
	{
		SetRenderers(true);
	}

	protected void Hide()
	{
		SetRenderers(false);
	}

	private void SetRenderers(bool visible)
	{
		if (_renderers == null) return;
		foreach (Renderer r in _renderers)
			r.enabled = visible;
	}

	public virtual void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude)
	{
		_unit = unit;
		transform.position = Util.ToVector3(pos, altitude);
		transform.rotation = Util.ToQuaternion(rotation);
		Show();
	}

	public virtual void OnSetState(BaseUnit.STATE state)
	{
	}

	public virtual void OnMove(Vector pos, int altitude)
	{
		transform.position = Util.ToVector3(pos, altitude);
	}

	public virtual void OnStop(Vector pos)
	{
		transform.position = Util.ToVector3(pos);
	}

	public virtual void OnRotate(int rotation, int turretRotation)
	{
		transform.rotation = Util.ToQuaternion(rotation);
	}

	public virtual void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
	{
		transform.rotation = Util.ToQuaternion(rotation);
	}

	public virtual void OnExplode(BaseUnit target, Vector hitPos, int hitHeight)
	{
	}

	public virtual void OnDie(ATTACK_TYPE attackType)
	{
	}

	public virtual void OnDestroyUnit()
	{
		MyPool.Destroy(gameObject);
	}
}
