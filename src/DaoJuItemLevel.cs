/*
 * Stores the upgrade levels of four shop items as integer children of a DaoJuItemLevel element.
 * Deserialize leaves every level unchanged when that element is absent. When only one child is
 * missing, it sets that level to 0, because DetachIntChild returns 0 for a missing node.
 */
using System.Xml;
using UnityEngine;

public class DaoJuItemLevel
{
    public int daJinBiLevel;
    public int maoZiLevel;
    public int ciTieLevel;
    public int huoJianBeiBaoLevel;

    public DaoJuItemLevel()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("DaoJuItemLevel");
        XmlTool.AttachChild(xmlDoc, xmlNode, daJinBiLevel, "daJinBiLevel");
        XmlTool.AttachChild(xmlDoc, xmlNode, maoZiLevel, "maoZiLevel");
        XmlTool.AttachChild(xmlDoc, xmlNode, ciTieLevel, "ciTieLevel");
        XmlTool.AttachChild(xmlDoc, xmlNode, huoJianBeiBaoLevel, "huoJianBeiBaoLevel");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("DaoJuItemLevel");
        if (xmlNode == null)
            return;

        daJinBiLevel = XmlTool.DetachIntChild(xmlNode, "daJinBiLevel");
        maoZiLevel = XmlTool.DetachIntChild(xmlNode, "maoZiLevel");
        ciTieLevel = XmlTool.DetachIntChild(xmlNode, "ciTieLevel");
        huoJianBeiBaoLevel = XmlTool.DetachIntChild(xmlNode, "huoJianBeiBaoLevel");
    }
}
