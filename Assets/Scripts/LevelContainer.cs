using UnityEngine;

/// <summary>
/// Level container.
/// </summary>
public class LevelContainer : CustomUnitySingleton<LevelContainer> {

	/// <summary>
	/// The levels.
	/// </summary>
	public LevelClass[] levels;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// Every level starts hidden so that only the one chosen by setActiveLevel ends up enabled.
		for (int i = 0; i < levels.Length; i++) {
			levels[i].gameObject.SetActive(false);
		
		}
	}

	/// <summary>
	/// Gets the current level.
	/// </summary>
	/// <value>The current level.</value>
	public LevelClass currentLevel {
		get {
			// The index comes from DataManager and must be within the levels array.
			return levels[DataManager.Instance.currentLevelNormal];
		}
	}

	/// <summary>
	/// Sets the active level.
	/// </summary>
	/// <param name="levelIndex">Level index.</param>
	public void setActiveLevel (int levelIndex) {
		// Enabling the chosen level fires its OnEnable and therefore LevelClass.initialize.
		for(int i = 0; i < levels.Length; i++) {
			if(i == levelIndex) {
				levels[levelIndex].gameObject.SetActive(true);
			} else {
				levels[i].gameObject.SetActive(false);
			}
		}
		// Every UI screen is hidden once a level has been chosen.
		foreach (GameObject obje in CustomUnitySingleton<UserInterface>.Instance.screenObjects) {
			obje.SetActive(false);
		}
	}
}
