/*
 * Handles the pickups the player can wear or use: a hat that soaks up hits for a set time, a
 * rocket pack that flies the player up a wall section, and a magnet timer with its effect object.
 * Update ticks the magnet, then the hat, then the rocket pack once per frame. Start creates the
 * hat and pack controllers, and ProcessHat and ProcessHuojian return early until it has run. Reset
 * tears all three down for a new run. Each item's bought level is 1-based and reads its
 * ConstantData table at level minus one.
 */
using UnityEngine;
using JsonFx.Json;

public class DaoJuManager : MonoBehaviour {
	
	public float rocketBagTime = 100.0f;//火箭背包倒计时
	/// <summary>
	/// Prefab that Rocket creates and parents to the player's back bone under the name Rocket.
	/// </summary>
	public GameObject rocket;		// huo jian bei bao
	
	/// <summary>
	/// Prefab for the magnet effect; citieEffect holds the one live copy, so Citie_Get never spawns
	/// a second while one exists.
	/// </summary>
	public GameObject citieEffectObj;
	GameObject citieEffect;
	/// <summary>
	/// Seconds of magnet left. Above 0 means active, -100 means idle, and ProcessCitie stops
	/// ticking at or below -50.
	/// </summary>
	float citieTime;

    /// <summary>
    /// Index 0 is spawned when a hat is picked up and index 1 when a hat is removed with show set.
    /// </summary>
    public GameObject[] hatNotify = new GameObject[2];
    private HatController hatController;
    public HuoJianBagController huoJianBagController;
    int coinLevel;

    public HatController GetHatController
    {
        get { return hatController; }
        set { hatController = value; }
    }
    /// <summary>
    /// Reads and writes the controller's flag directly, so it needs hatController to exist, which
    /// Start ensures.
    /// </summary>
    public bool GetHat{
        get
        {
            return hatController.getHat;
        }

        set
        {
            hatController.getHat = value;
        }
    }
    /// <summary>
    /// Hits the current hat has taken; ProcessHat drops the hat once this reaches Get_HatCountMax.
    /// </summary>
    public int CollideCount
    {
        get
        {
            return hatController.collideCount;
        }
        set
        {
            hatController.collideCount = value;
        }
    }

    void Start()
    {
        hatController = new HatController();
        huoJianBagController = new HuoJianBagController();
    }
	
	void Update () 
	{
		ProcessCitie();
        ProcessHat();
        ProcessHuojian();
    }

    #region  HuoJianBag
    public void ProcessHuojian()
    {
        if (huoJianBagController == null)
        {
            return;
        }
        // Once the flight is reported over, the pack is removed and flyOver cleared, so this
        // branch runs once per flight.
        if (huoJianBagController.getHuoJianBag && huoJianBagController.flyOver)
        {
            RemoveHuoJianBagFromPlayer();
            huoJianBagController.flyOver = false;
        }
    }
    #endregion

    #region  Hat
    public void ProcessHat()
    {
        if (hatController == null)
        {
            return;
        }
        if (hatController.getHat)
        {
            // Time builds up only while a hat is worn. The hit cap is checked before the timers,
            // so a hat that has taken its maximum hits is dropped at once, with the disappear
            // effect.
            hatController.accumulatedTime += Time.deltaTime;
            if (hatController.collideCount >= Game.gameDataManager.Get_HatCountMax())
            {
                RemoveHatFromPlayer(true);
                return;
            }

            // The hat blinks during the last flashTime seconds. With keepTime 10 and flashTime 3,
            // blinking starts at 7 s and toggles the Bone01 renderer every 0.3 s, about ten
            // toggles before removal at 10 s.
            if (hatController.accumulatedTime >= hatController.keepTime - hatController.flashTime)
            {
                hatController.flashStepTime += Time.deltaTime;
                if (hatController.flashStepTime >= 0.3f)
                {
                    hatController.flashStepTime = 0.0f;
                    if(hatController.renderEntity!=null)
                        hatController.renderEntity.renderer.enabled = !hatController.renderEntity.renderer.enabled;
                }
            }
            // RemoveHatFromPlayer clears getHat and accumulatedTime only when the helmet bone has
            // a child.
            if (hatController.accumulatedTime >= hatController.keepTime)
            {
                RemoveHatFromPlayer(true);
            }
        }
    }

