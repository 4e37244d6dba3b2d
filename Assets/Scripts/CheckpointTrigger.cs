using UnityEngine;

// On a checkpoint: the Player driving in reports it to its level.
public class CheckpointTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player"))
			GetComponentInParent<LevelClass>().verifyCheckpoints();
	}
}
