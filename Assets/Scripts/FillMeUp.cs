using UnityEngine;

// The bars of a garage stat meter.
public class FillMeUp : MonoBehaviour {

	public GameObject[] greenBars;
}
