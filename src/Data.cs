/*
 * Shared enums and small value structs for UI page states, player commands and states, wall and
 * wall-edge kinds, elevator kinds, languages and tutorial directions. Many of these enums are
 * compared or stored as ints, so member order and explicit values fix their numbers.
 * WWW_Communication casts eSYSTEMLANGUAGE to int to pick the matching numbered field of its remote
 * record. ePlayerCommand and ePlayerState are parallel lists whose numbers drift apart partway
 * through.
 */
using UnityEngine;

/// <summary>
/// Declared internal, so only code in the same assembly can use it; Normal is 0 and is therefore
/// the default value.
/// </summary>
internal enum IAP_SITUATION
{
	Normal,
	Insufficient_Club,
	Insufficient_Hat,
	Insufficient_Reborn
}

/// <summary>
/// None is 0, so an unassigned CHARACTER field reads as None rather than as a real character.
/// </summary>
public enum CHARACTER
{
	None,
	FangNu,
	YiZu,
	NinJa,
	XingXing
}

/// <summary>
/// A value type: assigning a FlyPath copies all four vectors, so changing the copy leaves the
/// original unchanged.
/// </summary>
public struct FlyPath
{
	public Vector3 startPos;
	public Vector3 midPos;
	public Vector3 endPos;
	public Vector3 dir;
}

/// <summary>
/// A copy shares the two string references, but strings are immutable, so the copy still behaves
/// independently.
/// </summary>
public struct GameOverTextAndPicName
{
	public int overType;
	public string overText;
	public string picName;
}

/// <summary>
/// GameState_ShowMainPage is 0 and so is the default; members run 0 to 17 in the order listed, so
/// inserting one renumbers every later member.
/// </summary>
public enum eGameState
{
	GameState_ShowMainPage,
	GameState_ShowClubPage,
	GameState_ShowOptionsPage,
	GameState_ShowAchievementsPage,
	GameState_ShowLeaderboardPage,
	GameState_ShowPausePage,
	GameState_ShowGameOverPage,
	GameState_ShowRebornOrNotPage,
	GameState_ShowHatPage,
	GameState_ShowIAPPage,
	GameState_CountDownTimer,
	GameState_Gaming,
	GameState_ShowWarningWindow,
	GameState_Invincible,
	GameState_ShowTutorPage,
	GameState_ShowChengJiuPage,
	GameState_ShowAboutUsPage,
	GameState_GameLoading
}

/// <summary>
/// Ownership state of a character or a hat, stored as an int in the save: 0 not bought, 1 bought
/// and not in use, 2 in use.
/// </summary>
public enum CHARCONFIG
{
	CHAR_UNPURCHASED,
	CHAR_PURCHASED_OFF,
	CHAR_EQUIPED_ON
}

/// <summary>
/// Matches ePlayerState only up to Fly (9). ePlayerState adds RopeDroping at 10, so
/// PlayerCommand_RopeReborn is 10 while PlayerState_RopeReborn is 11, and Landing is 12 versus 13.
/// From there on, a cast through int lands on a different name.
/// </summary>
public enum ePlayerCommand
{
	PlayerCommand_None,
	PlayerCommand_ClimbUp,
	PlayerCommand_ClimbLeft,
	PlayerCommand_ClimbRight,
	PlayerCommand_JumpUp,
	PlayerCommand_Hitted,
	PlayerCommand_BlowDown,
	PlayerCommand_HandNipped,
	PlayerCommand_Prepare,
	PlayerCommand_Fly,
	PlayerCommand_RopeReborn,
	PlayerCommand_StopMoving,
	PlayerCommand_Landing
}

/// <summary>
/// Preparing and Flying share the values of Prepare and Fly; RopeDroping is the only state with no
/// matching command.
/// </summary>
public enum ePlayerState
{
	PlayerState_None,
	PlayerState_ClimbUp,
	PlayerState_ClimbLeft,
	PlayerState_ClimbRight,
	PlayerState_JumpUp,
	PlayerState_Hitted,
	PlayerState_BlowDown,
	PlayerState_HandNipped,
	PlayerState_Preparing,
	PlayerState_Flying,
	PlayerState_RopeDroping,
	PlayerState_RopeReborn,
	PlayerState_StopMoving,
	PlayerState_Landing
}

/// <summary>
/// Three families of five in a fixed order (Left, Right, Bottom, LeftBottomSmall,
/// RightBottomSmall), so each value is family start plus side. ZhuanLou starts at 0, MoTian at 5
/// and MiGong at 10; MoTianBottom is 5 + 2 = 7.
/// </summary>
public enum eWallEdgeType
{
	WallEdge_ZhuanLouLeft,			
	WallEdge_ZhuanLouRight,
	WallEdge_ZhuanLouBottom,
	WallEdge_ZhuanLouLeftBottomSmall,
	WallEdge_ZhuanLouRightBottomSmall,
	WallEdge_MoTianLeft,
	WallEdge_MoTianRight,
	WallEdge_MoTianBottom,
	WallEdge_MoTianLeftBottomSmall,
	WallEdge_MoTianRightBottomSmall,
	WallEdge_MiGongLeft,
	WallEdge_MiGongRight,
	WallEdge_MiGongBottom,
	WallEdge_MiGongLeftBottomSmall,
	WallEdge_MiGongRightBottomSmall
}

