/*
 * Runs one level in one of two modes chosen by criminalChaseBool: chasing AI criminals as a cop,
 * or fleeing AI cops through a chain of checkpoints. initialize, called from both OnEnable and
 * Start, clears objects tagged DestroyGO and FxTemporaire, configures the AI loader singleton and
 * the HUD info texts for the chosen mode, and resets the timer. mUpdate has no Unity callback
 * name, so it runs only when something else calls it; it steers the player's arrow, refreshes HUD
 * values, drains time and opens the continue panel with a fail reason. Checkpoint hits go through
 * verifyCheckpoints, which advances with a time bonus or calls winGame on the last checkpoint.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Level class.
/// </summary>
public class LevelClass : MonoBehaviour {

	/// <summary>
	/// Seconds added to the remaining time each time a checkpoint is reached.
	/// </summary>
	const float CHECKPOINT_BONUS_SECONDS = 25f;

	public bool criminalChaseBool;

	/// <summary>
	/// Number of AI cars handed to the loader in criminal-chase mode; the fleeing mode uses
	/// numberOfCops instead.
	/// </summary>
	public int numberAICars = 1;
	//criminal chase variables

	internal float timeCounter = Mathf.PI;
	private float distance = Mathf.PI;
	private float _distance = Mathf.PI;
	private float copDistance = Mathf.PI;

	private GameObject timer;

	public GameObject[] criminalsArray;

	public int numberOfCops = 1;
	public int startTimeCop = 180;
	public int startTimeCriminal = 40;
	public int respawns = 2;

	public GameObject[] copsArray;
	public GameObject[] checkpoints;

	/// <summary>
	/// Taken from criminalsArray as it stands when initialize runs; on the first enable that is
	/// still the inspector-set array, because Start has not yet searched for AI tags.
	/// </summary>
	private int initialPlayersToDestroy;

	public GameObject[] objectsToDestroy;
	public GameObject[] FXobjectsToDestroy;

	private Transform arrow;

	private GameObject closest;
	private GameObject closestCop;
	private GameObject healthSlider;
	private GameObject distanceLeft;
	private GameObject enemiesLeft;
	private GameObject yourHealth;
	private GameObject body;

	//cops chase variables
	public float playerMaxHealth;
	internal float playerHealth;
	public float[] awardTime;
	internal float halfHealth;
	internal bool tutorialStart;
	public int copBullets;

	/// <summary>
	/// Index into checkpoints of the single visible checkpoint; initialize resets it to 0 and
	/// goToNextCheckpointTrigger moves it up by one.
	/// </summary>
	internal int currentCheckpointIndex;

	public void goNextSpot () {

	}

	void OnEnable () {
		initialize();
	}

	/// <summary>
	/// When the object starts enabled, this runs twice, first from OnEnable and then from Start,
	/// and each run repeats the cleanup and resets the timer.
	/// </summary>
	public void initialize () {
		timer = CustomUnitySingleton<GameHud>.Instance.timer;

		objectsToDestroy = GameObject.FindGameObjectsWithTag("DestroyGO");
		for(int i = 0; i < objectsToDestroy.Length; i++) {
			Destroy(objectsToDestroy[i].gameObject);
		}
		FXobjectsToDestroy = GameObject.FindGameObjectsWithTag("FxTemporaire");
		for(int i = 0; i < FXobjectsToDestroy.Length; i++) {
			Destroy(FXobjectsToDestroy[i].gameObject);
		}

		// Criminal-chase setup: the loader places the criminals on a random grid with cop
		// behaviour off, and the clock starts from startTimeCop.
		if (criminalChaseBool) {
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.randomGrid = true;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberAICars;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.activateCopMode = false;

			//reward screen variables start
			initialPlayersToDestroy = criminalsArray.Length;
			//reward screen variables end

			timeCounter = startTimeCop;

			game.infoTitle.GetComponent<Text> ().text = "COP MODE";
			game.infoLevelBrief.GetComponent<Text> ().text = "CHASE THE CRIMINALS AND KNOCK THEM DOWN";
			game.infoCriminalsCheckpoint.GetComponent<Text> ().text = "CRIMINALS: " + numberAICars;
			game.infoTimeGL.GetComponent<Text> ().text = "Time: " + startTimeCop;

		} else {
			// Every checkpoint is hidden and only the first shown, so checkpoints needs at least
			// one element or index 0 throws.
			for(int i = 0; i < checkpoints.Length; i++) {
				checkpoints[i].SetActive(false);
			}
			currentCheckpointIndex = 0;
			checkpoints[currentCheckpointIndex].SetActive(true);

			// The loader gets cop behaviour with numberOfCops cars as both counts, placed on a
			// fixed grid.
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.activateCopMode = true;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfAiCars = numberOfCops;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.numberOfCops = numberOfCops;
			CustomUnitySingleton<IRDSLevelLoadVariables>.Instance.randomGrid = false;

			timer = CustomUnitySingleton<GameHud>.Instance.timer;
			yourHealth = CustomUnitySingleton<GameHud>.Instance.playerHealth;

			CustomUnitySingleton<GameHud>.Instance.CriminalRunHud.SetActive(true);

			timeCounter = startTimeCriminal;

			playerHealth = playerMaxHealth;

			// halfHealth is only derived in this mode, for example 50 when playerMaxHealth is 100.
			halfHealth = playerMaxHealth / 2;

			game.infoTitle.GetComponent<Text> ().text = "CRIMINAL MODE";
			game.infoLevelBrief.GetComponent<Text> ().text = "lose the cops and reach the checkpoints";
			game.infoCriminalsCheckpoint.GetComponent<Text> ().text = "checkpoints: " + checkpoints.Length.ToString();
			game.infoTimeGL.GetComponent<Text> ().text = "GOOD LUCK!";
		}
	}

	/// <summary>
	/// Start runs after OnEnable, so initialize runs here a second time before the HUD objects that
	/// mUpdate reads are cached and the AI cars are gathered.
	/// </summary>
	void Start () {
		initialize();
		healthSlider = CustomUnitySingleton<GameHud>.Instance.healthSlider;
		distanceLeft = CustomUnitySingleton<GameHud>.Instance.distanceLeft;
		enemiesLeft = CustomUnitySingleton<GameHud>.Instance.enemiesLeft;
		yourHealth = CustomUnitySingleton<GameHud>.Instance.playerHealth;
		yourHealth.GetComponent<Slider>().value = playerMaxHealth;
		yourHealth.GetComponent<Slider>().maxValue = playerMaxHealth;

		criminalsArray = GameObject.FindGameObjectsWithTag("AI");

		if(game.player != null) {
			body = game.player.gameObject.transform.FindChild("Body").gameObject;
		}
	}

	public void mUpdate () {

		if (criminalChaseBool) {

			// The arrow and the AI list are fetched again on every call, so cars that CarHealth
			// has destroyed drop out of the list.
			arrow = game.player.gameObject.transform.FindChild("Arrow").transform;
			criminalsArray = GameObject.FindGameObjectsWithTag("AI");

			// With no AI left, closest keeps the car from an earlier call and the loop below does
			// not run.
			if (criminalsArray.Length > 0) {
				closest = criminalsArray[0];
			}

			// The arrow toggling, slider and arrow aim happen inside the loop, so what stays shown
			// after the loop belongs to the nearest car found by the final pass.
			foreach (GameObject go in criminalsArray) {

				if (Vector3.Distance(game.player.transform.position, go.transform.position) < Vector3.Distance(game.player.transform.position, closest.transform.position)) {
					closest = go;
				}
				closest.GetComponent<CarHealth>().arrow.SetActive(true);

				for (int i = 0; i < criminalsArray.Length; i++) {
					if (criminalsArray [i] != closest) {
						criminalsArray[i].GetComponent<CarHealth>().arrow.SetActive(false);
					}
				}

				healthSlider.GetComponent<Slider>().value = closest.GetComponent<CarHealth>().criminalCarHealth;

				arrow.transform.LookAt(closest.transform);
			}

			if (criminalsArray.Length > 0) {
				distance = Vector3.Distance(game.player.transform.position, closest.transform.position);
				distanceLeft.GetComponent<Text>().text = "DISTANCE: " + distance.ToString("0");
			}

			// Time drains only in the Game state, but the timer text is rewritten on every call.
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				timeCounter -= Time.deltaTime;
			}
			timer.GetComponent<Text>().text = UtilParking.FormatSeconds (timeCounter);

			// Running out of time while chasing fails with reason 1 through the continue panel.
			if (timeCounter < 0) {
				timeCounter = 0;
				game.failReasonIndex = 1;
				game.HContinuePanel();
			}

			enemiesLeft.GetComponent<Text>().text = criminalsArray.Length.ToString();
		} else {

			arrow = game.player.gameObject.transform.FindChild("Arrow").transform;
			copsArray = GameObject.FindGameObjectsWithTag("AI");

			// The slider shows playerHealth, which this class only sets at initialize; any later
			// drop has to come from outside.
			yourHealth.GetComponent<Slider>().value = playerHealth;

			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				timeCounter -= Time.deltaTime;
			}
			timer.GetComponent<Text>().text = UtilParking.FormatSeconds (timeCounter);

			// Health below 1 fails with reason 0, the same continue panel that a timeout opens
			// with reason 1.
			if (playerHealth < 1 && CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Game) {
				playerHealth = 0;
				game.failReasonIndex = 0;
				game.HContinuePanel();
			}

			if (copsArray.Length > 0) {
				closestCop = copsArray[0];
			}

			foreach (GameObject go in copsArray) {

				if (Vector3.Distance(game.player.transform.position, go.transform.position) < Vector3.Distance(game.player.transform.position, closestCop.transform.position)) {
					closestCop = go;
				}

				// copDistance is measured to the nearest cop found so far, and the close or far
				// call runs once per cop, so the final pass decides what stays shown.
				copDistance = Vector3.Distance(game.player.transform.position, closestCop.transform.position);

				if(copDistance < 20) {
					game.theCopsAreCloseTrue();
				} else {
					game.theCopsAreCloseFalse();
				}

				// The waypoint compared is always that of copsArray[0], not the nearest cop's;
				// within 20 units and on the same waypoint, copPause is cleared on every cop.
				if(Vector3.Distance(game.player.transform.position, closestCop.transform.position) < 20) {
					if(game.player.GetComponent<IRDSNavigateTWaypoints> ().currentWaypoint == copsArray[0].GetComponent<IRDSNavigateTWaypoints>().currentWaypoint) {
						for(int i = 0; i < copsArray.Length; i++) {
							copsArray[i].GetComponent<RigidbodyPauseCop>().copPause = false;
						}
					}
				}

				// When the nearest cop falls 150 units behind, cops are moved to 15 or more
				// waypoints ahead of the player, alternating left and right lanes by index so they
				// do not stack. Only the last pass has found the nearest cop, so only it checks.
				if(copDistance > 150 && go == copsArray[copsArray.Length - 1]) {
					for(int i = 0; i < copsArray.Length; i++) {
						// With the player at waypoint 40, cop 0 goes to the left at 55, cop 1 to
						// the right at 56 and cop 2 to the left at 57.
						if(i % 2 == 0) {
							copsArray[i].GetComponent<IRDSCarControllerAI>().leftRespawnAtWaypoint(game.player.GetComponent<IRDSNavigateTWaypoints> ().currentWaypoint + i + 15, false, true);
						} else {
							copsArray[i].GetComponent<IRDSCarControllerAI>().rightRespawnAtWaypoint(game.player.GetComponent<IRDSNavigateTWaypoints> ().currentWaypoint + i + 15, false, true);
						}
					}
				}

				//arrow
				if(checkpoints.Length > 0) {
					// This aim sits inside the cop loop, so with no cops tagged AI the arrow is
					// not turned toward the checkpoint.
					arrow.transform.LookAt(checkpoints[currentCheckpointIndex].transform);
				}
			}

			// Timing out in the fleeing mode also fails, with reason 1.
			if (timeCounter < 0) {
				timeCounter = 0;
				game.failReasonIndex = 1;
				game.HContinuePanel();
			}
		}
	}

	/// <summary>
	/// Moves cops to 7 or more waypoints ahead of the player, alternating left and right by index,
	/// passing true where mUpdate passes false; for a player at waypoint 10, cop 0 goes left at 17
	/// and cop 1 right at 18. copsArray holds whatever mUpdate last found.
	/// </summary>
	public void respawnAI () {
		for(int i = 0; i < copsArray.Length; i++) {
			if(i % 2 == 0) {
				copsArray[i].GetComponent<IRDSCarControllerAI>().leftRespawnAtWaypoint(game.player.GetComponent<IRDSNavigateTWaypoints> ().currentWaypoint + i + 7, true, true);
			} else {
				copsArray[i].GetComponent<IRDSCarControllerAI>().rightRespawnAtWaypoint(game.player.GetComponent<IRDSNavigateTWaypoints> ().currentWaypoint + i + 7, true, true);
			}
		}
	}

	public void verifyCheckpoints () {
		checkpointsWin();
		Debug.Log("player hit checkpoint zzzzzzzzz");
	}

	public void checkpointsWin () {
		// With 3 checkpoints, hits at indexes 0 and 1 advance and a hit at index 2 wins; with a
		// single checkpoint the first hit wins.
		if(currentCheckpointIndex < checkpoints.Length - 1) {
			goToNextCheckpointTrigger();
		} else {
			CustomUnitySingleton<GameHud>.Instance.winGame();
		}
	}

	/// <summary>
	/// Does the same check as verifyCheckpoints after a 0.1 second delay, and runs only when
	/// started with StartCoroutine.
	/// </summary>
	IEnumerator checkCheckpoint () {
		yield return new WaitForSeconds(0.1f);

		checkpointsWin();
	}

	public void goToNextCheckpointTrigger () {
		// Adds 25 seconds per checkpoint, so 10 seconds left becomes 35; the current checkpoint is
		// hidden before the index moves, so the same property then shows the next one.
		timeCounter += CHECKPOINT_BONUS_SECONDS;
		game.playerHitCheckpoint();
		game.checkpoinTimePanelScreen();
		currentCheckpoint.gameObject.SetActive(false);
		currentCheckpointIndex ++;
		currentCheckpoint.gameObject.SetActive(true);
	}

	public GameObject currentCheckpoint {
		get {
			// Throws if checkpoints is empty or the index has moved past its end.
			return checkpoints[currentCheckpointIndex];
		}
	}

	public GameHud game {
		get {
			// Shortcut to the HUD singleton used throughout this class.
			return CustomUnitySingleton<GameHud>.Instance;
		}
	}
}
