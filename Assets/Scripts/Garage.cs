/*
 * Drives the car garage screen, where the player steps through carsArray, previews upgrade levels,
 * buys cars or upgrades with diamonds and moves on to the next panel. The selected car and
 * previewed level live in DataManager's persistent object through the carIndex and currentUpgrade
 * properties, so they outlive the screen. mUpdate resets the preview to the owned level and
 * redraws the car, price and buy controls. sUpdate then redraws the upgrade controls from that
 * state, so actions that change state call mUpdate before sUpdate. upgradeInterface fills the stat
 * bars for a given level.
 */
using System.Collections;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using AppUtilities;

public class Garage : CustomUnitySingleton<Garage>
{
	public GameObject menuPanel, garageObject, panel, buyButton, playButton, buyUpgrade, leftButton, rightButton;
	public Text buyLabel, upgradeLabel;
	public GameObject[] carsArray;
	/// <summary>
	/// Cars at or beyond this index count as locked. isCarFree, isCarBuyable and isCarUpgradable
	/// all require carIndex below it, mUpdate shows lockedCarPanel from it, and crossPromo caps the
	/// press counter at it.
	/// </summary>
	internal int maxCars = 6;
	internal int promoPress;
	public GameObject plusUpgrade, minusUpgrade, specialCar;
	public Button crossPromoButton;
	public GameObject colorButton, upgradePanel, acceleration, handling, speed;
	/// <summary>
	/// Upgrade prices in diamonds, with one row per carIndex and three columns read at upgrade
	/// level minus one. With carIndex 2 and level 2 previewed, the price is 15000.
	/// </summary>
	private int[,] updateCarPrices =
		new int[,] { { 5000, 7000, 10000 }, { 5000, 9000, 16000 }, { 8000, 15000, 25000 }, { 5000, 7000, 10000 }, { 5000, 9000, 16000 }, { 8000, 15000, 25000 }  };

	#region MB

	/// <summary>
	/// Listeners are added here and not in OnEnable, so reopening the garage does not add them
	/// again. Car 3 is granted as owned if it is not already.
	/// </summary>
	private void
		Start()
	{
		playButton.GetComponent<Button>().onClick.AddListener(clickNext);
		buyButton.GetComponent<Button>().onClick.AddListener(clickBuy);
		leftButton.GetComponent<Button>().onClick.AddListener(clickLeft);
		rightButton.GetComponent<Button>().onClick.AddListener(clickRight);
		buyUpgrade.GetComponent<Button>().onClick.AddListener(clickUpgrade);
		plusUpgrade.GetComponent<Button>().onClick.AddListener(cycleRight);
		minusUpgrade.GetComponent<Button>().onClick.AddListener(cycleLeft);
		crossPromoButton.GetComponent<Button>().onClick.AddListener(crossPromo);
		if (!DataManager.Instance.persistentObject.boughtCars [3]) {
			DataManager.Instance.buyNewCar (3);
		}
	}

	private void Update ()
	{
		// Cars below index 3 show the cop bar and tip, and all others show the criminal ones. This
		// is rechecked every frame, so it follows car changes without an explicit call.
		if (DataManager.Instance.persistentObject.currentCar < 3) {
			topBarCop.SetActive (true);
			topBarCriminal.SetActive (false);
			tipText.GetComponent<Text> ().text = "Tip: Chose criminal cars to play as criminal";
		} else {
			topBarCop.SetActive (false);
			topBarCriminal.SetActive (true);
			tipText.GetComponent<Text> ().text = "Tip: chose police cars to chase criminals";
		}
	}
	
	/// <summary>
	/// Makes the menu panel the base panel, shows the garage and hides the colour button, then
	/// redraws from the stored car and level with mUpdate before sUpdate.
	/// </summary>
	private void OnEnable()
	{
		UserInterface.Instance.setPanelEnabled();
		Utils.setVisible(menuPanel, true);
		UserInterface.Instance.setBasePanel(menuPanel);

		garageObject.SetActive(true);
		colorButton.SetActive (false);
		mUpdate();
		sUpdate();
	}