    /// <summary>
    /// Silently drops any hat already worn, then loads the prefab for the equipped hat ID and fixes
    /// it to the head's Dummy_helmet bone with an identity local transform. An exception at any
    /// step is caught and dropped, and fields set before it keep their values.
    /// </summary>
    public void AddHatToPlayer()
    {
        RemoveHatFromPlayer(false);
        try
        {
            hatController.Reset();
            // The item level is 1-based, so level 1 reads index 0. A level of 0 throws before
            // getHat is set, and the empty catch below swallows it, so no hat is worn.
            hatController.keepTime = ConstantData.hatLastTime[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel - 1];
            hatController.getHat = true;
            hatController.flashTime = 3.0f;
            hatController.hat = Instantiate(Resources.Load("Prefabs/HatDaoJu/Hat" + Game.gameDataManager.gameData.touKuiStatus.Get_HatEquipedID().ToString())) as GameObject;
            hatController.hat.name = "Hat";
            GameObject player = GameObject.FindWithTag("Player");
            Transform dummy_helmet = player.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/Dummy_helmet");
            hatController.hat.transform.parent = dummy_helmet;
            hatController.hat.transform.localPosition = Vector3.zero;
            hatController.hat.transform.localRotation = Quaternion.identity;
            hatController.hat.transform.localScale = Vector3.one;
            // This child is the renderer that ProcessHat blinks. If it is not found, renderEntity
            // is null and the blinking is skipped.
            hatController.renderEntity = hatController.hat.transform.FindChild("Bone01");
        }
        catch
        { }
    }

    /// <summary>
    /// Treats a child under the helmet bone as the sign that a hat is worn; with no child, nothing
    /// is reset. show decides whether the disappear effect appears at the bone.
    /// </summary>
    public void RemoveHatFromPlayer(bool show)
    {
        Transform dummy_helmet = Game.player.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/Dummy_helmet");
        if (dummy_helmet.GetChildCount() > 0)
        {
            hatController.getHat = false;
            hatController.accumulatedTime = 0.0f;
            if (show)
            {
                HatDisappearEffect(dummy_helmet.position);
            }
            // Destroy takes effect at the end of the frame, so the child count does not shrink
            // inside this loop and every child is reached.
            for (int i = 0; i < dummy_helmet.GetChildCount(); i++)
            {
                Destroy(dummy_helmet.GetChild(i).gameObject);
            }
        }
    }
    #endregion

    #region HuojianBag
    public void RemoveHuoJianBagFromPlayer()
    {
        try
        {
            // Finds the pack by the name Rocket under the back bone, the name both Rocket and
            // HuoJianBagTrigger give it. getHuoJianBag is cleared only when the pack is found.
            Transform huojian = Game.player.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back/Rocket");
            if (huojian != null)
            {
                Destroy(huojian.gameObject, 0.01f);
                huoJianBagController.getHuoJianBag = false;
            }
        }
        catch { }
    }
    #endregion

    /// <summary>
    /// Spawns the pickup notice at a fixed offset and tilt from the given point; HatDisappearEffect
    /// does the same with hatNotify[1].
    /// </summary>
    public void HatGetEffect(Vector3 tran)
    {
        Instantiate(hatNotify[0], tran + new Vector3(0.39f, 0, -0.45f), Quaternion.Euler(new Vector3(120, 180, 0)));
    }

    public void HatDisappearEffect(Vector3 tran)
    {
        Instantiate(hatNotify[1], tran + new Vector3(0.39f, 0, -0.45f), Quaternion.Euler(new Vector3(120, 180, 0)));
    }

    /// <summary>
    /// The pack and hat are removed before the controllers are reset, because the removal steps
    /// read and write controller state. The hat goes without the effect.
    /// </summary>
    public void Reset()
    {
        RemoveHuoJianBagFromPlayer();
        RemoveHatFromPlayer(false);
        hatController.Reset();
        huoJianBagController.Reset();
        Citie_Reset();
    }


	public void Citie_Reset()
	{
		citieTime = -100.0f;
		if (citieEffect != null) {
			Destroy(citieEffect,0.02f);
		}
	}
	
