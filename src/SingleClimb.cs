/*
 * Records the best single-game results (highest score, highest floor and most coins) as integer
 * children of a SingleClimb element. Loading keeps the current values when the element is absent
 * and sets a missing child's value to 0.
 */
using System.Xml;
using UnityEngine;

public class SingleClimb
{
    public int highestScore;
    public int highestFloor;
    public int mostCoins;

    public SingleClimb()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("SingleClimb");
        XmlTool.AttachChild(xmlDoc, xmlNode, highestScore, "highestScore");
        XmlTool.AttachChild(xmlDoc, xmlNode, highestFloor, "highestFloor");
        XmlTool.AttachChild(xmlDoc, xmlNode, mostCoins, "mostCoins");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("SingleClimb");
        if (xmlNode == null)
            return;

        highestScore = XmlTool.DetachIntChild(xmlNode, "highestScore");
        highestFloor = XmlTool.DetachIntChild(xmlNode, "highestFloor");
        mostCoins = XmlTool.DetachIntChild(xmlNode, "mostCoins");
    }
}
