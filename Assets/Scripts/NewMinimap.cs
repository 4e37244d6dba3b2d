/*
 * InitMinimap makes an empty marker child for each object tagged Player or AI and pairs markers
 * with cars by index in two parallel lists. Update copies each car's x and z into its marker's
 * local position and drops the pairs whose car was destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

// One marker per car under this object, following the car's x/z.
public class NewMinimap : CustomUnitySingleton<NewMinimap> {

	List<GameObject> markers = new List<GameObject>();
	List<Transform> cars = new List<Transform>();

	public void InitMinimap () {
		foreach (string tag in new string[] { "Player", "AI" }) {
			foreach (GameObject car in GameObject.FindGameObjectsWithTag(tag)) {
				GameObject marker = new GameObject("Marker " + car.name);
				marker.transform.SetParent(transform, false);
				markers.Add(marker);
				cars.Add(car.transform);
			}
		}
		// Places the new markers this frame rather than at the next Update.
		Update();
	}

	public void DestroyAll () {
		foreach (GameObject marker in markers)
			Destroy(marker);
		markers.Clear();
		cars.Clear();
	}

	void Update () {
		// Walking backwards keeps the indexes of the pairs not yet visited valid after RemoveAt.
		for (int i = markers.Count - 1; i >= 0; i--) {
			if (cars[i] == null) {
				// The car is gone, so is its marker.
				Destroy(markers[i]);
				markers.RemoveAt(i);
				cars.RemoveAt(i);
			} else {
				markers[i].transform.localPosition = new Vector3(cars[i].position.x, 0f, cars[i].position.z);
			}
		}
	}
}
