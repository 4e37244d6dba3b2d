using UnityEngine;
using System.Collections;

// An AI car's power-up state: a "Collectible" it touches raises its shield for GameHud.shieldTime seconds.
public class AICollectibleSystem : MonoBehaviour {

	public bool aiShield;

	void OnTriggerEnter (Collider other) {
		if (!other.CompareTag("Collectible"))
			return;
		StartCoroutine(shieldDuration(CustomUnitySingleton<GameHud>.Instance.shieldTime));
		Destroy(other.gameObject);
	}

	IEnumerator shieldDuration (float seconds) {
		aiShield = true;
		yield return new WaitForSeconds(seconds);
		aiShield = false;
	}
}
