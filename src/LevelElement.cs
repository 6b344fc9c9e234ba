/*
 * Shows one level button's pin and lock from saved progress, and opens the lobby for that level
 * only when it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class LevelElement : MonoBehaviour 
{
	public Text Level;
	public Image Lock;
	public Image Rating;
	public Image Pin;

	private int elementLevel;
	
	void Start()
	{
		// The label text is also the level number, so with last level 5 an element showing 6 is
		// locked and its clicks are ignored.
		elementLevel = Convert.ToInt32(Level.text);

		int current = GameData.GetCurrentLevel();
		int lastLevel = GameData.GetLastLevel();
		Pin.enabled = current == elementLevel;
		Lock.enabled = elementLevel > lastLevel;
	}

	public void OnClick()
	{
		if (elementLevel <= GameData.GetLastLevel())
		{
			GameData.SetCurrentLevel(elementLevel);
			SceneManager.LoadScene("Lobby");
		}
	}
}
