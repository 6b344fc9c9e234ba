/*
 * Triggers a tiny camera shake on each left mouse press.
 */
using UnityEngine;

public class CameraShakeTester : MonoBehaviour
{
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			SceneSingleton<CameraShake>.Instance.ShakeTiny();
		}
	}
}
