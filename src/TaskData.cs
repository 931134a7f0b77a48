/*
 * Tracks the current task from a per-language list, going back to the first task after the last
 * one. It turns the task's floor offset into targets counted from the last run's floors, at 2
 * units per floor.
 */
using System;
using UnityEngine;
 
public class FamousBuildingTiShiData
{
	public int lastTarget;  // 上一个目标
	public int currentTarget; // 当前目标
	public int playerPreFloor;  // 玩家当前进入层
	public float segmentDis;   // 当前的 目标层数的 高度差
	public float lastTargetHeight;  // 上一个点的 高度
	
	public FamousBuildingTiShiData()
	{
	}
	
	public void Initialize(int index)
	{
		lastTarget = Game.gameDataManager.lastPlayFloorsNum;
		// 下面的层数。需要玩家获得 如果第一次就是0 + 当前玩家的层数
		currentTarget = ConstantData.taskData[(int)Game.systemLanguage].taskList[index].floor + Game.gameDataManager.lastPlayFloorsNum;
		playerPreFloor = 0;
		// Example: 10 floors in the last run and a task floor of 15 give currentTarget 25,
		// segmentDis 30 and lastTargetHeight 20.
		segmentDis = (currentTarget - lastTarget) * 2.0f;
		lastTargetHeight = (Game.gameDataManager.lastPlayFloorsNum )* 2.0f;
	}
}

public class TaskData
{
	public bool hasTask = false;
	public int currentTaskIndex = -1;
	public bool taskIsCoinType = true;
	public FamousBuildingTiShiData famousBuildingData = new FamousBuildingTiShiData();

	public TaskData()
	{
	}
	
	public void Reset()
	{
		currentTaskIndex = -1;
		taskIsCoinType = true;
		hasTask = false;
	}

	public void SetTask(bool isCoinType)
	{
		// Reset leaves the index at -1, so the first SetTask gives 0. The wrap below must come
		// before Initialize, which indexes the task list with this value.
		currentTaskIndex ++;
		taskIsCoinType = isCoinType;
		
		hasTask = true; //开始了
		
		// 重试时 从第一个开始
		if (currentTaskIndex == ConstantData.taskData [(int)Game.systemLanguage].taskList.Count)
			currentTaskIndex = 0;
		
		
		///某一个任务记录开始了。必须  初始化一些 内容。
		// 这就是一个先后处理。先初始化数据。在触发了
		this.famousBuildingData.Initialize (currentTaskIndex);
		
	}
	
	
}
