/*
 * Keeps running totals across all games (games played, floors climbed and coins collected) as
 * integer children of a LifeTime element. A missing LifeTime element leaves the totals as they
 * are, while a missing child resets that total to 0.
 */
using System.Xml;
using UnityEngine;

public class LifeTime
{
    public int totalGameCounts;
    public int totalFloorCounts;
    public int totalCoinCounts;

    public LifeTime()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("LifeTime");
        XmlTool.AttachChild(xmlDoc, xmlNode, totalGameCounts, "totalGameCounts");
        XmlTool.AttachChild(xmlDoc, xmlNode, totalFloorCounts, "totalFloorCounts");
        XmlTool.AttachChild(xmlDoc, xmlNode, totalCoinCounts, "totalCoinCounts");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("LifeTime");
        if (xmlNode == null)
            return;

        totalGameCounts = XmlTool.DetachIntChild(xmlNode, "totalGameCounts");
        totalFloorCounts = XmlTool.DetachIntChild(xmlNode, "totalFloorCounts");
        totalCoinCounts = XmlTool.DetachIntChild(xmlNode, "totalCoinCounts");
    }
}
