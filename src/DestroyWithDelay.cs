using UnityEngine;

/// <summary>
/// Removes its GameObject the given number of seconds after Start.
/// </summary>
public class DestroyWithDelay : MonoBehaviour {

	public float delay;

	// Use this for initialization
	void Start () {
		Destroy(this.gameObject, delay);
	}
}
