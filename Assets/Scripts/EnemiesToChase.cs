/*
 * Each frame, finds every object tagged AI, picks the one nearest the player, shows only that
 * car's arrow and turns the player's arrow toward it. It then writes the distance, a countdown
 * from 180 seconds and the nearest car's remaining hits to HUD elements. It calls winGame once no
 * AI objects remain and failCop when the time runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemiesToChase : CustomUnitySingleton<EnemiesToChase> {
	
	GameObject player;
	public GameObject healthSlider;
	public GameObject enemiesLeft;
	public GameObject distanceLeft;
	public GameObject timer;
	Transform arrow;
	
	int lenghtOfArray;
	Vector3 criminalPosition;
	
	int[] currentCriminalHealth;
	public int carCriminalsHealth = 2;
	
	float distance = Mathf.PI;
	float timeLeft = Mathf.PI;
	
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		arrow = player.gameObject.transform.FindChild("Arrow").transform;
		
		// The countdown always starts at 180 here; no field feeds it.
		timeLeft = 180;
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject[] criminalsArray = GameObject.FindGameObjectsWithTag("AI");
		if(criminalsArray.Length == 0) {
			// Returning early matters because the code below reads criminalsArray[0].
			CustomUnitySingleton<GameHud>.Instance.winGame();
			return;
		}
		// closest starts at the first car and is replaced only by a strictly nearer one, so ties
		// keep the earlier car; the arrows are toggled inside the loop, so their final state
		// reflects the nearest car after the last pass.
		GameObject closest = criminalsArray[0];

		foreach (GameObject go in criminalsArray) {
			
			if (Vector3.Distance(player.transform.position, go.transform.position) < Vector3.Distance(player.transform.position, closest.transform.position)) {
				closest = go;
			}
			closest.GetComponent<CarHealth>().arrow.SetActive(true);
			
			for (int i = 0; i < criminalsArray.Length; i++) {
				if (criminalsArray [i] != closest) {
					criminalsArray[i].GetComponent<CarHealth>().arrow.SetActive(false);
				}
			}
			
			arrow.transform.LookAt(closest.transform);
		}
		
		distance = Vector3.Distance(player.transform.position, closest.transform.position);
		distanceLeft.GetComponent<UnityEngine.UI.Text>().text = "CLOSEST CRIMINAL DISTANCE: " + distance.ToString("0");
		
		if (criminalsArray.Length > 0) {
			timeLeft -= Time.deltaTime;
			timer.GetComponent<UnityEngine.UI.Text>().text = timeLeft.ToString("0.0");
			
			if (timeLeft < 0) {
				timeLeft = 0;
				CustomUnitySingleton<GameHud>.Instance.failCop();
			}
		}
		
		healthSlider.GetComponent<UnityEngine.UI.Slider>().value = closest.GetComponent<CarHealth>().criminalCarHealth;
		
		// The total after the slash is fixed text and does not follow the size of criminalsArray.
		enemiesLeft.GetComponent<UnityEngine.UI.Text> ().text = criminalsArray.Length + "/3";
	}
}
