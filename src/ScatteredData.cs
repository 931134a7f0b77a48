/*
 * Holds the player's coin balance and the use counts of two items under a ScatteredData element.
 * currentTotalCoins is the balance that DingZhiTouKuiStatusData.BuyHat checks and reduces. A
 * missing element on load keeps the current values, and a missing child sets that value to 0.
 */
using System.Xml;
using UnityEngine;

public class ScatteredData
{
    public int
        currentTotalCoins;

    public int usePingBuQingYun; // 平步青云用的次数
    public int useJieZuXianDeng; // 隔墙仙灯用的次数

    public ScatteredData()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("ScatteredData");
        XmlTool.AttachChild(xmlDoc, xmlNode, currentTotalCoins, "currentTotalCoins");
        XmlTool.AttachChild(xmlDoc, xmlNode, usePingBuQingYun, "usePingBuQingYun");
        XmlTool.AttachChild(xmlDoc, xmlNode, useJieZuXianDeng, "useJieZuXianDeng");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("ScatteredData");
        if (xmlNode == null)
            return;

        currentTotalCoins = XmlTool.DetachIntChild(xmlNode, "currentTotalCoins");
        usePingBuQingYun = XmlTool.DetachIntChild(xmlNode, "usePingBuQingYun");
        useJieZuXianDeng = XmlTool.DetachIntChild(xmlNode, "useJieZuXianDeng");
    }
}
