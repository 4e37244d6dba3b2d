using UnityEngine;
using UnityEngine.UI;
using System;

// A button whose click calls onClickAction with the button's object.
[RequireComponent(typeof(Button))]
public class BaseUIButtonScript : MonoBehaviour {

	public Action<GameObject> onClickAction;

	void Awake () {
		GetComponent<Button>().onClick.AddListener(click);
	}

	void click () {
		if (onClickAction != null)
			onClickAction(gameObject);
	}
}
