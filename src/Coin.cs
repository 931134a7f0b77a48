/*
 * Pooled coin. It is never destroyed; instead it goes into infiniteWallManager.coinsQueue and is
 * deactivated when picked up, pushed out by an OutThrust object, or left more than 6 units below
 * the player. Within 6 units of the player's Bip01 bone it starts homing if the player is flying
 * or landing or Citie_IfIn is true. While homing it moves 30 units per second toward that bone.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject effect;

    bool flyToPlayer;

    // Use this for initialization
    void Start()
    {
        if (Game.player == null)
        {
            gameObject.active = false;
        }

        flyToPlayer = false;

        animation[animation.clip.name].speed = 0.3f;
    }

    // Update is called once per frame
    void Update()
    {
        // Outside the gaming and invincible states the coin is frozen, with no homing and no
        // recycling.
        if (Game.gameState != eGameState.GameState_Gaming && 
            Game.gameState != eGameState.GameState_Invincible)
        {
            return;
        }
        if (!flyToPlayer)
        {
            Vector3 playerPos = Game.player.transform.FindChild("Bip01").position;
            if ((playerPos - transform.position).magnitude < 6)
            {
                if (Game.GetPlayerState() == ePlayerState.PlayerState_Flying || 
                    Game.GetPlayerState() == ePlayerState.PlayerState_Landing)
                {
                    flyToPlayer = true;
                }
                else if (Game.daoJumManager.Citie_IfIn())
                {
                    flyToPlayer = true;
                }
            }
        }
        else
        {
            Vector3 playerPos = Game.player.transform.FindChild("Bip01").position;

            Vector3 dir = playerPos - transform.position;
            dir.Normalize();

            Vector3 v = new Vector3(dir.x * 30 * Time.deltaTime, dir.y * 30 * Time.deltaTime, dir.z * 30 * Time.deltaTime);
            transform.Translate(v, Space.World);
        }

        if (Game.player != null)//destroy
        {
            if (Game.player.transform.position.y - transform.position.y > 6)
            {
                // This path leaves flyToPlayer as it was; ResetState clears it.
                Game.infiniteWallManager.coinsQueue.Enqueue(gameObject);
                gameObject.active = false; 
            }
        }
    }
        
    void OnTriggerEnter(Collider other)
    {
        // Coins touched while the player is falling are neither counted nor recycled.
        if (Game.playerController.IsFalling)
        {
            return;
        }
        if (other.transform.root != null && other.transform.root.tag == "Player")//trigger
        {
            Game.audioManager.PlayCoinCollidedMusic();

            // The run's coin count and the overall total each grow by one; the label shows the run
            // count.
            Game.gameDataManager.lastPlayCoinsNum++;
            Game.gameDataManager.gameData.scatteredData.currentTotalCoins++;

            //ui
            (Game.uiController.coinNumBtn.transform.FindChild("Text").GetComponent("SpriteText") as SpriteText).Text = Game.gameDataManager.lastPlayCoinsNum.ToString();

            //thru instantiate explode particle
            Instantiate(effect, Game.player.transform.FindChild("Bip01").position, Quaternion.identity);

            flyToPlayer = false;    //stop fly
            Game.infiniteWallManager.coinsQueue.Enqueue(gameObject);
            gameObject.active = false;
        }
        //避免金币被推进wall里
        else if (other.transform.root.tag == "OutThrust")
        {
            // Recycled without being counted, with homing stopped.
            Game.infiniteWallManager.coinsQueue.Enqueue(gameObject);
            flyToPlayer = false;    //stop fly
            gameObject.active = false;
        }
    }

    public void ResetState()
    {
        flyToPlayer = false;    //stop fly
    }
}
