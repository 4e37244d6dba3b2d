using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Parking bar class.
/// </summary>
public class ParkingBar : MonoBehaviour 
{
	public GameObject countDownObject;
	public Slider progressBar;
	public Text timerLabel;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable ()
	{
		// Clears the timer text each time the bar is shown.
		timerLabel.text = string.Empty;
	}

}
