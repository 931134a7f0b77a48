/*
 * Collectible that spins 180 degrees per second about world z and is destroyed once the player is
 * more than 6 units above it. It can only be taken while the player is on the wall or in the jump,
 * landing or rope reborn states. Pickup calls Citie_Get and sets use4DaoJu[2].
 */
using UnityEngine;

public class CitieTrigger : MonoBehaviour {

    bool isCollided;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(new Vector3(0, 0, 180 * Time.deltaTime), Space.World);

        if (Game.player.transform.position.y - transform.position.y > 6)
        {
            Destroy(gameObject);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (!isCollided)
        {
            ePlayerState playerState = Game.GetPlayerState();
            if (other.transform.root.tag == "Player")
            {   //上墙的情况可以吃，其他情况不能吃
                if (playerState == ePlayerState.PlayerState_ClimbLeft ||
                    playerState == ePlayerState.PlayerState_ClimbRight ||
                    playerState == ePlayerState.PlayerState_ClimbUp ||
                    playerState == ePlayerState.PlayerState_JumpUp ||
                    playerState == ePlayerState.PlayerState_Landing ||
                    playerState == ePlayerState.PlayerState_RopeReborn)
                {
                    // Set only on a valid pickup, so a touch in any other state leaves it
                    // collectable.
                    isCollided = true;
                    Game.daoJumManager.Citie_Get();
                    Destroy(gameObject, 0.02f);
                    Game.gameDataManager.use4DaoJu[2] = true;
                }
            }
        }
    }
}
