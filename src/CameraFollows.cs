using UnityEngine;

public class CameraFollows : MonoBehaviour {

	public Transform target;
	public float smoothing;
	//how close the camera follows the target
	private Vector3 offset;
	// a vector that dictates the offset of the camera

	public float lowY;
	public float lowX;

	public float maxX;
	public float maxY;
	// Use this for initialization
	void Start () {
		// Captured once, so the camera keeps its starting distance from the target on all three
		// axes, z included. The target must be assigned before Start.
		offset = transform.position - target.position;
	}
	/// <summary>
	/// LateUpdate runs after every Update, so the camera chases where the target ended up this
	/// frame.
	/// </summary>
	void LateUpdate () {
		Vector3 targetCamPos = target.position + offset;
		//move the camera's position to the target's position
		transform.position =  Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
		//keep track of the cameras position
		float xPosition = transform.position.x;
		float yPosition = transform.position.y;
		//check for failsafe, make sure the camera does not go lower than lowy
		if(transform.position.y < lowY){
			yPosition = lowY;
		}
		//the camera should not move above maxY
		if(transform.position.y > maxY){
			yPosition = maxY;
		}
		//prevent the camrea to move further left when the x value is lessa than the lowx
		if(transform.position.x < lowX){
			xPosition = lowX;
		}
		//prevent the camera folling past the maxX
		if(transform.position.x > maxX){
			xPosition = maxX;
		}

		// update the position of the camera to be the new vector
		transform.position = new Vector3(xPosition, yPosition, transform.position.z);

	}

}
