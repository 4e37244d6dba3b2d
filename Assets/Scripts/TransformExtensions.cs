/*
 * Each helper reads the vector, adds delta to y and assigns it back, since a Transform's vector
 * property returns a copy.
 */
using UnityEngine;

// Transform extensions used by RotateCamera.
public static class TransformExtensions {

	public static void shiftEulerY (this Transform t, float delta) {
		Vector3 e = t.eulerAngles;
		e.y += delta;
		t.eulerAngles = e;
	}

	public static void shiftPositionY (this Transform t, float delta) {
		Vector3 p = t.localPosition;
		p.y += delta;
		t.localPosition = p;
	}
}
