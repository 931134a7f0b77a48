/*
 * A struct of review and reward flags saved under a WWWDATA element. Only hasReviewAlready,
 * hasGotMainPageMoney and mainPageMoney are written and read, so the three play counters are not
 * stored. Because it is a struct, Deserialize changes only the instance it is called on, not
 * copies held elsewhere.
 */
using System.Xml;
using UnityEngine;

public struct WWWDATA  
{
	public bool hasReviewAlready;
	public int playTimesForReview;
	public int playTimesForChartboost;
	public int playTimesForFlurryAd;

	public bool hasGotMainPageMoney;
	public int mainPageMoney;
	
	public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
	{
		if(xmlDoc == null || parentNode == null)
			return;
		
		XmlNode xmlNode = xmlDoc.CreateElement("WWWDATA");

        XmlTool.AttachChild(xmlDoc, xmlNode, hasReviewAlready, "hasReviewAlready");
		XmlTool.AttachChild(xmlDoc, xmlNode, hasGotMainPageMoney, "hasGotMainPageMoney");
		XmlTool.AttachChild(xmlDoc, xmlNode, mainPageMoney, "mainPageMoney");
		
		parentNode.AppendChild(xmlNode);
	}
	
	public void Deserialize(XmlNode parentNode)
	{
		if(parentNode == null)
			return;
		
		XmlNode xmlNode = parentNode.SelectSingleNode("WWWDATA");
		if(xmlNode == null)
			return;
		
        hasReviewAlready = XmlTool.DetachBoolChild(xmlNode, "hasReviewAlready");

		hasGotMainPageMoney = XmlTool.DetachBoolChild(xmlNode, "hasGotMainPageMoney");
		mainPageMoney = XmlTool.DetachIntChild(xmlNode, "mainPageMoney");
	}
}
