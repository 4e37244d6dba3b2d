using UnityEngine;
using UnityEngine.EventSystems;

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
