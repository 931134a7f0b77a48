/*
 * Feeds a written level file to InfiniteWallManager.ReadFloorData and checks how blocks become
 * sections by key. It also checks the landing floors kept after a flight. FloorDataList reads the
 * manager's private floorDataList by reflection so the parsed files can be inspected.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FloorDataTests : TestHost
{
	public FloorDataTests() : base(true) { }

	private static List<FloorData> FloorDataList(InfiniteWallManager manager)
	{
		FieldInfo field = typeof(InfiniteWallManager).GetField("floorDataList", BindingFlags.Instance | BindingFlags.NonPublic);
		return (List<FloorData>)field.GetValue(manager);
	}

	[Fact]
	public void TheLevelFileIsReadIntoSectionsByKeyWithTheLastFloorFirst()
	{
		// Block headers, as the asserts read them, hold style, key, entry index, exit index and
		// section id. So $B_2_0_2_0_102 lands under key 0 with style 2, after block 100. Lines
		// starting with # are not read as blocks.
		WriteEncoded("FloorData/FloorData1",
			"# a comment line\n" +
			"$B_0_0_1_2_100\n1\t2\t3\n4\t5\t6\n$E\n" +
			"$B_1_1_0_1_101\n7\t8\n$E\n" +
			"$B_2_0_2_0_102\n9;2+A\t-\t\r\n$E\n");
		InfiniteWallManager manager = new GameObject("InfiniteWallManager").AddComponent<InfiniteWallManager>();

		manager.ReadFloorData();

		List<FloorData> files = FloorDataList(manager);
		// File 2 is missing: its empty entry is kept and reading stops there.
		Assert.Equal(2, files.Count);
		Assert.Empty(files[1].Keys);
		FloorData floorData = files[0];
		// Keys are listed in the order they first appear.
		Assert.Equal(new[] { "0", "1" }, new List<string>(floorData.Keys).ToArray());
		Assert.Equal(2, floorData.GetSectionCount("0"));
		Assert.Equal(1, floorData.GetSectionCount("1"));

		WallSection first = floorData.GetSection("0", 0);
		Assert.Equal(100, first.sectionId);
		Assert.Equal(1, first.EntryIndex);
		Assert.Equal(2, first.ExitIndex);
		// Floors are stored with the last file row first. Floor 0 is "4 5 6", so room (0,0) is "4"
		// and room (1,2) is "3".
		Assert.Equal(2, first.GetSectionFloorNum());
		Assert.Equal("4", first.GetRoomStr(0, 0));
		Assert.Equal("3", first.GetRoomStr(1, 2));

		WallSection last = floorData.GetSection("0", 1);
		Assert.Equal(102, last.sectionId);
		Assert.Equal(2, last.Style);
		Assert.Equal(2, last.GetRoomCount(0));
		// The trailing tab and \r leave a room count of 2, so the third cell, holding only \r, is
		// not counted. "-" is kept as a room, and "9;2+A" stays one unsplit string.
		Assert.Equal("9;2+A", last.GetRoomStr(0, 0));
		Assert.Equal(101, floorData.GetSection("1", 0).sectionId);
	}

	[Fact]
	public void AFlightKeepsSixFloorsForLandingAndAResetEmptiesThem()
	{
		Game.gameDataManager = new GameDataManager();
		Game.gameDataManager.lastPlayFloorsNum = 10;
		InfiniteWallManager manager = new GameObject("InfiniteWallManager").AddComponent<InfiniteWallManager>();
		manager.floorCountData = new FloorCount();
		manager.floorCountData.globalFloorCount = 25;

		// Trace: 10 floors played + 30 flown + 2 gives 42 as the start, and the range runs six
		// floors to 48. The 25 generated floors are not part of the sum.
		manager.SetSafeLandFloorCount(30);

		Assert.Equal(42, manager.floorCountData.safeLandStartFloor);
		Assert.Equal(48, manager.floorCountData.safeLandEndFloor);

		// Reset zeroes the floor count and makes the landing range empty, with start equal to end.
		manager.floorCountData.Reset();
		Assert.Equal(0, manager.floorCountData.globalFloorCount);
		Assert.Equal(manager.floorCountData.safeLandStartFloor, manager.floorCountData.safeLandEndFloor);
	}
}
