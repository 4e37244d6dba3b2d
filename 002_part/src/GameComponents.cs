using System.Collections.Generic;
using UnityEngine;

// Marks one car body of PlayerCar.cars.
public class CarSkinElement : MonoBehaviour {
}

// The exhaust flames a nitro boost shows.
public class Backfires_new : MonoBehaviour {

	public GameObject[] backfires;
}

// An AI car's power-up state.
public class AICollectibleSystem : MonoBehaviour {

	public bool aiShield;
}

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

// On a checkpoint: the Player driving in reports it to its level.
public class CheckpointTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player"))
			GetComponentInParent<LevelClass>().verifyCheckpoints();
	}
}

// One marker per car under this object, following the car's x/z.
public class NewMinimap : CustomUnitySingleton<NewMinimap> {

	List<GameObject> markers = new List<GameObject>();
	List<Transform> cars = new List<Transform>();

	public void InitMinimap () {
		foreach (string tag in new string[] { "Player", "AI" }) {
			foreach (GameObject car in GameObject.FindGameObjectsWithTag(tag)) {
				GameObject marker = new GameObject("Marker " + car.name);
				marker.transform.SetParent(transform, false);
				markers.Add(marker);
				cars.Add(car.transform);
			}
		}
		Update();
	}

	public void DestroyAll () {
		foreach (GameObject marker in markers)
			Destroy(marker);
		markers.Clear();
		cars.Clear();
	}

	void Update () {
		for (int i = markers.Count - 1; i >= 0; i--) {
			if (cars[i] == null) {
				// The car is gone, so is its marker.
				Destroy(markers[i]);
				markers.RemoveAt(i);
				cars.RemoveAt(i);
			} else {
				markers[i].transform.localPosition = new Vector3(cars[i].position.x, 0f, cars[i].position.z);
			}
		}
	}
}

// Platform facts the garage reads.
public static class GameManager {

	public static bool isMobilePlatform {
		get { return Application.isMobilePlatform; }
	}
}
