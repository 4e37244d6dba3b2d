/*
 * Collects, once in Awake, the direct children that carry a PoliceCar component. Each time the
 * container is enabled, it reactivates every direct child, whether or not it is a police car.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoliceCarContainer : MonoBehaviour {

	internal List<Transform> policeCars = new List<Transform>();

	// Use this for initialization
	void Awake () {
		foreach (Transform trans in this.transform) {
			if (trans.GetComponent<PoliceCar>() != null) {
				policeCars.Add(trans);
			}
		}
	}

	void OnEnable () {
		foreach (Transform trans in this.transform) {
			trans.gameObject.SetActive(true);
		}
	}
}
