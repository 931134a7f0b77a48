/*
 * Large coin that spins 150 degrees per second and is destroyed, not pooled, once the player is 6
 * units above it. A player touch counts only in the gaming or invincible states and only once. It
 * adds the value for the current big-coin level to the run and total counts, sets use4DaoJu[0] and
 * plays its sound.
 */
using UnityEngine;

public class Coin_big : MonoBehaviour
{
    public GameObject effect;

    bool isPicked = false;

    // Use this for initialization
    void Start()
    {
        if (Game.player == null)
        {
            gameObject.active = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Game.gameState != eGameState.GameState_Gaming && 
            Game.gameState != eGameState.GameState_Invincible)
        {
            return;
        }

        transform.Rotate(new Vector3(0, 0, 150 * Time.deltaTime));

        if (Game.player != null)//destroy
        {
            if (Game.player.transform.position.y - transform.position.y > 6)
            {
                Destroy(gameObject, 0.01f);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (Game.gameState != eGameState.GameState_Gaming && Game.gameState != eGameState.GameState_Invincible || isPicked)
        {
            return;
        }
        if (other.transform.root != null && other.transform.root.tag == "Player")//trigger
        {
            Instantiate(effect, transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            // The value is daJinBiValue[level - 1], so level 1 reads index 0, and the level must
            // lie between 1 and the table length.
            isPicked = true;

            //加多少金币 大金币道具等级-1为索引(大金币加多少钱)
            Game.gameDataManager.lastPlayCoinsNum += ConstantData.daJinBiValue[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel - 1];
            //目标统计
            Game.gameDataManager.gameData.scatteredData.currentTotalCoins += ConstantData.daJinBiValue[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel - 1];

            //special intercept
            Game.gameDataManager.use4DaoJu[0] = true;

            // Destroy is deferred to the end of the frame, so the label update and sound below
            // still run.
            DestroyObject(gameObject);

            //ui
            (Game.uiController.coinNumBtn.transform.FindChild("Text").GetComponent("SpriteText") as SpriteText).Text = Game.gameDataManager.lastPlayCoinsNum.ToString();

            Game.audioManager.PlayBigCoinMusic();
        }
    }
}
