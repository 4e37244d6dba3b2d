/*
 * Holds per-level settings for either a criminal chase or a cop chase and updates the HUD for the
 * chosen mode. Start caches HUD objects, fills the health slider and looks up the player, its
 * arrow and body, and the AI-tagged cars. initialize separately pushes car counts to the AI loader
 * and sets the starting time and health. mUpdate runs only when called from outside: in chase mode
 * it points the arrow at the nearest AI car and shows distance, count and time. In the other mode
 * it drains time, ends the round when health is gone and wins when time runs out.
 */
using UnityEngine;

public class LevelMode : MonoBehaviour {
	
	public bool criminalChaseBool;
	
	internal GameObject player;
	
	public int numberAICars = 1;
	//criminal chase variables
	
	internal float timeCounter = Mathf.PI;
	private float distance = Mathf.PI;
	
	private GameObject timer;
	
	public GameObject[] criminalsArray;
	public int numberOfCops = 1;
	public int startTimeCop = 180;
	public int startTimeCriminal = 40;
	
	private int initialPlayersToDestroy;
	
	private Transform arrow;
	
	private GameObject closest;
	private GameObject healthSlider;
	private GameObject distanceLeft;
	private GameObject enemiesLeft;
	private GameObject yourHealth;
	private GameObject body;
	//cops chase variables
	public float playerMaxHealth;
	internal float playerHealth;
	
	private GameObject arrowGO;
	
	/// <summary>
	/// Nothing in this class calls initialize; yourHealth is only set on the cop-chase path, so
	/// Start looks it up itself.
	/// </summary>
	public void initialize () {
		
		// The AI list is gathered before the branch, so the chase count below reflects cars
		// already in the scene.
		criminalsArray = GameObject.FindGameObjectsWithTag("AI");
		
		player = GameObject.FindGameObjectWithTag("Player");
		
		body = player.gameObject.transform.FindChild("Body").gameObject;
		
		timer = CustomUnitySingleton<GameHud>.Instance.timer;
		
		// Chase setup gives the loader a random grid and numberAICars cars; activateCopMode is
		// left untouched here.
		if(criminalChaseBool) {
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.randomGrid = true;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberAICars;
			
			//        reward screen variables start
			initialPlayersToDestroy = criminalsArray.Length;
			//        reward screen variables end
			
			timeCounter = startTimeCop;
			
		} else {
			//cop chase start
			player.transform.FindChild("Arrow").gameObject.SetActive(false);
			
			// Cop-chase setup hands numberOfCops to the loader as both counts after hiding the
			// player's arrow.
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberOfCops;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfCops = numberOfCops;
			
			timer = CustomUnitySingleton<GameHud>.Instance.timer;
			yourHealth = CustomUnitySingleton<GameHud>.Instance.playerHealth;
			
			CustomUnitySingleton<GameHud>.Instance.CriminalRunHud.SetActive(true);
			
			// The fleeing round starts from startTimeCriminal seconds, 40 by default.
			timeCounter = startTimeCriminal;
			
			playerHealth = playerMaxHealth;
			
			//cop chase end
		}
	}
	
	// Use this for initialization
	void Start () {
		healthSlider = CustomUnitySingleton<GameHud>.Instance.healthSlider;
		distanceLeft = CustomUnitySingleton<GameHud>.Instance.distanceLeft;
		enemiesLeft = CustomUnitySingleton<GameHud>.Instance.enemiesLeft;
		yourHealth = CustomUnitySingleton<GameHud>.Instance.playerHealth;
		yourHealth.GetComponent<UnityEngine.UI.Slider>().value = playerMaxHealth;
		yourHealth.GetComponent<UnityEngine.UI.Slider>().maxValue = playerMaxHealth;
		
		// The player is looked up first, so this works whether or not initialize has run.
		player = GameObject.FindGameObjectWithTag("Player");
		
		arrowGO = player.transform.FindChild("Arrow").gameObject;
		
		criminalsArray = GameObject.FindGameObjectsWithTag("AI");
		
		body = player.gameObject.transform.FindChild("Body").gameObject;
		
	}
	
	public void mUpdate () {
		if(criminalChaseBool) {
			// The player, its arrow and the AI list are searched again on every call instead of
			// reusing what Start found.
			player = GameObject.FindGameObjectWithTag("Player");
			
			arrow = player.gameObject.transform.FindChild("Arrow").transform;
			
			criminalsArray = GameObject.FindGameObjectsWithTag("AI");
			
			// With no AI left, closest keeps its old value and the loop and distance text are
			// skipped.
			if (criminalsArray.Length > 0) {
				closest = criminalsArray[0];
			}
			
			foreach (GameObject go in criminalsArray) {
				
				// Only a strictly nearer car replaces closest, so the first of two equally distant
				// cars is kept.
				if(Vector3.Distance(player.transform.position, go.transform.position) < Vector3.Distance(player.transform.position, closest.transform.position)) {
					closest = go;
				}
				closest.GetComponent<CarHealth>().arrow.SetActive(true);
				
				for (int i = 0; i < criminalsArray.Length; i++) {
					if(criminalsArray [i] != closest) {
						criminalsArray[i].GetComponent<CarHealth>().arrow.SetActive(false);
					}
				}
				
				healthSlider.GetComponent<UnityEngine.UI.Slider>().value = closest.GetComponent<CarHealth>().criminalCarHealth;
				
				arrow.transform.LookAt(closest.transform);
			}
			
			if (criminalsArray.Length > 0) {
				distance = Vector3.Distance(player.transform.position, closest.transform.position);
				distanceLeft.GetComponent<UnityEngine.UI.Text>().text = "DISTANCE: " + distance.ToString("0");
			}
			
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				timeCounter -= Time.deltaTime;
			}
			timer.GetComponent<UnityEngine.UI.Text>().text = UtilParking.FormatSeconds (timeCounter);
			
			// In chase mode an expired clock is only clamped to zero; no state change or panel
			// follows here.
			if (timeCounter < 0) {
				timeCounter = 0;
			}
			
			enemiesLeft.GetComponent<UnityEngine.UI.Text> ().text = criminalsArray.Length.ToString();
		} else {
			//cop chase start
			
			yourHealth.GetComponent<UnityEngine.UI.Slider>().value = playerHealth;
			
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				timeCounter -= Time.deltaTime;
			}
			timer.GetComponent<UnityEngine.UI.Text>().text = UtilParking.FormatSeconds (timeCounter);
			
			// Health below 1 ends the round by setting the End state once, since the check also
			// needs the Game state.
			if (playerHealth < 1 && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				playerHealth = 0;
				CustomUnitySingleton<GameHud>.Instance.currentState = GameHud.ParkingState.End ;
			}
			
			// Reaching zero time in the fleeing mode counts as a win.
			if (timeCounter < 0) {
				timeCounter = 0;
				CustomUnitySingleton<GameHud>.Instance.winGame();
			}
		}
	}
}
