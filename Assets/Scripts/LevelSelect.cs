/*
 * Builds the level select screen for the pack that matches the current car: cars below index 3 use
 * pack 0 with cop titles, and other cars use pack 1 with criminal titles. Each button is set up
 * through LevelButton with clickLevel as its callback. Clicking an open level stores it and
 * switches to the game screen. Clicking a locked level offers a rewarded video that unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LevelSelect class.
/// </summary>
public class LevelSelect : MonoBehaviour
{
	private int trackIndex;

	#region properties
	public Button[] levelButtons;
	public GameObject titleText;
	public GameObject copPack, criminalPack;
	#endregion

	#region Local properties

	private int typeOfRaceSelected = 1;
	private int currentPack
	{
		get { return DataManager.Instance.currentPack; }
		set { DataManager.Instance.currentPack = value; }
	}

	#endregion

	#region Manual Mono

	void OnEnable ()
	{
		// The pack is set before the loop because each button's lock state is read for it.
		currentPack = DataManager.Instance.persistentObject.currentCar < 3 ? 0 : 1;
		for (int i = 0; i < levelButtons.Length; i++)
		{
			levelButtons[i].GetComponent<LevelButton>().setButton(i, DataManager.Instance.isLevelActive(currentPack, i), DataManager.Instance.persistentObject.starsLevels[ DataManager.Instance.getLevelNormal(i) ], clickLevel);
		}

		if (DataManager.Instance.persistentObject.currentCar < 3) {
			titleText.GetComponent<Text> ().text = "Cop levels";
			copPack.SetActive (true);
			criminalPack.SetActive (false);
		} else {
			titleText.GetComponent<Text> ().text = "Criminal levels";
			copPack.SetActive (false);
			criminalPack.SetActive (true);
		}
	}

	#endregion

	#region Public Methods

	public void clickLevel(int index)
	{
		if (DataManager.Instance.isLevelActive(currentPack, index))
		{
			DataManager.Instance.currentLevel = index;
			// Once the screen changes, the callback sets the active level, shows the HUD and
			// starts that level's statistics, each keyed by currentLevelNormal.
			UserInterface.Instance.changeScreen(ScreenName.Game, null, () => 
			{
				LevelContainer.Instance.setActiveLevel(DataManager.Instance.currentLevelNormal);
				GameHud.Instance.gameObject.SetActive(true);
				GameHud.Instance.statistics[DataManager.Instance.currentLevelNormal].StartTheRace();
			});
		}
		else if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo())
		{
			// Runs only when a video is available. The unlock and the button refresh happen inside
			// the callback passed to showVideoAds.
			PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(()=>
			{
				DataManager.Instance.unlockLevel(currentPack, index);
			levelButtons[index].GetComponent<LevelButton>().updateButton(index, DataManager.Instance.isLevelActive(currentPack, index), DataManager.Instance.persistentObject.starsLevels[ DataManager.Instance.getLevelNormal(index) ]);
			}, "unlock_level");
		}
	}

	#endregion

	#region private methods

	private IRDSLevelLoadVariables loadedSettings
	{
		get { return IRDSLevelLoadVariables.Instance; }
	}

	#endregion

	private void Start()
	{
	}
}
