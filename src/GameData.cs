/*
 * Groups every saved record of the game into one object and moves them all to and from a single
 * XML parent node. The constructor creates each record so none starts null. Serialize has each
 * record write itself under the given parent, and Deserialize has each one read back from that
 * same parent, in the same order.
 */
using UnityEngine;
using System.Xml;

public class GameData
{
	/// <summary>
	/// The manager replaces this object when it seeds defaults from the bundled text, so code that
	/// kept the old reference keeps the old values.
	/// </summary>
	public MSGSub wwwRecord;
	public WWWDATA wwwData;
	public SingleClimb singleClimbData;
	public LifeTime lifeTimeData;
	public DaoJuItemLevel daoJuItemLevel;
	public ZhuangBeiCount zhuangBeiCount;
	public CharacterData characterData;
	public ChengJiuStatusData chengJiuStatusData; 
	public DingZhiTouKuiStatusData touKuiStatus;
	public SettingsData settingsData;
	public ScatteredData scatteredData;
	public MessageCenterData messageCenterData;
	
	public GameData()
	{
		wwwRecord = new MSGSub();
		wwwData = new WWWDATA();
		singleClimbData = new SingleClimb();
		lifeTimeData = new LifeTime();
		daoJuItemLevel = new DaoJuItemLevel();
		zhuangBeiCount = new ZhuangBeiCount();
		characterData = new CharacterData();
		chengJiuStatusData = new ChengJiuStatusData();
		touKuiStatus = new DingZhiTouKuiStatusData();
		settingsData = new SettingsData();
		scatteredData = new ScatteredData();
		messageCenterData = new MessageCenterData();
	}

	public void Serialize(XmlDocument xmlDoc,XmlNode parentNode)
	{
		// If either argument is null, the method returns silently: nothing is written and the
		// caller gets no error.
		if(xmlDoc==null||parentNode==null)
			return;
		singleClimbData.Serialize(xmlDoc,parentNode);
		lifeTimeData.Serialize(xmlDoc,parentNode);
		daoJuItemLevel.Serialize(xmlDoc,parentNode);
		zhuangBeiCount.Serialize(xmlDoc,parentNode);
		characterData.Serialize(xmlDoc,parentNode);
		chengJiuStatusData.Serialize(xmlDoc,parentNode);
		touKuiStatus.Serialize(xmlDoc,parentNode);
		settingsData.Serialize(xmlDoc,parentNode);
		scatteredData.Serialize(xmlDoc,parentNode);
		wwwData.Serialize(xmlDoc,parentNode);
		wwwRecord.Serialize(xmlDoc,parentNode);
		messageCenterData.Serialize(xmlDoc,parentNode);
	}
	
	public void Deserialize(XmlNode parentNode)
	{
		if(parentNode==null)
			return;
		// This order mirrors Serialize, so a record added to one list belongs in the other as
		// well.
		singleClimbData.Deserialize(parentNode);
		lifeTimeData.Deserialize(parentNode);
		daoJuItemLevel.Deserialize(parentNode);
		zhuangBeiCount.Deserialize(parentNode);
		characterData.Deserialize(parentNode);
		chengJiuStatusData.Deserialize(parentNode);
		touKuiStatus.Deserialize(parentNode);
		settingsData.Deserialize(parentNode);
		scatteredData.Deserialize(parentNode);
		wwwData.Deserialize(parentNode);
		wwwRecord.Deserialize(parentNode);
		messageCenterData.Deserialize(parentNode);
	}
}
