using UnityEngine;

// The player car's power-up slot: picks up a "Collectible" it touches while it holds none.
public class PlayerCollectiblesSystem : MonoBehaviour {

	public bool collectedItem;
	public GameObject shieldSpawn;
	public Transform bulletSpawnTransform;
	public Transform trapSpawnTransform;

	void OnTriggerEnter (Collider other) {
		if (collectedItem || !other.CompareTag("Collectible"))
			return;
		collectedItem = true;
		GameHud.Instance.PowerUpItem(Random.Range(1, 5));
		Destroy(other.gameObject);
	}
}