	void OnDisable()
	{
		// The check skips a garage object that is unassigned or already destroyed, which Unity's
		// equality reports as null, for example while the scene unloads.
		if (garageObject != null)
		{
			garageObject.SetActive(false);
		}
	}

	#region Functions

	public void clickNext()
	{
		// Only a car that is free, owned or on a non-mobile platform leads on to the next panel.
		if (isCarFree) {
			Debug.Log ("to levols");
			UserInterface.Instance.goToPanel(panel);
		}
	}

	private void clickRight()
	{
		// At the last index, carIndex stays the same and every car is hidden instead, and mUpdate
		// is not called in that case.
		if (carIndex < carsArray.Length - 1)
		{
			carsArray[carIndex].SetActive(false);
			carsArray[++carIndex].SetActive(true);
			mUpdate();
		}
		else
		{
			for (int i = 0; i < carsArray.Length; i++)
			{
				carsArray[i].SetActive(false);
			}
		}
		sUpdate();
	}

	private void clickLeft()
	{
		// At index 0 nothing moves, but mUpdate still runs and shows the current car again.
		if (carIndex > 0)
		{
			carsArray[carIndex].SetActive(false);
			carsArray[--carIndex].SetActive(true);
		}
		mUpdate();
		sUpdate();
	}

	private void clickUpgrade()
	{
		// The buy-upgrade button shows only when isCarUpgradable holds, so here currentUpgrade is
		// the owned level plus one and the price column is the owned level. Without enough
		// diamonds, the store panel opens and nothing is charged.
		if (DataManager.Instance.persistentObject.diamonds >= updateCarPrices[carIndex, currentUpgrade - 1])
		{
			DataManager.Instance.persistentObject.diamonds -= updateCarPrices[carIndex, currentUpgrade - 1];

			// Diamonds are taken before the upgrade is recorded. After extraColliders is switched
			// on, mUpdate resets the preview to the new owned level.
			DataManager.Instance.upgradeCar(carIndex, currentUpgrade);
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("UpgradeClick", null);
			carsArray[carIndex].GetComponent<UpgradeLevel>().extraColliders.SetActive(true);
			mUpdate();
			sUpdate();
		} else {
			UserInterface.Instance.goToPanel (UserInterface.Instance.storePanel);
		}
	}

	/// <summary>
	/// Grants the previewed upgrade with the same side effects as clickUpgrade, but with no diamond
	/// check or charge.
	/// </summary>
	private void clickCrossPromoUpgrade()
	{
		DataManager.Instance.upgradeCar(carIndex, currentUpgrade);
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("UpgradeClick", null);
		carsArray[carIndex].GetComponent<UpgradeLevel>().extraColliders.SetActive(true);
		mUpdate();
		sUpdate();
	}

	private void cycleRight()
	{
		// Moves the previewed model up one level and stops at the last entry of upgradeLevels.
		// Only the preview changes, not the owned level.
		if (currentUpgrade < carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels.Length - 1)
		{
			carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[currentUpgrade].SetActive(false);
			carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[++currentUpgrade].SetActive(true);
			sUpdate();
		}
	}

	private void cycleLeft()
	{
		// Moves the previewed model down and stops at level 0. sUpdate hides the minus button once
		// the preview reaches the owned level.
		if (currentUpgrade > 0)
		{
			carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[currentUpgrade].SetActive(false);
			carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[--currentUpgrade].SetActive(true);
			sUpdate();
		}
	}