/// <summary>
/// Numbering is implicit from 0 to 15, then jumps three times: the explicit 17 skips 16, 29 skips
/// 26 to 28, and 53 skips 51 and 52. Those ints have no named member, and the MiGong members run 29
/// to 50 and then 53.
/// </summary>
public enum eWallType
{
	WallType_ZhuanLou1, //WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall		转楼1
	WallType_ZhuanLouJuanLian,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼卷帘
	WallType_MoTianFengShan,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天风扇
	WallType_ZhuanLouPersonThrow,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼人抛
	WallType_ZhuanLouYangTai ,//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼阳台
	WallType_ZhuanLouQuanKaiChuang,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall   转楼全开窗
	WallType_DaXingXing,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼大星星
	WallType_ZhuanLouZuoKaiChuang45,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼左开窗45
	WallType_ZhuanLouYouKaiChuang45,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼右开窗45
	WallType_ZhuanLouZhuanQiang,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼砖墙
	WallType_ZhuanLouZaHuoJian,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼杂货间
	WallType_ZhuanLou2,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼2
	WallType_ZhuanLou3,	//WallEdge_ZhuanLouLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	转楼3
	WallType_MoTianPersonThrow,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天人抛
	/// <summary>
	/// The explicit 14 equals the value this member would have had implicitly.
	/// </summary>
	WallType_MoTianQuanKaiChuang = 14,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天全开窗
	WallType_MoTianJuanLian,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天卷帘
	WallType_MoTianZuoKaiChuang45=17,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天左开窗45
	WallType_MoTianYouKaiChuang45,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天右开窗45
	WallType_MoTianZhuanQiang,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天砖墙
	WallType_MoTian1,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天1
	WallType_MoTianZaHuoJian,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天杂货间
	WallType_MoTian2,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天2
	WallType_MoTianNobodyKaiChuang,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天没人开窗
	WallType_MoTianYangTai,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天阳台
	WallType_MoTian3,	//WallEdge_MoTianLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	魔天3
	WallType_MiGongTuShi=29,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫图室
	WallType_MiGong1,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫1
	WallType_MiGong2,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫2
	WallType_MiGongNobodyKaiChuang,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫没人开窗
	WallType_MiGongPersonThrow,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫人抛
	WallType_MiGong3,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫3
	WallType_MiGongGunShi,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫滚石
	WallType_MiGongShiRen,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫石人
	WallType_MiGongXiaZhuiShiSuo,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下坠石锁
	WallType_MiGongXiaTuShiSuo,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下凸石锁
	WallType_MiGongTuShiStatic,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫图室S
	WallType_MiGongJuanLian,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫卷帘
	WallType_MiGongXiaTuShi,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下突石
	WallType_MiGongXiaZhuiShi,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下坠石
	WallType_MiGongZhongBaiShi,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫中摆石
	WallType_MiGongYangTai,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫阳台
	WallType_MiGongZhuanQiang,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫砖墙
	WallType_MiGongQuanKaiChuang,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫全开窗
	WallType_MiGongShiKu,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫石库
	WallType_MiGongXiaZhuiShiShortStatic,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下坠石短S
	WallType_MiGongXiaZhuiShiLongStatic,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下坠石长S
	WallType_MiGongZhongBaiShiMiddleStatic,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫中摆石中S
	WallType_MiGongXiaTuShiStatic = 53,	//WallEdge_MiGongLeft/Right/Bottom/LeftBottomSmall/RightBottomSmall	迷宫下突石S

}

/// <summary>
/// The animation kinds are 0 and 1 and the static kinds are 2 and 3, so a value below 2 marks an
/// animation kind.
/// </summary>
public enum eElevatorType
{
	ElevatorType_AnimationElevator1,
	ElevatorType_AnimationElevator2,
	ElevatorType_StaticElevator1,
	ElevatorType_StaticElevator2
}

/// <summary>
/// This order fixes the ints 0 to 4 that WWW_Communication switches on to choose newVer_Switch_N,
/// newVer_LanN_0 and similar fields; English is 2, so it reads the _2 fields.
/// </summary>
public enum eSYSTEMLANGUAGE
{
	Chinese,
	TraditionalChinese,
	English,
	Japanese,
	Spanish
}

/// <summary>
/// no is 0, so it is the default when no direction has been set.
/// </summary>
public enum Tutor_Direction
{
	no,
	up,
	down,
	left,
	right
}
