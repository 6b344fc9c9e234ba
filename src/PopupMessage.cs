using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toast window: Set shows a text on the child "Text", and the window hides itself after a while.
/// </summary>
public class PopupMessage : MonoBehaviour
{
	private const float SHOW_TIME = 2.0f;

	public void Set(string msg)
	{
		gameObject.SetActive(true);
		transform.Find("Text").GetComponent<Text>().text = msg;
		// A new message restarts the timer.
		CancelInvoke("Hide");
		Invoke("Hide", SHOW_TIME);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
