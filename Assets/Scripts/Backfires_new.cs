using UnityEngine;

// The exhaust flames a nitro boost shows.
public class Backfires_new : MonoBehaviour {

	public GameObject[] backfires;
}
