/*
 * Holds the player's characters as a fixed four-entry array of name and state pairs and saves or
 * restores them under one CharacterData XML element. Each entry writes itself as a child element
 * keyed by its array position, so saving and loading must keep the same array order.
 * GetCurrentCharacter finds the entry whose state is CHAR_EQUIPED_ON.
 */
using System.Xml;
using UnityEngine;

// 玩家所拥有的角色信息
public class CharacterData
{
    public CharacterNameAndState[] nameAndStateArray;


    public CharacterData()
    {
        // Only the first entry starts equipped and the other three start unpurchased, so a fresh
        // profile has exactly one equipped character.
        nameAndStateArray = new CharacterNameAndState[] 
        { 
            new CharacterNameAndState("FangNu", (int)CHARCONFIG.CHAR_EQUIPED_ON),  // 0
            new CharacterNameAndState("YiZu",   (int)CHARCONFIG.CHAR_UNPURCHASED), // 1
            new CharacterNameAndState("NinJa",  (int)CHARCONFIG.CHAR_UNPURCHASED), // 2
            new CharacterNameAndState("XingXing", (int)CHARCONFIG.CHAR_UNPURCHASED) // 3
        };
    }

    /// <summary>
    /// If no entry is equipped, temp keeps a null name and state 0. If several are equipped, the
    /// last one in the array wins, because the loop keeps going after a match.
    /// </summary>
    public void GetCurrentCharacter(out CharacterNameAndState temp)
    {
        temp = new CharacterNameAndState();
        for (int i = 0; i < nameAndStateArray.Length; i++)
        {
            if (nameAndStateArray[i].usingState == (int)CHARCONFIG.CHAR_EQUIPED_ON)
            {
                temp.name = nameAndStateArray[i].name;
                temp.usingState = nameAndStateArray[i].usingState;
            }
        }
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("CharacterData");
        for (int i = 0; i < nameAndStateArray.Length; i++)
        {
            CharacterNameAndState nodeData = nameAndStateArray[i];
            // A null entry writes nothing and leaves a gap in the index sequence. The other
            // entries still use their own index-based names.
            if(nodeData != null)
                nodeData.Serialize(xmlDoc, xmlNode, i);
        }
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("CharacterData");
        if (xmlNode == null)
            return;

        // Loading only updates entries that already exist in the array, and saved items past its
        // length are ignored.
        for (int i = 0; i < nameAndStateArray.Length; i++)
        {
            CharacterNameAndState nodeData = nameAndStateArray[i];
            if (nodeData != null)
                nodeData.Deserialize(xmlNode, i);
        }
    }
}
