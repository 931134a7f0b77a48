/*
 * Pairs a character name with its integer state and stores them as one characterItemN element,
 * where N is the position the caller passes in.
 */
using System.Xml;
using UnityEngine;


public class CharacterNameAndState
{
    public string name;
    public int usingState;

    public CharacterNameAndState()
    {
    }

    public CharacterNameAndState(string n, int s)
    {
        name = n;
        usingState = s;
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode, int index)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("characterItem" + index);
        XmlTool.AttachChild(xmlDoc, xmlNode, name, "name");
        XmlTool.AttachChild(xmlDoc, xmlNode, usingState, "usingState");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode, int index)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("characterItem" + index);
        if (xmlNode == null)
            return;

        // Only the state is read back, so the name keeps whatever the constructor set. A missing
        // usingState child sets the state to 0.
        usingState = XmlTool.DetachIntChild(xmlNode, "usingState");
    }
}
