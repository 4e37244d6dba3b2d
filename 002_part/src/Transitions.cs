using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using AppUtilities;

// The UI screens, indexes into UserInterface.screenObjects.
public enum ScreenName {
	Game = 0,
	Titlescreen = 1
}

// Persistent scene navigator.
public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager> {

	public void navigateToScene (string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}

// The panel that covers the screen while UserInterface switches screens.
public class TransitionAnim : MonoBehaviour {

	public void startTransition (Action covered) {
		Utils.playTween(gameObject, true, a => covered());
	}

	public void endTransitionAnim () {
		Utils.playTween(gameObject, false, a => UserInterface.Instance.endTransition());
	}
}
