/*
 * Keeps the numbers from the run just played beside the persistent GameData, and saves that data
 * as XML in gameData.dat under a folder chosen per platform. The constructor loads the file. On
 * first launch it instead seeds the server record from a bundled encrypted JSON text and writes
 * the file at once. After a run, BreakRecord must be asked before UpdateLifeTimeData raises the
 * best score, and ReStart then zeroes the run counters. AddMoney, SetShowTutorial and the message
 * setters save at once; UpdateLifeTimeData and Reborn_Use do not.
 */
using System;
using UnityEngine;
using System.Xml;

public class GameDataManager 
{
	public int RebornCost = 90;
	public int rebornTimesInLastGame =0;
	public float lastPlayTime = 0;
	public int lastPlayCoinsNum = 0;
	public int lastPlayFloorsNum = 0;
	////载具
	public int lastPlaySectionID = 0;
	public int lastPlayScore = 0;
	//连杀
	public int lastPlayFactor = 1;
	
	public GameData gameData;
	
	//游戏时的道具使用情况
	public int chongWanNum = 0;// 冲玩道具使用次数 不知道是做什么的
	
	public int useFlyCount = 0;// 火箭使用次数
	public bool dingZhiMaoZi;
	
	private XmlSaver xs = new XmlSaver();
	public bool[] use4DaoJu = new bool[4];
	
	public bool hasInternetConnection;///根据网 信息更改此状态
	public CharacterNameAndState currentCharacter; //这个名字比较不东西，因为大家 很乱了，我在这里区分一下
	
	/////这个 算是 缓存的 服务器数据的存储吧。
	public GameDataManager()
	{// 构造是加载游戏的时候。
		gameData = new GameData();
		// Load runs first so that the current character comes from saved data rather than
		// defaults.
		Load();
		gameData.characterData.GetCurrentCharacter(out currentCharacter);
	}
	
	/// <summary>
	/// Folds the last run into the best-run and lifetime totals. It changes memory only, so a Save
	/// must follow for the change to persist.
	/// </summary>
	public void UpdateLifeTimeData()
	{
		if(lastPlayCoinsNum>gameData.singleClimbData.mostCoins)
			gameData.singleClimbData.mostCoins = lastPlayCoinsNum;
		if(lastPlayFloorsNum>gameData.singleClimbData.highestFloor)
			gameData.singleClimbData.highestFloor = lastPlayFloorsNum;
		if(lastPlayScore>gameData.singleClimbData.highestScore)
			gameData.singleClimbData.highestScore = lastPlayScore;
		gameData.lifeTimeData.totalGameCounts ++;
		gameData.lifeTimeData.totalFloorCounts  +=lastPlayFloorsNum;
		gameData.lifeTimeData.totalCoinCounts +=lastPlayCoinsNum;
	}
	
	public void Save()
	{
		string savePath=GetDataPath()+"/gameData.dat";
		XmlDocument xmlDoc = new XmlDocument();
		
		XmlDeclaration xmldecl;
		xmldecl=xmlDoc.CreateXmlDeclaration("1.0","utf-8","yes");
		xmlDoc.AppendChild(xmldecl);
		
		XmlNode xn;
		xn = xmlDoc.CreateElement("CrazyClimber");
		// The records fill the root element before it is attached. The declaration is appended
		// first because Load expects it to be the first child.
		gameData.Serialize(xmlDoc,xn);
		xmlDoc.AppendChild(xn);
		
		xs.CreateXML(savePath,xmlDoc.InnerXml);
	}
	
