/*
 * Draws three red debug lines in the top-left corner: the smoothed frame time and fps, the
 * smoothed fixed-step rate next to the game manager's fps, and an object count string.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	float fixedDeltaTime = 0.0f;
	void Update()
	{
		// This is a moving average: each frame moves the value 10% of the way toward the latest
		// delta.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	void FixedUpdate()
	{
		fixedDeltaTime += (Time.fixedDeltaTime - fixedDeltaTime) * 0.1f;
	}


	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;

		GUIStyle style = new GUIStyle();

		// Each row is 2% of screen height in integer math; with h = 1080 a row is 21 px and the
		// second row starts at y = 22.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
		msec = fixedDeltaTime * 1000.0f;
		fps = 1.0f / fixedDeltaTime;
		rect.y = h * 2 / 100 + 1;
		text = string.Format("(fixed {0:0.} fps / {1:0.} fps)", fps, GameManager.Instance.GetFps());
		GUI.Label(rect, text, style);

		rect.y = (h * 2 / 100 + 1) * 2;
		GUI.Label(rect, GameManager.Instance.DebugGetObjCountString(), style);
	}
}
