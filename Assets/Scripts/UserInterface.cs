/*
 * Drives screen and panel navigation for a canvas. Screens are whole GameObjects in screenObjects,
 * indexed by ScreenName. changeScreen swaps them behind transitionPanel's animation, and its
 * callback clears the panel stack. Inside a screen, panelList works as a stack with panelIndex at
 * the top: goToPanel pushes, backToPanel pops, and backToStart drops back to the base panel.
 * setBasePanel must seed the stack after each screen change, because the other methods index
 * panelList[panelIndex] at once. EventSystem input is switched off while a tween runs, and
 * interfaceLoked stops overlapping goToPanel calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;
using Utils = AppUtilities.Utils;
using UnityEngine.Analytics;
using System;
using UnityEngine.UI;

public class UserInterface : CustomUnitySingleton<UserInterface> {

	public GameObject storePanel;
	public TransitionAnim transitionPanel;
	public GameObject transactionCompletePanel;
	public GameObject rewardCompletePanel;
	public GameObject crosspromotionMoreGames, crosspromotionInterstitial;
	public GameObject exitPanel;
    public GameObject hudPanel;
    public GameObject levelSelect;
    public GameObject crossPromoPanel,crossPromoComplete;
    public ScreenName defaultScreen;

	// LIST OF SCREENS
	public GameObject[] screenObjects;
    public Sprite[] flags;
    /// <summary>
    /// Filled in CustomAwake and keyed by sprite name; if two sprites share a name, the later one
    /// in flags wins.
    /// </summary>
    internal Dictionary<string,Sprite> flagSprites = new Dictionary<string, Sprite>();

	#region Properties

	Canvas _canvas;
	public Canvas canvas {
		get {
			return _canvas ?? (_canvas = GetComponent<Canvas>());
		}
	}

	CanvasScaler _canvasScaler;
	public CanvasScaler canvasScaler {
		get {
			return _canvasScaler ?? (_canvasScaler = GetComponent<CanvasScaler>());
		}
	}

	#endregion

	/// <summary>
	/// Set by changeScreen and cleared only by endTransition; while it is true, further
	/// changeScreen calls start no transition.
	/// </summary>
	internal bool transitionActive;
	internal AudioListener audioListener;

	ScreenName currentScreen;
	List<GameObject> panelList=new List<GameObject>();
	/// <summary>
	/// Index of the top panel; after setBasePanel it is always panelList.Count - 1.
	/// </summary>
	int panelIndex = 0;
	/// <summary>
	/// Panel requested through changeScreen; setBasePanel opens it once over the new base and then
	/// forgets it.
	/// </summary>
	GameObject screenFirstPanel;
	EventSystem eventSystem;
	bool interfaceLoked;

	protected override void CustomAwake ()
	{
		foreach(var a in flags) {
			flagSprites[a.name]=a;
		}
		audioListener=GetComponent<AudioListener>();
		audioListener.enabled=false;
		// A negative stored value means no screen was chosen yet. The Inspector default is saved
		// then, so later awakes reopen whatever screen DataManager holds.
		if (DataManager.Instance.defaultScreen < 0) {
			DataManager.Instance.defaultScreen = (int)defaultScreen;
		}
		Utils.SetActive(screenObjects,true,DataManager.Instance.defaultScreen);
		currentScreen=(ScreenName)DataManager.Instance.defaultScreen;
		eventSystem = EventSystem.current;
		interfaceLoked = false;
	}



	public void setTouchInput(bool value)
	{
        // EventSystem.current may have been null at Awake, so it is looked up again here.
        eventSystem = eventSystem ?? EventSystem.current;
        eventSystem.enabled = value;
	}

	public void changeScreen(ScreenName screen,GameObject firstPanel=null,Action endAction=null)
	{
        setTouchInput(false);
        if (!transitionActive)
        {
            AnalyticsManager.Instance.changeScreen("NavigateToScreen", new Dictionary<string, object>
            {
                {"Screen", currentScreen},
                {"Panel", firstPanel != null ? firstPanel.name : "NONE"}
            }); 
            screenFirstPanel = firstPanel;
            transitionActive = true;
            transitionPanel.startTransition(delegate
            {	// ACTION AFTER PLAY ANIM
                setTouchInput(true);
                interfaceLoked = false;
                // The old screen is hidden before currentScreen is overwritten, because afterwards
                // its index is gone.
                screenObjects[(int)currentScreen].SetActive(false);
                currentScreen = screen;
                foreach (var a in panelList)
                {
                    if (a != null)
                        a.SetActive(false);
                }
                // The stack is left empty, so setBasePanel has to run before any panel navigation
                // on the new screen.
                panelList = new List<GameObject>();
                panelIndex = 0;
                audioListener.enabled = false;
                screenObjects[(int)currentScreen].SetActive(true);
                if (endAction != null)
                    endAction();
            }
            );
        }
	}

	public void setPanelEnabled()
	{
		if(transitionActive)transitionPanel.endTransitionAnim();
	}

	public void setBasePanel(GameObject basePanel)
	{
		// A null base is allowed; goToPanel then shows the next panel without hiding anything
		// first.
		panelList=new List<GameObject>(){basePanel};
		if(basePanel!=null){
			Utils.setVisibleTween(basePanel);
		}
		panelIndex = 0;
		if(screenFirstPanel!=null){
			goToPanel(screenFirstPanel);
			screenFirstPanel=null;
		}
	}

	public void setNewBasePanel(GameObject basePanel,Action endAction=null)
	{
		Action endAnim = delegate {
			panelList=new List<GameObject>(){basePanel};
			panelIndex = 0;
			if(basePanel!=null){
				Utils.playTween(basePanel);
			}
			if(endAction!=null)
				endAction();
		};
		// The top panel is hidden first, and only then is the whole stack replaced by basePanel.
		if (panelList[panelIndex] == null)
			endAnim();
		else {
			setTouchInput(false);
			Utils.playTween(panelList[panelIndex], false, delegate(GameObject a) {
				setTouchInput(true);
				interfaceLoked = false;
				panelList[panelIndex].SetActive (false);
				endAnim ();
			});
		}
	}

	public void endTransition ()
	{
		transitionActive = false;
        PersistentLocalSingleton<MobileManager>.Instance.rateThisApp();
	}

	public void goToPanel(GameObject panel)
	{
		// Blocks a second navigation until the hide callback clears the lock; with nothing to hide,
		// or the panel already on top, it is cleared at once.
		if (!interfaceLoked) {
			interfaceLoked = true;
			AnalyticsManager.Instance.changeScreen ("NavigateToPanel", new Dictionary<string, object> {
				{ "Screen", currentScreen },
				{ "Panel", panel }
			});
			Action endAnim = delegate {
				interfaceLoked = false;
				panelList.Add (panel);
				panelIndex++;
				Utils.playTween (panel);
			};
			// Example: with stack [A] and index 0, goToPanel(B) hides A, then the stack becomes
			// [A,B] with index 1 and B is shown.
			if (panelList [panelIndex] == null)
				endAnim ();
			else if (panel != panelList [panelIndex]) {
				setTouchInput(false);
				Utils.playTween (panelList [panelIndex], false, delegate(GameObject a) {
					setTouchInput(true);
					interfaceLoked = false;
					panelList [panelIndex].SetActive (false);
					endAnim ();
				});
			} else
				interfaceLoked = false;
		}
	}

	public void backToPanel(Action endAction=null)
	{
		// The base panel at index 0 is never popped.
		if (panelIndex > 0) {
            setTouchInput(false);
            Utils.playTween(panelList[panelIndex], false, delegate (GameObject a)
            {
                setTouchInput(true);
			    interfaceLoked = false;
				panelList [panelIndex].SetActive (false);
				// The hidden top entry is removed before the index moves down, so the list and the
				// index stay in step.
				panelList.RemoveAt (panelIndex);
				panelIndex--;
				if (panelIndex >= 0 && panelList [panelIndex] != null) {
					Utils.playTween (panelList [panelIndex], true, delegate {
						if (endAction != null)
							endAction ();
					});
				} else {
					if (endAction != null)
						endAction ();
				}
			});
		}
	}

	public void backToStart()
	{
		setTouchInput(false);
		Utils.playTween (panelList [panelIndex], false,delegate(GameObject a){
			setTouchInput(true);
			interfaceLoked = false;
			panelList[panelIndex].SetActive (false);
			// Removes indices 1 through panelIndex; for [A,B,C] at index 2 it removes two entries
			// and leaves [A].
			panelList.RemoveRange (1, panelIndex);
			panelIndex = 0;
			if (panelList [panelIndex] != null) {
				Utils.playTween (panelList [panelIndex]);
			}
		});
	}

	public bool isPanelActive(GameObject panel)
	{
		// Compares by reference against the top of the stack only.
		return panelList [panelIndex] == panel;
	}

	public void completeTransaction(bool result)
	{
		goToPanel (transactionCompletePanel);
		// The result is written straight away, even if goToPanel is still waiting on a hide tween
		// or is ignored while locked.
		transactionCompletePanel.GetComponent<CustomToggleElements> ().value = result;
	}
}
