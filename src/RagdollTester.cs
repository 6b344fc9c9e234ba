/*
 * On each left mouse release, spawns a ragdoll on this object, cycling through four ragdoll names
 * in order and passing a random number from 0 to 999.
 */
using UnityEngine;
using System;

public class RagdollTester : MonoBehaviour
{
	private System.Random rand = new System.Random();
	private string[] ragdolls = { "G_RagdollA", "G_RagdollB", "U_RagdollA", "U_RagdollB" };
	private int count = 0;

	private void Awake() {
		Initializer.Awake();
		Initializer.Init();
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			RagDollController.Spawn(gameObject, rand.Next(0, 1000), ragdolls[count]);
			count = (count + 1) % ragdolls.Length;
		}
	}
}
