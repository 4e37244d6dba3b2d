using UnityEngine;

// Platform facts the garage reads.
public static class GameManager {

	public static bool isMobilePlatform {
		get { return Application.isMobilePlatform; }
	}
}
