/*
 * Sets a level button's two-digit title and lock state. setButton also registers a click callback
 * that receives the button's index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LevelButton.
/// </summary>
public class LevelButton : MonoBehaviour 
{
	#region properties
	public Text title;
	public GameObject locked;
	#endregion

	#region public methods
	public void setButton (int index, bool isFree, int starsNumber, Action<int> clickAction)
	{
		updateButton(index, isFree, starsNumber);
		// Each call adds another listener, so calling setButton twice on one button runs
		// clickAction twice per click.
		this.GetComponent<Button>().onClick.AddListener(()=>{clickAction(index);});
	}

	public void updateButton (int index, bool isFree, int starsNumber)
	{
		// Index 0 shows as 01. Locked buttons hide the title and show the lock.
		title.text = (index+1).ToString("00");
		locked.SetActive(!isFree);
		if (!isFree)
		{
			title.gameObject.SetActive(false);
			locked.SetActive(true);
		}
		if (isFree)
		{
			title.gameObject.SetActive(true);
			locked.SetActive(false);
		}
	}

	#endregion
}
