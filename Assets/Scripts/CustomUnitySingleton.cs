using UnityEngine;

// Scene singleton: Instance is the scene's object of type T, found even while inactive.
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				T[] found = Resources.FindObjectsOfTypeAll<T>();
				instance = found.Length > 0 ? found[0] : null;
			}
			return instance;
		}
	}

	public static bool hasInstance {
		get { return Instance != null; }
	}

	protected virtual void Awake () {
		instance = this as T;
		CustomAwake();
	}

	protected virtual void CustomAwake () {}
}
