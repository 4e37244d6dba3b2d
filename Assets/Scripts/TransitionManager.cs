/*
 * Loads a scene by name through SceneManager, which replaces the current scene.
 */
using UnityEngine.SceneManagement;

// Persistent scene navigator.
public class TransitionManager : CustomUnitySingletonPersistent<TransitionManager> {

	public void navigateToScene (string sceneName) {
		SceneManager.LoadScene(sceneName);
	}
}
