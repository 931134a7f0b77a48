/*
 * Holds game-wide tuning values and keeps the tables read from text assets under Resources/TxtData
 * in static lists. Initialize loads the achievement, language and revive tables; the task and shop
 * description tables have their own readers, which Initialize does not call. Each reader splits
 * the asset text on newlines and each line on tabs, and all but the task reader first pass the
 * text through XmlSaver.Decrypt. A missing asset leaves the target collection as it is. An
 * exception inside a reader's loop ends that reader but keeps the rows already added.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;


// 成就结构体
public class AchieveNameAndCallbackFunc
{
    /// <summary>
    /// Five slots per array, but the reader fills only slots 0, 2 and 3, so slots 1 and 4 stay
    /// null; achieveText below is filled the same way.
    /// </summary>
    public string[] achieveName; // 成就名
    public string[] achieveText; // 成就名对应的成就文本
    public string callBackFuncName; // 回调函数名
    /// <summary>
    /// Parsed from the eighth column with Convert.ToSingle, which uses the current culture's
    /// decimal separator.
    /// </summary>
    public float point;
}

// 游戏结束界面的 种类、图片、文本
public class OverType
{
    public const int GuangGaoPai = 1;
    public const int DaMa = 2;
    public const int LouTiWai = 3;
    public const int ZhuanQiangZaHuoJian = 4;
    public const int JuanLian = 5;
    public const int ZhuiWu = 6;
    public const int BanKaiChuang = 7;
}

public class FamousBuildingData
{
    public string name; // 名字
    public int floor;   // 该著名建筑位于的层数
    public int jinBiShu; // 游戏结算获得金币上限 
    public int fenShu;   // 获得分数
}

public class Task
{
    /// <summary>
    /// Holds the buildings of one task group in file order, filled by ReadBuildingNameAndFloorNum.
    /// </summary>
    public List<FamousBuildingData> taskList = new List<FamousBuildingData>();
}

public class LanguageIndex
{
    public const int SheZhi = 0;
    public const int YinYue = 1;
    public const int ShengYin = 2;
    public const int ChongZhiJiaoXue = 3;
    public const int GuanYuWoMen = 4;
    public const int GengDuoJingPin = 5;
    public const int KaiShiYouXi = 6;
    public const int ShangDian = 7;
    public const int ChengJi = 8;
    public const int ZanTing = 9;
    public const int LouCeng = 10;
    public const int JinBi = 11;
    public const int JiXu = 12;
    public const int JiuYuan = 13;
    public const int JieSuan = 14;
    public const int QuDeRenWu = 15;
    public const int ZengQiang = 16;
    public const int BianJie = 17;
    public const int JueSe = 18;
    public const int DianJiJieSuo = 19;
    public const int DianJiShengJi = 20;
    public const int DianJiDingZhi = 21;
    public const int ChaoJiJinBi = 22;
    public const int ChaoJiJinBiShuoMing = 23;
    public const int PanYanTouKui = 24;
    public const int TouKuiShuoMing = 25;
    public const int TouKuiDingZhi = 26;
    public const int TouKuiDingZhiShuoMing = 27;
    public const int CiTie = 28;
    public const int CiTieShuoMing = 29;
    public const int HuoJianBeiBao = 30;
    public const int HuoJianBeiBaoShuoMing = 31;
    public const int JieZuXianDeng = 32;
    public const int JieZuXianDengShuoMing = 33;
    public const int PingBuQingYun = 34;
    public const int PingBuQingYunShuoMing = 35;
    public const int DianJiGouMai = 36;
    public const int ShenMiNanZi = 37;
    public const int ShenMiNanZiShuoMing = 38;
    public const int ZhengZaiShiYong = 39;
    public const int ShenMiNvZi = 40;
    public const int ShenMiNvZiShuoMing = 41;

    // 成就文本
    public const int RenWuWanCheng  = 97;
}

public class Language
{
    /// <summary>
    /// Five slots. ReadLanguageText fills slots 0, 2 and 3 from columns 1 to 3 of a row and leaves
    /// slots 1 and 4 null.
    /// </summary>
    public string[] text;
}


public class ConstantData
{
	// Tapjoy
	public static string TapjoyID;
	public static string TapjoyKey;
	
	// Chartboost
	public static string Tier1_ID;

	// Flurry广告
	public static string FlurryAd_Key;
	
    // 测试
    public static bool isTest = false;
	
	public static string AppID = "YOUR_APP_ID";
	public static string AppString = "com.dalvivex.crazyclimber";
    public static float AppVersion = 1.05f;

    // 使用复活的场合奖励金币窗口的显示时间
    public static float RebornOrNotWindowTime = 9f;

    // 复活奖励金币数存储量
    public static int Reborn_Pos_RecordCount = 2;

    // 时间
    public static int[] daojuRefreshTime = { 25, 50 };

    // 购买金币道具各级需要的金币
    public static int[] daJinBiNeedCoins = { 200, 500, 1000, 2500, 5000 };

    /// <summary>
    /// Like the other per-level tables here, it holds five entries.
    /// </summary>
    public static int[] hatNeedCoins = { 200, 500, 1000, 2500, 5000 };

    public static int[] ciTieNeedCoins = { 200, 500, 1000, 2500, 5000 };

    public static int[] huoJianBeiBaoNeedCoins = { 500, 1000, 2500, 5000, 7500 };

    // 购买道具的值和等级
    public static int[] daJinBiValue = { 50, 75, 100, 125, 150 };

    public static int[] huoJianBeiBaoFlyFloorNum = { 30, 50, 75, 100, 120 };

    public static int[] ciTieValue = { 6, 12, 18, 24, 30};

    public static int[] hatLastTime = { 10, 15, 20, 25, 30 };

    // 购买订制帽子需要的金币数量
    public static int[] hatDingZhiNeedCoins = { 10000, 15000, 20000, 35000, 50000 };

    // 购买隔墙仙灯需要的金币数
    public static int jieZuXianDengNeedCoins = 2000;

    // 购买平步青云需要的金币数
    public static int pingBuQingYunNeedCoins = 5000;

    // 购买以祖需要的金币数量
    public static int yiZuUnlockNeedCoins = 35000;

    // 成就
    public static List<AchieveNameAndCallbackFunc> achieveNameAndCallbackFuncList = 
                        new List<AchieveNameAndCallbackFunc>();

    // 隔墙仙灯飞行层数
    public static int jieZuXianDengFlyFloorNum = 80;

    // 平步青云飞行层数
    public static int pingBuQingYunFlyFloorNum = 200;

    // 游戏结束界面的 种类、图片、文本
    public static List<GameOverTextAndPicName> overTextAndPicNameList = 
                        new List<GameOverTextAndPicName>();

    /// <summary>
    /// All five slots stay null until ReadBuildingNameAndFloorNum creates a Task in each one.
    /// </summary>
    public static Task[] taskData = new Task[5];

    /// <summary>
    /// Holds one list of trimmed tab-separated fields for each line of the shop description asset.
    /// </summary>
    public static List<List<string>> shopShuoMingTextList = new List<List<string>>();

    /// <summary>
    /// Holds one Language entry for each line of the language asset, in file order.
    /// </summary>
    public static List<Language> languageList = new List<Language>();

    // 触发弹出评价的层数,评价后次数
    public static int reviewFloor = 100;
    public static int reviewTriggerNum = 3;
    public static float reviewDelay = 0.2f;

    // 复活比例
    public static List<int> RebornCalFloor = new List<int>();
    /// <summary>
    /// Runs parallel to RebornCalFloor: entry i of each list comes from the same line of the revive
    /// table.
    /// </summary>
    public static List<float> RebornCalFac = new List<float>();

    /// <summary>
    /// Every reader appends to the static lists, so a second call adds every row a second time.
    /// </summary>
    public static void Initialize()
    {
        // 读取成就文本名
        ReadChengjiuNameAndText();

        // 读取所有语言的文本
        ReadLanguageText();

        // 读取复活加奖数据
        ReadRebornData();
    }

    public static void ReadChengjiuNameAndText()
    {
        TextAsset ta = Resources.Load("TxtData/ChengJiu") as TextAsset;

        if (ta == null)
        {
            return;
        }

        string source = XmlSaver.Decrypt(ta.text);

        string[] allLines = source.Split('\n');

        try
        {
            for (int i = 0; i < allLines.Length; ++i)
            {
                string[] allLineContent = allLines[i].Split('\t');
                // Lines with fewer than eight tab fields, such as an empty last line, are skipped
                // instead of raising an exception.
                if (allLineContent.Length >= 8)
                {
                    AchieveNameAndCallbackFunc achieveNameAndCallbackFunc = new AchieveNameAndCallbackFunc();
                    achieveNameAndCallbackFunc.achieveName = new string[5];
                    achieveNameAndCallbackFunc.achieveText = new string[5];
                    // Columns fill the slots out of order: column 0 goes to name slot 2, column 1
                    // to slot 0 and column 2 to slot 3, while columns 3 to 5 go to text slots 0, 2
                    // and 3.
                    achieveNameAndCallbackFunc.achieveName[2] = allLineContent[0].TrimEnd();
                    achieveNameAndCallbackFunc.achieveName[0] = allLineContent[1].TrimEnd();
                    achieveNameAndCallbackFunc.achieveName[3] = allLineContent[2].TrimEnd();
                    achieveNameAndCallbackFunc.achieveText[0] = allLineContent[3].TrimEnd();
                    achieveNameAndCallbackFunc.achieveText[2] = allLineContent[4].TrimEnd();
                    achieveNameAndCallbackFunc.achieveText[3] = allLineContent[5].TrimEnd();
                    achieveNameAndCallbackFunc.callBackFuncName = allLineContent[6].TrimEnd();
                    // A non-numeric value throws, and the catch below then ends the read.
                    // Achievements added before that line stay in the list.
                    achieveNameAndCallbackFunc.point = Convert.ToSingle(allLineContent[7].TrimEnd());
                    achieveNameAndCallbackFuncList.Add(achieveNameAndCallbackFunc);
                }
            }
        }
        catch
        {
            return;
        }
    }

    /// <summary>
    /// All five task slots are reset before the asset is checked, so the array is filled even when
    /// the asset is missing or a line fails to parse.
    /// </summary>
    public static void ReadBuildingNameAndFloorNum()
    {
        for (int i = 0; i < 5; ++i)
        {
            taskData[i] = new Task();
        }

        TextAsset ta = Resources.Load("TxtData/Task") as TextAsset;

        if (ta == null)
        {
            return;
        }

        // This asset is split as plain text, without XmlSaver.Decrypt.
        string[] allLines = ta.text.Split('\n');

        try
        {
            int currentTaskIndex = 0;
            List<FamousBuildingData> currentTaskList = new List<FamousBuildingData>();
            for (int i = 0; i < allLines.Length; ++i)
            {
                string[] allLineContent = allLines[i].Split('\t');
                // Marker lines a1, a2 and a3 switch the group that later lines go into, to index
                // 0, 2 and 3. Lines before any marker go into group 0.
                if (allLineContent[0] == "a1")
                {
                    currentTaskIndex = 0;
                    continue;
                }
                if (allLineContent[0] == "a2")
                {
                    currentTaskIndex = 2;
                    continue;
                }
                if (allLineContent[0] == "a3")
                {
                    currentTaskIndex = 3;
                    continue;
                }

                // Any other line is a building, with name, floor, coin cap and score in columns 0
                // to 3. A line with fewer than four fields, such as an empty last line, throws and
                // ends the read.
                FamousBuildingData tempData = new FamousBuildingData();
                tempData.name = allLineContent[0];
                tempData.floor = Int32.Parse(allLineContent[1].Trim());
                tempData.jinBiShu = Int32.Parse(allLineContent[2].Trim());
                tempData.fenShu = Int32.Parse(allLineContent[3].Trim());

                taskData[currentTaskIndex].taskList.Add(tempData);
            }
        }
        catch
        {
            return;
        }
    }

    public static void ReadShopShuoMingText()
    {
        TextAsset ta = Resources.Load("TxtData/ShopShuoMingText") as TextAsset;

        if (ta == null)
        {
            return;
        }

        string[] allLines = XmlSaver.Decrypt(ta.text).Split('\n');

        try
        {
            // Empty lines are not skipped here: one adds a list holding a single empty string, so
            // list positions match line positions.
            for (int i = 0; i < allLines.Length; ++i)
            {
                List<string> allLinesContent = new List<string>();
                string[] allLineContent = allLines[i].Split('\t');
                for (int j = 0; j < allLineContent.Length; ++j)
                {
                    allLinesContent.Add(allLineContent[j].Trim());
                }
                shopShuoMingTextList.Add(allLinesContent);
            }
        }
        catch
        {
            return;
        }
    }

    public static void ReadLanguageText()
    {
        TextAsset ta = Resources.Load("TxtData/LanguageText") as TextAsset;
        if (ta == null)
        {
            return;
        }

        string source = XmlSaver.Decrypt(ta.text);
        string[] allLines = source.Split('\n');
        try
        {
            // Every line, including an empty last one, needs at least four tab fields; otherwise
            // the column 3 index throws and reading stops with earlier rows kept. Column 0 is not
            // used.
            for (int i = 0; i < allLines.Length; ++i)
            {
                Language lg = new Language();
                string[] allLineContent = allLines[i].Split('\t');
                lg.text = new string[5];
                lg.text[0] = allLineContent[1];
                lg.text[2] = allLineContent[2];
                lg.text[3] = allLineContent[3];

                // A few exact values in slot 0, and one in slot 2, are replaced with other fixed
                // strings before the row is stored. Any other text is kept as read.
                if (lg.text[0].Equals("[#555555]6"))
                {
                    lg.text[0] = "[#555555]1";
                }
                else if (lg.text[0].Equals("[#555555]12"))
                {
                    lg.text[0] = "[#555555]2";
                }
                else if (lg.text[0].Equals("[#555555]30"))
                {
                    lg.text[0] = "[#555555]4";
                }
                else if (lg.text[0].Equals("[#555555]68"))
                {
                    lg.text[0] = "[#555555]10";
                }
                else if (lg.text[0].Equals("[#555555]128"))
                {
                    lg.text[0] = "[#555555]15";
                }

                if (lg.text[2].Equals("[#555555]19.99"))
                {
                    lg.text[2] = "[#555555]14.99";
                }

                Debug.Log(lg.text[0]);
                languageList.Add(lg);
            }
        }
        catch
        {
            return;
        }
    }

    public static void ReadRebornData()
    {
        TextAsset ta = Resources.Load("TxtData/RebornNumber") as TextAsset;

        if (ta == null)
        {
            return;
        }

        string source = XmlSaver.Decrypt(ta.text);

        string[] allLines = source.Split('\n');

        try
        {
            for (int i = 0; i < allLines.Length; ++i)
            {
                // Empty lines are skipped, so a trailing newline in the asset does not end the
                // read.
                if (allLines[i] != null && allLines[i] != string.Empty && allLines[i] != "\n")
                {
                    string[] lines = allLines[i].Split('\t');
                    // Both values are parsed before either is added, so a bad line never leaves
                    // the two lists with different lengths.
                    int calFloor = System.Convert.ToInt32(lines[0]);
                    float curFac = (float)System.Convert.ToDouble(lines[1]);
                    RebornCalFloor.Add(calFloor);
                    RebornCalFac.Add(curFac);
                }
            }
        }
        catch
        {
            return;
        }
    }
}
