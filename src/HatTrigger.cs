/*
 * Spinning hat pickup that removes itself once the player is 7 units above it. When the player
 * touches it during Gaming or Invincible, it shows the pickup effect, fits the hat and marks slot
 * 1 as used.
 */
using UnityEngine;

public class HatTrigger : MonoBehaviour {
	void Start () 
	{
	}
	
	void Update () 
	{
		transform.Rotate(new Vector3(0.0f,0.0f,150.0f * Time.deltaTime));
		if(Game.player.transform.position.y - transform.position.y > 7.0f){
			Destroy(gameObject,0.01f);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(Game.gameState != eGameState.GameState_Gaming && Game.gameState != eGameState.GameState_Invincible){
			return;
		}
		if (other.transform.root != null && other.transform.root.tag == "Player")
		{
			Destroy(gameObject,0.01f);
			Game.daoJumManager.HatGetEffect(transform.position);
			Game.daoJumManager.AddHatToPlayer();
			Game.gameDataManager.use4DaoJu[1] = true;
		}
	}
}
