using UnityEngine;
using SmartLocalization;

/// <summary>
/// Purchase failed class.
/// </summary>
public class PurchaseFailed : MonoBehaviour 
{
	/// <summary>
	/// Raises the cancel event.
	/// </summary>
	#region public methods
	public void clickCancel ()
	{
		// Removes the whole popup straight away.
		DestroyImmediate (gameObject);
	} 
	#endregion

	#region manual mono

	void Start ()
	{
	}

	void Update ()
	{
	}
	#endregion

}
