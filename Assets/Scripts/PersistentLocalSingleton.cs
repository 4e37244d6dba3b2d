using UnityEngine;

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
