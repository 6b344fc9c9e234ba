/*
 * Hides its own game object when Close is called; Start does nothing.
 */
using UnityEngine;

public class NoAdPopup : MonoBehaviour
{
	void Start()
	{
	}

	public void Close()
	{
		this.gameObject.SetActive(false);
	}
};
