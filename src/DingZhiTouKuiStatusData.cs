/*
 * Tracks six hats with the same CHARCONFIG states used for characters and saves them as touKui0 to
 * touKui5 under one element. Hat 0 starts equipped and the rest start unpurchased. BuyHat spends
 * coins from the shared scatteredData balance and marks a hat purchased but not equipped.
 */
using System.Xml;
using UnityEngine;

public class DingZhiTouKuiStatusData
{
    public int[] hatStatus = new int[6];

    public DingZhiTouKuiStatusData()
    {
        hatStatus[0] = (int)CHARCONFIG.CHAR_EQUIPED_ON;
        hatStatus[1] = (int)CHARCONFIG.CHAR_UNPURCHASED;
        hatStatus[2] = (int)CHARCONFIG.CHAR_UNPURCHASED;
        hatStatus[3] = (int)CHARCONFIG.CHAR_UNPURCHASED;
        hatStatus[4] = (int)CHARCONFIG.CHAR_UNPURCHASED;
        hatStatus[5] = (int)CHARCONFIG.CHAR_UNPURCHASED;
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("DingZhiTouKuiStatusData");
        for (int i = 0; i < 6; ++i)
        {
            XmlTool.AttachChild(xmlDoc, xmlNode, hatStatus[i], "touKui" + i);
        }
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("DingZhiTouKuiStatusData");
        if (xmlNode == null)
            return;

        for (int i = 0; i < 6; ++i)
        {
            hatStatus[i]= XmlTool.DetachIntChild(xmlNode, "touKui" + i);
        }
    }

    /// <summary>
    /// Returns the first equipped index. With none equipped, it returns 5, the last hat.
    /// </summary>
    public int Get_HatEquipedID()
    {
        for (int i = 0; i < 6; ++i)
        {
            if (hatStatus[i] == (int)CHARCONFIG.CHAR_EQUIPED_ON)
                return i;
        }
        return 5;
    }

    /// <summary>
    /// index runs from 1 to 5 and uses price index-1, so hat 1 costs 10000 coins and hat 5 costs
    /// 50000. Hat 0 has no entry in the price table. With too few coins, nothing changes and false
    /// is returned.
    /// </summary>
    public bool BuyHat(int index)
    {
        if (Game.gameDataManager.gameData.scatteredData.currentTotalCoins >= ConstantData.hatDingZhiNeedCoins[index - 1])
        {
            Game.gameDataManager.gameData.scatteredData.currentTotalCoins -=
                ConstantData.hatDingZhiNeedCoins[index - 1];
            hatStatus[index] = (int)CHARCONFIG.CHAR_PURCHASED_OFF;
            Game.gameDataManager.dingZhiMaoZi = true;

            return true;
        }

        return false;
    }
}
