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

// Persistent singleton: Instance creates the object when none exists; it survives scene loads.
public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>();
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}

	protected virtual void Awake () {
		if (instance != null && instance != this) {
			Destroy(this);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
		CustomAwake();
	}

	protected virtual void CustomAwake () {}
}

// The scene's object survives scene loads; a later duplicate destroys its object.
public class PersistentLocalSingleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<T>();
			return instance;
		}
	}

	protected virtual void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
	}

	protected virtual void Start () {
		// A duplicate waiting for its end-of-frame destroy must not set up the SDK a second time.
		if (instance == this)
			CustomStart();
	}

	protected virtual void CustomStart () {}
}