	private void crossPromo() {
		// The link and the car grant happen only once local data has loaded. Random.Range with
		// ints excludes the upper bound, so the link comes from one of thumbs 0 to 5.
		if (CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded)
		{
			string link = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.crossPromotion.thumbs[Random.Range(0, 6)].link.getPlatformValue;
			UtilParking.OpenURL(link);
		
			// Grants the selected car itself. For cars 1 and 4 it also sets the skin, cross-promo
			// car and reward flags at index 0 or 1, and mUpdate grants those cars again from the
			// skin flags on every redraw.
			DataManager.Instance.buyNewCar (carIndex);

			if (carIndex == 1) {
				DataManager.Instance.persistentObject.crossPromoCar [0] = true;
				DataManager.Instance.persistentObject.boughtCarSkins [0] = true;
				DataManager.Instance.persistentObject.crosspromotionRewards [0] = true;
			}

			if (carIndex == 4) {
				DataManager.Instance.persistentObject.boughtCarSkins [1] = true;
				DataManager.Instance.persistentObject.crossPromoCar [1] = true;
				DataManager.Instance.persistentObject.crosspromotionRewards [1] = true;
			}

			// The screen is redrawn by a coroutine half a second later, not at once.
			StartCoroutine (refresh ());
		}

		// The press counter goes up whether or not data was loaded, until crossPromoPress reaches
		// maxCars.
		if (DataManager.Instance.persistentObject.crossPromoPress < maxCars) {
			DataManager.Instance.promoPress ();
		}
	}

	private IEnumerator refresh()
	{
		yield return new WaitForSeconds (0.5f);
		mUpdate ();
		sUpdate ();
	}

	#endregion

	#endregion

	#region Upgrade
	private void sUpdate()
	{
		// Minus shows only while the preview is above the owned level. The bracketed term in the
		// plus test holds for every carIndex, so plus shows whenever the preview is below the last
		// level and carIndex is under maxCars.
		minusUpgrade.SetActive(currentUpgrade > globalUpgrade[carIndex]);
		plusUpgrade.SetActive(currentUpgrade != carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels.Length - 1 && (isCarBuyable || carIndex == 0 || carIndex != 0) && carIndex < maxCars);
		// The whole upgrade panel is hidden while specialCar is active.
		upgradePanel.SetActive (!specialCar.active);
		buyUpgrade.SetActive(isCarUpgradable);

		// The label stays unchanged once the owned level reaches maxUpgrade. Preview level 0 reads
		// column 0 and other levels read column currentUpgrade - 1, so for car 0 both level 0 and
		// level 1 show 5000.
		if (globalUpgrade[carIndex] < maxUpgrade) {
			print (carIndex);
			print (currentUpgrade);
			if (currentUpgrade < 1) {
				upgradeLabel.text = "Upgrade for " + updateCarPrices [carIndex, currentUpgrade];
			} else {
				upgradeLabel.text = "Upgrade for " + updateCarPrices [carIndex, currentUpgrade-1];
			}
		}

		// Shows the lock over the upgrade panel when the preview is at least two levels past the
		// owned one, for example owned 0 and previewed 2, and the car is not currently buyable.
		lockedCarUpgradePanel.SetActive(currentUpgrade > globalUpgrade[carIndex] + 1 && (!isCarBuyable || carIndex == 0));

		// The stat bars follow the previewed level, not the owned one.
		upgradeInterface (currentUpgrade);
	}

