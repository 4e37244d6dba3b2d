/*
 * Turns on-screen button presses, keyboard axes and the space key into steer, throttle, reverse,
 * brake and hand-brake values, computed fresh on every property read. The arrow objects are shown
 * only when the saved steering type is 0, and this is refreshed on Start and on every enable.
 * While the HUD is in End or Error, throttle, steer and reverse read 0 and brake reads 1.
 */
using UnityEngine;

public class GameController : CustomUnitySingleton<GameController>
{
	private const float STEER_MIN = 0.2f;
	private const float STEER_MAX = 1.0f;

	public GameObject[] arrowGameObjects;
	public IsPressedButton[] leftSteerButtons;
	public IsPressedButton[] rightSteerButtons;
	public IsPressedButton[] brakeButtons;
	public IsPressedButton[] throttleButtons;

	void Start() {
		mUpdate ();
	}
	void OnEnable() {
		mUpdate ();
	}

	void Update () {
	
	}

	public void mUpdate() {
		for (int j = 0; j < arrowGameObjects.Length; j++) {
			// Every arrow gets the same active flag, so all arrows show or hide together.
			arrowGameObjects[j].SetActive (DataManager.Instance.persistentObject.steerType == 0);
		}
	}

	Vector3 zeroAc = Vector3.zero;
	Vector3 curAc = Vector3.zero;
	
	float sensH = 2f;
	
	float smooth = 0.05f;
	
	float deadZone = 0.12f;

	float GetAxisH;
	float steerInputAccelerometer;

	public float steer
	{
		get
		{
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.End || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Error)
				return 0;

			float buttonsVal = 0;
			
			foreach (var button in leftSteerButtons)
				buttonsVal -= button.isPressed ? 1 : 0;
			
			foreach (var button in rightSteerButtons)
				buttonsVal += button.isPressed ? 1 : 0;

			// Left and right presses cancel each other out. The sum is clamped before scaling, so
			// extra buttons cannot exceed full lock. For example, with sensitivity 0.5 the factor
			// is 0.2 + 0.8 × 0.5 = 0.6, so two right buttons give 0.6.
			return (Mathf.Clamp(steerInputAccelerometer + buttonsVal + Input.GetAxis("Horizontal"), -1, 1)) * (STEER_MIN + (STEER_MAX - STEER_MIN) * DataManager.Instance.persistentObject.steerSensitivity);
		}
	}

	public float throttle
	{
		get
		{
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.End || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Error)
				return 0;
			
			float buttonsVal = 0;
			foreach (var button in throttleButtons)
				buttonsVal += button.isPressed ? 1 : 0;

			// The vertical axis counts only as 0 or 1, not as an analog value, and Clamp01 caps
			// several pressed buttons at 1.
			return Mathf.Clamp01(buttonsVal + (Input.GetAxis("Vertical") > 0 ? 1 : 0));
		}
	}

	public float reverse
	{
		get
		{
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.End || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Error)
				return 0;
			
			float buttonsVal = 0;
			foreach (var button in brakeButtons)
				buttonsVal += button.isPressed ? 1 : 0;
			
			return Mathf.Clamp01(buttonsVal + (Input.GetAxis("Vertical") < 0 ? 1 : 0));
		}
	}

	public float brake
	{
		get
		{
			// Outside End and Error, brake reads the same buttons and negative axis as reverse, so
			// the two are equal. Here brake is 1 while reverse is 0.
			if (CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.End || CustomUnitySingleton<GameHud>.Instance.currentState == GameHud.ParkingState.Error)
				return 1;

			float buttonsVal = 0;
			foreach (var button in brakeButtons)
				buttonsVal += button.isPressed ? 1 : 0;
			
			return Mathf.Clamp01(buttonsVal + (Input.GetAxis("Vertical") < 0 ? 1 : 0));
		}
	}

	public float handBrake
	{
		get
		{
			return Input.GetKey(KeyCode.Space) ? 1 : 0;
		}
	}
}
