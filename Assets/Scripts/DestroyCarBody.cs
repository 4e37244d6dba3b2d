/*
 * Removes its own object three seconds after Start by waiting in a coroutine and then destroying
 * it.
 */
using UnityEngine;
using System.Collections;

public class DestroyCarBody : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("destroy started");
		StartCoroutine(destroyBody(3));
	}

	IEnumerator destroyBody (float seconds) {
		yield return new WaitForSeconds(seconds);

		Destroy(gameObject);
	}
}
