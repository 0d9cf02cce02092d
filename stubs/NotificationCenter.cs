// Stand-in for the NotificationCenter script: observers are called by the notification's name.
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter : MonoBehaviour {
	static NotificationCenter defaultCenter;
	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	// Made on first use.
	public static NotificationCenter DefaultCenter {
		get {
			if (defaultCenter == null) defaultCenter = new GameObject("Default Notification Center").AddComponent<NotificationCenter>();
			return defaultCenter;
		}
	}
	public void AddObserver(Component observer, string name) {
		if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
		observers[name].Add(observer);
	}
	public void RemoveObserver(Component observer, string name) {
		if (observers.ContainsKey(name)) observers[name].Remove(observer);
	}
	public void PostNotification(Component sender, string name) {
		if (!observers.ContainsKey(name)) return;
		foreach (Component observer in observers[name].ToArray()) {
			if (observer) Host.Call(observer, name, null);
		}
	}
}
