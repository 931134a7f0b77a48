/*
 * Static helpers that write a value as the text of a named child element and read it back. Each
 * AttachChild overload does nothing when the document or parent is null. Each Detach method
 * returns a default (0, false, an empty string or CHARACTER.None) when the parent or named child
 * is missing. Otherwise it converts the child's text with Convert, which throws on text that does
 * not parse.
 */
using System;
using System.Xml;
using UnityEngine;

public class XmlTool
{
    // int
    public static void AttachChild(XmlDocument xmlDoc, XmlNode parentNode, int inValue, string nodeName)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode newNode = xmlDoc.CreateElement(nodeName);
        newNode.InnerText = inValue.ToString();
        parentNode.AppendChild(newNode);
    }

    // float
    public static void AttachChild(XmlDocument xmlDoc, XmlNode parentNode, float inValue, string nodeName)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode newNode = xmlDoc.CreateElement(nodeName);
        // Float text is written and parsed with the current culture, so a saved value round-trips
        // only under the same culture settings.
        newNode.InnerText = inValue.ToString();
        parentNode.AppendChild(newNode);
    }

    // bool
    public static void AttachChild(XmlDocument xmlDoc, XmlNode parentNode, bool inValue, string nodeName)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode newNode = xmlDoc.CreateElement(nodeName);
        // bool.ToString gives True or False, which Convert.ToBoolean accepts in any letter case.
        newNode.InnerText = inValue.ToString();
        parentNode.AppendChild(newNode);
    }

    // string
    public static void AttachChild(XmlDocument xmlDoc, XmlNode parentNode, string inValue, string nodeName)
    {
        if (xmlDoc == null || parentNode == null)
            return;

        XmlNode newNode = xmlDoc.CreateElement(nodeName);
        newNode.InnerText = inValue;
        parentNode.AppendChild(newNode);
    }

    // int
    public static int DetachIntChild(XmlNode parentNode, string nodeName)
    {
        if (parentNode == null)
            return 0;

        // nodeName is evaluated as an XPath expression, so a plain element name selects the first
        // direct child with that name.
        XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
        if (tmpNode != null)
            return Convert.ToInt32(tmpNode.InnerText);
        else
            return 0;
    }

    // float
    public static float DetachFloatChild(XmlNode parentNode, string nodeName)
    {
        if (parentNode == null)
            return 0;

        XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
        if (tmpNode != null)
            return Convert.ToSingle(tmpNode.InnerText);
        else
            return 0;
    }

   	// 角色
   	public static CHARACTER DetachEnumChild(XmlNode parentNode, string nodeName)
    {
        if (parentNode == null)
            return CHARACTER.None;

        XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
        // The stored integer is cast to CHARACTER without checking that it names a defined member.
        if (tmpNode != null)
            return (CHARACTER)Convert.ToInt32(tmpNode.InnerText);
        else
            return CHARACTER.None;
    }


    // bool
    public static bool DetachBoolChild(XmlNode parentNode, string nodeName)
    {
        if (parentNode == null)
            return false;

        XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
        if (tmpNode != null)
            return Convert.ToBoolean(tmpNode.InnerText);
        else
            return false;
    }

    // string
    public static string DetachStringChild(XmlNode parentNode, string nodeName)
    {
        if (parentNode == null)
            return string.Empty;

        XmlNode tmpNode = parentNode.SelectSingleNode(nodeName);
        // An element that exists but is empty returns an empty string, the same as a missing one.
        if (tmpNode != null)
            return tmpNode.InnerText;
        else
            return string.Empty;
    }
}
