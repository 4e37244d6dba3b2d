// Stand-in for IRDS (racing physics and AI asset): plain, for running the game here.
using System.Collections.Generic;
using UnityEngine;

// The track: straight along +z, a waypoint every WaypointSpacing metres.
public static class IRDSTrack
{
	public const float WaypointSpacing = 10f;
}

public class IRDSLevelLoadVariables : MonoBehaviour
{
	public static IRDSLevelLoadVariables Instance;

	public int numberOfAiCars, numberOfCops;
	public bool activateCopMode, randomGrid, autoThrottle;
	public string selectedCar;

	void Awake() { Instance = this; }
}

// On a race object: places the player and the AI cars as its children, one grid slot each (index in cars).
public class IRDSPlaceCars : MonoBehaviour
{
	public GameObject[] playerCars;
	public GameObject copCar, criminalCar;
	public List<GameObject> cars = new List<GameObject>();

	public bool hasLiveCars { get { return cars.Exists(c => c != null); } }

	void OnEnable()
	{
		if (!hasLiveCars)
			PlaceCars();
	}

	public void PlaceCars()
	{
		cars.Clear();
		for (int i = 0; i <= IRDSLevelLoadVariables.Instance.numberOfAiCars; i++)
			cars.Add(Spawn(i));
	}

	public void RestartRaceAutoPositionCarsOnGrid()
	{
		for (int i = 0; i < cars.Count; i++) {
			if (cars[i] == null)
				cars[i] = Spawn(i);
			else
				ToSlot(cars[i], i);
		}
	}

	// Slot 0 is the player (the selected car), slots 1..n the cops or criminals.
	GameObject Spawn(int slot)
	{
		IRDSLevelLoadVariables v = IRDSLevelLoadVariables.Instance;
		GameObject prefab = slot > 0 ? (v.activateCopMode ? copCar : criminalCar)
			: System.Array.Find(playerCars, p => p.name == v.selectedCar) ?? playerCars[0];
		GameObject car = Instantiate(prefab);
		car.name = slot == 0 ? "Player" : (v.activateCopMode ? "Cop" : "Criminal") + slot;
		car.tag = slot == 0 ? "Player" : "AI";
		car.transform.SetParent(transform);
		if (slot == 0)
			car.GetComponent<IRDSCarControllerAI>().enabled = false;
		ToSlot(car, slot);
		return car;
	}

	static void ToSlot(GameObject car, int slot)
	{
		car.transform.localPosition = slot == 0 ? Vector3.zero : new Vector3(slot % 2 == 1 ? -3f : 3f, 0f, 30f * slot);
		car.transform.localRotation = Quaternion.identity;
		car.GetComponent<IRDSCarControllInput>().StopCar();
	}
}

[RequireComponent(typeof(IRDSPlaceCars))]
public class IRDSStatistics : MonoBehaviour
{
	// An active race gets its cars: placed if there are none, else back on the grid with wrecked ones replaced.
	public void StartTheRace()
	{
		IRDSPlaceCars place = GetComponent<IRDSPlaceCars>();
		if (!gameObject.activeInHierarchy)
			return;
		if (place.hasLiveCars)
			place.RestartRaceAutoPositionCarsOnGrid();
		else
			place.PlaceCars();
	}

	public void RestartRaceWithoutDestroyingCarsDouble()
	{
		foreach (GameObject car in GetComponent<IRDSPlaceCars>().cars)
			if (car != null)
				car.GetComponent<IRDSCarControllInput>().StopCar();
	}

	public void DestroyAllCars()
	{
		IRDSPlaceCars place = GetComponent<IRDSPlaceCars>();
		foreach (GameObject car in place.cars)
			if (car != null)
				Destroy(car);
		place.cars.Clear();
	}
}

// Drives the car while enabled: speed (km/h) from throttle and brake, steering turns the heading.
// While autoThrottle is on, the player's car drives as if the throttle were held.
public class IRDSCarControllInput : MonoBehaviour
{
	public float maxSpeed = 120f;

	float steer, throttle, brake, speed;

	public void setSteerInput(float value) { steer = value; }
	public void setThrottleInput(float value) { throttle = value; }
	public void setBrakeInput(float value) { brake = value; }
	public float GetCarSpeed() { return speed; }
	public void StopCar() { speed = steer = throttle = brake = 0f; }

	void FixedUpdate()
	{
		float dt = Time.deltaTime;
		IRDSDrivetrain drivetrain = GetComponent<IRDSDrivetrain>();
		bool nitro = drivetrain != null && drivetrain.useNitro && drivetrain.nitroFuel > 0f;
		float held = IRDSLevelLoadVariables.Instance.autoThrottle && CompareTag("Player") ? 1f : throttle;
		// Nitro: 40 km/h beyond top speed and 40 km/h/s more; without throttle the car coasts down.
		float top = maxSpeed + (nitro ? 40f : 0f);
		float next = speed + (held * 40f + (nitro ? 40f : 0f) - brake * 80f - (held > 0f ? 0f : 5f)) * dt;
		speed = next > top ? Mathf.Max(top, speed - 30f * dt) : Mathf.Max(0f, next);
		Vector3 euler = transform.eulerAngles;
		euler.y += steer * 60f * Mathf.Clamp01(speed / 30f) * dt;
		transform.eulerAngles = euler;
		transform.position += transform.forward * (speed / 3.6f * dt);
	}
}

[RequireComponent(typeof(IRDSCarControllInput))]
public class IRDSDrivetrain : MonoBehaviour
{
	public float nitroFuel;
	public bool useNitro;

	// Nitro burns one unit of fuel a second and turns itself off when the fuel is gone.
	void FixedUpdate()
	{
		if (!useNitro)
			return;
		nitroFuel -= Time.deltaTime;
		if (nitroFuel <= 0f) {
			nitroFuel = 0f;
			useNitro = false;
		}
	}
}

[RequireComponent(typeof(IRDSCarControllInput))]
public class IRDSCarControllerAI : MonoBehaviour
{
	public float cruiseSpeed = 60f;

	// While enabled: hold cruiseSpeed and steer back to heading +z. The input does nothing while it is disabled.
	void FixedUpdate()
	{
		IRDSCarControllInput input = GetComponent<IRDSCarControllInput>();
		float speed = input.GetCarSpeed();
		float yaw = transform.eulerAngles.y;
		if (yaw > 180f)
			yaw -= 360f;
		input.setSteerInput(Mathf.Clamp(-yaw / 30f, -1f, 1f));
		input.setThrottleInput(speed < cruiseSpeed ? 1f : 0f);
		input.setBrakeInput(speed > cruiseSpeed + 5f ? 1f : 0f);
	}

	public void FlipCar()
	{
		transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
		Vector3 p = transform.position;
		p.y = 0f;
		transform.position = p;
	}

	// The two flags are the asset's respawn options; the stand-in ignores them.
	public void leftRespawnAtWaypoint(int waypoint, bool option1, bool option2) { Respawn(waypoint, -3f); }
	public void rightRespawnAtWaypoint(int waypoint, bool option1, bool option2) { Respawn(waypoint, 3f); }

	void Respawn(int waypoint, float x)
	{
		transform.position = new Vector3(x, 0f, waypoint * IRDSTrack.WaypointSpacing);
		transform.rotation = Quaternion.identity;
	}
}

public class IRDSNavigateTWaypoints : MonoBehaviour
{
	public int currentWaypoint { get { return (int)System.Math.Floor(transform.position.z / IRDSTrack.WaypointSpacing); } }
}
