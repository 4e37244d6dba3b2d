/*
 * Fills the failure panel. The title is one of four fixed strings chosen by GameHud's
 * failReasonIndex, and the video-ad button follows whether the ad manager has a video.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HitContinuePanel class.
/// </summary>
public class HitContinuePanel : MonoBehaviour 
{
	public Text titleLabel;
	public GameObject adsButton;
	private readonly string[] titleStrings = new[] { "CRASHED", "Time over", "Busted", "Cargo Dropped" };

	#region manual mono

	void OnEnable ()
	{
		titleLabel.text = titleStrings[GameHud.Instance.failReasonIndex];
	}

	void Update ()
	{
		// Calls SetActive only on a mismatch, not every frame.
		if (adsButton.activeSelf != PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo())
		{
			adsButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo());
		}
	}

	#endregion
}
