/*
 * In the Gaming or Invincible states, updates a new PlayerProperty's energy each frame and sets
 * this object's progress bar to current energy divided by the energy ceiling.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	private PlayerProperty propertyData;
	private UIProgressBar progressBar;
	private float lastFrameHeight = 0;
	
	void Start() { 
		propertyData = new PlayerProperty();
		progressBar = gameObject.GetComponent<UIProgressBar>();
		lastFrameHeight = Game.player.transform.position.y;
	}
	
	void Update() {
		if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible) {
			propertyData.UpdateCurrentEnergy();
			progressBar.Value = propertyData.GetCurrentEnergy() / propertyData.GetEnergyCeiling();
			lastFrameHeight = Game.player.transform.position.y;
		}
	}
}