	private void mUpdate()
	{
		// Writing currentCar stores carIndex back into the field it is read from. The preview is
		// then reset to the owned level, which is why callers run mUpdate before sUpdate.
		DataManager.Instance.persistentObject.currentCar = carIndex;
		currentUpgrade = globalUpgrade[carIndex];

		// Tells the level loader which model to spawn, as Car{index}Level{owned level}, for
		// example Car2Level1. Car 0 is always set, other cars only when owned or off mobile, and
		// nothing is set when no loader instance exists.
		if ((DataManager.Instance.persistentObject.boughtCars[carIndex] || !GameManager.isMobilePlatform) && carIndex > 0 && loadedSettings != null)
		{
			loadedSettings.selectedCar = "Car" + DataManager.Instance.persistentObject.currentCar + "Level" + DataManager.Instance.persistentObject.globalUpgradeLevel[carIndex];
		}
		else if (carIndex == 0 && loadedSettings != null)
		{
			loadedSettings.selectedCar = "Car" + DataManager.Instance.persistentObject.currentCar + "Level" + DataManager.Instance.persistentObject.globalUpgradeLevel[carIndex];
		}
		// Left hides at index 0. The right-button test is true for every index, so right hides
		// only through the check below, at index maxCars - 1, which is 5.
		leftButton.SetActive(carIndex != 0);
		rightButton.SetActive(carIndex != this.carsArray.Length - 1 || carIndex == carsArray.Length - 1);
		print (carIndex + " CarIndex");
		if (carIndex == maxCars - 1)
			rightButton.SetActive (false);

		// Skin flags set by cross-promotion grant cars 1 and 4 again on every redraw.
		if (DataManager.Instance.persistentObject.boughtCarSkins[0]) {
			DataManager.Instance.buyNewCar (1);
		}
		if (DataManager.Instance.persistentObject.boughtCarSkins [1]) {
			DataManager.Instance.buyNewCar (4);
		}

		// carPrice reads the price list by carIndex, so the list needs an entry for every index
		// shown.
		buyLabel.text = "Buy for " + carPrice;
		playButton.SetActive(isCarFree);

		// Cars 1 and 4 that are not owned show the cross-promo button in place of the buy button,
		// so they are obtained through crossPromo, not with diamonds.
		if ((carIndex == 1 && !DataManager.Instance.persistentObject.boughtCars [1]) || (carIndex == 4 && !DataManager.Instance.persistentObject.boughtCars [4])) {
			buyButton.SetActive (false);
			Utils.SetActive (crossPromoButton, true);
		} else {
			buyButton.SetActive(isCarBuyable);
			Utils.SetActive (crossPromoButton, false);
		}

		lockedCarPanel.SetActive(carIndex >= maxCars);
		currentCarUpgrade();
	}

	public GameObject lockedCarPanel, lockedCarUpgradePanel;

	/// <summary>
	/// Shows only the selected car and only its model for the owned level, and draws the stat bars
	/// for that owned level. sUpdate later redraws the bars for the preview.
	/// </summary>
	private void currentCarUpgrade()
	{
		for (int i = 0; i < carsArray.Length; i++)
		{
			carsArray[i].SetActive(false);
		}
		carsArray[carIndex].SetActive(true);
		upgradeInterface (globalUpgrade [carIndex]);
		for (int i = 0; i < carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels.Length; i++)
		{
			carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[i].SetActive(false);
		}
		carsArray[carIndex].GetComponent<UpgradeLevel>().upgradeLevels[globalUpgrade[carIndex]].SetActive(true);
	}

	private void clickBuy()
	{
		// Charges carPrice and records ownership. Without enough diamonds it opens the store panel
		// instead.
		if (DataManager.Instance.persistentObject.diamonds >= carPrice)
		{
			DataManager.Instance.persistentObject.diamonds -= carPrice;
			DataManager.Instance.buyNewCar(carIndex);
			mUpdate();
			sUpdate();
		}
		else
		{
			UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
		}
	}

	/// <summary>
	/// Grants car 1 or 4 with its skin and reward flags. Any other index changes nothing.
	/// </summary>
	private void clickCrossPromo()
	{
		if (carIndex == 1) {
			DataManager.Instance.buyNewCar(carIndex);
			DataManager.Instance.persistentObject.boughtCarSkins [0] = true;
			DataManager.Instance.persistentObject.crosspromotionRewards [0] = true;
		}
		if (carIndex == 4) {
			DataManager.Instance.buyNewCar(carIndex);
			DataManager.Instance.persistentObject.boughtCarSkins [1] = true;
			DataManager.Instance.persistentObject.crosspromotionRewards [1] = true;
		}
	}

	#endregion

	#region Private methods

	/// <summary>
	/// Car 0 is always playable, other cars once owned, and every car off mobile, but only below
	/// maxCars.
	/// </summary>
	private bool isCarFree
	{
		get { return (carIndex == 0 || DataManager.Instance.persistentObject.boughtCars[carIndex] || !GameManager.isMobilePlatform) && carIndex < maxCars; }
	}

	public bool crosspromoLocked {
		get { 
			return false;
		}
	}

