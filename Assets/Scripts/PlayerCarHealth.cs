using UnityEngine;

// On the player's car: in a criminal level, each contact with an AI car while the game runs costs
// one health point, unless the shield is up.
public class PlayerCarHealth : MonoBehaviour {

	void OnCollisionEnter (Collision other) {
		GameHud game = CustomUnitySingleton<GameHud>.Instance;
		if (other.gameObject.CompareTag("AI") && !game.currentLevel.criminalChaseBool && game.currentState == GameHud.ParkingState.Game && !game.shieldActivatedBool) {
			game.currentLevel.playerHealth -= 1;
			game.playerHitBrokenScreen();
		}
	}
}
