using UnityEngine;

/// <summary>
/// Removes its GameObject on the first frame when no collider on the given layers overlaps the
/// circle around it.
/// </summary>
public class DestroyWithPosition : MonoBehaviour {

	public float zoneRadius;
	public LayerMask layer;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!Physics2D.OverlapCircle(this.gameObject.transform.position, zoneRadius, layer)) {
			Destroy(this.gameObject);
		}
	}
}
