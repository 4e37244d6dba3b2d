/*
 * Sets a pack button's title, such as PACK 01 for index 0, switches its locked and free objects,
 * and adds a listener that passes its index to clickAction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AppUtilities;

public class PackButton : MonoBehaviour
{
	public Text title;
	public GameObject[] locked;
	public GameObject[] free;

	public void setButton(int index, bool isFree, Action<int> clickAction)
	{
		title.text = "PACK " + (index+1).ToString("00");
		Utils.SetActive(locked, !isFree);
		Utils.SetActive(free, isFree);
		this.GetComponent<Button>().onClick.AddListener(()=>{clickAction(index);});
	}
}
