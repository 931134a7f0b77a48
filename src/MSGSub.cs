/*
 * Holds remote switches, counts and texts for ads, the message center, bonuses, update notices and
 * local notifications, and copies most of them to and from XML. Serialize builds one MSGSub
 * element through AddNode, with one child per field, each named after its field and holding the
 * value as text, then appends it to a parent the caller supplies. Deserialize finds that MSGSub
 * child under a parent and assigns the fields back through the XmlTool helpers. The two sides are
 * paired only by the element name strings, so a field copied both ways must use the same string in
 * both methods. The object's own public fields are the only shared state.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// Every member is a public mutable field and there is no constructor. Int fields start at 0 and
/// string fields at null. Only IAP_Check_TimeLimit and the three LocalNoti_Day fields start with
/// other values. Callers may change any field between Serialize and Deserialize.
/// </summary>
public class MSGSub
{

	//-----------------------------(0)Flurry轉換設定
	public int flurry_gameover_Swich_0;
	public int flurry_gameover_Swich_1;
	public int flurry_Interval;

	//-----------------------------(2)ChartBoost轉換設定	
	public int chartboost_Switch_0;	//遊戲結束型插頁廣告
	public int chartboost_Switch_1;	//遊戲結束型插頁廣告
	public int chartboost_back2game_Switch_0;	//遊戲返回型插頁廣告
	public int chartboost_back2game_Switch_1;	//遊戲返回型插頁廣告
	public int chartboost_Interval; //廣告間隔時間，單位：秒

	//-----------------------------(3)Message Center轉換設定
	public int msgCenter_Switch_0;
	public int msgCenter_Switch_1;
	public string msgCenter_Title;
	public string msgCenter_Content;
	public string msgCenter_Link;

	//-----------------------------(4)三國經濟轉換設定

	public int TapjoyLimei_0;	//插頁廣告遊戲返回型
	public int TapjoyLimei_1;	//插頁廣告遊戲結束型
	public int TapjoyLimei_2;	//banner商店是否顯示廣告                     
	public int TapjoyLimei_3;	//遊戲開始顯示黑板
	public int TapjoyLimei_4;	//遊戲開始顯示windowbox

	//-----------------------------(4.5)Google/ADX/Admob轉換設定
	//i滴雞蛋：原AdTwoAapt js版本
	public int simpleAdmobSwitch0;   //遊戲開始顯示插頁廣告                                            
	public int simpleAdmobSwitch1;   //遊戲開始顯示插頁廣告                                          

	//i滴雞蛋：punchbox admob sdk
	public int punchboxSwitch0;          //插頁廣告遊戲返回型                                   
	public int punchboxSwitch1;          //插頁廣告遊戲結束型                                      

	//i滴雞蛋：Google admob sdk
	public int juHeAdmobSwitch0;     //插頁廣告遊戲返回型                                                                           
	public int juHeAdmobSwitch1;     //插頁廣告遊戲結束型  

	//i滴雞蛋：Mango ADX
	public int mangoSwitch0;	//遊戲開始顯示插頁廣告，做測試用
	public int mangoSwitch1;	//遊戲開始顯示插頁廣告，做測試用

	//-----------------------------(5)台灣M平台轉換設定
	public int Tapjoy_Switch_0;	//對應Nyan2.js Tapjoy_Switch_0
	public int Tapjoy_Switch_1;	//對應Nyan2.js Tapjoy_Switch_1
	public int Tapjoy_Switch_2;	//對應Nyan2.js Tapjoy_Switch_2
	public int Tapjoy_Switch_3;	//對應Nyan2.js Tapjoy_Switch_3
	public int Tapjoy_Switch_4;	//對應Nyan2.js Tapjoy_Switch_4
	public int Tapjoy_Factor;	//對應Nyan2.js Tapjoy_Factor

	//-----------------------------(5.5)IAPStore驗證型轉換設定
	public int IAP_Check_Switch_0;   //對應IAP_Check_Switch_0
	public int IAP_Check_Switch_1;   //對應IAP_Check_Switch_1
	public int IAP_Check_Switch_2;   //對應IAP_Check_Switch_2
	public int IAP_Check_Switch_3;   //對應IAP_Check_Switch_3
	public int IAP_Check_Switch_4;   //對應IAP_Check_Switch_4
	/// <summary>
	/// Starts at 60.0f, which Serialize writes as the text 60. Once Deserialize finds an MSGSub
	/// element it replaces this with whatever DetachFloatChild returns. The 60 only survives when
	/// Deserialize returns early or is never called.
	/// </summary>
	public float IAP_Check_TimeLimit = 60.0f;

	//-----------------------------(6)Android廣告轉換設定
	public int android_advertisement_Switch;
	public int android_billboard_Switch;

	//-----------------------------(7)IOS版廣告轉換設定
	public int advertisement_ios_Lan0_Switch;
	public int advertisement_ios_Lan1_Switch;
	public int advertisement_ios_Lan2_Switch;
	public int advertisement_ios_Lan3_Switch;
	public int advertisement_ios_Lan4_Switch;
	public int billboard_ios_Lan0_Switch;
	public int billboard_ios_Lan1_Switch;
	public int billboard_ios_Lan2_Switch;
	public int billboard_ios_Lan3_Switch;
	public int billboard_ios_Lan4_Switch;

	//-----------------------------(9)我們也有遊戲頁
	public int moreGame_Switch_0;
	public int moreGame_Switch_1;
	public int moreGame_Switch_2;
	public int moreGame_Switch_3;
	public int moreGame_Switch_4;

	//-----------------------------(9.5)領取經驗箱子10箱與瓶子2個
	public int bonusCoins_Switch_0;
	public int bonusCoins_Switch_1;
	public int bonusCoins_Switch_2;
	public int bonusCoins_Switch_3;
	public int bonusCoins_Switch_4;
	/// <summary>
	/// Serialize writes bonusCoins_Num right after bonusCoins_Switch_4, and reviewCoins_Num right
	/// after reviewCoins_Switch_4.
	/// </summary>
	public int bonusCoins_Num;	//經驗
	public int reviewCoins_Switch_0;	//回顧首頁
	public int reviewCoins_Switch_1;
	public int reviewCoins_Switch_2;
	public int reviewCoins_Switch_3;
	public int reviewCoins_Switch_4;
	public int reviewCoins_Num;	//金幣

	//-----------------------------(9.6)iOS付費送道具
	public int IAPBonus_Switch_Lan0_Switch;
	public int IAPBonus_Switch_Lan1_Switch;
	public int IAPBonus_Switch_Lan2_Switch;
	public int IAPBonus_Switch_Lan3_Switch;
	public int IAPBonus_Switch_Lan4_Switch;
	public int IAPBonus_Switch_1;	//V036Start
	public int IAPBonus_Switch_2;
	public int IAPBonus_Switch_3;
	public int IAPBonus_Switch_4;
	public int IAPBonus_Switch_5;
	public int IAPBonus_Switch_6;	//V036End
	/// <summary>
	/// The six IAPBonus_Num_id values are written under names ending id1 to id6, directly after the
	/// IAPBonus switches.
	/// </summary>
	public int IAPBonus_Num_id1;
	public int IAPBonus_Num_id2;
	public int IAPBonus_Num_id3;
	public int IAPBonus_Num_id4;
	public int IAPBonus_Num_id5;
	public int IAPBonus_Num_id6;

	//-----------------------------(10)通知
	//-----------------------------(10.0)通知:更新版本
	public int newVer_Switch_0;
	public int newVer_Switch_1;
	public int newVer_Switch_2;
	public int newVer_Switch_3;
	public int newVer_Switch_4;
	/// <summary>
	/// This is the only float in its group. Serialize writes it through float ToString, and
	/// Deserialize reads it with DetachFloatChild rather than the int helper.
	/// </summary>
	public float newVer_latestVer;
	/// <summary>
	/// Each LanN has a _0 and a _1 string. Serialize writes all five _0 strings before any _1
	/// string, so the XML order differs from the order declared here.
	/// </summary>
	public string newVer_Lan0_0;
	public string newVer_Lan0_1;
	public string newVer_Lan1_0;
	public string newVer_Lan1_1;
	public string newVer_Lan2_0;
	public string newVer_Lan2_1;
	public string newVer_Lan3_0;
	public string newVer_Lan3_1;
	public string newVer_Lan4_0;
	public string newVer_Lan4_1;

	//-----------------------------(10.5)本地通知
	public int LocalNoti_Switch_0;
	public int LocalNoti_Switch_1;
	public int LocalNoti_Switch_2;
	public int LocalNoti_Switch_3;
	public int LocalNoti_Switch_4;
	/// <summary>
	/// The defaults 4, 7 and 10 apply only until Deserialize finds an MSGSub element. After that
	/// all three are overwritten with the values read from it.
	/// </summary>
	public int LocalNoti_Day1 = 4;
	public int LocalNoti_Day2 = 7;
	public int LocalNoti_Day3 = 10;

	/// <summary>
	/// Fifteen strings, three numbered texts for each of Lan0 to Lan4. Like the update texts, they
	/// are written grouped by number: all _1 strings first, then all _2, then all _3.
	/// </summary>
	public string LocalNoti_Lan0_1;
	public string LocalNoti_Lan0_2;
	public string LocalNoti_Lan0_3;
	public string LocalNoti_Lan1_1;
	public string LocalNoti_Lan1_2;
	public string LocalNoti_Lan1_3;
	public string LocalNoti_Lan2_1;
	public string LocalNoti_Lan2_2;
	public string LocalNoti_Lan2_3;
	public string LocalNoti_Lan3_1;
	public string LocalNoti_Lan3_2;
	public string LocalNoti_Lan3_3;
	public string LocalNoti_Lan4_1;
	public string LocalNoti_Lan4_2;
	public string LocalNoti_Lan4_3;

	/// <summary>
	/// Creates an element with the given name in xmlDoc, sets its text to content and appends it as
	/// the last child of node. Successive calls therefore produce children in call order. The name
	/// must be a valid XML name, or CreateElement throws.
	/// </summary>
	public void AddNode(ref XmlDocument xmlDoc, ref XmlNode node, string content, string name)
	{
		XmlNode element = xmlDoc.CreateElement(name);
		element.InnerText = content;
		node.AppendChild(element);
	}

	/// <summary>
	/// Builds the whole MSGSub element first and appends it to parentNode only at the end, so
	/// parentNode gains one new child per completed call. Calling it twice on the same parent
	/// leaves two MSGSub children, and Deserialize then reads only the first in document order.
	/// parentNode must belong to xmlDoc, because AppendChild rejects a node created by another
	/// document.
	/// </summary>
	public void Serialize(XmlDocument xmlDoc, XmlNode parentNode)
	{
		// A null document or parent makes the call a silent no-op. Nothing is created and no error
		// is raised, so callers cannot tell it apart from success.
		if (xmlDoc == null || parentNode == null)
		{
			return;
		}

		// This element is created by xmlDoc but not yet attached. The children below go into a
		// detached node, so the tree under parentNode is unchanged if any later step throws.
		XmlNode vanilaNode = xmlDoc.CreateElement("MSGSub");
		// Int fields go through ToString, giving text such as 0 or 1 for a switch. String fields
		// are passed as they are.
		AddNode(ref xmlDoc, ref vanilaNode, msgCenter_Switch_0.ToString(), "msgCenter_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, msgCenter_Switch_1.ToString(), "msgCenter_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, msgCenter_Title, "msgCenter_Title");
		AddNode(ref xmlDoc, ref vanilaNode, msgCenter_Content, "msgCenter_Content");
		AddNode(ref xmlDoc, ref vanilaNode, msgCenter_Link, "msgCenter_Link");
		AddNode(ref xmlDoc, ref vanilaNode, TapjoyLimei_0.ToString(), "TapjoyLimei_0");
		AddNode(ref xmlDoc, ref vanilaNode, TapjoyLimei_1.ToString(), "TapjoyLimei_1");
		AddNode(ref xmlDoc, ref vanilaNode, TapjoyLimei_2.ToString(), "TapjoyLimei_2");
		AddNode(ref xmlDoc, ref vanilaNode, TapjoyLimei_3.ToString(), "TapjoyLimei_3");
		AddNode(ref xmlDoc, ref vanilaNode, TapjoyLimei_4.ToString(), "TapjoyLimei_4");
		AddNode(ref xmlDoc, ref vanilaNode, simpleAdmobSwitch0.ToString(), "simpleAdmobSwitch0");
		AddNode(ref xmlDoc, ref vanilaNode, simpleAdmobSwitch1.ToString(), "simpleAdmobSwitch1");
		AddNode(ref xmlDoc, ref vanilaNode, punchboxSwitch0.ToString(), "punchboxSwitch0");
		AddNode(ref xmlDoc, ref vanilaNode, punchboxSwitch1.ToString(), "punchboxSwitch1");
		AddNode(ref xmlDoc, ref vanilaNode, juHeAdmobSwitch0.ToString(), "juHeAdmobSwitch0");
		AddNode(ref xmlDoc, ref vanilaNode, juHeAdmobSwitch1.ToString(), "juHeAdmobSwitch1");
		AddNode(ref xmlDoc, ref vanilaNode, mangoSwitch0.ToString(), "mangoSwitch0");
		AddNode(ref xmlDoc, ref vanilaNode, mangoSwitch1.ToString(), "mangoSwitch1");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Switch_0.ToString(), "Tapjoy_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Switch_1.ToString(), "Tapjoy_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Switch_2.ToString(), "Tapjoy_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Switch_3.ToString(), "Tapjoy_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Switch_4.ToString(), "Tapjoy_Switch_4");
		AddNode(ref xmlDoc, ref vanilaNode, Tapjoy_Factor.ToString(), "Tapjoy_Factor");
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_Switch_0.ToString(), "IAP_Check_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_Switch_1.ToString(), "IAP_Check_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_Switch_2.ToString(), "IAP_Check_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_Switch_3.ToString(), "IAP_Check_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_Switch_4.ToString(), "IAP_Check_Switch_4");
		// Written through float ToString, so the default 60.0f becomes the text 60 in the element
		// IAP_Check_TimeLimit.
		AddNode(ref xmlDoc, ref vanilaNode, IAP_Check_TimeLimit.ToString(), "IAP_Check_TimeLimit");
		AddNode(ref xmlDoc, ref vanilaNode, android_advertisement_Switch.ToString(), "android_advertisement_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, android_billboard_Switch.ToString(), "android_billboard_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, advertisement_ios_Lan0_Switch.ToString(), "advertisement_ios_Lan0_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, advertisement_ios_Lan1_Switch.ToString(), "advertisement_ios_Lan1_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, advertisement_ios_Lan2_Switch.ToString(), "advertisement_ios_Lan2_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, advertisement_ios_Lan3_Switch.ToString(), "advertisement_ios_Lan3_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, advertisement_ios_Lan4_Switch.ToString(), "advertisement_ios_Lan4_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, billboard_ios_Lan0_Switch.ToString(), "billboard_ios_Lan0_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, billboard_ios_Lan1_Switch.ToString(), "billboard_ios_Lan1_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, billboard_ios_Lan2_Switch.ToString(), "billboard_ios_Lan2_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, billboard_ios_Lan3_Switch.ToString(), "billboard_ios_Lan3_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, billboard_ios_Lan4_Switch.ToString(), "billboard_ios_Lan4_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, moreGame_Switch_0.ToString(), "moreGame_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, moreGame_Switch_1.ToString(), "moreGame_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, moreGame_Switch_2.ToString(), "moreGame_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, moreGame_Switch_3.ToString(), "moreGame_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, moreGame_Switch_4.ToString(), "moreGame_Switch_4");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Switch_0.ToString(), "bonusCoins_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Switch_1.ToString(), "bonusCoins_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Switch_2.ToString(), "bonusCoins_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Switch_3.ToString(), "bonusCoins_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Switch_4.ToString(), "bonusCoins_Switch_4");
		AddNode(ref xmlDoc, ref vanilaNode, bonusCoins_Num.ToString(), "bonusCoins_Num");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Switch_0.ToString(), "reviewCoins_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Switch_1.ToString(), "reviewCoins_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Switch_2.ToString(), "reviewCoins_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Switch_3.ToString(), "reviewCoins_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Switch_4.ToString(), "reviewCoins_Switch_4");
		AddNode(ref xmlDoc, ref vanilaNode, reviewCoins_Num.ToString(), "reviewCoins_Num");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_Lan0_Switch.ToString(), "IAPBonus_Switch_Lan0_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_Lan1_Switch.ToString(), "IAPBonus_Switch_Lan1_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_Lan2_Switch.ToString(), "IAPBonus_Switch_Lan2_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_Lan3_Switch.ToString(), "IAPBonus_Switch_Lan3_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_Lan4_Switch.ToString(), "IAPBonus_Switch_Lan4_Switch");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_1.ToString(), "IAPBonus_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_2.ToString(), "IAPBonus_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_3.ToString(), "IAPBonus_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_4.ToString(), "IAPBonus_Switch_4");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_5.ToString(), "IAPBonus_Switch_5");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Switch_6.ToString(), "IAPBonus_Switch_6");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id1.ToString(), "IAPBonus_Num_id1");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id2.ToString(), "IAPBonus_Num_id2");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id3.ToString(), "IAPBonus_Num_id3");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id4.ToString(), "IAPBonus_Num_id4");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id5.ToString(), "IAPBonus_Num_id5");
		AddNode(ref xmlDoc, ref vanilaNode, IAPBonus_Num_id6.ToString(), "IAPBonus_Num_id6");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Switch_0.ToString(), "newVer_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Switch_1.ToString(), "newVer_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Switch_2.ToString(), "newVer_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Switch_3.ToString(), "newVer_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Switch_4.ToString(), "newVer_Switch_4");
		// The float goes through float ToString, in the same way as IAP_Check_TimeLimit above.
		AddNode(ref xmlDoc, ref vanilaNode, newVer_latestVer.ToString(), "newVer_latestVer");
		// Update texts are written by index first: newVer_Lan0_0 to newVer_Lan4_0, then
		// newVer_Lan0_1 to newVer_Lan4_1.
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan0_0, "newVer_Lan0_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan1_0, "newVer_Lan1_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan2_0, "newVer_Lan2_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan3_0, "newVer_Lan3_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan4_0, "newVer_Lan4_0");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan0_1, "newVer_Lan0_1");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan1_1, "newVer_Lan1_1");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan2_1, "newVer_Lan2_1");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan3_1, "newVer_Lan3_1");
		AddNode(ref xmlDoc, ref vanilaNode, newVer_Lan4_1, "newVer_Lan4_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Switch_0.ToString(), "LocalNoti_Switch_0");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Switch_1.ToString(), "LocalNoti_Switch_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Switch_2.ToString(), "LocalNoti_Switch_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Switch_3.ToString(), "LocalNoti_Switch_3");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Switch_4.ToString(), "LocalNoti_Switch_4");
		// With the defaults, these three calls produce the element texts 4, 7 and 10 for
		// LocalNoti_Day1, LocalNoti_Day2 and LocalNoti_Day3.
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Day1.ToString(), "LocalNoti_Day1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Day2.ToString(), "LocalNoti_Day2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Day3.ToString(), "LocalNoti_Day3");
		// The numbered local texts follow the days, grouped by number across Lan0 to Lan4, ending
		// with LocalNoti_Lan4_3.
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan0_1, "LocalNoti_Lan0_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan1_1, "LocalNoti_Lan1_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan2_1, "LocalNoti_Lan2_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan3_1, "LocalNoti_Lan3_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan4_1, "LocalNoti_Lan4_1");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan0_2, "LocalNoti_Lan0_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan1_2, "LocalNoti_Lan1_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan2_2, "LocalNoti_Lan2_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan3_2, "LocalNoti_Lan3_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan4_2, "LocalNoti_Lan4_2");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan0_3, "LocalNoti_Lan0_3");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan1_3, "LocalNoti_Lan1_3");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan2_3, "LocalNoti_Lan2_3");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan3_3, "LocalNoti_Lan3_3");
		AddNode(ref xmlDoc, ref vanilaNode, LocalNoti_Lan4_3, "LocalNoti_Lan4_3");
		// This is the attach point. For a parent named Root, the result is Root holding MSGSub,
		// which holds msgCenter_Switch_0 and the other children. That is the shape Deserialize
		// looks for.
		parentNode.AppendChild(vanilaNode);
	}

	/// <summary>
	/// The reverse of Serialize. It looks up the MSGSub child of parentNode and overwrites fields
	/// one by one from that child's elements. Fields that have no read line here keep their current
	/// values.
	/// </summary>
	public void Deserialize(XmlNode parentNode)
	{
		// A null parent returns before any field is touched, so every field keeps its current
		// value, including the initialized defaults.
		if (parentNode == null)
		{

			return;
		}

		// The relative XPath MSGSub matches only direct child elements of parentNode with that
		// exact, case-sensitive name. An MSGSub nested deeper is not found, and when there are
		// several, the first in document order is used.
		XmlNode vanilaNode = parentNode.SelectSingleNode("MSGSub");
		// With no MSGSub child, every field is also left unchanged, so passing a parent that holds
		// no saved settings leaves the object as it was.
		if (vanilaNode == null)
		{
			return;
		}

		// Each line passes the element name that Serialize writes for the same field. Lookups are
		// independent, so a mismatched name affects only that one field. Returned values are
		// stored as they are, with no range or consistency check here.
		this.msgCenter_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "msgCenter_Switch_0");
		this.msgCenter_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "msgCenter_Switch_1");
		this.msgCenter_Title = XmlTool.DetachStringChild(vanilaNode, "msgCenter_Title");
		this.msgCenter_Content = XmlTool.DetachStringChild(vanilaNode, "msgCenter_Content");
		this.msgCenter_Link = XmlTool.DetachStringChild(vanilaNode, "msgCenter_Link");
		this.TapjoyLimei_0 = XmlTool.DetachIntChild(vanilaNode, "TapjoyLimei_0");
		this.TapjoyLimei_1 = XmlTool.DetachIntChild(vanilaNode, "TapjoyLimei_1");
		this.TapjoyLimei_2 = XmlTool.DetachIntChild(vanilaNode, "TapjoyLimei_2");
		this.TapjoyLimei_3 = XmlTool.DetachIntChild(vanilaNode, "TapjoyLimei_3");
		this.TapjoyLimei_4 = XmlTool.DetachIntChild(vanilaNode, "TapjoyLimei_4");
		this.simpleAdmobSwitch0 = XmlTool.DetachIntChild(vanilaNode, "simpleAdmobSwitch0");
		this.simpleAdmobSwitch1 = XmlTool.DetachIntChild(vanilaNode, "simpleAdmobSwitch1");
		this.punchboxSwitch0 = XmlTool.DetachIntChild(vanilaNode, "punchboxSwitch0");
		this.punchboxSwitch1 = XmlTool.DetachIntChild(vanilaNode, "punchboxSwitch1");
		this.juHeAdmobSwitch0 = XmlTool.DetachIntChild(vanilaNode, "juHeAdmobSwitch0");
		this.juHeAdmobSwitch1 = XmlTool.DetachIntChild(vanilaNode, "juHeAdmobSwitch1");
		this.mangoSwitch0 = XmlTool.DetachIntChild(vanilaNode, "mangoSwitch0");
		this.mangoSwitch1 = XmlTool.DetachIntChild(vanilaNode, "mangoSwitch1");
		this.Tapjoy_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Switch_0");
		this.Tapjoy_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Switch_1");
		this.Tapjoy_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Switch_2");
		this.Tapjoy_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Switch_3");
		this.Tapjoy_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Switch_4");
		this.Tapjoy_Factor = XmlTool.DetachIntChild(vanilaNode, "Tapjoy_Factor");
		this.IAP_Check_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "IAP_Check_Switch_0");
		this.IAP_Check_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "IAP_Check_Switch_1");
		this.IAP_Check_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "IAP_Check_Switch_2");
		this.IAP_Check_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "IAP_Check_Switch_3");
		this.IAP_Check_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "IAP_Check_Switch_4");
		// Read with the float helper to match the float field. Once execution reaches this line,
		// the 60.0f default is replaced by whatever the helper returns.
		this.IAP_Check_TimeLimit = XmlTool.DetachFloatChild(vanilaNode, "IAP_Check_TimeLimit");
		this.android_advertisement_Switch = XmlTool.DetachIntChild(vanilaNode, "android_advertisement_Switch");
		this.android_billboard_Switch = XmlTool.DetachIntChild(vanilaNode, "android_billboard_Switch");
		this.advertisement_ios_Lan0_Switch = XmlTool.DetachIntChild(vanilaNode, "advertisement_ios_Lan0_Switch");
		this.advertisement_ios_Lan1_Switch = XmlTool.DetachIntChild(vanilaNode, "advertisement_ios_Lan1_Switch");
		this.advertisement_ios_Lan2_Switch = XmlTool.DetachIntChild(vanilaNode, "advertisement_ios_Lan2_Switch");
		this.advertisement_ios_Lan3_Switch = XmlTool.DetachIntChild(vanilaNode, "advertisement_ios_Lan3_Switch");
		this.advertisement_ios_Lan4_Switch = XmlTool.DetachIntChild(vanilaNode, "advertisement_ios_Lan4_Switch");
		this.billboard_ios_Lan0_Switch = XmlTool.DetachIntChild(vanilaNode, "billboard_ios_Lan0_Switch");
		this.billboard_ios_Lan1_Switch = XmlTool.DetachIntChild(vanilaNode, "billboard_ios_Lan1_Switch");
		this.billboard_ios_Lan2_Switch = XmlTool.DetachIntChild(vanilaNode, "billboard_ios_Lan2_Switch");
		this.billboard_ios_Lan3_Switch = XmlTool.DetachIntChild(vanilaNode, "billboard_ios_Lan3_Switch");
		this.billboard_ios_Lan4_Switch = XmlTool.DetachIntChild(vanilaNode, "billboard_ios_Lan4_Switch");
		this.moreGame_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "moreGame_Switch_0");
		this.moreGame_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "moreGame_Switch_1");
		this.moreGame_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "moreGame_Switch_2");
		this.moreGame_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "moreGame_Switch_3");
		this.moreGame_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "moreGame_Switch_4");
		this.bonusCoins_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Switch_0");
		this.bonusCoins_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Switch_1");
		this.bonusCoins_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Switch_2");
		this.bonusCoins_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Switch_3");
		this.bonusCoins_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Switch_4");
		this.bonusCoins_Num = XmlTool.DetachIntChild(vanilaNode, "bonusCoins_Num");
		this.reviewCoins_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Switch_0");
		this.reviewCoins_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Switch_1");
		this.reviewCoins_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Switch_2");
		this.reviewCoins_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Switch_3");
		this.reviewCoins_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Switch_4");
		this.reviewCoins_Num = XmlTool.DetachIntChild(vanilaNode, "reviewCoins_Num");
		this.IAPBonus_Switch_Lan0_Switch = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Switch_Lan0_Switch");
		this.IAPBonus_Switch_Lan1_Switch = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Switch_Lan1_Switch");
		this.IAPBonus_Switch_Lan2_Switch = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Switch_Lan2_Switch");
		this.IAPBonus_Switch_Lan3_Switch = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Switch_Lan3_Switch");
		this.IAPBonus_Switch_Lan4_Switch = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Switch_Lan4_Switch");
		// The six IAPBonus amounts are read directly after the five Lan switches.
		this.IAPBonus_Num_id1 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id1");
		this.IAPBonus_Num_id2 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id2");
		this.IAPBonus_Num_id3 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id3");
		this.IAPBonus_Num_id4 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id4");
		this.IAPBonus_Num_id5 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id5");
		this.IAPBonus_Num_id6 = XmlTool.DetachIntChild(vanilaNode, "IAPBonus_Num_id6");
		this.newVer_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "newVer_Switch_0");
		this.newVer_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "newVer_Switch_1");
		this.newVer_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "newVer_Switch_2");
		this.newVer_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "newVer_Switch_3");
		this.newVer_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "newVer_Switch_4");
		// As in Serialize, the float uses its own helper, while the switches and strings around it
		// use the int and string helpers.
		this.newVer_latestVer = XmlTool.DetachFloatChild(vanilaNode, "newVer_latestVer");
		// Strings are read in the same grouped order Serialize wrote them, all _0 before all _1,
		// although each lookup goes by name.
		this.newVer_Lan0_0 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan0_0");
		this.newVer_Lan1_0 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan1_0");
		this.newVer_Lan2_0 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan2_0");
		this.newVer_Lan3_0 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan3_0");
		this.newVer_Lan4_0 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan4_0");
		this.newVer_Lan0_1 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan0_1");
		this.newVer_Lan1_1 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan1_1");
		this.newVer_Lan2_1 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan2_1");
		this.newVer_Lan3_1 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan3_1");
		this.newVer_Lan4_1 = XmlTool.DetachStringChild(vanilaNode, "newVer_Lan4_1");
		this.LocalNoti_Switch_0 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Switch_0");
		this.LocalNoti_Switch_1 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Switch_1");
		this.LocalNoti_Switch_2 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Switch_2");
		this.LocalNoti_Switch_3 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Switch_3");
		this.LocalNoti_Switch_4 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Switch_4");
		// These three lines replace the 4, 7 and 10 defaults with the values read under
		// LocalNoti_Day1, LocalNoti_Day2 and LocalNoti_Day3.
		this.LocalNoti_Day1 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Day1");
		this.LocalNoti_Day2 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Day2");
		this.LocalNoti_Day3 = XmlTool.DetachIntChild(vanilaNode, "LocalNoti_Day3");
		this.LocalNoti_Lan0_1 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan0_1");
		this.LocalNoti_Lan1_1 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan1_1");
		this.LocalNoti_Lan2_1 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan2_1");
		this.LocalNoti_Lan3_1 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan3_1");
		this.LocalNoti_Lan4_1 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan4_1");
		this.LocalNoti_Lan0_2 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan0_2");
		this.LocalNoti_Lan1_2 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan1_2");
		this.LocalNoti_Lan2_2 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan2_2");
		this.LocalNoti_Lan3_2 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan3_2");
		this.LocalNoti_Lan4_2 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan4_2");
		this.LocalNoti_Lan0_3 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan0_3");
		this.LocalNoti_Lan1_3 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan1_3");
		this.LocalNoti_Lan2_3 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan2_3");
		this.LocalNoti_Lan3_3 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan3_3");
		// This is the last field read. After it, the object holds the values from the MSGSub
		// element for every field that has a read line above.
		this.LocalNoti_Lan4_3 = XmlTool.DetachStringChild(vanilaNode, "LocalNoti_Lan4_3");
	}
}
