/*
 * Loads the saved PersistentObjectData from the PlayerPrefs JSON at Awake, or starts fresh when
 * the key is absent. Each change is written back at once, and again on quit or pause. A level is
 * addressed by pack and slot, and both become one flat index, pack*6+slot, into the unlock and
 * star arrays.
 */
using UnityEngine;

// Keeps the saved progress (PlayerPrefs "persistentObject") and the session's pack and level.
public class DataManager : CustomUnitySingletonPersistent<DataManager> {

	const int LEVELS_PER_PACK = 6;

	public PersistentObjectData persistentObject;
	public int defaultScreen = -1;
	public int currentPack;
	public int currentLevel;

	public int currentLevelNormal {
		get { return getLevelNormal(currentLevel); }
	}

	protected override void CustomAwake() {
		persistentObject = PlayerPrefs.HasKey("persistentObject")
			? JsonUtility.FromJson<PersistentObjectData>(PlayerPrefs.GetString("persistentObject"))
			: new PersistentObjectData();
	}

	// What the callers changed without a save is kept when the game closes or goes to the background.
	void OnApplicationQuit() {
		save();
	}

	void OnApplicationPause(bool paused) {
		if (paused)
			save();
	}

	public void save() {
		PlayerPrefs.SetString("persistentObject", JsonUtility.ToJson(persistentObject));
		PlayerPrefs.Save();
	}

	public int getLevelNormal(int i) {
		// With currentPack 1 and slot 2 the index is 1*6+2 = 8.
		return currentPack * LEVELS_PER_PACK + i;
	}

	public bool isLevelActive(int pack, int i) {
		// Slot 0 of every pack is playable without reading the array, so a fresh save can always
		// start each pack.
		return i == 0 || persistentObject.unlockLevels[pack * LEVELS_PER_PACK + i];
	}

	public void unlockLevel(int pack, int i) {
		persistentObject.unlockLevels[pack * LEVELS_PER_PACK + i] = true;
		save();
	}

	public void levelComplete(int stars) {
		int n = currentLevelNormal;
		// Stars only rise: replaying a level for fewer stars keeps the best score.
		persistentObject.starsLevels[n] = Mathf.Max(persistentObject.starsLevels[n], stars);
		// Finishing slot 5, the last of a pack, unlocks nothing, so the flat index never spills
		// into the next pack's first slot.
		if (currentLevel + 1 < LEVELS_PER_PACK)
			persistentObject.unlockLevels[n + 1] = true;
		save();
	}

	public void setNextLevel() {
		// Clamped: from slot 5 the level stays at 5.
		currentLevel = Mathf.Min(currentLevel + 1, LEVELS_PER_PACK - 1);
	}

	public void buyNewCar(int i) {
		persistentObject.boughtCars[i] = true;
		save();
	}

	public void upgradeCar(int car, int level) {
		persistentObject.globalUpgradeLevel[car] = level;
		save();
	}

	public void changeColor(int car, int color) {
		persistentObject.carColor[car] = color;
		save();
	}

	public void promoPress() {
		persistentObject.crossPromoPress++;
		save();
	}

	public void resetProgress() {
		persistentObject.resetProgress();
		save();
	}
}
