using UnityEngine;

// On the bullet: hits a criminal as a ram does, unless its shield is up, and removes itself on any contact.
public class Bullet : MonoBehaviour {

	void OnCollisionEnter (Collision other) {
		CarHealth car = other.gameObject.GetComponent<CarHealth>();
		if (car != null && !car.GetComponent<AICollectibleSystem>().aiShield) {
			CustomUnitySingleton<GameHud>.Instance.checkIfWin();
			car.criminalCarHealth--;
		}
		Destroy(gameObject);
	}
}