	public bool hasGameDataFile()
	{
		string loadPath = GetDataPath()+"/gameData.dat";
		
		if(xs.hasFile(loadPath))
			return true;
		else 
			return false;
	}
	private void Load()
	{ 
		string loadPath = GetDataPath()+"/gameData.dat";
		
		if(xs.hasFile(loadPath))
		{
			String xmlfile=xs.LoadXML(loadPath);
			
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml(xmlfile);
			
			XmlNode root;
			// Skips the XML declaration that Save writes first. A file whose root element comes
			// first gives null here, and Deserialize then leaves the defaults in place.
			root = xmlDoc.FirstChild.NextSibling;
			
			gameData.Deserialize(root);
		}
		else 
		{
			TextAsset utxtAsset = Resources.Load("TxtData/DefaultWWWText") as TextAsset;
			
			if(utxtAsset != null)
			{
				//解密的过程
				string wwwtext = XmlSaver.Decrypt(utxtAsset.text);
				
				MSG wwwRecord = JsonFx.Json.JsonReader.Deserialize<MSG> (wwwtext);
				
				gameData.wwwRecord = wwwRecord.data;
			}
					
			// Writes the seeded data at once so that the next launch takes the file branch
			// instead.
			if(gameData != null)
				Save ();
		}
	}

	/// <summary>
	/// Clears the per-run counters and item flags for a new run; rebornTimesInLastGame,
	/// lastPlaySectionID and dingZhiMaoZi keep their values.
	/// </summary>
	public void ReStart()
	{
		lastPlayTime = 0;
		lastPlayCoinsNum = 0;
		lastPlayFloorsNum = 0;
		lastPlayScore = 0;
		lastPlayFactor  = 1;
		for(int i=0;i<4;i++)
		{
			use4DaoJu[i] = false;
		}
		chongWanNum = 0;
		useFlyCount = 0;
	}
	
	public void SetShowTutorial(bool x)
	{
		gameData.settingsData.showTutorial = x;
		Save ();
	}

	
	
	/// <summary>
	/// Pays the floor-based cost out of the coin total when it is affordable; otherwise it returns
	/// false and charges nothing. The coins are not saved here.
	/// </summary>
	public bool Reborn_Use()
	{
		if(gameData.scatteredData.currentTotalCoins>=Get_RebornCost())
		{
			gameData.scatteredData.currentTotalCoins-=Get_RebornCost();
			return true;
		}
		
		return false;
	}
	
	
	public int Get_HatCountMax()
	{
		
		// 这个取得是你最大 持有 的 帽子个数。有就提升此值。
		return gameData.daoJuItemLevel.maoZiLevel;
	}
		
	/// <summary>
	/// Under 20 floors a reborn costs 1 coin. Otherwise the first RebornCalFloor bound above the
	/// floor count selects the factor one index lower, and past the last bound the last factor
	/// applies. The product is rounded by Convert.ToInt32. With bounds 20, 50 and 100, a run of 45
	/// floors matches index 1 and uses factor 0.
	/// </summary>
	public int Get_RebornCost()
	{
		if(lastPlayFloorsNum < 20)
			return 1;
		
		for(int i = 0;i<ConstantData.RebornCalFloor.Count;i++)
		{
			if(lastPlayFloorsNum < ConstantData.RebornCalFloor[i])
				return System.Convert.ToInt32(lastPlayFloorsNum * ConstantData.RebornCalFac[i-1]);
		}
		
		return System.Convert.ToInt32(lastPlayFloorsNum * ConstantData.RebornCalFac[ConstantData.RebornCalFloor.Count-1]);
	}
	
	//////下面的 游戏中的玩金币数据

	//这个作为 加钱的 最方便的作用 自动保存
	public void AddMoney(int amount)
	{
		//金币 加量
		gameData.scatteredData.currentTotalCoins+= amount;
		Save();//自动保存。
		Game.uiController.UpdateShopTotalCoinsNum();
	}
	
	public void AddMoney_IAP(int type)
	{
		//这个是 支付后的加钱
		int Amount = 0;
		Amount = CalculateMoney_IAP(type);
		
		AddMoney(Amount);
	}

