using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DataTests : TestHost
{
	[Fact]
	public void EachTableIsReadFromItsFileIntoItsSlots()
	{
		ConstantData.Initialize();
		ConstantData.ReadBuildingNameAndFloorNum();
		ConstantData.ReadShopShuoMingText();

		// Columns 1 to 3 go to slots 0, 2 and 3; slots 1 and 4 stay empty.
		Language start = ConstantData.languageList[LanguageIndex.KaiShiYouXi];
		Assert.Equal(new[] { "开始游戏", null, "Start", "スタート", null }, start.text);
		Assert.Equal("In use", ConstantData.languageList[(int)eLanguage.IN_USE].text[2]);

		// Column 0 is the slot 2 name and column 1 the slot 0 name.
		AchieveNameAndCallbackFunc first = ConstantData.achieveNameAndCallbackFuncList[0];
		Assert.Equal(38, ConstantData.achieveNameAndCallbackFuncList.Count);
		Assert.Equal("First climb", first.achieveName[2]);
		Assert.Equal("初次攀爬", first.achieveName[0]);
		Assert.Equal("Play 1 game", first.achieveText[2]);
		Assert.Equal("Fun1", first.callBackFuncName);
		Assert.Equal(0.1f, first.point);

		Assert.Equal(ConstantData.RebornCalFloor.Count, ConstantData.RebornCalFac.Count);
		Assert.Equal(20, ConstantData.RebornCalFloor[0]);

		// The marker rows a1, a2 and a3 fill the Chinese, English and Japanese task lists.
		Assert.Equal("Arc de Triomphe", ConstantData.taskData[(int)eSYSTEMLANGUAGE.English].taskList[0].name);
		Assert.Equal(15, ConstantData.taskData[(int)eSYSTEMLANGUAGE.Chinese].taskList[0].floor);
		Assert.Equal(5, ConstantData.taskData[(int)eSYSTEMLANGUAGE.Japanese].taskList.Count);
		Assert.Empty(ConstantData.taskData[(int)eSYSTEMLANGUAGE.TraditionalChinese].taskList);

		Assert.Equal("DaJinBi", ConstantData.shopShuoMingTextList[0][0]);
	}

	[Fact]
	public void EveryLevelFileHoldsTheSectionsTheGeneratorTakes()
	{
		InfiniteWallManager manager = new GameObject("InfiniteWallManager").AddComponent<InfiniteWallManager>();
		manager.ReadFloorData();

		List<FloorData> files = (List<FloorData>)typeof(InfiniteWallManager).GetField("floorDataList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		Assert.Equal(3, files.Count);
		foreach (FloorData file in files)
		{
			// Key "0" is taken by slot index 0 to 2; keys "1" to "7" at random.
			Assert.True(file.GetSectionCount("0") >= 3);
			for (int key = 1; key <= 7; key++)
				Assert.True(file.GetSectionCount(key.ToString()) >= 1);
		}
	}
}
