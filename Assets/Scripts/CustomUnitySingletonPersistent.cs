using UnityEngine;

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
