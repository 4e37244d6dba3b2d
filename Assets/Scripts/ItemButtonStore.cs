/*
 * Fills a store item button. Each label changes only when given a non-empty string and otherwise
 * keeps its previous text, while the icon index is always set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item button script class.
/// </summary>
public class ItemButtonStore : BaseUIButtonScript 
{
	#region properties

	public Text currencyLabel;
	public Text localPriceLabel;
	public ImageArray icon;
	#endregion
	

	#region public methods

	public void setButton (string currency, string localPrice, int iconIndex)
	{
		if (!string.IsNullOrEmpty (currency)) 
		{
			currencyLabel.text = currency;
		}
		if (!string.IsNullOrEmpty (localPrice)) {
			localPriceLabel.text = localPrice;
		}
		icon.index = iconIndex;
	}

	#endregion
}