	/// <summary>
	/// True only on mobile, and never for car 0 or an owned car.
	/// </summary>
	private bool isCarBuyable
	{
		get { return carIndex != 0 && !DataManager.Instance.persistentObject.boughtCars[carIndex] && GameManager.isMobilePlatform && carIndex < maxCars; }
	} 

	/// <summary>
	/// True when no upgrade is owned yet or the platform is not mobile, and only below maxCars.
	/// </summary>
	private bool isUpgradeFree
	{
		get { return (globalUpgrade[carIndex] == 0 || !GameManager.isMobilePlatform) && carIndex < maxCars; }
	}

	/// <summary>
	/// The two bounds admit a single integer, so the preview must be exactly one level above the
	/// owned level. Owned 1 with preview 2 qualifies, and preview 3 does not.
	/// </summary>
	private bool isCarUpgradable
	{
		get { return globalUpgrade[carIndex] < currentUpgrade && currentUpgrade < globalUpgrade[carIndex] + 2 && GameManager.isMobilePlatform && (DataManager.Instance.persistentObject.boughtCars[carIndex] || carIndex == 0) && carIndex < maxCars; }
	}

	/// <summary>
	/// Backed by the persistent currentCar field, which LevelSelect also reads to pick the cop or
	/// criminal pack.
	/// </summary>
	private int carIndex
	{
		set { DataManager.Instance.persistentObject.currentCar = value; }
		get { return DataManager.Instance.persistentObject.currentCar; }
	}

	/// <summary>
	/// The previewed level, also kept in the persistent object. mUpdate overwrites it with the
	/// owned level.
	/// </summary>
	private int currentUpgrade
	{
		set { DataManager.Instance.persistentObject.currentUpgrade = value; }
		get { return DataManager.Instance.persistentObject.currentUpgrade; }
	}

	private int[] globalUpgrade
	{
		get { return DataManager.Instance.persistentObject.globalUpgradeLevel; }
	}

	private int maxUpgrade
	{
		get { return DataManager.Instance.persistentObject.maxUpgrades; }
	}

	private int carPrice
	{
		get { return CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.localItemsSettings.carSkinsPrices[carIndex].priceDiamonds; }
	}

	private IRDSLevelLoadVariables loadedSettings
	{
		get { return IRDSLevelLoadVariables.Instance; }
	}

	#endregion

	public GameObject topBarCop, topBarCriminal;
	public GameObject tipText;

