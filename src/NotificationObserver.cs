/*
 * Lets a GameObject subscribe to notifications set up in the Inspector. Awake registers a relay
 * with the scene's NotificationCenter for the configured message or sender. The relay forwards
 * each notification as OnNotification to the components on this GameObject, and OnDestroy
 * unregisters it.
 */
using UnityEngine;

public class NotificationObserver : MonoBehaviour {
	public string message;
	public GameObject sender;

	void Awake() {
		if (string.IsNullOrEmpty(message) && sender == null) {
			Debug.LogWarning(gameObject.name + ": NotificationObserver requires message or sender");
			return;
		} else if (NotificationCenter.Instance == null) {
			Debug.LogWarning(gameObject.name + ": NotificationObserver requires NotificationCenter");
			return;
		}

		NotificationCenter.Instance.AddObserver(Internal_OnNotification, message, sender);
	}

	void OnDestroy() {
		if (NotificationCenter.Instance != null) {
			NotificationCenter.Instance.RemoveObserver(Internal_OnNotification);
		}
	}
	
	void Internal_OnNotification(Notification notification) {
		// DontRequireReceiver means no error is raised when no component here defines
		// OnNotification.
		SendMessage("OnNotification", notification, SendMessageOptions.DontRequireReceiver);
	}
}
