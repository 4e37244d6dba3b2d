/*
 * Holds this object over the root of its hierarchy. Start caches the starting local position and
 * both transforms, and Update uses them each frame to place the object at a fixed height above the
 * root.
 */
using UnityEngine;

public class IRDSCameraPosition : MonoBehaviour 
{
	public float height;
	public float heightDamping;
	public float rotationDamping;
	public float distance;

	public float height_
	{
		get{ return height; }
		set{ height = value; }
	}
	public float heightDamping_
	{
		get{ return heightDamping; }
		set{ heightDamping = value; }
	}
	public float rotationDamping_
	{
		get{ return rotationDamping; }
		set{ rotationDamping = value; }
	}
	public float distance_
	{
		get{ return distance; }
		set{ distance = value; }
	}

	public Vector3 distanceSides = Vector3.zero;
	public float sidesDamping;
	public int fieldOfView = 50;
	public int minFieldOfView = 55;
	public int maxFieldOfView = 72;
	public float fieldOfViewChangeSpeedMultiplier = 1f;

	public bool getRotationFromWaypoints;
	
	
	Vector3 originalPos;
	Transform rootTransform;
	Transform myTransform;

	void Start( ) {
		originalPos = transform.localPosition;
		rootTransform = transform.root;
		myTransform = transform;
	}

	void Update ( ) {

		if(distance!=0){
			// With a starting local y of 2 and the root at (10, 0, 5), the object moves to (10, 2,
			// 5); a zero distance skips this step.
			myTransform.position = new Vector3(rootTransform.position.x,rootTransform.position.y+originalPos.y,rootTransform.position.z);
		}
	}
}