	/// <summary>
	/// Clears every bar, then lights bars by level. The loop bound comes from acceleration's bar
	/// count, so handling and speed need at least as many bars.
	/// </summary>
	public void upgradeInterface(int upgrade) {
		for (int i = 0; i < acceleration.GetComponent<FillMeUp> ().greenBars.Length; i++) {
			acceleration.GetComponent<FillMeUp> ().greenBars [i].SetActive (false);
			handling.GetComponent<FillMeUp> ().greenBars [i].SetActive (false);
			speed.GetComponent<FillMeUp> ().greenBars [i].SetActive (false);
		}

			switch (upgrade) {
			case 0:
			// For i above 2 the inner test holds for every value, so i becomes i mod 3. The loop
			// then lights bars 0 through carIndex mod 3 on all three stats, so carIndex 4 gives
			// bars 0 and 1.
			for (int i = carIndex; i >= 0;i--) {
				if (i > 2) {
					if (i % 3 == 0 || i % 3 != 0) {
						int dummy = (int)Mathf.Floor (i / 3);						
						int index = i - (dummy * 3);
						i = index;
					}
				}
				acceleration.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				handling.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
			}
				break;
			case 1:
			for (int i = carIndex; i >= 0;i--) {
				if (i > 2) {
					if (i % 3 == 0 || i % 3 != 0) {
						int dummy = (int)Mathf.Floor (i / 3);						
						int index = i - (dummy * 3);
						i = index;
					}
				}
				acceleration.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				handling.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);

				// Level 1 adds one handling bar and one speed bar past that base, which is bar 2
				// for carIndex 4.
				int newIndex = carIndex;

				if (newIndex > 2) {
					if (newIndex % 3 == 0 || newIndex % 3 != 0) {
						int dummy = (int)Mathf.Floor (newIndex / 3);						
						int index = newIndex - (dummy * 3);
						newIndex = index;
					}
				}

				handling.GetComponent<FillMeUp> ().greenBars [newIndex + 1].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [newIndex + 1].SetActive (true);
			}
				break;
			case 2:
			for (int i = carIndex;i>= 0;i--) {

				if (i > 2) {
					if (i % 3 == 0 || i % 3 != 0) {
						int dummy = (int)Mathf.Floor (i / 3);						
						int index = i - (dummy * 3);
						i = index;
					}
				}
				speed.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				handling.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				acceleration.GetComponent<FillMeUp> ().greenBars[i].SetActive(true);
			}

			// Level 2 adds the next bar on all three stats and a second extra handling bar at base
			// + 2.
			int index2 = carIndex;

			if (index2 > 2) {
				if (index2 % 3 == 0 || index2 % 3 != 0) {
					int dummy = (int)Mathf.Floor (index2 / 3);						
					int index = index2 - (dummy * 3);
					index2 = index;
				}
			}

				handling.GetComponent<FillMeUp> ().greenBars [index2 + 1].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [index2 + 1].SetActive (true);
				acceleration.GetComponent<FillMeUp> ().greenBars[index2+1].SetActive(true);

				handling.GetComponent<FillMeUp> ().greenBars [index2 + 1].SetActive (true);
				handling.GetComponent<FillMeUp> ().greenBars [index2 + 2].SetActive (true);
				break;
			case 3:
			for (int i = carIndex; i >= 0;i--) {

					if (i > 2) {
						if (i % 3 == 0 || i % 3 != 0) {
							int dummy = (int)Mathf.Floor (i / 3);						
							int index = i - (dummy * 3);
							i = index;
						}
					}
					acceleration.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
					handling.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
					speed.GetComponent<FillMeUp> ().greenBars [i].SetActive (true);
				}

			// Level 3 adds two bars past the base on all three stats. carIndex 5 has base 2 and
			// lights up to bar 4, so each stat needs at least five bars.
			int baseIndex = carIndex;
				if (baseIndex > 2) {
					if (baseIndex % 3 == 0 || baseIndex % 3 != 0) {
						int dummy = (int)Mathf.Floor (baseIndex / 3);						
						int index1 = baseIndex - (dummy * 3);
						baseIndex = index1;
					}
				}

				handling.GetComponent<FillMeUp> ().greenBars [baseIndex + 1].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [baseIndex + 1].SetActive (true);
				acceleration.GetComponent<FillMeUp> ().greenBars[baseIndex+1].SetActive(true);

				handling.GetComponent<FillMeUp> ().greenBars [baseIndex + 1].SetActive (true);
				handling.GetComponent<FillMeUp> ().greenBars [baseIndex + 2].SetActive (true);
				acceleration.GetComponent<FillMeUp> ().greenBars [baseIndex + 2].SetActive (true);
				speed.GetComponent<FillMeUp> ().greenBars [baseIndex + 2].SetActive (true);
				break;
			// Levels outside 0 to 3 leave every bar cleared.
			default:
				break;
		}
	}

	/// <summary>
	/// Switches the stored colour between 0 and 1, with any non-zero value going to 0. It applies
	/// the matching colorMaterial only to the mesh of the previewed level, through sharedMaterial,
	/// so no per-renderer copy is made.
	/// </summary>
	public void ChangeColor(){
		if (DataManager.Instance.persistentObject.carColor [carIndex] == 0) {
			DataManager.Instance.changeColor (carIndex, 1);			
			carsArray [carIndex].GetComponent<UpgradeLevel>().carMesh [currentUpgrade].sharedMaterial = carsArray [carIndex].GetComponent<UpgradeLevel>().colorMaterial [1];
		} else {
			DataManager.Instance.changeColor (carIndex, 0);
			carsArray [carIndex].GetComponent<UpgradeLevel>().carMesh [currentUpgrade].sharedMaterial = carsArray [carIndex].GetComponent<UpgradeLevel>().colorMaterial [0];
		}
	}
}
