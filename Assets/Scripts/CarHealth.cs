/*
 * Tracks how many hard hits an AI car can take before it is removed. OnEnable loads the hit count
 * from the HUD singleton, each counted collision with the player lowers it by one, and FixedUpdate
 * destroys the object once it reaches zero. Destroy disables the object, so OnDisable sees the
 * spent count and builds the wreck: extra time on the HUD, a particle effect, a physics copy of
 * the body and four tires, with DestroyCarBody removing the copy later.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour {

	internal GameObject arrow;
	private GameObject body;
	
	/// <summary>
	/// The starting 2 is replaced in OnEnable by the HUD's carCriminalsHealth value.
	/// </summary>
	internal int criminalCarHealth = 2;

	// Use this for initialization
	void Start () {
		body = gameObject.transform.FindChild("Body").gameObject;
		arrow = gameObject.transform.FindChild("Arrow").gameObject;
	}

	void OnEnable () {
		criminalCarHealth = CustomUnitySingleton<GameHud>.Instance.carCriminalsHealth;
	}

	void FixedUpdate () {
		if(criminalCarHealth <= 0) {
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision other) {
		// A hit counts only from a Player-tagged car whose controller reports a speed above 15,
		// and only while this car's aiShield flag is off; checkIfWin is called before the count
		// drops.
		if(other.gameObject.CompareTag("Player") && other.gameObject.GetComponent<IRDSCarControllInput>().GetCarSpeed() > 15 && !gameObject.GetComponent<AICollectibleSystem>().aiShield) {
			CustomUnitySingleton<GameHud>.Instance.checkIfWin();
			criminalCarHealth--;
		}
	}

	void OnDisable () {
		// OnDisable also runs on a plain deactivation, so the wreck is spawned only when the hit
		// count has run out.
		if(criminalCarHealth <= 0) {
			CustomUnitySingleton<GameHud>.Instance.addExtraTime();

			GameObject particleSystem = Instantiate(CustomUnitySingleton<GameHud>.Instance.particleSystem);
			particleSystem.transform.position = this.transform.position;

			body = gameObject.transform.FindChild("Body").gameObject;
			GameObject tempBody = Instantiate(body, body.transform.position, body.transform.rotation);
			tempBody.AddComponent<Rigidbody>();
			tempBody.GetComponent<Rigidbody>().mass = 1000;
			
			Instantiate(CustomUnitySingleton<GameHud>.Instance.tire, body.transform.position + new Vector3(0.8654437f, 0.3476767f, -1.44607f), body.transform.rotation);
			
			Instantiate(CustomUnitySingleton<GameHud>.Instance.tire, body.transform.position + new Vector3(0.8654441f, 0.3476769f, 1.220151f), body.transform.rotation);
			
			Instantiate(CustomUnitySingleton<GameHud>.Instance.tire, body.transform.position + new Vector3(-0.8654436f, 0.3476767f, -1.44607f), body.transform.rotation);
			
			Instantiate(CustomUnitySingleton<GameHud>.Instance.tire, body.transform.position + new Vector3(-0.8654441f, 0.3476769f, 1.220151f), body.transform.rotation);

			tempBody.gameObject.AddComponent<DestroyCarBody>();
			
			Debug.Log("disabled");
		}
	}
}
