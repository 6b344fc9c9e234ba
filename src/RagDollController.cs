using UnityEngine;

/// <summary>
/// A dead soldier's ragdoll: thrown from the unit's place, given back to MyPool after a while.
/// </summary>
public class RagDollController : MonoBehaviour
{
	private const float LIFE_TIME = 5.0f;

	public static void Spawn(GameObject obj, int unitId, string ragdoll)
	{
		Transform tr = obj.transform;
		GameObject doll = MyPool.Instantiate(Res.GetPrefab(ragdoll), tr.position, tr.rotation);
		// Each unit id pushes from its own side, as DeadObject does.
		Vector3 forcePos = DiePos.Get(tr.position, unitId);
		foreach (Rigidbody rb in doll.GetComponentsInChildren<Rigidbody>())
			rb.AddExplosionForce(10.0f, forcePos, 0.0f, 15.0f, ForceMode.Impulse);
	}

	private void OnEnable()
	{
		Invoke("Release", LIFE_TIME);
	}

	private void OnDisable()
	{
		CancelInvoke();
	}

	private void Release()
	{
		MyPool.Destroy(gameObject);
	}
}
