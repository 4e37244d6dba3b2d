/*
 * Serializable save data holding session choices, purchases, per-level stars and unlocks, upgrades
 * and steering settings. Level arrays hold 37 entries and car arrays 30.
 */
using sharedRuntime;

[System.Serializable]
public class PersistentObjectData : PersistentObjectBaseData {

    //current session data
    public bool cameraType=false;
    public int currentCar = 0;
    public int currentUpgrade = 0;
    public int crossPromoPress = 0;
    public int steerType = 0;

    //persistent data
    public bool[] boughtCars = new bool[30];
    public bool[] boughtCarSkins = new bool[30];
    public bool showCompleteTutorial = true;
    public int[] starsLevels = new int[37];
    public int[] globalUpgradeLevel = new int[6];
    public int maxUpgrades = 3;
    public int[] carColor = new int[6];
    public bool[] crossPromoCar = new bool[3];
    public int steerPosition = 1;
    public float steerSensitivity = 0.5f;
    public bool[] unlockLevels = new bool[37];

    /// <summary>
    /// Replaces the level, car, upgrade and colour arrays with fresh defaults. Skins, the tutorial
    /// flag, steering settings and cross-promo cars are kept.
    /// </summary>
    public void resetProgress()
	{
        unlockLevels = new bool[37];
        starsLevels = new int[37];

		boughtCars = new bool[30];
		
		globalUpgradeLevel = new int[6];
		carColor = new int[6];
		crossPromoPress = 0;
        currentCar = 0;
	}

	void Test() {

	}
}
