/*
 * Runs one level's HUD and game flow as a singleton. mUpdate binds the current LevelClass, finds
 * the Player and AI cars, resets counters and picks the HUD for the level's mode.
 * startButtonTutorial or startTheGame then runs the READY/STEADY/GO coroutine, which switches
 * currentState to Game. While in Game, Update feeds GameController input to the player car and
 * ticks currentLevel each frame. Win, fail, continue and abandon paths move currentState to End or
 * back to Game and open panels through UserInterface and Utils.playTween, while pickups go through
 * PowerUpItem and are spent by the activate methods.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine.SceneManagement;
using System;
using AppUtilities;

//main class that handles the data logic for each level
public class GameHud : CustomUnitySingleton<GameHud>
{
	/// <summary>
	/// Indexed by DataManager.currentLevelNormal, so it needs one entry per level index; mUpdate,
	/// restartClick and clickContinueFromWin all use the current level's entry.
	/// </summary>
	public IRDSStatistics[] statistics;

	/// <summary>
	/// mUpdate and the menu clicks set Init, the start counter and continues set Game, and win,
	/// fail and abandon set End; Update swaps Game and Pause by whether hudPanel is the active
	/// panel.
	/// </summary>
	public enum ParkingState
	{
		Pause,
		Init,
		Game,
		End,
		Error
	}

	/// <summary>
	/// Recomputed on every read from live level values. In chase mode it uses timeCounter: with
	/// awardTime {40, 20}, 45 gives 3, 30 gives 2 and 10 gives 1. Otherwise it uses health: full
	/// health gives 3, at least halfHealth gives 2, less gives 1. winGame and SetReward each read
	/// it again, so the level values must stay the same between those reads.
	/// </summary>
	public int finalStars
	{
		get
		{
			if (currentLevel.criminalChaseBool)
			{
				if (currentLevel.timeCounter > currentLevel.awardTime[0])
					return 3;
				else if (currentLevel.timeCounter >= currentLevel.awardTime[1])
					return 2;
				else if (currentLevel.timeCounter < currentLevel.awardTime[1])
					return 1;
				else
					return 0;
			}
			else
			{
				if (currentLevel.playerHealth == currentLevel.playerMaxHealth)
					return 3;
				else if (currentLevel.playerHealth >= currentLevel.halfHealth)
					return 2;
				else if (currentLevel.playerHealth < currentLevel.halfHealth)
					return 1;
				else
					return 0;
			}
		}
	}

	public float bulletSpeed = 350f;

	/// <summary>
	/// Refill count for the bullets pickup in PowerUpItem; mUpdate sets 3 directly for chase levels
	/// instead of reading this.
	/// </summary>
	public int bulletsNo = 3;

	/// <summary>
	/// Seconds that shieldDuration keeps the shield object on and shieldActivatedBool true.
	/// </summary>
	public float shieldTime = 5f;

	/// <summary>
	/// Written into the drivetrain's nitroFuel when the nitro pickup is taken.
	/// </summary>
	public float nosQuantity = 15f;

	public int carCriminalsHealth = 2;

	/// <summary>
	/// Seconds added to currentLevel.timeCounter by addExtraTime and shown in its popup text.
	/// </summary>
	public int timeToAdd = 30;

	public GameObject garageObject;
	/// <summary>
	/// One icon per collectible type, indexed like PowerUpItem's cases; ActivateCollectible shows
	/// only one at a time, so index 0 serves as the empty state.
	/// </summary>
	public GameObject[] collectiblesHud;

    public Rigidbody bulletPrefab;
	public GameObject trapPrefab;
	public Text bulletsText;
	/// <summary>
	/// Shots remaining; activateBullet decrements it and clears the pickup once it reaches zero.
	/// </summary>
	internal int bulletsNumber;

	/// <summary>
	/// player and opponents are found again by tag in each mUpdate, so values set in the inspector
	/// are replaced.
	/// </summary>
	public GameObject player;
	public GameObject[] opponents;

	GameObject[] tempCarsArray;

	/// <summary>
	/// These are copied from the player's PlayerCollectiblesSystem in mUpdate and stay unset if no
	/// Player-tagged object exists.
	/// </summary>
	Transform bulletSpawn;
	Transform trapSpawn;
	GameObject shieldSpawn;
	GameObject closestCop;
	internal int collectibleType;
	/// <summary>
	/// Set by activateNos; while it is true and fuel remains, Update keeps useNitro on.
	/// </summary>
	internal bool nos = false;

	public GameObject completePanel;

	public GameObject pausePanel;

	internal LevelClass currentLevel;

	internal ParkingState currentState;

	public GameObject failPanel;
	internal int failReasonIndex;

	/// <summary>
	/// hasGameRestarted is raised in restartClick's screen-change callback so that the next Update
	/// reruns mUpdate.
	/// </summary>
	bool hasGameContinued = false;
	bool hasGameRestarted = false;

	public GameObject hitContinuePanel;


	public GameObject hudPanel;

	public GameObject[] starsObjects;

	public GameObject CrimialChaseHud;

	public GameObject CriminalRunHud;

	public GameObject failPanelCop;

	public GameObject failPanelCriminal;

	public GameObject PlayerHitHud;

	public GameObject healthSlider;

	public GameObject enemiesLeft;

	public GameObject distanceLeft;

	public GameObject timer;

	int[] currentCriminalHealth;

	public GameObject playerHealth;

	public GameObject playerHitCheckpointHud;

	public GameObject copsAreCloseHud;

	public GameObject startGameIndicationsHud;

	public GameObject infoTitle;
	public GameObject infoLevelBrief;
	public GameObject infoCriminalsCheckpoint;
	public GameObject infoTimeGL;

	public GameObject particleSystem;

	public GameObject checkpoinTimePanel;

	public GameObject hcText;

	public GameObject respawnsLeftText;
	/// <summary>
	/// Flips left in run mode; loaded from currentLevel.respawns in mUpdate, spent by flipCar and
	/// raised by one on each continue.
	/// </summary>
	internal int respawnsLeft;

	public GameObject addTimePanel;
	public GameObject addTimeText;

	public GameObject tire;

	public GameObject policeTutorial;
	public GameObject criminalTutorial;

	public GameObject startCounterText;

	public GameObject[] rewards;

	internal bool shieldActivatedBool = false;
	/// <summary>
	/// Cleared by mUpdate and set by winGame, so diamonds are added at most once per level start
	/// even if winGame runs again.
	/// </summary>
	bool rewardPaid;



	/// <summary>
	/// Shows READY, blank, STEADY, blank and GO!, then clears. With (1, 0.2), currentState becomes
	/// Game at 1 + 0.2 + 1 + 0.2 = 2.4 seconds, and the text clears 1 second later.
	/// </summary>
	IEnumerator startCounterTimer(float seconds1, float seconds2)
	{
		startCounterText.GetComponent<Text>().text = "READY";
		yield return new WaitForSeconds(seconds1);
		startCounterText.GetComponent<Text>().text = string.Empty;
		yield return new WaitForSeconds(seconds2);
		startCounterText.GetComponent<Text>().text = "STEADY";
		yield return new WaitForSeconds(seconds1);
		startCounterText.GetComponent<Text>().text = string.Empty;
		yield return new WaitForSeconds(seconds2);
		startCounterText.GetComponent<Text>().text = "GO!";
		currentState = ParkingState.Game;
		yield return new WaitForSeconds(seconds1);
		startCounterText.GetComponent<Text>().text = string.Empty;
	}

	/// <summary>
	/// Runs mUpdate before the HUD setup, then deactivates every child of this object and
	/// reactivates only hudPanel, so panels left from a previous level are hidden. It also resets
	/// timeScale to 1 and hides all stars for the next win.
	/// </summary>
	void OnEnable()
	{

		mUpdate ();
		UserInterface.Instance.setPanelEnabled ();
		UserInterface.Instance.setBasePanel (hudPanel);
		garageObject.SetActive (false);

		nos = false;

		Time.timeScale = 1f;
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(false);

		hudPanel.SetActive(true);

		hasGameContinued = false;
		hasGameRestarted = false;

		foreach (GameObject go in starsObjects)
			go.SetActive(false);

	}

	/// <summary>
	/// On first activation Unity runs OnEnable before Start, so level setup through mUpdate happens
	/// twice then.
	/// </summary>
	void Start()
	{
		mUpdate();
	}

	public void endTutorial()
	{

	}

	/// <summary>
	/// Input is forwarded every frame whatever the state. Opening another panel over hudPanel turns
	/// Game into Pause without touching timeScale, Init and End are left as they are, and the level
	/// only ticks in Game.
	/// </summary>
	void Update()
	{
		
		if (player != null)
		{
			player.GetComponent<IRDSCarControllInput>().setSteerInput(GameController.Instance.steer);
			player.GetComponent<IRDSCarControllInput>().setBrakeInput(GameController.Instance.brake);
			player.GetComponent<IRDSCarControllInput>().setThrottleInput(GameController.Instance.throttle);	
		}
		
		// Runs mUpdate here, one frame after restartClick's callback has reset and regridded the
		// race.
		if (hasGameRestarted)
		{
			mUpdate();
			hasGameRestarted = false;
		}

		if (player != null && nos && player.GetComponent<IRDSDrivetrain>().nitroFuel > 0)
		{
			player.GetComponent<IRDSDrivetrain>().useNitro = true;
		}

		// Once fuel is gone, nos drops, so a later pickup needs activateNos again.
		if (player != null && player.GetComponent<IRDSDrivetrain>().nitroFuel <= 0)
		{
			nos = false;
		}

		if (currentState == ParkingState.Game && !UserInterface.Instance.isPanelActive (hudPanel))
			currentState = ParkingState.Pause;

		if (currentState == ParkingState.Pause && UserInterface.Instance.isPanelActive (hudPanel))
			currentState = ParkingState.Game;

		if (currentState == ParkingState.Game)
		{
			currentLevel.mUpdate();
		}
	}

	public void showCross()
	{
		UserInterface.Instance.goToPanel(UserInterface.Instance.crossPromoPanel);
	}

	/// <summary>
	/// Opens the cross-promo panel after a delay; win and abandon start it when their panel tween
	/// completes.
	/// </summary>
	public IEnumerator showCrossPr(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Debug.Log("croooooooooooooooooooos");
		UserInterface.Instance.goToPanel(UserInterface.Instance.crossPromoPanel);
	}

	/// <summary>
	/// The criminals array is checked 0.1 seconds later rather than at once, and only an empty
	/// array ends the level as a win.
	/// </summary>
	public void checkIfWin()
	{
		StartCoroutine(checkIfArrayNull());
		Debug.Log("check");
	}

	IEnumerator checkIfArrayNull()
	{
		yield return new WaitForSeconds(0.1f);
		if (currentLevel.criminalsArray.Length == 0)
		{
			Debug.Log("I Won!");

			currentState = ParkingState.End;

			winGame();
		}
	}

	void checkPlayerHealth()
	{
		StartCoroutine(checkPlayerHealthIE());
	}



	/// <summary>
	/// Uses the same 0.1 second delay; health at or below zero spawns the particle prefab at the
	/// player and fails the level.
	/// </summary>
	IEnumerator checkPlayerHealthIE()
	{
		yield return new WaitForSeconds(0.1f);
		if (currentLevel.playerHealth <= 0f)
		{
			GameObject particleSys = Instantiate(particleSystem);
			particleSys.transform.position = player.transform.position;
			failCriminal();
		}
	}

	/// <summary>
	/// Setting End stops Update from ticking the level while the mode's fail panel tweens in.
	/// </summary>
	public void failCop()
	{
		currentState = ParkingState.End;
		Debug.Log("fail PPPPPPPPPPPP");

		Utils.playTween(failPanelCop, true, (GameObject a) => { }, true);
	}

	public void failCriminal()
	{
		currentState = ParkingState.End;
		Utils.playTween(failPanelCriminal, true, (GameObject a) => { }, true);
	}

	/// <summary>
	/// The tween's completion callback hides the overlay again, so each call flashes it once; the
	/// popups below work the same way.
	/// </summary>
	public void playerHitBrokenScreen()
	{
		PlayerHitHud.SetActive(true);

		Utils.playTween(PlayerHitHud, true, (GameObject a) => {
			PlayerHitHud.SetActive(false);
		}, true);
	}

	public void checkpoinTimePanelScreen()
	{
		checkpoinTimePanel.SetActive(true);

		Utils.playTween(checkpoinTimePanel, true, (GameObject a) =>
		{
			checkpoinTimePanel.SetActive(false);
		}, true);
	}

	/// <summary>
	/// In chase mode this can raise finalStars: timeCounter 15 plus timeToAdd 30 gives 45.
	/// </summary>
	public void addExtraTime()
	{
		addTimeText.GetComponent<Text>().text = "+" + timeToAdd + " seconds";
		currentLevel.timeCounter += timeToAdd;

		addTimePanel.SetActive(true);

		Utils.playTween(addTimePanel, true, (GameObject a) =>
		{
			addTimePanel.SetActive(false);
		}, true);
	}

	public void playerHitCheckpoint()
	{
		playerHitCheckpointHud.SetActive(true);

		Utils.playTween(playerHitCheckpointHud, true, (GameObject a) =>
		{
			playerHitCheckpointHud.SetActive(false);
		}, true);
	}

	public void theCopsAreCloseTrue()
	{
		copsAreCloseHud.SetActive(true);
	}

	public void theCopsAreCloseFalse()
	{
		copsAreCloseHud.SetActive(false);
	}

	/// <summary>
	/// Ends the level and shows hitContinuePanel directly, without going through setNewBasePanel as
	/// HContinuePanel does.
	/// </summary>
	public void setContinueFailPanel(int reason)
	{
		failReasonIndex = reason;

		currentState = ParkingState.End;
		hitContinuePanel.SetActive(true);
	}

	public void continueForFree()
	{
		continueForFreeSecond();
	}

	/// <summary>
	/// A balance of exactly 1000 goes to the store, because the check needs more than 1000;
	/// otherwise 1000 are spent and the level resumes.
	/// </summary>
	public void continueForDiamonds()
	{
		if (DataManager.Instance.persistentObject.diamonds > 1000)
		{
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueWithCurrency");

			DataManager.Instance.persistentObject.diamonds -= 1000;
			continueLevelFromFail();
		}
		else
		{
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueWithCurrency_NoFunds");

			UserInterface.Instance.goToPanel(UserInterface.Instance.storePanel);
		}
	}

	/// <summary>
	/// Both modes add 60 seconds, and run mode also adds 4 health, gives back one flip and respawns
	/// the AI. Making hudPanel the base panel lets Update keep the Game state.
	/// </summary>
	public void continueLevelFromFail()
	{
		currentState = ParkingState.Game;

		if (currentLevel.criminalChaseBool)
			currentLevel.timeCounter += 60f;
		else
		{
			currentLevel.timeCounter += 60f;
			currentLevel.playerHealth += 4;
			respawnsLeft ++;
			respawnsLeftText.GetComponent<Text>().text = "x" + respawnsLeft;
			currentLevel.respawnAI ();
		}

		UserInterface.Instance.setNewBasePanel (hudPanel);
	}

	/// <summary>
	/// Grants the same bonuses as continueLevelFromFail, but only inside the callback passed to
	/// showVideoAds, so nothing changes until that callback runs.
	/// </summary>
	public void continueForFreeSecond()
	{
		PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(() =>
		{
			CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelContinueWithAds");

			currentState = ParkingState.Game;

			if (currentLevel.criminalChaseBool)
				currentLevel.timeCounter += 60f;
			else
			{
				currentLevel.timeCounter += 60f;
				currentLevel.playerHealth += 4;
				respawnsLeft ++;
				respawnsLeftText.GetComponent<Text>().text = "x" + respawnsLeft;
				currentLevel.respawnAI ();
			}

		UserInterface.Instance.setNewBasePanel (hudPanel);

		}, "continue_play");
	}

	/// <summary>
	/// The offer text matches what continueLevelFromFail grants in each mode.
	/// </summary>
	public void HContinuePanel()
	{
		currentState = ParkingState.Pause;

		UserInterface.Instance.setNewBasePanel(hitContinuePanel);

		if (currentLevel.criminalChaseBool == true)
		{
			hcText.GetComponent<Text>().text = "Get 60 seconds extra time";
		}
		else
		{
			hcText.GetComponent<Text>().text = "Get 4 life points and 60 seconds";
		}
	}


	/// <summary>
	/// Closes the continue panel, then clears the base panel twice through nested callbacks before
	/// the mode's fail panel tweens in, followed by the cross-promo panel.
	/// </summary>
	public void clickAbandonLevel()
	{
		currentState = ParkingState.End;
		
		Utils.playTween(hitContinuePanel, false, (GameObject a) => { }, true);

		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelAbandon");

		UserInterface.Instance.setNewBasePanel(null, () =>
		{
			if (currentLevel.criminalChaseBool)
			{
				UserInterface.Instance.setNewBasePanel(null, () =>
				{
					Utils.playTween(failPanelCop, true, (GameObject a) =>
					{
						StartCoroutine(showCrossPr(0.2f));
					}, true);
				});
			}
			else
			{
				UserInterface.Instance.setNewBasePanel(null, () =>
				{
					Utils.playTween(failPanelCriminal, true, (GameObject a) =>
					{
						StartCoroutine(showCrossPr(0.2f));
					}, true);
				});
			}
		});
	}

	public void endRace()
	{

	}

	/// <summary>
	/// Chase mode flips without limit. Run mode flips only while respawnsLeft is above zero, so
	/// with 2 left two flips work and a third does nothing.
	/// </summary>
	public void flipCar()
	{
		if (currentLevel.criminalChaseBool)
		{
			player.GetComponent<IRDSCarControllerAI>().FlipCar();
		}
		else
		{
			if (respawnsLeft > 0)
			{
				player.GetComponent<IRDSCarControllerAI>().FlipCar();
				respawnsLeft--;
				respawnsLeftText.GetComponent<Text>().text = "x" + respawnsLeft;
			}

			if (respawnsLeft < 0)
			{
				respawnsLeft = 0;
			}
		}
	}

	/// <summary>
	/// After the indications tween, levels 0 and 6 show a tutorial and wait for startTheGame to
	/// start the counter; other levels start the count straight away.
	/// </summary>
	public void startButtonTutorial()
	{
		Utils.playTween(startGameIndicationsHud, true, (GameObject a) =>
		{
			if (DataManager.Instance.currentLevelNormal == 0)
			{
				tutorialPanel();
				startGameIndicationsHud.SetActive(false);
			}
			else if (DataManager.Instance.currentLevelNormal == 6)
			{
				tutorialPanel();
				startGameIndicationsHud.SetActive(false);
			}
			else
			{
				startGameIndicationsHud.SetActive(false);
				StartCoroutine(startCounterTimer(1f, 0.2f));
			}
		}, true);
	}


	/// <summary>
	/// Level 0 shows the police tutorial and level 6 the criminal one; any other index changes
	/// nothing.
	/// </summary>
	public void tutorialPanel()
	{
		if (DataManager.Instance.currentLevelNormal == 0)
		{
			policeTutorial.SetActive(true);
			criminalTutorial.SetActive(false);
		}

		if (DataManager.Instance.currentLevelNormal == 6)
		{
			criminalTutorial.SetActive(true);
			policeTutorial.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the tutorial for the mode: chase levels hide policeTutorial, others criminalTutorial.
	/// </summary>
	public void startTheGame()
	{
		Debug.Log("tapped");
		if (currentLevel.criminalChaseBool == true)
		{
			policeTutorial.SetActive(false);
		}
		else
		{
			criminalTutorial.SetActive(false);
		}
		StartCoroutine(startCounterTimer(1f, 0.2f));
	}


	/// <summary>
	/// State is set to End first so Update stops ticking the level while the win panel opens.
	/// The reward is paid once per level start; then finalStars is saved, lights that many stars and
	/// goes to analytics, all from the same level values in the same frame.
	/// </summary>
	public void winGame()
	{
		currentState = ParkingState.End;

		if (!rewardPaid)
		{
			rewardPaid = true;
			SetReward();
		}
		DataManager.Instance.levelComplete(finalStars);
		// starsObjects needs at least three entries, since finalStars can be 3.
		for (int i = 0; i < finalStars; i++)
			starsObjects[i].SetActive(true);
		CustomUnitySingletonPersistent<AnalyticsManager>.Instance.levelEvent("LevelWin", finalStars);

		UserInterface.Instance.setNewBasePanel(null, () =>
		{
			Utils.playTween(completePanel, true, (GameObject a) =>
			{
				StartCoroutine(showCrossPr(0.2f));
			}, true);
		});
	}

	/// <summary>
	/// The callback resets the current level's cars in place and regrids them, and mUpdate is
	/// deferred through hasGameRestarted. The minimap is cleared right after changeScreen returns.
	/// </summary>
	public void restartClick()
	{
		UserInterface.Instance.changeScreen(ScreenName.Game, null,
			() =>
			{
				statistics[dataManager.currentLevelNormal].GetComponent<IRDSStatistics>().RestartRaceWithoutDestroyingCarsDouble();
				statistics[dataManager.currentLevelNormal].GetComponent<IRDSPlaceCars>().RestartRaceAutoPositionCarsOnGrid();

				hasGameRestarted = true;
			});

        CustomUnitySingleton<NewMinimap>.Instance.DestroyAll();
    }


	/// <summary>
	/// The reset and DestroyAll use the finished level's index, and only then does setNextLevel
	/// advance it, so the next level is activated and mUpdate binds to it.
	/// </summary>
	public void clickContinueFromWin()
	{
		UserInterface.Instance.changeScreen(ScreenName.Game, null,
			() =>
			{
				statistics[dataManager.currentLevelNormal].GetComponent<IRDSStatistics>().RestartRaceWithoutDestroyingCarsDouble();
				statistics[dataManager.currentLevelNormal].GetComponent<IRDSStatistics>().DestroyAllCars();
				dataManager.setNextLevel();
				LevelContainer.Instance.setActiveLevel(dataManager.currentLevelNormal);

				this.gameObject.SetActive(true);

				mUpdate();
			});
		PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial(1, "game_continue");
	}

	public void levelClick()
	{
		currentState = ParkingState.Init;
		CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");
	}

	public void menuClick()
	{
		currentState = ParkingState.Init;
		UserInterface.Instance.changeScreen(ScreenName.Titlescreen, null, 
		                                    () =>
		{
			PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial(0, "game_to_menu");
		});
	}

	public void garageClick()
	{
		DataManager.Instance.defaultScreen = 1;
		CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");
	}

	public void resetProgress()
	{
		DataManager.Instance.resetProgress();
	}


	public DataManager dataManager
	{
		get {

			return DataManager.Instance;
		}
	}

	/// <summary>
	/// Pays by finalStars: 1 star gives 2000, 2 give 3000 and 3 give 5000 diamonds, and any other
	/// value returns 0. winGame guards the call with rewardPaid.
	/// </summary>
	public int SetReward()
	{
		switch (finalStars)
		{
			case 1:
				dataManager.persistentObject.diamonds += 2000;
				return 2000;
			case 2:
				dataManager.persistentObject.diamonds += 3000;
				return 3000;
			case 3:
				dataManager.persistentObject.diamonds += 5000;
				return 5000;
		}
		return 0;
	}

	/// <summary>
	/// All icons are hidden first, so 0 or unknown values leave none shown. Bullets refill to
	/// bulletsNo and nitro fuel is set to nosQuantity right away, while shield and trap only show
	/// their icon until they are used.
	/// </summary>
	public void PowerUpItem(int collectible)
    {
        for (int i = 0; i < collectiblesHud.Length; i++)
        {
            collectiblesHud[i].SetActive(false);
        }

        switch (collectible)
        {
            case 0:
                break;
            //Bullets
            case 1:
				bulletsNumber = bulletsNo;
				bulletsText.text = bulletsNumber.ToString();
				ActivateCollectible(collectible);
				break;
			//NOS
			case 2:
				player.GetComponent<IRDSDrivetrain>().nitroFuel = nosQuantity;
				ActivateCollectible(collectible);
				break;
			//Shield
			case 3:
				ActivateCollectible(collectible);
				break;
			//Trap
			case 4:
				ActivateCollectible(collectible);
				break;
			default:
                break;
        }
    }

    /// <summary>
    /// An index outside the array hides every icon.
    /// </summary>
    public void ActivateCollectible(int index)
    {
        for (int i = 0; i < collectiblesHud.Length; i++)
        {
            collectiblesHud[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// Fires along bulletSpawn's forward at bulletSpeed. With 3 bullets, the third shot leaves 0,
    /// which switches the HUD to icon 0 and clears collectedItem, while earlier shots keep it true.
    /// </summary>
    public void activateBullet()
	{
		bulletsNumber -= 1;
		bulletsText.text = bulletsNumber.ToString();
		Rigidbody bulletInstance;
		bulletInstance = Instantiate(bulletPrefab, bulletSpawn.position, bulletSpawn.rotation);

		bulletInstance.velocity = bulletSpawn.TransformDirection(Vector3.forward * bulletSpeed); // Adds velocity to the bullet
		
		if (bulletsNumber <= 0)
		{
			ActivateCollectible (0);
		}

		if (bulletsNumber > 0)
		{
			player.GetComponent<PlayerCollectiblesSystem>().collectedItem = true;
		}
		else
		{
			player.GetComponent<PlayerCollectiblesSystem>().collectedItem = false;
		}
	}

	/// <summary>
	/// Turns on every backfire object of the player's Backfires_new child and empties the pickup;
	/// nitro burns in Update until its fuel runs out.
	/// </summary>
	public void activateNos()
	{
		nos = true;
		foreach (GameObject backfires in player.GetComponentInChildren<Backfires_new>().backfires)
		{
			backfires.SetActive(true);
		}
		ActivateCollectible (0);
		player.GetComponent<PlayerCollectiblesSystem>().collectedItem = false;
	}

	/// <summary>
	/// The pickup clears at once, while the shield lasts shieldTime seconds in the coroutine.
	/// </summary>
	public void activateShield()
	{
		StartCoroutine (shieldDuration(shieldTime));
		ActivateCollectible(0);
		player.GetComponent<PlayerCollectiblesSystem>().collectedItem = false;
	}

	public void activateTrap()
	{
		Instantiate(trapPrefab, trapSpawn.transform.position, trapSpawn.transform.rotation);
		ActivateCollectible(0);
		player.GetComponent<PlayerCollectiblesSystem>().collectedItem = false;
	}


	/// <summary>
	/// Reads shieldSpawn from the player's component on each toggle instead of the cached field. If
	/// a second shield starts while one is running, the first coroutine still turns the shield off
	/// at its own end.
	/// </summary>
	IEnumerator shieldDuration(float secondstowait)
	{
		player.gameObject.GetComponent<PlayerCollectiblesSystem>().shieldSpawn.SetActive(true);
		shieldActivatedBool = true;
		yield return new WaitForSeconds(secondstowait);
		shieldActivatedBool = false;
		player.gameObject.GetComponent<PlayerCollectiblesSystem>().shieldSpawn.SetActive(false);
	}

	/// <summary>
	/// Resets per-level state and must run before the level plays. It takes LevelContainer's
	/// current level, starts its race, finds cars by tag and sets the mode HUD: chase gets three
	/// bullets and the bullet icon, while run gets the level's respawns and no item. The minimap is
	/// rebuilt last, after the cars are found.
	/// </summary>
	public void mUpdate()
	{
		currentState = ParkingState.Init;
		rewardPaid = false;
		currentLevel = LevelContainer.Instance.currentLevel;
		statistics[dataManager.currentLevelNormal].StartTheRace();

		player = GameObject.FindGameObjectWithTag ("Player");
		opponents = GameObject.FindGameObjectsWithTag ("AI");

		if (currentLevel.criminalChaseBool == true)
		{
			bulletsText.text = "3";
			CriminalRunHud.SetActive (false);
			CrimialChaseHud.SetActive (true);
			ActivateCollectible(1);
			bulletsNumber = 3;
		}
		else
		{
			CriminalRunHud.SetActive (true);
			CrimialChaseHud.SetActive (false);
			respawnsLeft = currentLevel.respawns;
			respawnsLeftText.GetComponent<Text>().text = "x" + respawnsLeft;
			ActivateCollectible(0);
			bulletsNumber = 0;
		}

		currentLevel.initialize();

		startGameIndicationsHud.SetActive(true);

		if (player != null)
		{
			bulletSpawn = player.gameObject.GetComponent<PlayerCollectiblesSystem>().bulletSpawnTransform;
			trapSpawn = player.gameObject.GetComponent<PlayerCollectiblesSystem>().trapSpawnTransform;
			shieldSpawn = player.gameObject.GetComponent<PlayerCollectiblesSystem>().shieldSpawn;
		}

        CustomUnitySingleton<NewMinimap>.Instance.DestroyAll();
        CustomUnitySingleton<NewMinimap>.Instance.InitMinimap();

    }
}
