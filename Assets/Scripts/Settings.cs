using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Settings class.
/// </summary>
public class Settings : MonoBehaviour
{
	#region properties
	public Toggle musicToggle;
	public Toggle soundToggle;
	public Toggle[] controlToggles;
	public Toggle[] positionToggles;
	#endregion

	#region manual mono
	void OnEnable ()
	{
		musicToggle.isOn = SoundManager.Instance.musicEnabled;
		// Listeners are added each time the panel is enabled, so the previous ones are removed
		// first, or after reopening one change would run the handler more than once.
		musicToggle.onValueChanged.RemoveListener(updateMusic);
		musicToggle.onValueChanged.AddListener(updateMusic);
		
		soundToggle.isOn = SoundManager.Instance.soundEnabled;
		soundToggle.onValueChanged.RemoveListener(updateSound);
		soundToggle.onValueChanged.AddListener(updateSound);
	}

	#endregion

	#region public methods

	public void updateMusic (bool newValue)
	{
		// Reads the toggle's own state instead of newValue; both are the same when onValueChanged
		// fires.
		SoundManager.Instance.musicEnabled = musicToggle.isOn;
	}

	public void updateSound (bool newValue)
	{
		SoundManager.Instance.soundEnabled = soundToggle.isOn;
	}

	public void resetProgress()
	{
		DataManager.Instance.resetProgress();
	}

	public void resetTransactions()
	{
	}

	public void updateControlToggles(int index)
	{
		// Turning a control toggle on always sets autoThrottle to true, whatever the index;
		// turning it off changes nothing.
		if (controlToggles[index].isOn)
		{
			IRDSLevelLoadVariables.Instance.autoThrottle = true;
		}
	}

	public void updatePositionToggles(int index)
	{
		if (positionToggles[index].isOn)
		{
			DataManager.Instance.persistentObject.steerPosition = index;
			// The controller is refreshed only if one exists, which is the case during gameplay.
			if (GameController.hasInstance)
			{
				GameController.Instance.mUpdate();
			}
			
		}
	}

	public void updateSensitivity(float value)
	{
		DataManager.Instance.persistentObject.steerSensitivity = value;
	}
	#endregion

}
