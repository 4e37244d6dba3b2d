using UnityEngine;
using System.Collections.Generic;

// A list of copies of element under this object; setting number rebuilds it.
public class UIDynamicTable : MonoBehaviour {

	public GameObject element;
	public List<GameObject> elementsList = new List<GameObject>();

	public int number {
		get { return elementsList.Count; }
		set {
			foreach (GameObject e in elementsList)
				Destroy(e);
			elementsList = new List<GameObject>();
			for (int i = 0; i < value; i++) {
				GameObject e = Instantiate(element);
				e.transform.SetParent(transform, false);
				e.SetActive(true);
				elementsList.Add(e);
			}
		}
	}
}
