/*
 * Stores the tutorial flag and the music and sound volumes under a SettingsData element. The field
 * defaults apply only when the whole element is missing. If the element exists but a child is
 * absent, the flag becomes false or that volume becomes 0.
 */
using System.Xml;
using UnityEngine;

public class SettingsData
{
    public bool showTutorial = true;
    public float musicVolume = 0.5f;
    public float soundVolume = 0.5f;

    public SettingsData()
    {
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("SettingsData");
        XmlTool.AttachChild(xmlDoc, xmlNode, showTutorial, "showTutorial");
        XmlTool.AttachChild(xmlDoc, xmlNode, musicVolume, "musicVolume");
        XmlTool.AttachChild(xmlDoc, xmlNode, soundVolume, "soundVolume");
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("SettingsData");
        if (xmlNode == null)
            return;

        showTutorial = XmlTool.DetachBoolChild(xmlNode, "showTutorial");
        musicVolume = XmlTool.DetachFloatChild(xmlNode, "musicVolume");
        soundVolume = XmlTool.DetachFloatChild(xmlNode, "soundVolume");
    }
}
