using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using AppUtilities;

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

// A button that reports whether it is held down.
public class IsPressedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool isPressed;

	public void OnPointerDown (PointerEventData eventData) {
		isPressed = true;
	}

	public void OnPointerUp (PointerEventData eventData) {
		isPressed = false;
	}

	void OnDisable () {
		isPressed = false;
	}
}

// Shows sprites[index] on its Image.
public class ImageArray : MonoBehaviour {

	public Sprite[] sprites;
	int _index;

	public int index {
		get { return _index; }
		set {
			_index = value;
			GetComponent<Image>().sprite = sprites[value];
		}
	}
}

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

// A list of copies of element under this object; setting number rebuilds it.
public class UIDynamicTable : MonoBehaviour {

	public GameObject element;
	public List<GameObject> elementsList = new List<GameObject>();

	public int number {
		get { return elementsList.Count; }
		set {
			foreach (GameObject e in elementsList)
				Destroy(e);
			elementsList = new List<GameObject>();
			for (int i = 0; i < value; i++) {
				GameObject e = Instantiate(element);
				e.transform.SetParent(transform, false);
				e.SetActive(true);
				elementsList.Add(e);
			}
		}
	}
}

// One row of the ad test screen.
public class AdTestElement : MonoBehaviour {

	public Text title, interstitialText, videoText;
	public GameObject interstitialButton, videoButton;
}

// The bars of a garage stat meter.
public class FillMeUp : MonoBehaviour {

	public GameObject[] greenBars;
}
