/*
 * Obstacle that reacts to the player only once. The first touch by anything under a Player-tagged
 * root sends the hand-nipped command and plays the board sound, and the object deletes itself once
 * the player is 7 units above it.
 */
using UnityEngine;

public class AdvertiseBoardController : MonoBehaviour
{

    bool isCollided;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.player == null)
        {
            return;
        }
        if (Game.player.transform.position.y - transform.position.y >= 7f) //Destroy
        {
            DestroyImmediate(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isCollided)
        {
            if (other.transform.root.tag == "Player")
            {
                // Set before the state check, so a touch while falling or invincible still uses up
                // the board.
                isCollided = true;
                if (!Game.playerController.IsFalling && Game.gameState != eGameState.GameState_Invincible)
                {
                    Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_HandNipped);
                    Game.audioManager.PlayAdvertiseBoard();
                }
            }
        }
    }
}