    /// <summary>
    /// Restarts the magnet timer from the table for the bought level, so level 2 reads
    /// ciTieValue[1]. A pickup while the magnet is active refreshes the time and keeps the existing
    /// effect.
    /// </summary>
    public void Citie_Get()
    {
        // With no magnet level bought there is no magnet time to read.
        if (Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 0)
        {
            return;
        }
        citieTime = ConstantData.ciTieValue[Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel - 1];
        if (citieEffect == null)
        {
            citieEffect = (GameObject)Instantiate(citieEffectObj, Game.player.gameObject.transform.position + new Vector3(0, 0, -3), Quaternion.identity);
        }
    }
	
	/// <summary>
	/// Returns true only while time is above 0, so both 0 and the -100 idle value give false.
	/// </summary>
	public bool Citie_IfIn()
	{
		if (citieTime > 0) {
			return true;
		}
		return false;
	}
	
    /// <summary>
    /// Counts down while time is positive. The first frame at or below zero destroys the effect and
    /// sets -100, which the -50 guard then skips. With 0.05 s left and a deltaTime of 0.1, time
    /// goes to -0.05, and the next frame ends the magnet.
    /// </summary>
    public void ProcessCitie()
    {
        if (citieTime > -50.0f)
        {
            if (citieTime > 0.0f)
                citieTime -= Time.deltaTime;
            else
            {
                if (citieEffect != null)
                {
                    Destroy(citieEffect, 0.02f);
                }
                citieTime = -100.0f;
            }
        }
    }
    
    /// <summary>
    /// Casts a ray forward from 5 units back in z to find the wall behind the player; if it hits
    /// nothing, the call does nothing. The fly path starts at the wall, rises to one floor below
    /// the section top at the exit column, and ends at the top. With xOffset 0, ExitIndex 3, and 5
    /// floors at yOffset 10, x is 6.4, mid y is 18 and end y is 20.
    /// </summary>
    public void Rocket()
    {
        RaycastHit hit;
        if (Physics.Raycast(Game.player.transform.position + new Vector3(0, 0, -5), Vector3.forward, out hit, 10.0f))
        {
            PlayerController playerController = (PlayerController)Game.player.GetComponent("PlayerController");
            Wall wall = (Wall)hit.collider.transform.root.gameObject.GetComponent("Wall");
            float xx = wall.parentSection.xOffset + 3.2f * (wall.parentSection.ExitIndex - 1);
            playerController.flyPath.startPos = wall.transform.position;
            playerController.flyPath.midPos = new Vector3(xx, wall.parentSection.yOffset + (wall.parentSection.GetSectionFloorNum() - 1) * 2, 0);
            playerController.flyPath.endPos = new Vector3(xx, wall.parentSection.yOffset + wall.parentSection.GetSectionFloorNum() * 2, 0);

            // In cut sections, both upper points are raised by 12.
            if (wall.parentSection.isCutted)
            {
                playerController.flyPath.midPos.y += 12;
                playerController.flyPath.endPos.y += 12;
            }

             
            GameObject roc = Instantiate(rocket) as GameObject;
            roc.transform.name = "Rocket";
            // The player is moved onto the wall before the pack is attached and the fly command is
            // pushed.
            Game.player.transform.position = wall.transform.position;
            roc.transform.parent = Game.player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back");
            roc.transform.localPosition = Vector3.zero;
            roc.transform.localRotation = Quaternion.Euler(new Vector3(90, 270, 0));
            // While this flag is set, ElevatorControler ignores contact, and ProcessHuojian
            // watches for flyOver.
            Game.daoJumManager.huoJianBagController.getHuoJianBag = true;
            playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Fly);
            Game.daoJumManager.huoJianBagController.flyV = 25;
            // Level 0 skips the safe-landing count, which avoids an index of -1, as the trigger
            // version does.
            if (!Game.playerController.isUsingZhuangBei && Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel > 0)
            {
                Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.huoJianBeiBaoFlyFloorNum[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel - 1]);
            }

            // Slot 3 of use4DaoJu marks the rocket pack as used; HatTrigger marks slot 1 for the
            // hat.
            Game.gameDataManager.use4DaoJu[3] = true;
        }
    }
}
