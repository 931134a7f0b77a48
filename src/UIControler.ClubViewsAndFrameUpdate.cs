/*
 * Keeps menu and in-game UI widgets in step with the saved game data and runs the per-frame UI
 * loop for this partial UIControler. The item view methods each read one level or count from
 * Game.gameDataManager.gameData and write pips, prices and localized captions into children of
 * gameClubPage. Those children are found by hierarchy path, so renaming a scene object breaks the
 * lookup. Update runs every frame in a fixed order: shared widgets first, then an early return on
 * the game-over page, then reborn timing, score, the three-second countdown, the floor banner and
 * the task page. OnPressedStart starts a run; the isGameStart and pauseBaseTime values it sets are
 * later used by the countdown in Update.
 */
using UnityEngine;
using System;

public partial class UIControler : MonoBehaviour
{
    public void UpdatePlayerAvartarViewSub(UIButton playerAvartar, Rect UVRect, float x1, float y1, float x2, float y2, bool move)
    {
        // The avatar is placed in two stages. It is first positioned by the name of its parent
        // page; parents not listed here keep their current localPosition. The character branch
        // below then overrides y, and for some characters shifts x.
        if (playerAvartar.transform.parent.gameObject.name == "GameMainPage")
        {
            playerAvartar.transform.localPosition = new Vector3(-99.0f, -199.0f, 0.0f);
        }
        else if (playerAvartar.transform.parent.gameObject.name == "GameIAPPage" || playerAvartar.transform.parent.gameObject.name == "GameHatPage")
        {
            playerAvartar.transform.localPosition = new Vector3(-172.0f, -17.0f, -2.0f);
        }
        else if (playerAvartar.transform.parent.gameObject.name == "GameChengJiPage")
        {
            playerAvartar.transform.localPosition = new Vector3(-141.7543f, -19.49548f, -1.5f);
        }
        else if (playerAvartar.transform.parent.gameObject.name == "GamePausePage")
        {
            playerAvartar.transform.localPosition = new Vector3(-140.6114f, -15.24731f, -3.0f);
        }
        else if (playerAvartar.transform.parent.gameObject.name == "GameOverPage")
        {
            playerAvartar.transform.localPosition = new Vector3(-139.4763f, 32.56274f, -6.0f);
        }

        // The UVs are applied before the size, and the control is disabled so the avatar only
        // displays and never takes input.
        playerAvartar.SetUVs(UVRect);
        playerAvartar.controlIsEnabled = false;
        Texture2D tex = null;
        // Worked example: on GameMainPage with NinJa, the first stage gives (-99, -199, 0) and
        // this branch gives (-109, -73.5, 0). Only the width is multiplied by
        // SpecialScaleForAvartar; the height is passed through unchanged.
        if (Game.gameDataManager.currentCharacter.name == "FangNu")
        {
            playerAvartar.SetSize(x1 * SpecialScaleForAvartar, y1);
            playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x, -17.0f, playerAvartar.transform.localPosition.z);
            // Resources.Load searches under a Resources folder, and the "as Texture2D" cast yields
            // null if the asset is missing or is not a texture.
            tex = Resources.Load("GUITextures/man") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "YiZu")
        {
            playerAvartar.SetSize(x2 * SpecialScaleForAvartar, y2);
            playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x, -23.5f, playerAvartar.transform.localPosition.z);
            tex = Resources.Load("GUITextures/girl") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "NinJa")
        {
            playerAvartar.SetSize(x1 * SpecialScaleForAvartar, y1);
            playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x - 10.0f, -73.5f, playerAvartar.transform.localPosition.z);
            tex = Resources.Load("GUITextures/char_big2") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "XingXing")
        {
            playerAvartar.SetSize(x1 * SpecialScaleForAvartar, y1);
            playerAvartar.transform.localPosition = new Vector3(playerAvartar.transform.localPosition.x - 10.0f, -73.5f, playerAvartar.transform.localPosition.z);
            tex = Resources.Load("GUITextures/char_big3") as Texture2D;
        }
        // For a character name matched by none of the branches, the size and position from the
        // first stage stay in place, tex remains null and the material's texture is set to null.
        playerAvartar.renderer.material.mainTexture = tex;
    }

    /// <summary>
    /// This is the tutorial version of the avatar setup. It uses absolute positions with z -30
    /// instead of parent-based ones. Here XingXing takes the x2/y2 size, as YiZu does, rather than
    /// x1/y1.
    /// </summary>
    public void UpdatePlayerAvartarViewSubTutor(UIButton playerAvartar, Rect UVRect, float x1, float y1, float x2, float y2)
    {
        playerAvartar.SetUVs(UVRect);
        playerAvartar.controlIsEnabled = false;
        Texture2D tex = null;
        if (Game.gameDataManager.currentCharacter.name == "FangNu")
        {
            playerAvartar.SetSize(x1 * SpecialScaleForAvartar, y1);
            playerAvartar.transform.localPosition = new Vector3(-163.0f, 70.0f, -30.0f);
            tex = Resources.Load("GUITextures/man") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "YiZu")
        {
            playerAvartar.SetSize(x2 * SpecialScaleForAvartar, y2);
            playerAvartar.transform.localPosition = new Vector3(-163.0f, 63.0f, -30.0f);
            tex = Resources.Load("GUITextures/girl") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "NinJa")
        {
            playerAvartar.SetSize(x1 * SpecialScaleForAvartar, y1);
            playerAvartar.transform.localPosition = new Vector3(-193.0f, 13.0f, -30.0f);
            tex = Resources.Load("GUITextures/char_big2") as Texture2D;
        }
        else if (Game.gameDataManager.currentCharacter.name == "XingXing")
        {
            playerAvartar.SetSize(x2 * SpecialScaleForAvartar, y2);
            playerAvartar.transform.localPosition = new Vector3(-163.0f, 3.0f, -30.0f);
            tex = Resources.Load("GUITextures/char_big3") as Texture2D;
        }
        playerAvartar.renderer.material.mainTexture = tex;
    }

    /// <summary>
    /// Writes the same currentTotalCoins value into eight labels across the club, hat, game-over,
    /// IAP, reborn, main and achievement pages. Every path must exist, because FindChild returns
    /// null and GetComponent on that null throws.
    /// </summary>
    public void UpdateShopTotalCoinsNum()
    {
        UIButton btn = gameClubPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = hatPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = gameOverPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = IAPPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = rebornPage.transform.FindChild("TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = gameMainPage.transform.FindChild("Achievements/TotalCoins").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiuPage/CoinNum").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
        btn = gameChengJiuAndChengJiPage.transform.FindChild("GameChengJiPage/CoinNum").GetComponent<UIButton>();
        btn.Text = Game.gameDataManager.gameData.scatteredData.currentTotalCoins.ToString();
    }

    /// <summary>
    /// Levels run from 0 (locked) to 5 (maxed). Worked example for level 2: pips Level1 and Level2
    /// are set to "upgrade" and Level3 to Level5 to "normal". The price shown is
    /// daJinBiNeedCoins[2], the cost of the next level. The caption adds daJinBiValue[2] to the
    /// style text.
    /// </summary>
    private void UpdateDaJinBiItemView()
    {
        Transform daJinBiItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/DaJinBiItem");
        // At level 0 the loop is skipped, so the pips keep whatever toggle state they already had.
        if (Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel >= 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                UIStateToggleBtn level = daJinBiItem.FindChild("DaoJuUpgrade/Level" + i).GetComponent<UIStateToggleBtn>();
                level.controlIsEnabled = false;
                if (i <= Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel)
                {
                    level.SetToggleState("upgrade");
                }
                else
                {
                    level.SetToggleState("normal");
                }
            }
        }
        UIButton coinsNum = daJinBiItem.FindChild("CoinsNum").GetComponent<UIButton>();
        // Index 0 to 4 of the price table holds the cost to go from that level to the next. At
        // level 5 there is no next price, so the label is moved to layer 10 together with its
        // first child instead of being given a number.
        if (Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel < 5)
        {
            coinsNum.Text = ConstantData.daJinBiNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel].ToString();
        }
        else
        {
            coinsNum.gameObject.layer = 10;
            coinsNum.transform.GetChild(0).gameObject.layer = 10;
        }
        SpriteText upgradeText = daJinBiItem.FindChild("UpgradeText").GetComponent<SpriteText>();
        SpriteText text = daJinBiItem.FindChild("Text").GetComponent<SpriteText>();
        // Language_StyleAttach supplies the language IDs for the caption's middle case.
        // text_IDs[0] comes before the value, and the other items also use text_IDs[1] after it.
        Language_StyleAttach textStyle = text.GetComponent<Language_StyleAttach>();
        // There are three caption cases: locked (0), maxed (5) and upgradable (1 to 4). The table
        // entries 100, 78 and 101 are used as they stand.
        if (Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 0)
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.ChaoJiJinBi].text[(int)Game.systemLanguage];
        }
        else if (Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel == 5)
        {
            upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[LanguageIndex.ChaoJiJinBi].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
        }
        else
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[textStyle.text_IDs[0]].text[(int)Game.systemLanguage] + " " + ConstantData.daJinBiValue[Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel];
        }
    }

    /// <summary>
    /// Follows the same level, pip, price and caption pattern as the DaJinBi item, with ciTie
    /// tables. Its middle caption wraps ciTieValue[level] between text_IDs[0] and text_IDs[1].
    /// </summary>
    private void UpdateCiTieItemView()
    {
        Transform ciTieItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/CiTieItem");
        if (Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel >= 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                UIStateToggleBtn level = ciTieItem.FindChild("DaoJuUpgrade/Level" + i).GetComponent<UIStateToggleBtn>();
                level.controlIsEnabled = false;
                if (i <= Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel)
                {
                    level.SetToggleState("upgrade");
                }
                else
                {
                    level.SetToggleState("normal");
                }
            }
        }
        UIButton coinsNum = ciTieItem.FindChild("CoinsNum").GetComponent<UIButton>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel < 5)
        {
            coinsNum.Text = ConstantData.ciTieNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel].ToString();
        }
        else
        {
            coinsNum.gameObject.layer = 10;
            coinsNum.transform.GetChild(0).gameObject.layer = 10;
        }

        SpriteText upgradeText = ciTieItem.FindChild("UpgradeText").GetComponent<SpriteText>();
        SpriteText text = ciTieItem.FindChild("Text").GetComponent<SpriteText>();
        Language_StyleAttach textStyle = text.GetComponent<Language_StyleAttach>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 0)
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.CiTie].text[(int)Game.systemLanguage];
        }
        else if (Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel == 5)
        {
            upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[LanguageIndex.CiTie].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
        }
        else
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[textStyle.text_IDs[0]].text[(int)Game.systemLanguage] + " " +
                        ConstantData.ciTieValue[Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel] + " " + ConstantData.languageList[textStyle.text_IDs[1]].text[(int)Game.systemLanguage];
        }
    }

    /// <summary>
    /// Follows the same level pattern with hat tables; the middle caption shows hatLastTime[level].
    /// </summary>
    private void UpdateMaoZiItemView()
    {
        Transform maoZiItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/MaoZiItem");
        // Once the hat has any level, this also rewrites the caption of the separate TouKuiDingZhi
        // item to the DianJiDingZhi text.
        if (Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel > 0)
        {
            Transform touKuiDingZhi = gameClubPage.transform.FindChild("GameClubScrollList/Mover/TouKuiDingZhiItem");
            SpriteText upgradeText = touKuiDingZhi.transform.FindChild("UpgradeText").GetComponent<SpriteText>();
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiDingZhi].text[(int)Game.systemLanguage];
        }
        if (Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >= 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                UIStateToggleBtn level = maoZiItem.FindChild("DaoJuUpgrade/Level" + i).GetComponent<UIStateToggleBtn>();

                level.controlIsEnabled = false;
                if (i <= Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel)
                {
                    level.SetToggleState("upgrade");
                }
                else
                {
                    level.SetToggleState("normal");
                }
            }
        }
        UIButton coinsNum = maoZiItem.FindChild("CoinsNum").GetComponent<UIButton>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel < 5)
        {
            coinsNum.Text = ConstantData.hatNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel].ToString();
        }
        else
        {
            coinsNum.gameObject.layer = 10;
            coinsNum.transform.GetChild(0).gameObject.layer = 10;
        }

        SpriteText upgradeText2 = maoZiItem.FindChild("UpgradeText").GetComponent<SpriteText>();
        SpriteText text = maoZiItem.FindChild("Text").GetComponent<SpriteText>();
        Language_StyleAttach textStyle = text.GetComponent<Language_StyleAttach>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 0)
        {
            upgradeText2.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.PanYanTouKui].text[(int)Game.systemLanguage];
        }
        else if (Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel == 5)
        {
            upgradeText2.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[LanguageIndex.PanYanTouKui].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
        }
        else
        {
            upgradeText2.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[textStyle.text_IDs[0]].text[(int)Game.systemLanguage] + " " +
                        ConstantData.hatLastTime[Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel] + " " + ConstantData.languageList[textStyle.text_IDs[1]].text[(int)Game.systemLanguage];
        }
    }

    /// <summary>
    /// Follows the same level pattern with huoJianBeiBao tables; the middle caption shows
    /// huoJianBeiBaoFlyFloorNum[level].
    /// </summary>
    private void UpdateHuoJianBeiBaoItemView()
    {
        Transform huoJianBeiBaoItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/HuoJianBeiBaoItem");
        if (Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel >= 1)
        {
            for (int i = 1; i <= 5; i++)
            {
                UIStateToggleBtn level = huoJianBeiBaoItem.FindChild("DaoJuUpgrade/Level" + i).GetComponent<UIStateToggleBtn>();
                level.controlIsEnabled = false;
                if (i <= Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel)
                {
                    level.SetToggleState("upgrade");
                }
                else
                {
                    level.SetToggleState("normal");
                }
            }
        }
        UIButton coinsNum = huoJianBeiBaoItem.FindChild("CoinsNum").GetComponent<UIButton>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel < 5)
        {
            coinsNum.Text = ConstantData.huoJianBeiBaoNeedCoins[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel].ToString();
        }
        else
        {
            coinsNum.gameObject.layer = 10;
            coinsNum.transform.GetChild(0).gameObject.layer = 10;
        }
        SpriteText upgradeText = huoJianBeiBaoItem.FindChild("UpgradeText").GetComponent<SpriteText>();
        SpriteText text = huoJianBeiBaoItem.FindChild("Text").GetComponent<SpriteText>();
        Language_StyleAttach textStyle = text.GetComponent<Language_StyleAttach>();
        if (Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 0)
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiJieSuo].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[100].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[LanguageIndex.HuoJianBeiBao].text[(int)Game.systemLanguage];
        }
        else if (Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel == 5)
        {
            upgradeText.Text = ConstantData.languageList[78].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[LanguageIndex.HuoJianBeiBao].text[(int)Game.systemLanguage] + " " + ConstantData.languageList[101].text[(int)Game.systemLanguage];
        }
        else
        {
            upgradeText.Text = ConstantData.languageList[LanguageIndex.DianJiShengJi].text[(int)Game.systemLanguage];
            text.Text = ConstantData.languageList[textStyle.text_IDs[0]].text[(int)Game.systemLanguage] + " " +
                        ConstantData.huoJianBeiBaoFlyFloorNum[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel] + " " + ConstantData.languageList[textStyle.text_IDs[1]].text[(int)Game.systemLanguage];
        }
    }


    /// <summary>
    /// Consumable items have no levels. The label shows the owned count prefixed with "x", so 3
    /// becomes "x3", and the price is a single fixed constant.
    /// </summary>
    private void UpdateJieZuXianDengView()
    {
        Transform jieZuXianDengItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JieZuXianDengItem");
        UIButton numBtn = jieZuXianDengItem.FindChild("NumBtn").GetComponent<UIButton>();
        numBtn.Text = "x" + Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng.ToString();
        UIButton coinsNum = jieZuXianDengItem.FindChild("CoinsNum").GetComponent<UIButton>();
        coinsNum.Text = ConstantData.jieZuXianDengNeedCoins.ToString();
    }
    private void UpdatePingBuQingYunView()
    {
        Transform pingBuQingYunItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/PingBuQingYunItem");
        UIButton numBtn = pingBuQingYunItem.FindChild("NumBtn").GetComponent<UIButton>();
        numBtn.Text = "x" + Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun.ToString();
        UIButton coinsNum = pingBuQingYunItem.FindChild("CoinsNum").GetComponent<UIButton>();
        coinsNum.Text = ConstantData.pingBuQingYunNeedCoins.ToString();
    }

    /// <summary>
    /// Only the YiZu entry is checked. When its usingState is above zero, the YiZuItem price label
    /// and its first child are moved to layer 10. Find plus the null check means a missing item is
    /// skipped rather than throwing.
    /// </summary>
    private void UpdateJueSeCoins()
    {
        for (int i = 0; i < Game.gameDataManager.gameData.characterData.nameAndStateArray.Length; i++)
        {
            if (Game.gameDataManager.gameData.characterData.nameAndStateArray[i].name == "YiZu"
                && Game.gameDataManager.gameData.characterData.nameAndStateArray[i].usingState > 0)
            {
                Transform jueSeYiZuCoinNum = gameClubPage.transform.Find("GameClubScrollList/Mover/JueSeYiZuItem/CoinsNum");
                if (jueSeYiZuCoinNum != null)
                {
                    jueSeYiZuCoinNum.gameObject.layer = 10;
                    jueSeYiZuCoinNum.GetChild(0).gameObject.layer = 10;
                }
            }
        }
    }

    /// <summary>
    /// The child name is built from each character's name, so "YiZu" looks up "JueSeYiZuItem".
    /// Every entry in nameAndStateArray needs a matching item, or the FindChild on the null
    /// Transform throws.
    /// </summary>
    private void UpdateJueSeView()
    {
        foreach (CharacterNameAndState cs in Game.gameDataManager.gameData.characterData.nameAndStateArray)
        {
            Transform jueSeItem = gameClubPage.transform.FindChild("GameClubScrollList/Mover/JueSe" + cs.name + "Item");
            SpriteText text = jueSeItem.FindChild("UpgradeText").GetComponent<SpriteText>();

            // usingState values other than the three CHARCONFIG cases leave the caption unchanged.
            // The print calls only write the chosen text to the log.
            if (cs.usingState == (int)CHARCONFIG.CHAR_UNPURCHASED)
            {
                text.Text = ConstantData.languageList[LanguageIndex.DianJiGouMai].text[(int)Game.systemLanguage];
                print("0:" + text.Text);
            }
            else if (cs.usingState == (int)CHARCONFIG.CHAR_PURCHASED_OFF)
            {
                text.Text = ConstantData.languageList[77].text[(int)Game.systemLanguage];
                print("1:" + text.Text);
            }
            else if (cs.usingState == (int)CHARCONFIG.CHAR_EQUIPED_ON)
            {
                text.Text = ConstantData.languageList[LanguageIndex.ZhengZaiShiYong].text[(int)Game.systemLanguage];
                print("2:" + text.Text);
            }
        }
        // Called once after every caption is refreshed, so that the player reflects the current
        // state flags.
        Game.ResetPlayer();
    }

    public void OnPressedStart()
    {
        // The state guard makes presses outside the main page, including repeated presses, do
        // nothing.
        if (Game.gameState != eGameState.GameState_ShowMainPage)
        {
            return;
        }
        cam.enabled = true;
        backGround.SetActiveRecursively(false);
        pause.renderer.enabled = true;
        HideMainPage();
        // pauseBaseTime is stamped here so the countdown in Update measures its first second from
        // this press. isGameStart marks this countdown as the first one of a new run.
        pauseBaseTime = Time.realtimeSinceStartup;
        Game.Restart();
        isGameStart = true;

        Game.audioManager.PlayButtonPressedMusic();
        internalAMW.ShowBannerAd(0);
        internalAMW.sendFlurryLog("start_game");
    }

    /// <summary>
    /// Skipped while the player is falling, so the score stays frozen at its last value.
    /// </summary>
    private void UpdateScore()
    {
        if (Game.playerController.IsFalling)
        {
            return;
        }
        // The multiplier grows by one for each whole minute played. Worked example: 130 seconds
        // gives (int)(2.17) + 1 = 3; 40 floors x 3 x currentRongYuDianShu 2 x factor 1.5 = 360,
        // plus taskScoreAward.
        int j = (int)(Game.gameDataManager.lastPlayTime / 60.0f) + 1;
        Game.gameDataManager.lastPlayScore = (int)(Game.gameDataManager.lastPlayFloorsNum * j * currentRongYuDianShu * Game.gameDataManager.lastPlayFactor)
                                             + taskScoreAward;
        scoreText.Text = Game.gameDataManager.lastPlayScore.ToString();
    }

    public void Update()
    {
        UpdatePlayingUI();
        UpdateHatBar();
        Flash();
        // Escape quits the application only on the main page; in any other state the key is
        // ignored here.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (Game.gameState == eGameState.GameState_ShowMainPage)
            {
                Application.Quit();
            }
        }
        // On the game-over page only the count-up animation runs. The early return skips reborn
        // timing, score, countdown, floor banner and task updates.
        if (Game.gameState == eGameState.GameState_ShowGameOverPage)
        {
            UpdateGameOverPage();
            return;
        }
        RebornTimeUpdate();
        UpdateScore();

        if (Game.gameState == eGameState.GameState_CountDownTimer)
        {
            if (!countDownTimer.gameObject.active)
            {
                countDownTimer.gameObject.active = true;
            }
            // Real time is used because it does not depend on Time.timeScale, which is set back to
            // 1 only when the countdown ends. The base time is restamped on every tick, so each
            // step takes at least one full second.
            if (Time.realtimeSinceStartup - pauseBaseTime >= 1.0f)
            {
                countDownTime--;
                pauseBaseTime = Time.realtimeSinceStartup;
            }

            // countDownTime starts at 3 and drops by exactly 1 per tick (3, 2, 1, 0). The exact
            // comparison with 0 therefore succeeds. It is reset to 3 here so the next countdown
            // starts from the same value.
            if (countDownTime == 0.0f)
            {
                countDownTimer.Text = string.Empty;
                countDownTime = 3.0f;
                Game.gameState = eGameState.GameState_Gaming;
                Time.timeScale = 1.0f;
                // isGameStart is true only for the countdown that follows OnPressedStart. The item
                // buttons are therefore offered at the start of a run and not after later
                // countdowns.
                if (isGameStart)
                {
                    isGameStart = false;
                    bool isJiezuxiandeng = false;
                    bool isPiaobulingyun = false;
                    // An item button is offered only if at least one is owned and the tutorial is
                    // not being shown. When neither qualifies, no branch below runs and both
                    // buttons keep their current active state.
                    if (Game.gameDataManager.gameData.zhuangBeiCount.jieZuXianDeng > 0 && !Game.gameDataManager.gameData.settingsData.showTutorial)
                    {
                        isJiezuxiandeng = true;
                    }
                    if (Game.gameDataManager.gameData.zhuangBeiCount.pingBuQingYun > 0 && !Game.gameDataManager.gameData.settingsData.showTutorial)
                    {
                        isPiaobulingyun = true;
                    }
                    if (isJiezuxiandeng && !isPiaobulingyun)
                    {
                        jieZuXianDengBtn.gameObject.SetActiveRecursively(true);
                        FlashController f = jieZuXianDengBtn.GetComponent<FlashController>();
                        f.ResetFlash();
                        pingBuQingYunBtn.gameObject.SetActiveRecursively(false);
                    }
                    else if (!isJiezuxiandeng && isPiaobulingyun)
                    {
                        pingBuQingYunBtn.gameObject.SetActiveRecursively(true);
                        FlashController f2 = pingBuQingYunBtn.GetComponent<FlashController>();
                        f2.ResetFlash();
                        jieZuXianDengBtn.gameObject.SetActiveRecursively(false);
                    }
                    else if (isJiezuxiandeng && isPiaobulingyun)
                    {
                        jieZuXianDengBtn.gameObject.SetActiveRecursively(true);
                        FlashController f3 = jieZuXianDengBtn.GetComponent<FlashController>();
                        f3.ResetFlash();

                        pingBuQingYunBtn.gameObject.SetActiveRecursively(true);
                        f3 = pingBuQingYunBtn.GetComponent<FlashController>();
                        f3.ResetFlash();
                    }
                }
            }
            else
            {
                // Until zero is reached, the remaining whole seconds are shown, for example "2".
                countDownTimer.Text = countDownTime.ToString();
            }
        }

        UpdateLouCengTiShi();

        UpdateTaskPage();
        // The ruler arrow is updated only while a task is active.
        if (taskData.hasTask)
        {
            UpdateRulerJianTou();
        }
    }

    /// <summary>
    /// The totals count up in sequence: score first, then floors, then coins. Only one branch runs
    /// per frame, so the next total starts only after the previous counter reaches its target.
    /// </summary>
    private void UpdateGameOverPage()
    {
        if (scoreN < Game.gameDataManager.lastPlayScore)
        {
            SpriteText score = gameOverPage.transform.FindChild("Score").GetComponent<SpriteText>();
            // The text is written before the increment, so it shows the previous frame's value.
            // The exact total is written once the counter catches up. Worked example: with
            // scoreStep 1000 at 50 frames per second, scoreN rises by 20 each frame.
            score.Text = InsertComma((int)scoreN);
            scoreN += scoreStep * Time.deltaTime;
            // Scores under 200 skip the animation and jump straight to the final value. Floors
            // under 60 and coins under 50 are handled the same way below.
            if (Game.gameDataManager.lastPlayScore < 200)
            {
                scoreN = Game.gameDataManager.lastPlayScore;
            }
            if (scoreN >= Game.gameDataManager.lastPlayScore)
            {
                score.Text = InsertComma(Game.gameDataManager.lastPlayScore);
            }
        }
        else if (floorN < Game.gameDataManager.lastPlayFloorsNum)
        {
            SpriteText floors = gameOverPage.transform.FindChild("Floors2").GetComponent<SpriteText>();
            floors.Text = ((int)floorN).ToString();
            floorN += floorStep * Time.deltaTime;
            if (Game.gameDataManager.lastPlayFloorsNum < 60)
            {
                floorN = Game.gameDataManager.lastPlayFloorsNum;
            }
            if (floorN >= Game.gameDataManager.lastPlayFloorsNum)
            {
                floors.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();
            }
        }
        else if (coinN < Game.gameDataManager.lastPlayCoinsNum)
        {
            SpriteText coins = gameOverPage.transform.FindChild("Coins2").GetComponent<SpriteText>();
            coins.Text = ((int)coinN).ToString();
            coinN += coinStep * Time.deltaTime;
            if (Game.gameDataManager.lastPlayCoinsNum < 50)
            {
                coinN = Game.gameDataManager.lastPlayCoinsNum;
            }
            if (coinN >= Game.gameDataManager.lastPlayCoinsNum)
            {
                coins.Text = Game.gameDataManager.lastPlayCoinsNum.ToString();
            }
        }
    }
    /// <summary>
    /// The countdown number is read back from the reminder's own text, so that text must parse as
    /// an integer or Convert.ToInt32 throws. Subtracting 1.0 instead of zeroing keeps the leftover
    /// fraction: an accumulated 1.03 becomes 0.03. When the next value would be 0, the reminder is
    /// hidden instead.
    /// </summary>
    private void UpdateStopMovingReminder()
    {
        if (isStopMovingReminderShowing)
        {
            stopMovingAccumulatedTime += Time.deltaTime;
            if (stopMovingAccumulatedTime >= 1.0f)
            {
                int time = Convert.ToInt32(stopMovingReminder.Text);
                if ((time - 1) == 0)
                {
                    HideStopMovingReminderTime();
                }
                else
                {
                    stopMovingReminder.Text = (time - 1).ToString();
                    stopMovingAccumulatedTime = stopMovingAccumulatedTime - 1.0f;
                }

            }
        }
    }

    /// <summary>
    /// Every 50 floors a banner slides in to x = -200 times the screen ratio, stays for 3 seconds,
    /// then slides out to x = -550 times the ratio. Both moves take 0.75 seconds through iTween.
    /// </summary>
    private void UpdateLouCengTiShi()
    {
        if (isLouCengTiShiShowing)
        {
            louCengTiShiTime += Time.deltaTime;
            if (louCengTiShiTime >= 3.0f)
            {
                isLouCengTiShiShowing = false;
                posX = -550.0f * screen_X_Ratio_Pos;
                posY = -260.0f * screen_Y_Ratio_Pos;
                iTween.MoveTo(louCengTiShi, new Vector3(posX, posY, -9000), 0.75f);
            }
        }
        else if (!isLouCengTiShiShowing && Game.gameDataManager.lastPlayFloorsNum % 50 == 0 && Game.gameDataManager.lastPlayFloorsNum > 0
                 && Game.gameDataManager.lastPlayFloorsNum != louCengTiShiFloor)
        {
            isLouCengTiShiShowing = true;
            louCengTiShiFloor = Game.gameDataManager.lastPlayFloorsNum;
            louCengTiShiTime = 0.0f;
            SpriteText floorNum = louCengTiShi.transform.FindChild("LouCengNum").GetComponent<SpriteText>();
            floorNum.Text = Game.gameDataManager.lastPlayFloorsNum.ToString();
            SpriteRoot headIcon = louCengTiShi.transform.FindChild("HeadIcon").GetComponent<UIButton>();
            // The head icon's UVs are reset to the full texture rect (0, 0, 1, 1) each time the
            // banner appears.
            headIcon.SetUVs(new Rect(0, 0, 1, 1));
            posX = -200.0f * screen_X_Ratio_Pos;
            posY = -260.0f * screen_Y_Ratio_Pos;
            iTween.MoveTo(louCengTiShi, new Vector3(posX, posY, -9000), 0.75f);
        }
    }
}
