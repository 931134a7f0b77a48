/*
 * Builds an endlessly climbing wall of floors from section data and keeps the pieces it places in
 * reusable pools. Start reads three encrypted floor-data files into FloorData sets, loads prefabs
 * by name from PrefabNames, and pre-instantiates pooled walls, edge pieces, coins, elevators,
 * spikes and thrown objects. Restart returns the live objects to their pools, then runs
 * InitializeData (which chooses a FloorData set and resets the section-order flags) and
 * InitializeScenes (which picks the first section and pre-builds its floors). From then on, each
 * GenerateOneFloor call builds one floor of the current WallSection through GenerateOneRoom and
 * chains to a new section when the current one runs out. A safe-landing floor range in
 * floorCountData swaps planned rooms for plain walls, and Update arms a timer that lets one item
 * spawn at a section's entry.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// All generation state lives in this instance's fields, and DestroyAllWallEdges reaches the edge
/// pools through Game.infiniteWallManager.
/// </summary>
public class InfiniteWallManager : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is the coin prefab, 1 and 2 the moving elevators, and 3 and 4 the static ones. Index
	/// 6 is the spike object, and room letter F instantiates index 5 directly.
	/// </summary>
	private GameObject[] outthrustPrefabs 	= new GameObject[7];//地板上道具-金币、电梯、抢面刺
	/// <summary>
	/// Exit room index of the section generated last; GenerateOneFloor uses it to line the next
	/// section's entry room up above it.
	/// </summary>
	private int lastSectionExitIndex;
	/// <summary>
	/// Indexed by casting the position to eWallType. A slot stays null when its PrefabNames line
	/// reads "Null", and SetWallQueueMap then gives that type no queue.
	/// </summary>
	private Wall[] wallPrefabs 				= new Wall[60];//楼层墙壁
	/// <summary>
	/// Indexed by eWallEdgeType value. The floor code treats the 15 types as three groups of five
	/// (left, right, bottom, bottom-left, bottom-right), chosen by iWallEdgeIndexOffset 0, 5 or 10.
	/// </summary>
	private WallEdgeController[] wallEdges 	= new WallEdgeController[15];//边缘
	/// <summary>
	/// Entries 0 to 3 fill the ZhuanLouPersonThrow queue, 4 to 8 the MoTianPersonThrow queue and 9
	/// to 11 the MiGongPersonThrow queue.
	/// </summary>
	private GameObject[] personThrowObjs 	= new GameObject[12];//人投掷的物体
	/// <summary>
	/// Entries 0 to 3 fill the MoTianNobodyKaiChuang queue and 4 to 6 the MiGongNobodyKaiChuang
	/// queue.
	/// </summary>
	private GameObject[] nobodyThrowObjs 	= new GameObject[7];//需要开窗，自动释放的物体
	/// <summary>
	/// Indexed by item option 0 to 3 in Property_GenerateSub; GetRocketItem returns entry 1.
	/// </summary>
	private GameObject[] properties 		= new GameObject[4];//道具
	/// <summary>
	/// Indexed by the equipped hat ID when item option 4 is chosen.
	/// </summary>
	private GameObject[] properties_hat 	= new GameObject[6];
	/// <summary>
	/// The section placed before the current one. It is null until InitializeScenes sets it to the
	/// same object as the first current section.
	/// </summary>
	private WallSection preGenerateSection = null;
	/// <summary>
	/// Replaced by a section object from floorDataList in InitializeScenes and GenerateOneFloor, so
	/// offsets written to it land on the shared section data.
	/// </summary>
	private WallSection currentGenerateSection = new WallSection();
	/// <summary>
	/// Room count of the floor being built; GenerateOneRoom compares against it to find the last
	/// room, which gets the right edge.
	/// </summary>
	private int currentGenerateSectionRoomCount;
	/// <summary>
	/// Created in Start. globalFloorCount counts every floor built, and safeLandStartFloor
	/// (inclusive) to safeLandEndFloor (exclusive) marks the safe-landing floors.
	/// </summary>
	public FloorCount floorCountData;
	/*physically*/
	//楼层的宽和高
	private float roomWidth = 3.2f;
	/// <summary>
	/// Vertical step per floor: floor n sits at y = n * 2.
	/// </summary>
	private float roomHeight = 2f;
	//X轴偏移量
	private float xPosOffset = 0;
	/// <summary>
	/// Next floor to build within the current section. When it equals the section's floor count,
	/// GenerateOneFloor moves to a new section.
	/// </summary>
	private int wallSectionFloorIndex = 0;
	/// <summary>
	/// 0, 5 or 10 for the ZhuanLou, MoTian and MiGong styles. It picks the edge-type group and, on
	/// safe-landing floors, the plain wall "0", "20" or "30".
	/// </summary>
	private int iWallEdgeIndexOffset;
	/// <summary>
	/// Keeps the bottom edge row to one placement per section. On a safe-landing floor
	/// GenerateOneFloor can return at section floor 0 without advancing wallSectionFloorIndex,
	/// which would otherwise repeat the row.
	/// </summary>
	private bool bottomGenerated;
	
	/// <summary>
	/// One FloorData per file FloorData1 to FloorData3, in that order, read with the 1-based
	/// whichFloorData.
	/// </summary>
	List<FloorData> floorDataList = new List<FloorData>();
	/// <summary>
	/// 1, 2 or 3, chosen in InitializeData from the lifetime game count.
	/// </summary>
	public int whichFloorData = 1;

	/// <summary>
	/// For each section key, the section indices not yet used in the harder phase. An empty list is
	/// refilled, so every section of a key appears once before any repeats.
	/// </summary>
	private Dictionary<string,List<int>> m_wallSectionIndexListMap = new Dictionary<string, List<int>>();
	/// <summary>
	/// Sixteen slots used in order during the base phase; slot i draws from key "0" when i &lt; 3
	/// and from key (i - 1) / 2 otherwise.
	/// </summary>
	private List<bool> baseWallSectionUseFlagList = new List<bool>();
	/// <summary>
	/// Set when base slot 15 is used; GenerateOneFloor then draws from the harder flags.
	/// </summary>
	private bool baseFloorIsOver = false;
	/// <summary>
	/// Four slots for keys "4" to "7", cleared together after the last one is used, so the keys
	/// cycle 4, 5, 6, 7.
	/// </summary>
	private List<bool> harderWallSectionUseFlagList = new List<bool>();

	/// <summary>
	/// Every section from all three files, searched by sectionId in test mode.
	/// </summary>
	private List<WallSection> allWallSection = new List<WallSection>();
	/// <summary>
	/// When true, GenerateOneFloor ignores the slot lists and takes the first section whose
	/// sectionId matches sectionIDForTest.
	/// </summary>
	private bool testOn;
	private string sectionIDForTest = "0";

	/*logically*/
	/*********************Property*************************/
	private float property_targetSecond = 0f;
	Queue<Vector3> property_positionQueue = new Queue<Vector3>();
	/// <summary>
	/// Turned on by Property_Generate once the timer passes and off by Property_ResetTargetTime;
	/// GenerateOneRoom spawns an item only while it is on.
	/// </summary>
	private bool canGenerateDaoJu = false;
	/*******************************************************/
	
	/*对象池*/
	//key eWallType项Value:method对象数组对于的物体个数
	private Dictionary<eWallType, int>wallNumMap;
	/// <summary>
	/// One queue per wall type whose prefab loaded. GenerateOneRoom dequeues from it when it is
	/// non-empty and instantiates the prefab otherwise.
	/// </summary>
	public Dictionary<eWallType, Queue<Wall>> wallQueueMap;

	private Dictionary<eWallEdgeType,int> wallEdgeNumMap;
	/// <summary>
	/// One queue per edge type, filled by GenerateWallEdgeQueue and refilled by
	/// DestroyAllWallEdges.
	/// </summary>
	public Dictionary<eWallEdgeType,Queue<WallEdgeController>> wallEdgeQueueMap;

	/// <summary>
	/// Forty coins at Start. DestroyAllOutThrust returns active coins here, and GenerateOneRoom
	/// instantiates more when it is empty.
	/// </summary>
	public Queue<GameObject> coinsQueue;
	/// <summary>
	/// Pool sizes at Start: 6 long and 2 short moving elevators, and 4 of each static kind.
	/// </summary>
	public Queue<GameObject> elevator1Queue;
	public Queue<GameObject> elevator2Queue;
	public Queue<GameObject> elevator1StaticQueue;
	public Queue<GameObject> elevator2StaticQueue;

	/// <summary>
	/// Keyed by the throwing wall type; each queue holds that style's thrown-object instances.
	/// </summary>
	public Dictionary<eWallType, Queue<GameObject>> personThrowObjQueueMap;
	public Dictionary<eWallType, Queue<GameObject>> nobodyThrowObjQueueMap;

	/// <summary>
	/// Twenty spike objects at Start; DestroyAllOutThrust returns active ones here.
	/// </summary>
	public Queue<GameObject> qiangMianCiQueue;
	/**********/

	public WallSection CurrentGenerateSection
	{
		get
		{
			// Recreates an empty section if the field was ever nulled, so callers never receive
			// null.
			if(currentGenerateSection == null)
			{
				currentGenerateSection = new WallSection();
			}
			return currentGenerateSection;
		}
	}

	public WallSection PreGenerateSection
	{
		// Null until the first InitializeScenes call.
		get
		{
			return preGenerateSection;
		}
	}

	/// <summary>
	/// The order matters. Prefabs must be loaded before any pool is filled, and each NumMap must
	/// exist before the matching queue setup reads its Count. ReadFloorData fills floorDataList,
	/// which InitializeData indexes later, and Restart must run before the first GenerateOneFloor.
	/// </summary>
	void Start()
    {
        // InitializeScenes calls Reset on this object, so it must exist first.
        floorCountData = new FloorCount();
        floorDataList.Clear();
        this.ReadFloorData();

		this.InitialPrefabs();
		this.SetWallNumMap();
		this.SetWallQueueMap();
		this.GenerateWallQueue();
		this.SetWallEdgeNumMap();
		this.SetWallEdgeQueueMap();
		this.GenerateWallEdgeQueue();
		this.GenerateCoinsQueue();
		this.GenerateElevatorQueue();
		this.GeneratePersonThrowObjQueueMap();
		this.GenerateNobodyThrowObjQueueMap();
		this.GenerateQiangMianCiQueue();
    }
	
	/*对象池的初始化方法*/
	private void InitialPrefabs()
    {
        // PrefabNames is read as one name per line, and each name is loaded from Resources under
        // "Prefabs/".
        TextAsset prefabNameTxt = Resources.Load("TxtData/PrefabNames") as TextAsset;
        if(prefabNameTxt == null)
        {
            Application.Quit();
        }
        Debug.Log(prefabNameTxt.text);
        // Each entry is trimmed of '\r' below, so files with CRLF line endings give the same
        // names.
        string[] prefabNamesSet = prefabNameTxt.text.Split('\n');
        int startIndex = 1;
        // PrefabNames is read in fixed blocks of 60 walls, 15 edges, 12 person throws, 7 nobody
        // throws, 6 hats, 4 properties and 7 outthrusts; line 0 and one line between each block
        // are skipped.
        for(int i = 0;i < 60;i ++)
        {
			string wallPrefabName = prefabNamesSet[startIndex].TrimEnd('\r');
            // A "Null" line leaves that wall slot empty, which keeps the wall type out of
            // wallQueueMap.
            if(wallPrefabName != "Null")
            {
                // The array holds Wall components. Instantiating a component clones its whole
                // GameObject and returns the clone's component.
                wallPrefabs[i] = (Resources.Load("Prefabs/" + wallPrefabName) as GameObject).GetComponent<Wall>();                
            }
            startIndex++;
        }
        startIndex++;
        for(int i = 0;i < 15;i ++)
        {
            wallEdges[i] = (Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject).GetComponent<WallEdgeController>();
            startIndex++;
        }
        startIndex++;
        for(int i = 0;i < 12;i ++)
        {
            personThrowObjs[i] = Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject;
			startIndex++;
        }
		startIndex++;
		for(int i = 0;i < 7;i ++)
		{
			nobodyThrowObjs[i] = Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject;
			startIndex++;
		}
		startIndex++;
        for(int i = 0;i < 6;i ++)
        {
            properties_hat[i] = Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject;
            startIndex++;
        }
		startIndex++;
		for(int i = 0;i < 4;i ++)
		{
			properties[i] = Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject;
			startIndex++;
		}
		startIndex++;
		for(int i = 0;i < 7;i ++)
		{
			outthrustPrefabs[i] = Resources.Load("Prefabs/" + prefabNamesSet[startIndex].TrimEnd('\r')) as GameObject;
			startIndex++;
		}
    }

	//获得火箭背包道具
	public GameObject GetRocketItem()
	{
		// Same slot as item option 1 in Property_GenerateSub.
		return properties[1];
	}

	//获得人扔的
	public GameObject GetPersonThrowObj(int index)
	{
		// Valid indices are 0 to 11.
		return personThrowObjs[index];
	}

	//获得自动释放物的
	public GameObject GetNobodyThrowObj(int index)
	{
		// Valid indices are 0 to 6.
		return nobodyThrowObjs[index];
	}
	
	//生成出口边缘队列的对象池
	private void SetWallEdgeNumMap()
	{
		// Side edges get 25 instances per type, full bottoms 6 and small bottom corners 5. A floor
		// takes one left and one right piece, so long runs draw on these counts.
		wallEdgeNumMap = new Dictionary<eWallEdgeType, int>();
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_ZhuanLouLeft, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_ZhuanLouRight, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MoTianLeft, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MoTianRight, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MiGongLeft, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MiGongRight, 25);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_ZhuanLouBottom, 6);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MoTianBottom, 6);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MiGongBottom, 6);

		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_ZhuanLouLeftBottomSmall, 5);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_ZhuanLouRightBottomSmall, 5);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MoTianLeftBottomSmall, 5);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MoTianRightBottomSmall, 5);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MiGongLeftBottomSmall, 5);
		wallEdgeNumMap.Add(eWallEdgeType.WallEdge_MiGongRightBottomSmall, 5);
	}

	private void SetWallEdgeQueueMap()
	{
		wallEdgeQueueMap = new Dictionary<eWallEdgeType, Queue<WallEdgeController>>();
		// Keys are made by casting 0 to Count - 1 (0 to 14) rather than read from wallEdgeNumMap,
		// so the eWallEdgeType values must run from 0 without gaps for the later lookups to match.
		for(int i = 0;i < wallEdgeNumMap.Count;i ++)
		{
			Queue<WallEdgeController> edgeQueue = new Queue<WallEdgeController>();
			wallEdgeQueueMap.Add((eWallEdgeType)i, edgeQueue);
		}
	}

	//生成目标数量的出口边缘对象
	private void GenerateWallEdgeQueue()
	{
		for(int i = 0;i < wallEdgeNumMap.Count;i ++)
		{
			eWallEdgeType edgeType = (eWallEdgeType)i;
			for(int j = 0;j < wallEdgeNumMap[edgeType];j ++)
			{
				// The prefab index equals the enum value. Each copy is parked at y = -100, queued
				// and hidden until a floor dequeues it.
				WallEdgeController edge = GameObject.Instantiate(wallEdges[i]) as WallEdgeController;
				edge.transform.position = new Vector3(0, -100, 0);
				wallEdgeQueueMap[edgeType].Enqueue(edge);
				edge.gameObject.active = false;
			}
		}
	}
	
	//生成墙壁队列的对象池
	private void SetWallNumMap()
	{
		// Types missing here get no instances at Start, and GenerateOneRoom instantiates them on
		// demand.
		wallNumMap = new Dictionary<eWallType, int>();
		//专楼墙壁设置
		wallNumMap.Add(eWallType.WallType_ZhuanLou1, 35);
		wallNumMap.Add(eWallType.WallType_ZhuanLouJuanLian, 12);
		wallNumMap.Add(eWallType.WallType_MoTianFengShan, 10);
		wallNumMap.Add(eWallType.WallType_ZhuanLouPersonThrow, 15);//熟人开窗
		wallNumMap.Add(eWallType.WallType_ZhuanLouYangTai, 8);
		wallNumMap.Add(eWallType.WallType_ZhuanLouQuanKaiChuang, 15);
		wallNumMap.Add(eWallType.WallType_DaXingXing, 2);
		wallNumMap.Add(eWallType.WallType_ZhuanLouZuoKaiChuang45, 15);
		wallNumMap.Add(eWallType.WallType_ZhuanLouYouKaiChuang45, 15);
		wallNumMap.Add(eWallType.WallType_ZhuanLouZhuanQiang, 20);
		wallNumMap.Add(eWallType.WallType_ZhuanLouZaHuoJian, 15);
		wallNumMap.Add(eWallType.WallType_ZhuanLou2, 8);
		wallNumMap.Add(eWallType.WallType_ZhuanLou3, 6);
		//魔天楼层
		wallNumMap.Add(eWallType.WallType_MoTianPersonThrow, 15);
		wallNumMap.Add(eWallType.WallType_MoTianQuanKaiChuang, 15);
		wallNumMap.Add(eWallType.WallType_MoTianZuoKaiChuang45, 15);
		wallNumMap.Add(eWallType.WallType_MoTianYouKaiChuang45, 15);
		wallNumMap.Add(eWallType.WallType_MoTianZhuanQiang, 20);
		wallNumMap.Add(eWallType.WallType_MoTian1, 35);
		wallNumMap.Add(eWallType.WallType_MoTianZaHuoJian, 15);
		wallNumMap.Add(eWallType.WallType_MoTian2, 8);
		wallNumMap.Add(eWallType.WallType_MoTianNobodyKaiChuang, 10);
		wallNumMap.Add(eWallType.WallType_MoTianYangTai, 10);
		wallNumMap.Add(eWallType.WallType_MoTian3, 6);
		//迷宫楼层
		wallNumMap.Add(eWallType.WallType_MiGongTuShi, 10);
		wallNumMap.Add(eWallType.WallType_MiGong1, 35);
		wallNumMap.Add(eWallType.WallType_MiGong2, 8);
		wallNumMap.Add(eWallType.WallType_MiGongNobodyKaiChuang, 10);
		wallNumMap.Add(eWallType.WallType_MiGongPersonThrow, 10);
		wallNumMap.Add(eWallType.WallType_MiGong3, 6);
		wallNumMap.Add(eWallType.WallType_MiGongShiRen, 2);
		wallNumMap.Add(eWallType.WallType_MiGongXiaZhuiShiSuo, 5);
		wallNumMap.Add(eWallType.WallType_MiGongXiaTuShiSuo, 5);
		wallNumMap.Add(eWallType.WallType_MiGongTuShiStatic, 8);
		wallNumMap.Add(eWallType.WallType_MiGongXiaTuShi, 10);
		wallNumMap.Add(eWallType.WallType_MiGongXiaZhuiShi, 8);
		wallNumMap.Add(eWallType.WallType_MiGongZhongBaiShi, 8);
		wallNumMap.Add(eWallType.WallType_MiGongYangTai, 15);
		wallNumMap.Add(eWallType.WallType_MiGongZhuanQiang, 20);
		wallNumMap.Add(eWallType.WallType_MiGongShiKu, 15);
		wallNumMap.Add(eWallType.WallType_MiGongXiaZhuiShiShortStatic, 8);
		wallNumMap.Add(eWallType.WallType_MiGongXiaZhuiShiLongStatic, 8);
		wallNumMap.Add(eWallType.WallType_MiGongZhongBaiShiMiddleStatic, 8);
		wallNumMap.Add(eWallType.WallType_MiGongXiaTuShiStatic, 8);
	}
	
	//设置墙壁对象池
	private void SetWallQueueMap()
	{
		wallQueueMap = new Dictionary<eWallType, Queue<Wall>>();
		Debug.Log("///////////////////////////////////");

		// A queue exists only where a prefab loaded. A room string naming any other type makes the
		// dictionary lookup in GenerateOneRoom throw, and its catch logs the message.
		for(int i = 0;i < 60;i ++)
		{
			if(wallPrefabs[i] != null)
			{
				Queue<Wall> wallQueue = new Queue<Wall>();
				wallQueueMap.Add((eWallType)i, wallQueue);
			}
		}
		Debug.Log("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");
	}
	
	//生成墙壁物体
	private void GenerateWallQueue()
	{
		// Goes over enum values 0 to 59 and handles only those listed in wallNumMap.
		for(int i = 0;i < 60;i ++)
		{
			eWallType wallType = (eWallType)i;
			if(wallNumMap.ContainsKey(wallType))
			{
				// Each copy is parked at y = -1000.
				for(int j = 0;j < wallNumMap[wallType];j ++)
				{
					Wall wall = GameObject.Instantiate(wallPrefabs[i]) as Wall;
					wall.transform.position = new Vector3(0, -1000, 0);
					//几个初始化为active为true的Wall对象
					if(wall.wallType != eWallType.WallType_DaXingXing)
					{
						// SetActiveRecursively also deactivates every child object.
						wall.gameObject.SetActiveRecursively(false);
					}
				}				
			}
		}		
	}
	
	//初始化金币队列
	private void GenerateCoinsQueue()
	{
		coinsQueue = new Queue<GameObject>();
		for(int i = 0;i < 40;i ++)
		{
			// Every coin is a copy of outthrustPrefabs[0] and starts inactive.
			GameObject coin = GameObject.Instantiate(outthrustPrefabs[0]) as GameObject;
			coinsQueue.Enqueue(coin);
			coin.active = false;
		}
	}
	
	//初始化电梯队列
	private void GenerateElevatorQueue()
	{
		//长电梯初始化
		elevator1Queue = new Queue<GameObject>();
		for(int i = 0;i < 6;i ++)
		{
			GameObject elevator1 = GameObject.Instantiate(outthrustPrefabs[1]) as GameObject;
			elevator1Queue.Enqueue(elevator1);
			elevator1.SetActiveRecursively(false);
		}
		
		//短电梯初始化
		elevator2Queue = new Queue<GameObject>();
		for(int i = 0;i < 2;i ++)
		{
			GameObject elevator2 = GameObject.Instantiate(outthrustPrefabs[2]) as GameObject;
			elevator2Queue.Enqueue(elevator2);
			elevator2.SetActiveRecursively(false);
		}
		
		//长不动电梯初始化
		elevator1StaticQueue = new Queue<GameObject>();
		for(int i = 0;i < 4;i ++)
		{
			GameObject elevator1Static = GameObject.Instantiate(outthrustPrefabs[3]) as GameObject;
			elevator1StaticQueue.Enqueue(elevator1Static);
			elevator1Static.SetActiveRecursively(false);
		}
		
		//短不动电梯初始化
		elevator2StaticQueue = new Queue<GameObject>();
		for(int i = 0;i < 4;i ++)
		{
			GameObject elevator2Static = GameObject.Instantiate(outthrustPrefabs[4]) as GameObject;
			elevator2StaticQueue.Enqueue(elevator2Static);
			elevator2Static.SetActiveRecursively(false);
		}
	}
	
	//初始化人扔物体队列
	private void GeneratePersonThrowObjQueueMap()
	{
		personThrowObjQueueMap = new Dictionary<eWallType, Queue<GameObject>>();
		Queue<GameObject> queue = new Queue<GameObject>();
		personThrowObjQueueMap.Add(eWallType.WallType_ZhuanLouPersonThrow, queue);
		queue = new Queue<GameObject>();
		personThrowObjQueueMap.Add(eWallType.WallType_MoTianPersonThrow, queue);
		queue = new Queue<GameObject>();
		personThrowObjQueueMap.Add(eWallType.WallType_MiGongPersonThrow, queue);
		// Three rounds of prefabs 0 to 3 queue 12 objects, interleaved by prefab, so dequeuing
		// cycles through the four kinds.
		for(int i = 0;i < 3;i ++)
		{
			for(int j = 0;j < 4;j ++)
			{
				GameObject obj = GameObject.Instantiate(personThrowObjs[j]) as GameObject;
				personThrowObjQueueMap[eWallType.WallType_ZhuanLouPersonThrow].Enqueue(obj);
				obj.SetActiveRecursively(false);
			}
		}
		
		// Two rounds of prefabs 4 to 8 give the MoTian queue 10 objects.
		for(int i = 0;i < 2;i ++)
		{
			for(int j = 4;j < 9;j ++)
			{
				GameObject obj = GameObject.Instantiate(personThrowObjs[j]) as GameObject;
				personThrowObjQueueMap[eWallType.WallType_MoTianPersonThrow].Enqueue(obj);
				obj.SetActiveRecursively(false);
			}
		}
		
		// Four rounds of prefabs 9 to 11 give the MiGong queue 12 objects.
		for(int i = 0;i < 4;i ++)
		{
			for(int j = 9;j < 12;j ++)
			{
				GameObject obj = GameObject.Instantiate(personThrowObjs[j]) as GameObject;
				personThrowObjQueueMap[eWallType.WallType_MiGongPersonThrow].Enqueue(obj);
				obj.SetActiveRecursively(false);
			}
		}
	}
	
	//初始化开启后无人的物体
	private void GenerateNobodyThrowObjQueueMap()
	{
		nobodyThrowObjQueueMap = new Dictionary<eWallType, Queue<GameObject>>();
		Queue<GameObject> queue = new Queue<GameObject>();
		nobodyThrowObjQueueMap.Add(eWallType.WallType_MoTianNobodyKaiChuang, queue);
		queue = new Queue<GameObject>();
		nobodyThrowObjQueueMap.Add(eWallType.WallType_MiGongNobodyKaiChuang, queue);
		
		//MoTian
		for(int i = 0;i < 3;i ++)
		{
			for(int j = 0;j < 4;j ++)
			{
				GameObject obj = GameObject.Instantiate(nobodyThrowObjs[j]) as GameObject;
				nobodyThrowObjQueueMap[eWallType.WallType_MoTianNobodyKaiChuang].Enqueue(obj);
				obj.SetActiveRecursively(false);
			}
		}
		
		//MiGong
		for(int i = 0;i < 3;i ++)
		{
			// Three rounds of prefabs 4 to 6 give the MiGong queue 9 objects.
			for(int j = 4;j < 7;j ++)
			{
				GameObject obj = GameObject.Instantiate(nobodyThrowObjs[j]) as GameObject;
				nobodyThrowObjQueueMap[eWallType.WallType_MiGongNobodyKaiChuang].Enqueue(obj);
				obj.SetActiveRecursively(false);
			}
		}
	}
	
	//初始化枪面刺队列
	private void GenerateQiangMianCiQueue()
	{
		qiangMianCiQueue = new Queue<GameObject>();
		for(int i = 0;i < 20;i ++)
		{
			GameObject ci = GameObject.Instantiate(outthrustPrefabs[6]) as GameObject;
			qiangMianCiQueue.Enqueue(ci);
			ci.active = false;
		}
	}

	/// <summary>
	/// Resets section selection for a new run. It needs floorDataList filled by ReadFloorData and
	/// Game.player set.
	/// </summary>
	public void InitializeData()
	{
		property_positionQueue.Enqueue(Game.player.transform.position);

        baseWallSectionUseFlagList.Clear();
        harderWallSectionUseFlagList.Clear();
        // Slots 0 to 2 start as used, so outside the tutorial the base phase begins at slot 3.
        for (int i = 0; i < 16; ++i)
        {
            if (i < 3)
            {
                baseWallSectionUseFlagList.Add(true);
            }
            else
            {
                baseWallSectionUseFlagList.Add(false);
            }
        }

        // The tutorial clears all 16 slots, so slots 0 to 2 play sections 0, 1 and 2 of key "0" in
        // order.
        if (Game.gameDataManager.gameData.settingsData.showTutorial)
        {
            this.SetTutorialFlag();
        }

        // One slot for each harder key, "4" to "7".
        for (int i = 0; i < 4; ++i)
        {
            harderWallSectionUseFlagList.Add(false);
        }
        
        int totalGameCount = Game.gameDataManager.gameData.lifeTimeData.totalGameCounts;

        // Set 1 up to 80 games. From 81 to 150, Range(0, 10) returns 0 to 9, so values 0 to 7 give
        // set 1 (80%) and 8 or 9 give set 2 (20%). Above 150 the split is 60% set 1, 20% set 2 and
        // 20% set 3.
        if (totalGameCount <= 80)
        {
            whichFloorData = 1;
        }
        else if (totalGameCount > 80 && totalGameCount <= 150)
        {
            int randomInt = UnityEngine.Random.Range(0, 10);
            if (randomInt < 8)
            {
                whichFloorData = 1;
            }
            else
            {
                whichFloorData = 2;
            }
        }
        else
        {
            int randomInt = UnityEngine.Random.Range(0, 10);
            if (randomInt < 6)
            {
                whichFloorData = 1;
            }
            else if (randomInt == 6 || randomInt == 7)
            {
                whichFloorData = 2;
            }
            else
            {
                whichFloorData = 3;
            }
        }
        
        // For every key in the chosen set, the list is rebuilt as 0 to count - 1. A key with 3
        // sections gets [0, 1, 2].
        foreach (string key in floorDataList[whichFloorData - 1].Keys)
        {
            if (!m_wallSectionIndexListMap.ContainsKey(key))
            {
                List<int> sectionIndexList = new List<int>();
                m_wallSectionIndexListMap.Add(key, sectionIndexList);
            }

            m_wallSectionIndexListMap[key].Clear();
            for (int j = 0; j < floorDataList[whichFloorData - 1].GetSectionCount(key); ++j)
            {
                m_wallSectionIndexListMap[key].Add(j);
            }
        }
	}

	/// <summary>
	/// Pooled objects go back first. InitializeData must come before InitializeScenes, which reads
	/// whichFloorData and the base slots, and the item timer is restarted last.
	/// </summary>
	public void Restart()
	{
		this.DestroyAllWalls();
		this.DestroyAllOutThrust();
		this.DestroyAllWallEdges();

        this.InitializeData();
        this.InitializeScenes();
		this.Property_ResetTargetTime();	
		
	}

    /// <summary>
    /// With every slot unused, the base phase starts at slot 0, which InitializeScenes then marks
    /// as used.
    /// </summary>
    public void SetTutorialFlag()
    {
        /*可见第一个传送站的出口应该是在教学模式·时间大厅，其他的传送站都要随机*/
        baseWallSectionUseFlagList.Clear();
        for (int i = 0; i < 16; ++i)
        {
            baseWallSectionUseFlagList.Add(false);
        }
    }
	
	/// <summary>
	/// Resets placement state and puts the first section at the origin. It then pre-builds floors
	/// through GenerateOneFloor, which uses floorCountData, so floorCountData.Reset runs first.
	/// </summary>
	private void InitializeScenes()
	{
        baseFloorIsOver = false; 
        xPosOffset = 0;
        wallSectionFloorIndex = 0;
		this.iWallEdgeIndexOffset = 0;

        if (Game.gameDataManager.gameData.settingsData.showTutorial)
        {
            // The tutorial starts with section 0 of key "0" and marks slot 0 as used.
            baseWallSectionUseFlagList[0] = true;
            preGenerateSection = currentGenerateSection = floorDataList[whichFloorData - 1].GetSection("0", 0);        
        }
        else
        {
            // Slot 4 would draw key (4 - 1) / 2 = 1, and the start section already comes from key
            // "1", so that slot is marked used.
            baseWallSectionUseFlagList[4] = true;

            int key_Int_1 = UnityEngine.Random.Range(0, floorDataList[whichFloorData - 1].GetSectionCount("1"));
            preGenerateSection = currentGenerateSection = floorDataList[whichFloorData - 1].GetSection("1", key_Int_1);
        }

		// Written onto the shared section object in floorDataList.
		currentGenerateSection.xOffset = 0;
		currentGenerateSection.yOffset = 0;

		floorCountData.Reset();
		// GenerateOneFloor uses this to align the next section.
		lastSectionExitIndex = currentGenerateSection.ExitIndex;
		// Same style-to-offset mapping as in GenerateOneFloor: 0, 5 or 10.
		switch(currentGenerateSection.Style)
		{
		case WallSectionStyle.ZhuanLouStyle:
			this.iWallEdgeIndexOffset = 0;
			break;
		case WallSectionStyle.MoTianStyle:
			this.iWallEdgeIndexOffset = 5;
			break;		
		case WallSectionStyle.MiGongStyle:
			this.iWallEdgeIndexOffset = 10;
			break;
		}
		//预生成片段楼层数减8层
		for(int i = 0;i < currentGenerateSection.GetSectionFloorNum() - 8;i ++)
		{
			// A 20-floor section gets 12 floors built here. With 8 or fewer floors the loop does
			// not run.
			this.GenerateOneFloor();
		}
	}

	
	//播放结束动画时激活，清空场景的墙壁
	public void DestroyAllObjects()
	{
		this.DestroyAllWalls();
		this.DestroyAllOutThrust();
		this.DestroyAllWallEdges();
	}
	
	/// <summary>
	/// FindGameObjectsWithTag returns active objects only, so pooled hidden walls are left alone.
	/// </summary>
	private void DestroyAllWalls()
	{
		// Each wall resets itself through SetDefaultState.
		GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
		for(int i = 0;i < walls.Length;i ++)
		{
			Wall wall = (Wall)walls[i].GetComponent("Wall");
			wall.SetDefaultState();
		}
	}
	
	//销毁场景中的物体
	private void DestroyAllOutThrust()
	{
		//销毁金币，放回对象池
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		// Only active coins are found, so a coin already in the pool is not queued twice.
		for(int i = 0;i < coins.Length;i ++)
		{
			Coin coin = coins[i].GetComponent("Coin") as Coin;
			coin.ResetState();
			coinsQueue.Enqueue(coins[i]);
			coins[i].active = false;
		}
		
		//销毁电梯，放回对象池
		GameObject[] elevators = GameObject.FindGameObjectsWithTag("Elevator");
		// Each elevator handles its own return through RecycleElevator.
		for(int i = 0;i < elevators.Length;i ++)
		{
			ElevatorControler elevator = elevators[i].GetComponent("ElevatorControler") as ElevatorControler;
			elevator.RecycleElevator();
		}
		
		//销毁可运动物体道具
		GameObject[] others = GameObject.FindGameObjectsWithTag("OutThrust");
		// Objects tagged OutThrust are destroyed outright rather than pooled.
		for(int i = 0;i < others.Length;i ++)
		{
			GameObject.DestroyImmediate(others[i]);
		}
		
		//销毁枪面刺道具
		GameObject[] cis = GameObject.FindGameObjectsWithTag("Ci");
		// Spikes are hidden and queued again.
		for(int i = 0;i < cis.Length;i ++)
		{
			cis[i].active = false;
			qiangMianCiQueue.Enqueue(cis[i]);
		}
	}
	
	//销毁出口边缘物体
	private void DestroyAllWallEdges()
	{
		GameObject[] edges = GameObject.FindGameObjectsWithTag("WallEdge");
		for(int i = 0;i < edges.Length;i ++)
		{
			// Each edge goes back to the queue of its own edgeType.
			WallEdgeController edge = edges[i].GetComponent<WallEdgeController>();
			Game.infiniteWallManager.wallEdgeQueueMap[edge.edgeType].Enqueue(edge);
			edge.gameObject.active = false;
		}
	}

	/// <summary>
	/// The item timer runs only when the tutorial setting is off. Once Property_ResetTargetTime
	/// clears the flag, no items appear during the tutorial.
	/// </summary>
	void Update()
    {
        if(!Game.gameDataManager.gameData.settingsData.showTutorial)
        {
            this.Property_Generate();
        }        
	}

    /// <summary>
    /// Parses FloorData1 to FloorData3 into floorDataList and allWallSection. A "$B" line opens a
    /// section and each later non-comment line adds one floor of tab-separated room strings. A "$E"
    /// line stores the section under its key.
    /// </summary>
    public void ReadFloorData()
    {
        //循环读取三个文件
        for (int i = 1; i <= 3; i++)
        {
            // If a file is missing the method returns, so later files are not read. The empty
            // FloorData for the missing file is already in the list.
            string path = "FloorData/FloorData" + i;
            FloorData floorData = new FloorData();
            floorDataList.Add(floorData);
            TextAsset txt = Resources.Load(path) as TextAsset;
            if (txt == null)
            {
                return;
            }
            // The resource text is run through XmlSaver.Decrypt before it is split into lines.
            string[] floorLines = XmlSaver.Decrypt(txt.text).Split('\n');
            WallSection wallSection = null;
            string wallSectionDataType = string.Empty;
            //每次读取每行的数据，解析
            for(int j = 0;j < floorLines.Length;j ++)
            {
                // Trailing '\r' and '\t' are trimmed before splitting on tabs, so a line ending in
                // a tab adds no empty room. Blank lines are skipped.
                string[] tabString = floorLines[j].TrimEnd('\r','\t').Split('\t');
                if (tabString[0].Length == 0)
                {
                    continue;
                }
                if (tabString[0][0] == '#')//注释
                {
                    continue;
                }
                else if (tabString[0][0] == '$')//此段墙壁的声明
                {
                    // Header fields split on '_': [1] style, [2] section key, [3] entry room, [4]
                    // exit room, [5] id. "$B_2_5_1_3_40" gives style 2, key "5", entry 1, exit 3
                    // and id 40.
                    if (tabString[0][1] == 'B')//段落开始
                    {
                        wallSection = new WallSection();
                        string[] wallDates = tabString[0].Split('_');
                        wallSection.Style = Convert.ToInt32(wallDates[1]);
                        wallSectionDataType = wallDates[2];
                        wallSection.EntryIndex = Convert.ToInt32(wallDates[3]);
                        wallSection.ExitIndex = Convert.ToInt32(wallDates[4]);
                        wallSection.sectionId = Convert.ToInt32(wallDates[5]);
                    }
                    else if (tabString[0][1] == 'E')//段落结束
                    {
                        // The section is stored under the key from the latest header. Other
                        // characters after '$' are ignored.
                        floorData.AddSection(wallSectionDataType, wallSection);
                        allWallSection.Add(wallSection);
                    }
                }
                else
                {

                    // Each tab field becomes one room string. A header must come first, because
                    // floors are added to the section it opened.
                    List<TabField> tempWallList = new List<TabField>();
                    for (int k = 0; k < tabString.Length; ++k)
                    {
                        TabField tabField = new TabField();
                        tabField.fieldText = tabString[k];
                        tempWallList.Add(tabField);
                    }
                    wallSection.AddOneFloor(tempWallList);
                }
            }
        }
    }

	//生成一层
	public void GenerateOneFloor()
	{
		// The finished section becomes the previous one, and the new one is linked to it as
		// nextSection.
		if(wallSectionFloorIndex == currentGenerateSection.GetSectionFloorNum())
		{
			//reset我们需要生成下一个片段
			preGenerateSection = currentGenerateSection;	
			//拿到下一个片段
            if (!testOn)
            {
                if (!baseFloorIsOver)
                {
                    // Takes the first unused base slot and marks it used.
                    for (int i = 0; i < baseWallSectionUseFlagList.Count; ++ i)
                    {
                        if (!baseWallSectionUseFlagList[i])
                        {
                            baseWallSectionUseFlagList[i] = true;

                            int key_Int = 0;
                            // Slots 0 to 2 take section i of key "0" directly, in order.
                            if (i < 3)
                            {
                                key_Int = 0;
                            }
                            else
                            {
                                // Slot 3 gives key 1, slots 5 and 6 give key 2, and slots 13 and
                                // 14 give key 6. Slot 15 gives key 7.
                                key_Int = (i - 1) / 2;
                            }
                            if (key_Int == 0)
                            {
                                currentGenerateSection = floorDataList[whichFloorData - 1].GetSection(key_Int.ToString(), i);
                            }
                            else
                            {
                                // For keys above 0, the section within the key is picked at random
                                // and may repeat.
                                int key_Int_1 = UnityEngine.Random.Range(0, floorDataList[whichFloorData - 1].GetSectionCount(key_Int.ToString()));
                                currentGenerateSection = floorDataList[whichFloorData - 1].GetSection(key_Int.ToString(), key_Int_1);
                            }

                            // Using slot 15 ends the base phase.
                            if (i == baseWallSectionUseFlagList.Count - 1)
                            {
                                baseFloorIsOver = true;
                            }
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < harderWallSectionUseFlagList.Count; ++ i)
                    {
                        if (!harderWallSectionUseFlagList[i])
                        {
                            harderWallSectionUseFlagList[i] = true;

                            int key_Int = i + 4;

                            // A random remaining index is picked and removed. When the list
                            // empties it is refilled, so a key's sections all play once before any
                            // repeats.
                            int key_index = UnityEngine.Random.Range(0, m_wallSectionIndexListMap[key_Int.ToString()].Count);
                            currentGenerateSection = floorDataList[whichFloorData - 1].GetSection(key_Int.ToString(), m_wallSectionIndexListMap[key_Int.ToString()][key_index]);
                            m_wallSectionIndexListMap[key_Int.ToString()].RemoveAt(key_index);

                            if (m_wallSectionIndexListMap[key_Int.ToString()].Count == 0)
                            {
                                for (int j = 0; j < floorDataList[whichFloorData - 1].GetSectionCount(key_Int.ToString()); ++j)
                                {
                                    m_wallSectionIndexListMap[key_Int.ToString()].Add(j);
                                }
                            }

                            // After key "7" all four slots clear, so the cycle starts again at key
                            // "4".
                            if (i == harderWallSectionUseFlagList.Count - 1)
                            {
                                for (int j = 0; j < harderWallSectionUseFlagList.Count; ++j)
                                {
                                    harderWallSectionUseFlagList[j] = false;
                                }
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // Takes the first section in file order whose sectionId matches. If none matches,
                // the current section stays selected.
                for (int i = 0; i < allWallSection.Count; ++i)
                {
                    if (allWallSection[i].sectionId.ToString() == sectionIDForTest)
                    {
                        currentGenerateSection = allWallSection[i];
                        break;
                    }
                }
            }
			wallSectionFloorIndex = 0;
			bottomGenerated = false;
			// With previous exit 3 and new entry 1, the offset grows by (3 - 1) * 3.2 = 6.4. The
			// new entry room then sits above the old exit room, since rooms are placed at
			// xPosOffset + room * 3.2.
			xPosOffset = (lastSectionExitIndex - currentGenerateSection.EntryIndex) * roomWidth + xPosOffset;
			currentGenerateSection.xOffset = xPosOffset;
			// The section's base height is the floor about to be built: floor 30 gives y = 60.
			currentGenerateSection.yOffset = floorCountData.globalFloorCount * roomHeight;
			
			//设置当前层和下一层的偏移量
			lastSectionExitIndex = currentGenerateSection.ExitIndex;
			//将当前片段设置为上一个片段的下一个片段
			preGenerateSection.nextSection = currentGenerateSection;
			// Same style-to-offset mapping as in InitializeScenes.
			switch(currentGenerateSection.Style)
			{
			case WallSectionStyle.ZhuanLouStyle:
				this.iWallEdgeIndexOffset = 0;
				break;
			case WallSectionStyle.MoTianStyle:
				this.iWallEdgeIndexOffset = 5;
				break;		
			case WallSectionStyle.MiGongStyle:
				this.iWallEdgeIndexOffset = 10;
				break;
			}
		}

        // Runs once at the first floor of each section and lays bottom pieces where the new floor
        // 0 overhangs the previous section's top floor.
        if (wallSectionFloorIndex == 0 && preGenerateSection != null && !bottomGenerated)
        {
			bottomGenerated = true;
            // Holds the room count of the previous section's top floor.
            int preSectionExitIndex = preGenerateSection.GetRoomCount(preGenerateSection.GetSectionFloorNum() - 1);
			bool leftEdgeGenerated = true;
            // Covers columns left of where the previous exit lined up. With entry 3 and previous
            // exit 1, two bottom pieces go at columns 0 and 1, and one type-3 piece goes left of
            // column 0. Zero or less places nothing.
            for(int j = 0; j < currentGenerateSection.EntryIndex - preGenerateSection.ExitIndex; j++)
            {
				//只会执行第一次，生成最左边缘，用类型3
				if(leftEdgeGenerated)
				{
					leftEdgeGenerated = false;
					WallEdgeController leftEdge = wallEdgeQueueMap[(eWallEdgeType)(3 + iWallEdgeIndexOffset)].Dequeue();
					leftEdge.gameObject.active = true;
                    leftEdge.transform.position = new Vector3(xPosOffset - roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
				}
				WallEdgeController bottomEdge = wallEdgeQueueMap[(eWallEdgeType)(2 + iWallEdgeIndexOffset)].Dequeue();
				bottomEdge.gameObject.active = true;
                bottomEdge.transform.position = new Vector3(xPosOffset + j * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
            }

            // Covers columns right of the previous top floor. With entry 1, a previous top floor
            // of 4 rooms and previous exit 1, k starts at 4. If floor 0 has 6 rooms, bottoms go at
            // 4 and 5 and a type-4 piece at column 6.
            for (int k = currentGenerateSection.EntryIndex + (preSectionExitIndex - preGenerateSection.ExitIndex); k < currentGenerateSection.GetRoomCount(0); k++)
            {
                string roomString = currentGenerateSection.GetRoomStr(0, k);
				WallEdgeController edge = wallEdgeQueueMap[(eWallEdgeType)(2 + iWallEdgeIndexOffset)].Dequeue();
				edge.gameObject.active = true;
                edge.transform.position = new Vector3(xPosOffset + k * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
				//当生成最后一个边缘时，也需要生成右边缘4
				if(k == currentGenerateSection.GetRoomCount(0)-1)
				{
					WallEdgeController rightEdge = wallEdgeQueueMap[(eWallEdgeType)(4 + iWallEdgeIndexOffset)].Dequeue();
					rightEdge.gameObject.active = true;
                	rightEdge.transform.position = new Vector3(xPosOffset + (k + 1) * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
				}
            }
        }

        // Must be set before GenerateOneRoom, which reads it to spot the last room.
        currentGenerateSectionRoomCount = currentGenerateSection.GetRoomCount(wallSectionFloorIndex);

        // Outside the safe-landing range the section's own room strings are built and the section
        // advances one floor.
        if (floorCountData.globalFloorCount < floorCountData.safeLandStartFloor || floorCountData.globalFloorCount >= floorCountData.safeLandEndFloor)
        {
            //开始生成房间
            for (int i = 0; i < currentGenerateSectionRoomCount; i++)
            {
                this.GenerateOneRoom(i, currentGenerateSection.GetRoomStr(wallSectionFloorIndex, i));
            }

            //不论这个片段中的每个部分是什么，只要生成完毕了就需要更新当前片段的生成部分，以及整个游戏生成的现在处于的楼层位置
            wallSectionFloorIndex += 1;
        }
        else if (floorCountData.globalFloorCount >= floorCountData.safeLandStartFloor && floorCountData.globalFloorCount < floorCountData.safeLandEndFloor)
        {
            // A "-1" room on this floor moves the whole range up one floor and builds nothing.
            // With a range of 40 to 46 and such a room at floor 40, the range becomes 41 to 47 and
            // the next call builds floor 40 normally.
            for (int i = 0; i < currentGenerateSectionRoomCount; i++)
            {
                string roomStr = currentGenerateSection.GetRoomStr(wallSectionFloorIndex, i);
                if (roomStr.Contains("-1"))
                {
                    this.SafeLandFloorCountAddOne();
                    return;
                }
            }

            // Every room becomes the style's plain wall. wallSectionFloorIndex does not advance,
            // so these floors are inserted and the section resumes above them.
            for (int i = 0; i < currentGenerateSectionRoomCount; ++i)
            {
                if (iWallEdgeIndexOffset == 0)
                {
                    this.GenerateOneRoom(i, "0");
                }
                else if (iWallEdgeIndexOffset == 5)
                {
                    this.GenerateOneRoom(i, "20");
                }
                else if (iWallEdgeIndexOffset == 10)
                {
                    this.GenerateOneRoom(i, "30");
                }
            }

            // Marks a section that had safe floors inserted after its first floor.
            if (wallSectionFloorIndex != 0)
            {
                currentGenerateSection.isCutted = true;
            }

            // At the first floor each inserted floor raises the section's base by one roomHeight
            // (2), keeping yOffset on its first real floor.
            if (wallSectionFloorIndex == 0)
            {
                currentGenerateSection.yOffset += 2f;
            }
        }

		// Counts safe and normal floors alike, but not the early return above.
		floorCountData.globalFloorCount++;
    }
	//生成一个房间中的物体
	private void GenerateOneRoom(int whichRoom, string wallStr)
    {
        // Any exception, such as an unknown wall type, an unparsable index or a Dequeue on an
        // empty edge queue, is logged by the catch and ends this room's build.
        try
        {
            if (whichRoom == 0)
            {
                //这里判断一下是否需要生成边缘
                //生成左边缘
				if(wallEdgeQueueMap.Count >0)
				{
					// Edge type 0 plus the style offset goes one room width left of room 0.
					WallEdgeController leftEdge = wallEdgeQueueMap[(eWallEdgeType)(0 + iWallEdgeIndexOffset)].Dequeue();
					leftEdge.gameObject.active = true;
                    leftEdge.transform.position = new Vector3(xPosOffset - roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
				}
                
            }
            else if (whichRoom == currentGenerateSectionRoomCount - 1)
            {
				if(wallEdgeQueueMap.Count > 0)
				{
                	//生成右边缘
					WallEdgeController rightEdge = wallEdgeQueueMap[(eWallEdgeType)(1 + iWallEdgeIndexOffset)].Dequeue();
					rightEdge.gameObject.active = true;
                	// Goes at column currentGenerateSectionRoomCount, just right of the last room.
                	rightEdge.transform.position = new Vector3(xPosOffset + currentGenerateSectionRoomCount * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
				}
            }

            //生成墙体
			
			//安全着陆区域
            if (floorCountData.globalFloorCount >= floorCountData.safeLandStartFloor && floorCountData.globalFloorCount < floorCountData.safeLandEndFloor)
            {
				// Safe-landing walls are always new instances, with the index taken from the whole
				// string ("0", "20" or "30"). They skip items.
				Wall wall = (Wall)GameObject.Instantiate(wallPrefabs[Convert.ToInt32(wallStr)]);
				Game.activeQueue.AddObj(wall.gameObject);
                wall.parentSection = currentGenerateSection;
                wall.transform.position = new Vector3(xPosOffset + whichRoom * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
                return;
            }
            //非安全着陆区域
            Vector3 personThrowObjPos = new Vector3(xPosOffset + whichRoom * roomWidth, floorCountData.globalFloorCount * roomHeight, 0);
            // Room strings follow the form "wall[;floors]" or "wall+X[;floors]": ";" sets
            // floorNumAbovePlayer on throwing walls, and the letter after "+" picks a floor object,
            // A being 0.
            if (!wallStr.Contains("+"))
            {
                // Strings containing "-" place no wall. They still reach the item check below.
                if (!wallStr.Contains("-"))//将普通楼层数据类型进行处理
                {
                    Wall wall = null;
                    // "12;3" gives wall type 12 and, below, floorNumAbovePlayer 3 for whichever
                    // throw controller the wall carries.
                    int index = Convert.ToInt32(wallStr.Split(';')[0]);
                    //根据面向的楼层类型生成相应的楼层板块
					if(wallQueueMap[(eWallType)index].Count > 0)
					{
						wall = wallQueueMap[(eWallType)index].Dequeue();
						// Pooled walls are registered with Game.activeQueue; new instances are
						// not.
						Game.activeQueue.AddObj(wall.gameObject);
					}
					else
					{
						wall = GameObject.Instantiate(wallPrefabs[index]) as Wall;
					}
                    wall.parentSection = currentGenerateSection;
                    wall.transform.position = personThrowObjPos;
					//当墙壁的编号有";"符号时，表示需要生成投掷物
					if(wallStr.Contains(";"))
					{
						string[] strs = wallStr.Split(';');
						int floorNumAbovePlayer = Convert.ToInt32(strs[1]);
						PersonThrowController personThrowController = wall.GetComponent<PersonThrowController>();
						
						if(personThrowController != null)
						{
							personThrowController.floorNumAbovePlayer = floorNumAbovePlayer;
						}

						NoBodyKaiChuangAnimationController noBodyKaiChuangController = wall.GetComponent<NoBodyKaiChuangAnimationController>();
						
						if(noBodyKaiChuangController != null)
						{
							noBodyKaiChuangController.floorNumAbovePlayer = floorNumAbovePlayer;
						}
					}
                }
            }
            else if (wallStr.Contains("+"))
			{
				string[] strs = wallStr.Split('+');
				//在生成楼层板块的情况下，同时还要需要生成物体
				if(!wallStr.Contains("-"))//将普通楼层数据类型进行处理
				{
					Wall wall = null;
					// Only the part before '+' is the wall index, so "5+D;2" gives wall 5, letter
					// D and floor count 2.
					int index = Convert.ToInt32(strs[0]);
					//根据面向的楼层类型生成相应的楼层板块
					if(wallQueueMap[(eWallType)index].Count > 0)
					{
						wall = wallQueueMap[(eWallType)index].Dequeue();
						Game.activeQueue.AddObj(wall.gameObject);
					}
					else
					{
						wall = GameObject.Instantiate(wallPrefabs[index]) as Wall;
					}
                    wall.parentSection = currentGenerateSection;
                    wall.transform.position = personThrowObjPos;
					//当墙壁的编号有";"符号时，表示需要生成人投掷物，保证生成人投掷物和墙壁的坐标是一致的
					if(wallStr.Contains(";"))
					{
						string[] strs2 = wallStr.Split(';');
						int floorNumAbovePlayer = Convert.ToInt32(strs2[1]);
						PersonThrowController personThrowController = wall.GetComponent<PersonThrowController>();
						
						if(personThrowController != null)
						{
							personThrowController.floorNumAbovePlayer = floorNumAbovePlayer;
						}

						NoBodyKaiChuangAnimationController noBodyKaiChuangController = wall.GetComponent<NoBodyKaiChuangAnimationController>();
						
						if(noBodyKaiChuangController != null)
						{
							noBodyKaiChuangController.floorNumAbovePlayer = floorNumAbovePlayer;
						}
					}
				}
				
				
				//生成相应的物体
				int outthrustIndex = strs[1][0] - 'A';
				// The letters A to C all place two coins, one at 1 and one at roomHeight above the
				// floor, from the coin pool or, when it is empty, new from the coin prefab.
				if(outthrustIndex < 3)//金币
				{
					GameObject coin = null;
					if(coinsQueue.Count > 0)
					{
						coin = coinsQueue.Dequeue();
						coin.active = true;
					}
					else
					{
						coin = GameObject.Instantiate(outthrustPrefabs[0]) as GameObject;
					}
					coin.transform.position = new Vector3(personThrowObjPos.x,personThrowObjPos.y + roomHeight,-0.5f);
					
					if(coinsQueue.Count > 0)
					{
						coin = coinsQueue.Dequeue();
						coin.active = true;
					}
					else
					{
						coin = GameObject.Instantiate(outthrustPrefabs[0]) as GameObject;
					} 
					coin.transform.position = new Vector3(personThrowObjPos.x,personThrowObjPos.y + 1f,-0.5f);
				}
				else if(strs[1][0] == 'D')//长电梯
				{
					GameObject elevator1 = null;
					// The elevator sits at z = -0.75, in front of the wall.
					if(elevator1Queue.Count > 0)
					{
						elevator1 = elevator1Queue.Dequeue();
						Game.activeQueue.AddObj(elevator1);
					}
					else
					{
						elevator1 = GameObject.Instantiate(outthrustPrefabs[1]) as GameObject;
					}
					
					elevator1.transform.position = new Vector3(personThrowObjPos.x,personThrowObjPos.y,-0.75f);
				}
				else if(strs[1][0] == 'E')//短电梯
				{
					GameObject elevator2 = null;
					if(elevator2Queue.Count > 0)
					{
						elevator2 = elevator2Queue.Dequeue();
						Game.activeQueue.AddObj(elevator2);
					}
					else
					{
						elevator2 = GameObject.Instantiate(outthrustPrefabs[2]) as GameObject;
					}
					
					// 1.6 is half of roomWidth, so the short elevator sits half a room to the
					// right.
					elevator2.transform.position = new Vector3(personThrowObjPos.x + 1.6f, personThrowObjPos.y, -0.75f);		
				}
				else if(strs[1][0] == 'F')
				{
					// Objects for letter F are never pooled; each one is a new instance.
					GameObject hx = GameObject.Instantiate(outthrustPrefabs[outthrustIndex]) as GameObject;
					hx.transform.position = new Vector3(personThrowObjPos.x ,personThrowObjPos.y , 0f);
				}
				else if(strs[1][0] == 'G')//枪面刺
				{
					GameObject ci = null;
					if(qiangMianCiQueue.Count > 0)
					{
						ci = qiangMianCiQueue.Dequeue();
						ci.active = true;
					}
					else
					{
						// The fallback clones outthrustPrefabs[6], the same prefab as the pool.
						ci = GameObject.Instantiate(outthrustPrefabs[outthrustIndex]) as GameObject;
					}
					ci.transform.position = new Vector3(personThrowObjPos.x,personThrowObjPos.y , 0f);
				}
				else if(strs[1][0] == 'H')//长不动电梯
				{
					GameObject elevator1 = null;
					if(elevator1StaticQueue.Count > 0)
					{
						elevator1 = elevator1StaticQueue.Dequeue();
						Game.activeQueue.AddObj(elevator1);
					}
					else
					{
						elevator1 = GameObject.Instantiate(outthrustPrefabs[3]) as GameObject;
					}
					elevator1.transform.position = new Vector3(personThrowObjPos.x,personThrowObjPos.y,-0.75f);
				}
				else if(strs[1][0] == 'I')//短不动电梯
				{
					GameObject elevator2 = null;
					if(elevator2StaticQueue.Count > 0)
					{
						elevator2 = elevator2StaticQueue.Dequeue();
						Game.activeQueue.AddObj(elevator2);
					}
					else
					{
						elevator2 = GameObject.Instantiate(outthrustPrefabs[4]) as GameObject;
					}
					// Offset half a room to the right, like the moving short elevator.
					elevator2.transform.position = new Vector3(personThrowObjPos.x+1.6f,personThrowObjPos.y,-0.75f);
				}
			}
			
			//生成道具
			if(canGenerateDaoJu)
			{
				// 道具生成
				if(wallSectionFloorIndex == 0 && whichRoom == currentGenerateSection.EntryIndex - 1)
				{
					Debug.Log("Property_GenerateSub");
					this.Property_GenerateSub(personThrowObjPos);
				}
			}
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
	
	
	// 道具生成的核心方法，在已经得到道具生成坐标的情况下进行
	private void Property_GenerateSub(Vector3 daoJuPos)
	{
		// With every level at 1 or more and both rolls passing, the list is [0, 1, 2, 2, 4, 4, 3,
		// 5, 5]: 9 entries, with nothing chosen 2 times in 9.
		List<int> daoJuOptionList = new List<int>();
		
		// 0 大金币
		if(Game.gameDataManager.gameData.daoJuItemLevel.daJinBiLevel >= 1)
		{
			daoJuOptionList.Add (0);
		}
		// 1 火箭背包
		if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel >= 1 && UnityEngine.Random.Range(0,0.99f) < 0.65f)
		{
			daoJuOptionList.Add (1);
		}
		// 2 磁铁
		if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel >= 1)
		{
			daoJuOptionList.Add (2);
			// A second magnet entry is added about 51% of the time (0.5 / 0.99).
			if(UnityEngine.Random.Range(0,0.99f) < 0.5f)
			{
				daoJuOptionList.Add (2);
			}
		}
		// 4 帽子
		if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel >= 1)
		{
			daoJuOptionList.Add (4);
			daoJuOptionList.Add (4);
		}
		// 3 问号
		daoJuOptionList.Add (3);
		// 5 什么都没有
		daoJuOptionList.Add(5);
		daoJuOptionList.Add(5);
		
		// Reseeding with the whole-second time makes two draws in the same second pick the same
		// index from equal lists. It also resets the shared Random sequence.
		UnityEngine.Random.seed = Mathf.FloorToInt(Time.time);
		int selectedDaojuIndex = UnityEngine.Random.Range(0,daoJuOptionList.Count);
		print("DDDDDDDDDD: " + selectedDaojuIndex);
		// Drawing "nothing" returns without restarting the timer.
		if(daoJuOptionList[selectedDaojuIndex] == 5)
		{
			return;
		}
		
		// 如果生成的是任务，但是又有任务了，则不生成此任务道具
		if(daoJuOptionList[selectedDaojuIndex] == 3 && Game.uiController.taskData.hasTask)
		{
			return;
		}
		
		// 4 帽子|| 3 问号|| 2 磁铁|| 1 火箭背包 || 0 大金币
		GameObject daoJu = null;
		if(daoJuOptionList[selectedDaojuIndex] == 0||daoJuOptionList[selectedDaojuIndex] == 1||daoJuOptionList[selectedDaojuIndex] == 2||daoJuOptionList[selectedDaojuIndex] == 3)
		{
			daoJu = GameObject.Instantiate(properties[daoJuOptionList[selectedDaojuIndex]]) as GameObject;
		}
		else if(daoJuOptionList[selectedDaojuIndex] == 4)
        {
			// The hat prefab follows the equipped hat ID, which must lie between 0 and 5.
			daoJu = GameObject.Instantiate(properties_hat[Game.gameDataManager.gameData.touKuiStatus.Get_HatEquipedID()]) as GameObject;
        }
		if(daoJuOptionList[selectedDaojuIndex] == 3)
		{
			// The integer Range(0, 2) returns 0 or 1. It picks the yellow or grey texture and is
			// stored as the task type.
			int taskTypeIndex = UnityEngine.Random.Range(0,2);
			Texture2D texture;
			if(taskTypeIndex == 0)
			{
				texture = Resources.Load("OtherTextures/Question_Yellow") as Texture2D;
			}
			else
			{
				texture = Resources.Load("OtherTextures/Question_Grey") as Texture2D;
			}          

			daoJu.renderer.material.mainTexture = texture;
			((WenHaoController)daoJu.GetComponent("WenHaoController")).taskType = taskTypeIndex;   
		}
		
		// Placed 1 above the room's base and slightly in front of it (z = -0.2).
		daoJu.transform.position = daoJuPos + new Vector3(0, 1f, -0.2f);
		this.Property_ResetTargetTime();
	}		
	
	//到达目标时间后允许生成道具
	private void Property_Generate()
	{
		// Acts only when a target time is set and the flag is still off.
		if(property_targetSecond > 0 && (!canGenerateDaoJu))
		{
			float currentTime = Game.GetTime();
			if(currentTime > property_targetSecond)
			{
				canGenerateDaoJu = true;
			}
		}
	}
	
	public void Property_ResetTargetTime()
	{
		canGenerateDaoJu = false;
		// The next item becomes possible at a random delay between the two daojuRefreshTime bounds
		// after now.
		property_targetSecond = Game.GetTime() + UnityEngine.Random.Range(ConstantData.daojuRefreshTime[0],ConstantData.daojuRefreshTime[1]);
	}
	
	//设置安全着陆的层数
	public void SetSafeLandFloorCount(int count)
	{
		// The range spans six floors. With lastPlayFloorsNum 50 and count 10, it covers floors 62
		// to 67 (end 68 is exclusive).
		floorCountData.safeLandStartFloor = Game.gameDataManager.lastPlayFloorsNum + count + 2;
		floorCountData.safeLandEndFloor = Game.gameDataManager.lastPlayFloorsNum + count + 6 + 2;
	}

	/// <summary>
	/// Shifts the range up one floor and keeps its length.
	/// </summary>
	private void SafeLandFloorCountAddOne()
	{
		floorCountData.safeLandStartFloor++;
		floorCountData.safeLandEndFloor++;
	}
}
