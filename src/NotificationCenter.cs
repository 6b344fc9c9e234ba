/*
 * Routes named notifications to registered callbacks within the scene, either at once or after a
 * delay. Observers are filed under their message, or under their sender when no message is given,
 * and each list is kept sorted by priority. Dispatch tries the message list first and falls back
 * to the sender list. Afterwards the notification returns to its pool. Delayed notifications wait
 * in a list that Update checks against Time.time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NotificationCenter : SceneSingleton<NotificationCenter> {
	public delegate void Observer(Notification notification);

	/// <summary>
	/// One registration: the callback, the message or sender it was filed under, and the priority
	/// used to order its list, which is 0 unless given.
	/// </summary>
	protected class Observing {
		public Observer observer;
		public string message;
		public GameObject sender;
		public int priority;
		
		public Observing(Observer observer, string message, GameObject sender) {
			this.observer = observer;
			this.message = message;
			this.sender = sender;
			this.priority = 0;
		}
		
		public Observing(Observer observer, string message, GameObject sender, int priority) {
			this.observer = observer;
			this.message = message;
			this.sender = sender;
			this.priority = priority;
		}
		
		public bool Observe(string message, GameObject sender) {
			bool m = this.message.Equals(message);
			bool s = (this.sender == sender);
			
			if (string.IsNullOrEmpty(this.message) && (this.sender == null)) {
				return false;
			} else if (string.IsNullOrEmpty (this.message)) {
				return s;
			} else if (this.sender == null) {
				return m;
			}
			
			return (s && m);
		}
	}

	protected class Delaying {
		public Notification notification;
		public float awakeTime;
		
		public Delaying(Notification notification, float awakeTime) {
			this.notification = notification;
			this.awakeTime = awakeTime;
		}
	}

	/// <summary>
	/// Message of the notification being dispatched, or of the last one dispatched. It is set
	/// before any observer runs, so a callback can read it.
	/// </summary>
	public string currentMessage = string.Empty;

	protected Dictionary<string, List<Observing>> messageObservings = new Dictionary<string, List<Observing>>();
	protected Dictionary<object, List<Observing>> senderObservings = new Dictionary<object, List<Observing>>();
	protected List<Delaying> delayings = new List<Delaying>();
	protected List<Delaying> disposables = new List<Delaying>();

	public void AddObserver(Observer observer, string message, GameObject sender) {

		Observing observing = null;
		List<Observing> observings = null;
		// A non-empty message wins: the observer goes under the message even when a sender is also
		// given, and never into senderObservings.
		if (!string.IsNullOrEmpty (message)) {
			observing = new Observing(observer, message, sender);
			if (messageObservings.ContainsKey(message)) {
				observings = messageObservings[message];
			} else {
				observings = new List<Observing>();
				messageObservings[message] = observings;
			}
			observings.Add(observing);
		} else if (sender != null) {
			observing = new Observing(observer, message, sender);
			if (senderObservings.ContainsKey(sender)) {
				observings = senderObservings[sender];
			} else {
				observings = new List<Observing>();
				senderObservings[sender] = observings;
			}
			observings.Add(observing);
		} else {
			Debug.LogWarning ("Failed to AddObserver. Message or Sender parameter required.");
			return;
		}

		// Re-sorting after each insert keeps lower priorities first. List.Sort is not stable, so
		// observers of equal priority have no guaranteed order among themselves.
		observings.Sort (SortObserving);
	}

	/// <summary>
	/// Files the observer the same way as the overload above, but with an explicit priority. For
	/// example, priorities 5, -1 and 0 on one message run in the order -1, 0, 5.
	/// </summary>
	public void AddObserver(Observer observer, string message, GameObject sender, int priority) {
		
		Observing observing = null;
		List<Observing> observings = null;
		if (!string.IsNullOrEmpty (message)) {
			observing = new Observing(observer, message, sender, priority);
			if (messageObservings.ContainsKey(message)) {
				observings = messageObservings[message];
			} else {
				observings = new List<Observing>();
				messageObservings[message] = observings;
			}
			observings.Add(observing);
		} else if (sender != null) {
			observing = new Observing(observer, message, sender, priority);
			if (senderObservings.ContainsKey(sender)) {
				observings = senderObservings[sender];
			} else {
				observings = new List<Observing>();
				senderObservings[sender] = observings;
			}
			observings.Add(observing);
		} else {
			Debug.LogWarning ("Failed to AddObserver. Message or Sender parameter required.");
			return;
		}
		
		observings.Sort (SortObserving);
	}
	
	/// <summary>
	/// Removes every registration of this delegate under any message or sender, where a method of
	/// the same instance counts as equal. Lists emptied this way stay in the dictionaries.
	/// </summary>
	public void RemoveObserver(Observer observer) {
		List<Observing> removings = new List<Observing>();
		
		foreach (List<Observing> msgs in messageObservings.Values) {
			foreach (Observing ob in msgs) {
				if (ob.observer == observer) {
					removings.Add(ob);
				}
			}
			
			// Matches are collected first and removed after the scan, because removing from a list
			// inside its own foreach throws.
			foreach (Observing rm in removings) {
				msgs.Remove(rm);
			}
			
			removings.Clear ();
		}
		
		foreach (List<Observing> sds in senderObservings.Values) {
			foreach (Observing ob in sds) {
				if (ob.observer == observer) {
					removings.Add(ob);
				}
			}
			
			foreach (Observing rm in removings) {
				sds.Remove(rm);
			}
			
			removings.Clear ();
		}
	}

	int SortObserving (Observing a, Observing b) {
		if (a.priority > b.priority) {
			return 1;
		} else if (a.priority < b.priority) {
			return -1;
		} else {
			return 0;
		}
	}
	
	/// <summary>
	/// Dispatches synchronously and then returns the notification to the pool, so the caller must
	/// not use or re-send it afterwards.
	/// </summary>
	public void SendNotification(Notification notification) {
		ProcessNotification (notification);
	}

	public void SendNotification(string message) {
		Notification n = Notification.Instantiate();
		n.message = message;
		SendNotification(n);
	}
	
	public void SendNotification(string message, IDictionary userInfo) {
		Notification n = Notification.Instantiate();
		n.message = message;
		n.userInfo = userInfo;
		SendNotification(n);
	}
	
	public void SendNotification(string message, GameObject sender) {
		Notification n = Notification.Instantiate();
		n.message = message;
		n.sender = sender;
		SendNotification(n);
	}

	/// <summary>
	/// Queues the notification rather than dispatching it, so observers run later from Update and
	/// not inside this call.
	/// </summary>
	public void PostNotification(string message) {
		Notification n = Notification.Instantiate();
		n.message = message;
		float awake = Time.time + 1e-08f;
		delayings.Add(new Delaying(n, awake));
	}
	
	/// <summary>
	/// The delay is measured in Time.time, which is scaled game time, so a time scale of zero holds
	/// the notification back.
	/// </summary>
	public void PostNotification(Notification notification, float delay) {
		float awake = Time.time + delay;
		delayings.Add(new Delaying(notification, awake));
	}

	public void PostNotification(string message, float delay) {
		Notification n = Notification.Instantiate();
		n.message = message;
		float awake = Time.time + delay;
		delayings.Add(new Delaying(n, awake));
	}
	
	public void PostNotification(string message, IDictionary userInfo, float delay) {
		Notification n = Notification.Instantiate();
		n.message = message;
		n.userInfo = userInfo;
		float awake = Time.time + delay;
		delayings.Add(new Delaying(n, awake));
	}
	
	public void PurgeAllNotifications() {
		foreach (Delaying a in delayings) {
			disposables.Add(a);
		}
		
		foreach (Delaying d in disposables) {
			delayings.Remove(d);
		}
		
		disposables.Clear();
	}
	
	void ProcessNotification(Notification notification) {
		currentMessage = notification.message;

		// The message list is used whenever it exists, even when it is empty. A notification with
		// both message and sender reaches sender-only observers only if no list was ever created
		// for that message.
		if (!string.IsNullOrEmpty(notification.message) && messageObservings.ContainsKey(notification.message)) {
			List<Observing> observings = messageObservings[notification.message];
			// An index loop re-reads Count on each pass, so a callback that adds or removes
			// observers does not throw as a foreach would.
			for (int i=0; i<observings.Count; i++) {
				Observing ob = observings[i];
				ob.observer(notification);
			}
		} else if (notification.sender != null	 && senderObservings.ContainsKey(notification.sender)) {
			List<Observing> observings = senderObservings[notification.sender];
			for (int i=0; i<observings.Count; i++) {
				Observing ob = observings[i];
				ob.observer(notification);
			}
		}
		
		// Returns the notification to the pool for reuse, so observers must copy anything they
		// need from it before returning.
		Notification.Destroy(notification);
	}
	
	void Update() {
		for (int i=0; i<delayings.Count; i++) {
			Delaying d = delayings[i];
			if (d.awakeTime <= Time.time) {
				// Stepping i back after RemoveAt keeps the next entry from being skipped. With due
				// entries at 0 and 1, removing 0 shifts the other to 0, and i-- followed by i++
				// lands on it.
				delayings.RemoveAt(i);
				i--;
				// Dispatched once removed, so an observer may purge the list without breaking this loop.
				ProcessNotification(d.notification);
			}
		}
	}
}
