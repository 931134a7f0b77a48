/*
 * Holds one message with a title, content, link and pressed flag, saved as text children of a
 * MessageCenterData element. On load, a missing element changes nothing. A missing child gives an
 * empty string or false.
 */
using System.Xml;
using UnityEngine;

public class MessageCenterData
{
    public string title;
    public string content;
    public string link;
    public bool bPressed;

    public MessageCenterData()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("MessageCenterData");
        XmlTool.AttachChild(xmlDoc, xmlNode, title, "title");
        XmlTool.AttachChild(xmlDoc, xmlNode, content, "content");
        XmlTool.AttachChild(xmlDoc, xmlNode, link, "link");
        // Written as True or False by bool.ToString, which Convert.ToBoolean reads back in either
        // case.
        XmlTool.AttachChild(xmlDoc, xmlNode, bPressed, "bPressed");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("MessageCenterData");
        if (xmlNode == null)
            return;

        title = XmlTool.DetachStringChild(xmlNode, "title");
        content = XmlTool.DetachStringChild(xmlNode, "content");
        link = XmlTool.DetachStringChild(xmlNode, "link");
        bPressed = XmlTool.DetachBoolChild(xmlNode, "bPressed");
    }
}
