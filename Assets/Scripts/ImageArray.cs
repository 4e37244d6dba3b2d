/*
 * Setting index puts sprites[index] on the Image of the same object at once; the getter returns
 * the stored index.
 */
using UnityEngine;
using UnityEngine.UI;

// Shows sprites[index] on its Image.
public class ImageArray : MonoBehaviour {

	public Sprite[] sprites;
	int _index;

	public int index {
		get { return _index; }
		set {
			_index = value;
			GetComponent<Image>().sprite = sprites[value];
		}
	}
}
