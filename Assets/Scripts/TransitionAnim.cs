using UnityEngine;
using System;
using AppUtilities;

// The panel that covers the screen while UserInterface switches screens.
public class TransitionAnim : MonoBehaviour {

	public void startTransition (Action covered) {
		Utils.playTween(gameObject, true, a => covered());
	}

	public void endTransitionAnim () {
		Utils.playTween(gameObject, false, a => UserInterface.Instance.endTransition());
	}
}
