using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

// A button whose click calls onClickAction with the button's object.
[RequireComponent(typeof(Button))]
public class BaseUIButtonScript : MonoBehaviour {

	public Action<GameObject> onClickAction;

	UnityAction listener;

	void Awake () {
		Button button = GetComponent<Button>();
		// A copy of an awake button inherits the original's listener; it gets its own instead.
		if (listener != null)
			button.onClick.RemoveListener(listener);
		listener = click;
		button.onClick.AddListener(listener);
	}

	void click () {
		if (onClickAction != null)
			onClickAction(gameObject);
	}
}
