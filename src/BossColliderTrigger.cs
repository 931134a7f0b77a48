/*
 * Boss hit zone. The first touch by a Player-tagged root sends an immediate Hitted command, unless
 * the player is already hand-nipped, blown down or hit.
 */
using UnityEngine;

public class BossColliderTrigger : MonoBehaviour
{

    bool isCollided = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (!isCollided)
        {
            if (other.transform.root.tag == "Player")
            {
                // Set before the state check, so the zone never fires again even if the player was
                // immune on that first touch.
                isCollided = true;

                PlayerController playerController = (PlayerController)Game.player.GetComponent("PlayerController");
                ePlayerState currentState = playerController.GetCurrentState();
                if (currentState != ePlayerState.PlayerState_HandNipped &&
                    currentState != ePlayerState.PlayerState_BlowDown &&
                    currentState != ePlayerState.PlayerState_Hitted)
                {
                    playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Hitted);
                }
            }
        }
    }
}
