/*
 * move passes dX to shiftEulerY on this transform and -dY to shiftPositionY on the camera. It then
 * clamps the camera's local height into camYLimit, with x as the minimum and y as the maximum, and
 * re-aims the camera at this object.
 */
using UnityEngine;

public class RotateCamera : MonoBehaviour {
	
	public Transform cam;
	
	public Vector2	camYLimit;
	
	// Use this for initialization
	void Start () {
		cam.LookAt(transform.position);
	
	}
	
	public void move ( float dX , float dY) {
		transform.shiftEulerY(dX);
		cam.shiftPositionY(-dY);
		
		cam.localPosition = new Vector3(cam.localPosition.x, Mathf.Clamp(cam.localPosition.y, camYLimit.x, camYLimit.y), cam.localPosition.z);
		
		cam.LookAt(transform.position);
	}
}
