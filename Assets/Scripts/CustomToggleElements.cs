using UnityEngine;
using AppUtilities;

// Shows onObjects when value is true, offObjects when false.
public class CustomToggleElements : MonoBehaviour {

	public GameObject[] onObjects;
	public GameObject[] offObjects;
	bool _value;

	public bool value {
		get { return _value; }
		set {
			_value = value;
			Utils.SetActive(onObjects, value);
			Utils.SetActive(offObjects, !value);
		}
	}
}
