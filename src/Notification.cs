/*
 * Pooled message object handed to observers. Dispose clears message and sender and gives userInfo
 * a new dictionary, so a reused instance carries nothing from its last use and a caller's
 * dictionary is left as it was.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Notification : Pool<Notification> {
	public string message;
	public GameObject sender;
	public IDictionary userInfo = new Dictionary<string, object>();

	public override void Dispose() {
		message = null;
		sender = null;
		userInfo = new Dictionary<string, object>();
	}

	public static Notification Instantiate(string message, GameObject sender) {
		var notification = Instantiate();
		notification.message = message;
		notification.sender = sender;
		return notification;
	}
}
