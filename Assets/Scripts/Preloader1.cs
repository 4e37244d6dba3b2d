/*
 * Plays the logo tween on start and loads GameScene in its completion callback.
 */
using UnityEngine;
using AppUtilities;

public class Preloader1 : MonoBehaviour
{
    public GameObject logo;

    void Start()
    {
		Utils.playTween(logo, true, (GameObject a)=>{CustomUnitySingletonPersistent<TransitionManager>.Instance.navigateToScene("GameScene");}, true, -1);
    }
}
