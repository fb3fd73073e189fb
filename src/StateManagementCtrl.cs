/*
 * Scene-wide key-value store reached through a static instance, where values are kept under the
 * key's enum name and cast back by callers.
 */
using System.Collections.Generic;
using UnityEngine;

public class StateManagementCtrl : MonoBehaviour {
	public static StateManagementCtrl instance;
	Dictionary<string,object> stateStore = new Dictionary<string, object>();

	// Use this for initialization
	void Awake () {
		// Only the first component to wake becomes the instance, and later ones keep their own
		// separate store.
		if(instance == null) {
			instance = this;
		}
	}
	

	public void setState(Assets.Scripts.Model.StateKey key, object value) {
		if(stateStore.ContainsKey(key.ToString())) {
			stateStore[key.ToString()] = value;
		} else {
			stateStore.Add(key.ToString(), value);
		}
	}

	public object getState(Assets.Scripts.Model.StateKey key) {
		if (stateStore.ContainsKey(key.ToString())) {
			return stateStore[key.ToString()];
		} else {
			return null;
		}
	}

	public bool isStateAvailable(Assets.Scripts.Model.StateKey key) {
		return stateStore.ContainsKey(key.ToString());
	}
}
