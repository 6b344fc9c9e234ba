/*
 * Starts the Rebounder on the assigned object whenever the left mouse button is pressed.
 */
using UnityEngine;

public class ReboundTester : MonoBehaviour {
	public GameObject obj;
	void Start () {
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			obj.GetComponent<Rebounder>().StartRebound();
		}
	}
}