	/// <summary>
	/// Maps a purchase type to coins. A pack pays its server bonus amount only when the global
	/// promotion switch and that pack's switch both equal 1; otherwise it pays a fixed default. An
	/// unrecognized type logs a message and yields 0, which AddMoney_IAP still adds and saves.
	/// </summary>
	public int CalculateMoney_IAP(int type)
	{
		int Amount = 0;
		
		switch (type)
		{
		case 1:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_1 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id1;
			else Amount = 3500;
			break;
		case 2:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_2 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id2;
			else Amount = 8000;
			break;
		case 5:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_3 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id3;
			else Amount = 35000;
			break;
		case 10:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_4 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id4;
			else Amount = 100000;
			break;
		case 15:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_5 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id5;
			else Amount = 150000;
			break;
		case 20:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_5 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id5;
			else Amount = 300000;
			break;
		case 52:
			if(Game.IAPPormotion_lanSwitch == 1&& gameData.wwwRecord.IAPBonus_Switch_6 == 1)
				Amount = gameData.wwwRecord.IAPBonus_Num_id6;
			else Amount = 1000000;
			break;
			
		default:
			Debug.Log ("IAP type not recognize");
			break;
		}
		return Amount;
	}

	public bool BreakRecord()
	{
		if(lastPlayScore>gameData.singleClimbData.highestScore)
			return true;// 当然这个只是一个判断而已，至于显示这个。有新记录出现
		return false;
	}
	
	/// <summary>
	/// Buckets the floor count by its leading digit. For 345 there are 3 digits, so num is 100 and
	/// the text is 300-399; any count under 10 gives 0-9.
	/// </summary>
	public string GetFloorsRangeText()
	{
		string _text = string.Empty;
		
		int targetNum = lastPlayFloorsNum;

		if(targetNum<10)
		{
			_text = "0-9";
		}
		else 
		{
			//该region多少层
			int length = targetNum.ToString().Length;
			int num = 1;
			for(int i = 0 ;i<length-1;i++)
			{
				num = num * 10;
			}
			int lowerBounds = (targetNum/num)*num;
			int upperBounds = lowerBounds + num -1;
			_text = string.Empty + lowerBounds + "-"+upperBounds;
		}
		
		return _text;
	}
	
	public bool HaveNewMessage()
	{		
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		// If any one of title, content or link differs from the server copy, the message counts as
		// new.
		if(this.gameData.messageCenterData.title != wwwRecord.msgCenter_Title 
			||this.gameData.messageCenterData.content != wwwRecord.msgCenter_Content 
			||this.gameData.messageCenterData.link != wwwRecord.msgCenter_Link)
		{
			return true;//更新
		}
		return false;
	}
	public void SaveNewMessage()
	{
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		this.gameData.messageCenterData.title = wwwRecord.msgCenter_Title;
		this.gameData.messageCenterData.content = wwwRecord.msgCenter_Content;
		this.gameData.messageCenterData.link = wwwRecord.msgCenter_Link;
		this.gameData.messageCenterData.bPressed = false;
		
		Save ();
	}
	public bool MessagePressed()
	{
		if(gameData.messageCenterData.bPressed == true)
		{
			return true;
		}
		return false;
	}
	public void SetMessagePressed()
	{
		gameData.messageCenterData.bPressed = true;
		
		Save ();
	}
	
	public bool HaveEmptyMessage()
	{
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		// The message counts as empty only when all three fields are null; empty strings do not
		// count.
		if(wwwRecord.msgCenter_Title == null
			&&wwwRecord.msgCenter_Content == null
			&&wwwRecord.msgCenter_Link == null)
		{
			return true;
		}
		else
			return false;
	}	
	
	private static string GetDataPath() 
	{
		if ( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			return Application.persistentDataPath;
		}
		else if ( Application.platform == RuntimePlatform.Android )
		{
			// Only the Android path gets a trailing slash; platforms other than iOS and Android
			// use Application.dataPath.
			return Application.persistentDataPath+"/";
		}
		else
		{
			return Application.dataPath;
		}
	}
}
