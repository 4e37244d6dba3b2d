/*
 * Runs a flee-the-cops round. startChasing is called from both Start and OnEnable: it switches the
 * AI loader singleton to cop mode with numberOfCops cars on a fixed grid, fills the HUD health
 * slider and resets health and time, so each re-enable starts the round fresh. Each frame Update
 * mirrors playerHealth into the slider and drains the timer only while the HUD state is Game. It
 * then ends the round when health falls below 1 and calls winGame when time runs out.
 */
using UnityEngine;

public class CriminalsRunning : MonoBehaviour {
	
	public float playerMaxHealth;
	internal float playerHealth;
	internal float halfHealth;
	internal float thirdHealth;
	
	public int numberOfCops = 1;
	public int startTime = 180;
	
	internal float timeCounter = Mathf.PI;
	
	private GameObject yourHealth;
	private GameObject player;
	private GameObject timer;
	private GameObject body;
	private GameObject arrow;

	// Use this for initialization
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player");
		player.transform.FindChild("Arrow").gameObject.SetActive(false);
		body = player.gameObject.transform.FindChild("Body").gameObject;
		
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberOfCops;
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfCops = numberOfCops;
		
		timer = CustomUnitySingleton<GameHud>.Instance.timer;
		arrow = player.transform.FindChild("Arrow").gameObject;
		
		startChasing();
	}
	
	void OnEnable () {
		startChasing();
	}
	
	void OnDisable () {
		
	}
	
	void startChasing () {
		
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.activateCopMode = true;
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberOfCops;
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfCops = numberOfCops;
		CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.randomGrid = false;
		
		yourHealth = CustomUnitySingleton<GameHud>.Instance.playerHealth;
		yourHealth.GetComponent<UnityEngine.UI.Slider>().value = playerMaxHealth;
		yourHealth.GetComponent<UnityEngine.UI.Slider>().maxValue = playerMaxHealth;
		playerHealth = playerMaxHealth;
		
		timeCounter = startTime;
		// halfHealth and thirdHealth are derived once per start, for example 30 and 20 when
		// playerMaxHealth is 60.
		halfHealth = playerMaxHealth / 2;
		thirdHealth = playerMaxHealth / 3;
		
		// On the first enable, OnEnable runs before Start has looked up the arrow, so arrow is
		// still null here.
		if (arrow != null) {
			arrow.SetActive(false);
		}
	}
	
	void Update () {
		
		yourHealth.GetComponent<UnityEngine.UI.Slider>().value = playerHealth;

		if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
			timeCounter -= Time.deltaTime;
		}
		timer.GetComponent<UnityEngine.UI.Text>().text = UtilParking.FormatSeconds (timeCounter);
		
		// Below 1 rather than at 0, so a leftover 0.5 already ends the round; switching the state
		// to End stops this branch from firing again.
		if (playerHealth < 1 && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
			playerHealth = 0;
			CustomUnitySingleton<GameHud>.Instance.currentState = GameHud.ParkingState.End ;
		}
		
		// Surviving until the clock reaches zero counts as a win, and the counter is clamped so
		// the display never goes negative.
		if (timeCounter < 0) {
			timeCounter = 0;
			CustomUnitySingleton<GameHud>.Instance.winGame();
		}
	}
}
