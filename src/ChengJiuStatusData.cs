/*
 * Keeps one completion flag per achievement and saves the flags as chengJiu0, chengJiu1 and so on
 * under a ChengJiuStatusData element. The list length comes from
 * ConstantData.achieveNameAndCallbackFuncList when the object is built. The achievement table must
 * therefore be read before construction, or the list stays empty.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

// 存储成就的完成状态
public class ChengJiuStatusData
{
    public List<bool> chengJiuStatusList = new List<bool>();

    public ChengJiuStatusData()
    {
        chengJiuStatusList.Clear();
        for (int i = 0; i < ConstantData.achieveNameAndCallbackFuncList.Count; ++i)
        {
            chengJiuStatusList.Add(false);
        }
    }

    public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode xmlNode = xmlDoc.CreateElement("ChengJiuStatusData");
        for (int i = 0; i < chengJiuStatusList.Count; ++i)
        {
            XmlTool.AttachChild(xmlDoc, xmlNode, chengJiuStatusList[i], "chengJiu" + i);
        }
        parentNode.AppendChild(xmlNode);
    }

    public void Deserialize(XmlNode parentNode)
    {
        if (parentNode == null)
            return;

        XmlNode xmlNode = parentNode.SelectSingleNode("ChengJiuStatusData");
        if (xmlNode == null)
            return;

        // Loading fills only as many flags as the list already holds. Extra saved flags are
        // ignored, and missing ones become false.
        for (int i = 0; i < chengJiuStatusList.Count; ++i)
        {
            chengJiuStatusList[i] = XmlTool.DetachBoolChild(xmlNode, "chengJiu" + i);
        }
    }
}
