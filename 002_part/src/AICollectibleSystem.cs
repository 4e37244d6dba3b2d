using UnityEngine;

// An AI car's power-up state.
public class AICollectibleSystem : MonoBehaviour {

	public bool aiShield;
}
