/*
 * Holds counts for two items as integer children of a ZhuangBeiCount element. On load, a missing
 * element leaves both counts alone, and a missing child sets that count to 0.
 */
using System.Xml;
using UnityEngine;

public class ZhuangBeiCount
{
    public int jieZuXianDeng;
    public int pingBuQingYun;

    public ZhuangBeiCount()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("ZhuangBeiCount");
        XmlTool.AttachChild(xmlDoc, xmlNode, jieZuXianDeng, "jieZuXianDeng");
        XmlTool.AttachChild(xmlDoc, xmlNode, pingBuQingYun, "pingBuQingYun");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("ZhuangBeiCount");
        if (xmlNode == null)
            return;

        jieZuXianDeng = XmlTool.DetachIntChild(xmlNode, "jieZuXianDeng");
        pingBuQingYun = XmlTool.DetachIntChild(xmlNode, "pingBuQingYun");
    }
}
