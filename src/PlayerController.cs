/*
 * Drives a wall-climbing character on a grid of 3.2-wide, 2.0-high rooms as a queue-fed state
 * machine. Touch, keyboard or controllPlayerByShoe input becomes a command in commandQueue.
 * Whenever preStateProcessed is true, Update dequeues one command, starts its animation and sets
 * currentPlayerState, then runs that state's Process method every frame. Climb and jump moves
 * interpolate from baseLength/baseHeight by the fraction of the clip played, and add the full step
 * to the base when they finish or are cancelled late. CheckPlayerPosValid raycasts at the wall to
 * accept or reject a cell and records rebornPos. A rejected cell queues Hitted; the fall ends in a
 * one-second coroutine that either offers reborn/game-over or calls Rope_Reborn, whose
 * rope_rebornTime countdown drives blinking and invincibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads shared game services through the static Game class, so those must exist before Update
/// runs.
/// </summary>
public class PlayerController : MonoBehaviour
{
	/// <summary>
	/// Order codes matched by controllPlayerByShoe; the BACKWARD and UPDOWN cases fall through with
	/// no action.
	/// </summary>
	private const int PELLABEX_MOTION_FORWARD = 1;
	private const int PELLABEX_MOTION_BACKWARD = 2;
	private const int PELLABEX_MOTION_RIGHT = 3;
	private const int PELLABEX_MOTION_LEFT = 4;
	private const int PELLABEX_MOTION_UPDOWN = 5;
	/// <summary>
	/// Values stored in flag by setLeft, setMiddle and setRight to track which way the device is
	/// tilted.
	/// </summary>
	public const int FLAG_LEFT = 0;
	public const int FLAG_MIDDLE = 1;
	public const int FLAG_RIGHT = 2;
	/// <summary>
	/// Set in Start to 3.2 and 2.0; every horizontal step, floor count and spawn position below is
	/// a multiple of these.
	/// </summary>
	private float roomWidth;
	private float roomHeight;
	/// <summary>
	/// Chooses which Process method Update runs each frame.
	/// </summary>
	public ePlayerState currentPlayerState;
	/// <summary>
	/// The command dequeued before the current one; CheckPlayerPosValid uses it to allow a jump
	/// straight after a climb up on rocket cells.
	/// </summary>
	private ePlayerCommand lastPlayerCommand;
	/// <summary>
	/// Set by CheckPlayerPosValid for that case; it shortens JumpUp from 4 to 2 units and is
	/// cleared whenever a jump ends or is cancelled.
	/// </summary>
	private bool isZaHuoJianCenterJump;
	private ePlayerCommand currentPlayerCommand;
	/// <summary>
	/// In the shown paths it holds at most one pending command: PushCommand clears before enqueuing
	/// and Update only enqueues into an empty queue.
	/// </summary>
	public Queue<ePlayerCommand> commandQueue;
	/// <summary>
	/// When true, the next Update dequeues and starts a command; starting one sets it false, and
	/// finishing, cancelling, timing out or an immediate push sets it back.
	/// </summary>
	private bool preStateProcessed;
	/// <summary>
	/// Per-animation cancel windows, read through frontCancelTimeSeg and backCancelTimeSeg by the
	/// distance calculators.
	/// </summary>
	public Dictionary<string, AnimationBaseData> animationBaseDataDic = new Dictionary<string, AnimationBaseData>();
	/// <summary>
	/// Sideways lean speed in units per second, recomputed from the accelerometer in
	/// UpdateLeanMotion.
	/// </summary>
	private float leanV = 10f;
	/// <summary>
	/// Speed applied to every animation state; also divides the clip length so move progress
	/// matches the slowed clip.
	/// </summary>
	private float playSpeed = 0.6f;
	private bool bLeftLean;
	private bool bRightLean;
	private bool bRestore;
	/// <summary>
	/// Current sideways lean offset, kept within plus or minus roomWidth / 3.
	/// </summary>
	private float leanDis;
	/// <summary>
	/// Position at the start of the current move; moves are computed as offsets from it and it
	/// advances only when a move commits.
	/// </summary>
	public float baseHeight = -0.1f;
	private float baseLength;
	/// <summary>
	/// Seconds spent in the current move; reset to 0 whenever a move finishes or is cancelled.
	/// </summary>
	private float accumulatedTime;
	/// <summary>
	/// Its last letter picks the next climb or jump variant so the hands alternate.
	/// </summary>
	private string currentAnimationName = "fastClimbLR";
	private Vector2 touchBeginPoint = Vector2.zero;
	/// <summary>
	/// Set when a fall animation starts; Update clears it the next frame and starts the one-second
	/// end coroutine, so the coroutine starts once.
	/// </summary>
	private bool fallDownAnimStarted;
	private bool handsNippedAnimStarted;
	/// <summary>
	/// Start, mid and end waypoints of a rocket flight, rebuilt from the wall section in
	/// ProcessFlyState.
	/// </summary>
	public FlyPath flyPath;
	/// <summary>
	/// Stop-moving timer: the state ends once stopAccumulatedTime reaches stopTargetTime.
	/// </summary>
	private float stopTargetTime;
	private float stopAccumulatedTime;
	private int addStopCommandCount;
	public bool jieZuXianDengActivated;
	public bool pingBuQingYunActivated;
	public bool isUsingZhuangBei;
	public WallSection wallSectionBelong;
	/// <summary>
	/// Set when a fall state starts and cleared by Rope_Reborn and StartGame; while set,
	/// preFrameHeight and the floor counter stop updating.
	/// </summary>
	public bool IsFalling;
	/// <summary>
	/// While true, Update runs the blink in UpdatePauseProtectState and PushImmediateCommand drops
	/// damage commands.
	/// </summary>
	public bool isPausePretecting;
	private float pausePretectTime;
	private Vector3 rebornPos;
	/// <summary>
	/// Player y recorded in Update before the state step moves the player.
	/// </summary>
	private float preFrameHeight;

	public AnimationClip animationClip;

	private int tim;
	public bool commandAdded;
	/// <summary>
	/// Last accelerometer x read by UpdateLeanMotion.
	/// </summary>
	private float currentAcceX;
	private int flag;

	/// <summary>
	/// True through both blink phases of the reborn countdown (values 101 down to 100, then 53 down
	/// to 50); Rope_Reset drops it to 0.
	/// </summary>
	private bool isInvincible()
	{
		if (rope_rebornTime >= 50f) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Vertical movement since preFrameHeight, as a fraction of one 2-unit room. Example: 10.00 to
	/// 10.05 gives 0.025; it reads 0 while falling.
	/// </summary>
	public float GetHeightRate ()
	{
		if (IsFalling) {
			return 0f;
		}
		return (transform.position.y - preFrameHeight) / 2f;
	}

	/// <summary>
	/// Places the player at column 1, floor 2: (3.2, 2 * 2.0 - 0.1 = 3.9, 0). That 3.9 is the
	/// offset Update subtracts when counting floors.
	/// </summary>
	private void Start ()
	{
		roomWidth = 3.2f;
		roomHeight = 2.0f;
		this.transform.position = new Vector3 (1 * roomWidth, 2 * roomHeight - 0.1f, 0.0f);
		commandQueue = new Queue<ePlayerCommand> ();
		currentPlayerState = ePlayerState.PlayerState_None;
		preStateProcessed = true;
		rebornPos = transform.position;
		baseHeight = transform.position.y;
		baseLength = transform.position.x;
		// Keeps animations advancing even when the character is off screen.
		animation.cullingType = AnimationCullingType.AlwaysAnimate;
		foreach (AnimationState state in animation) {	
			state.speed = playSpeed;
		}
		animationBaseDataDic.Add ("fastClimbRL",
			new AnimationBaseData (1, "fastClimbRL", 0.25f, 0.45f, 0f, 2.0f));
		animationBaseDataDic.Add ("fastClimbLR",
			new AnimationBaseData (2, "fastClimbLR", 0.25f, 0.45f, 0f, 2.0f));
		animationBaseDataDic.Add ("jumpLL",
			new AnimationBaseData (3, "jumpLL", 0f, 0.45f, 0f, 4.0f));
		animationBaseDataDic.Add ("jumpLR",
			new AnimationBaseData (4, "jumpLR", 0f, 0.45f, 0f, 4.0f));
		animationBaseDataDic.Add ("jumpRR",
			new AnimationBaseData (5, "jumpRR", 0f, 0.45f, 0f, 4.0f));
		animationBaseDataDic.Add ("jumpRL",
			new AnimationBaseData (6, "jumpRL", 0f, 0.45f, 0f, 4.0f));
		animationBaseDataDic.Add ("climbL",
			new AnimationBaseData (7, "climbL", 0f, .65f, -3.2f, 2f));
		animationBaseDataDic.Add ("climbR",
			new AnimationBaseData (8, "climbL", 0f, .65f, 3.2f, 2f));
		animationBaseDataDic.Add ("slowClimb",
			new AnimationBaseData (9, "slowClimb", 0.25f, 0.45f, 0f, 6f));

		// Gives the head a trigger box plus a gravity-free rigidbody so head contacts raise
		// trigger events; this is skipped if a collider already exists.
		Transform head_collider = transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head");
		if (head_collider.collider == null) {
			head_collider.gameObject.AddComponent<BoxCollider> ();
			head_collider.gameObject.AddComponent<Rigidbody> ();
			head_collider.collider.isTrigger = true;
			(head_collider.collider as BoxCollider).center = new Vector3 (0.1f, 0.05f, 0f);
			(head_collider.collider as BoxCollider).size = new Vector3 (0.7f, 0.6f, 0.4f);
			head_collider.rigidbody.useGravity = false;
		}
		// Hand colliders are added only when the bone path resolves.
		Transform leftHand = transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand");
		if (leftHand != null) {
			leftHand.gameObject.AddComponent<BoxCollider> ();
			(leftHand.collider as BoxCollider).center = new Vector3 (-0.06f, 0f, 0f);
			(leftHand.collider as BoxCollider).size = new Vector3 (0.2f, 0.1f, 0.1f);
		}
		Transform rightHand = transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand");
		if (rightHand != null) {
			rightHand.gameObject.AddComponent<BoxCollider> ();
			(rightHand.collider as BoxCollider).center = new Vector3 (-0.06f, 0f, 0f);
			(rightHand.collider as BoxCollider).size = new Vector3 (0.2f, 0.1f, 0.1f);
		}
	}

	/// <summary>
	/// Fractional part of normalizedTime, which keeps growing on looping clips. Example: 2.3 gives
	/// 0.3.
	/// </summary>
	public float GetCurrentAnimationNormalizedTime ()
	{
		return animation [currentAnimationName].normalizedTime
		- (int)animation [currentAnimationName].normalizedTime;
	}

	public ePlayerState GetCurrentState ()
	{
		return currentPlayerState;
	}

	/// <summary>
	/// Peeks without removing; PlayerCommand_None when the queue is empty.
	/// </summary>
	public ePlayerCommand GetNextCommand ()
	{
		if (commandQueue.Count > 0) {
			return commandQueue.Peek ();
		}
		return ePlayerCommand.PlayerCommand_None;
	}

	/// <summary>
	/// Outside the tutorial it shows a banner and the reborn/game-over choice. In the tutorial it
	/// revives automatically, but only while gaming or invincible.
	/// </summary>
	private void FallDownAnimationEndedCallback ()
	{
		fallDownAnimStarted = false;
		Game.daoJumManager.Reset ();
		if (!Game.gameDataManager.gameData.settingsData.showTutorial) {
			internalAMW.ShowBannerAd (1);
			Game.uiController.RebornOrGameOver ();
		} else {
			if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible) {
				Rope_Reborn ();
			}
		}
	}

	/// <summary>
	/// Same ending as the fall-down callback, used after Hitted and HandNipped.
	/// </summary>
	private void HandsNippedAnimationEndedCallback ()
	{
		handsNippedAnimStarted = false;
		Game.daoJumManager.Reset ();
		if (!Game.gameDataManager.gameData.settingsData.showTutorial) {
			internalAMW.ShowBannerAd (1);
			Game.uiController.RebornOrGameOver ();
		} else {
			if (Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible) {
				Rope_Reborn ();
			}
		}
	}

	private bool HasCommand ()
	{
		return commandQueue.Count > 0;
	}

	/// <summary>
	/// Diagonal move used by side climbs. Both offsets grow linearly and reach full at 70% of the
	/// clip, then hold. A queued command that differs from the current one cancels early or late.
	/// Before the front window it keeps the partial offset without moving the base, so the next
	/// move starts from this move's starting cell. After the back window, or at 99%, the full step
	/// is added to the base.
	/// </summary>
	private void CalculateHDistance (string animName,
	                                 float hDistance,
	                                 float vDistance,
	                                 out float hOutValue,
	                                 out float vOutValue)
	{
		hOutValue = 0f;
		vOutValue = 0f;
		accumulatedTime += Time.deltaTime;
		// Clip fraction played: time times speed over length. Example: length 2 s, speed 0.6,
		// after 1 s gives 0.3.
		float bfpercent = accumulatedTime * playSpeed / animation [animName].length;
		float hDis = 0f;
		float vDis = 0f;
		if (bfpercent <= 0.7f) {
			// Example: climbL at 0.35 gives -3.2 * 0.5 = -1.6 across and 1.0 up.
			hDis = hDistance * bfpercent / 0.7f;
			vDis = vDistance * bfpercent / 0.7f;
		} else {
			// Past 70% the target cell is checked every frame; a bad cell forces Hitted at once.
			if (!CheckPlayerPosValid ()) {
				preStateProcessed = true;
				PushImmediateCommand (ePlayerCommand.PlayerCommand_Hitted);
			}
			hDis = hDistance;
			vDis = vDistance;
		}

		if (HasCommand () 
		    && GetNextCommand () != currentPlayerCommand) {
			if (bfpercent < animationBaseDataDic [animName].frontCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				hOutValue = baseLength + hDis;
				vOutValue = baseHeight + vDis;
				return;
			} else if (bfpercent > animationBaseDataDic [animName].backCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				hOutValue = baseLength + hDistance;
				vOutValue = baseHeight + vDistance;
				baseLength += hDistance;
				baseHeight += vDistance;
				return;
			}
		}
		

		if (bfpercent < 0.99f) {
			hOutValue = baseLength + hDis;
			vOutValue = baseHeight + vDis;
		} else {
			animation.Stop ();
			accumulatedTime = 0f;
			preStateProcessed = true;
			hOutValue = baseLength + hDistance;
			vOutValue = baseHeight + vDistance;
			baseLength += hDistance;
			baseHeight += vDistance;
		}
	}

	/// <summary>
	/// Straight move used by climb up, prepare and landing. The offset grows linearly with the
	/// whole clip. Any queued command, even a repeat, can cancel it inside the windows of
	/// currentAnimationName rather than animName.
	/// </summary>
	private void CalculateDistance (string animName,
	                               float hDistance,
	                               float vDistance,
	                               out float hOutValue,
	                               out float vOutValue)
	{
		hOutValue = 0f;
		vOutValue = 0f;
		accumulatedTime += Time.deltaTime;
		float bfpercent = accumulatedTime * playSpeed / animation [animName].length;
		float hDis = hDistance * bfpercent;
		float vDis = vDistance * bfpercent;
		if (HasCommand ()) {	
			if (bfpercent < animationBaseDataDic [currentAnimationName].frontCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				hOutValue = baseLength + hDis;
				vOutValue = baseHeight + vDis;
				return;
			} else if (bfpercent > animationBaseDataDic [currentAnimationName].backCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				hOutValue = baseLength + hDistance;
				vOutValue = baseHeight + vDistance;
				baseLength += hDistance;
				baseHeight += vDistance;
				return;
			}
		}
		

		
		if (bfpercent < 0.99f) {
			hOutValue = baseLength + hDis;
			vOutValue = baseHeight + vDis;
		} else {
			animation.Stop ();
			accumulatedTime = 0f;
			preStateProcessed = true;
			hOutValue = baseLength + hDistance;
			vOutValue = baseHeight + vDistance;
			baseLength += hDistance;
			baseHeight += vDistance;
			// On completion y is also written here, so the transform matches the new base even
			// before the caller sets it.
			transform.position = new Vector3 (transform.position.x, baseHeight, 0.0f);

		}
	}

	/// <summary>
	/// Vertical jump. Cancellation is skipped when the queued command is another JumpUp or a
	/// tutorial page is showing. A late cancel keeps the current y for this frame while the base
	/// advances by the whole jump.
	/// </summary>
	private void CaculateJumpDistance (string animName,
									   float yDistance,
	                                   out float yOutValue)
	{
		yOutValue = 0f;
		accumulatedTime += Time.deltaTime;
		float bfpercent = accumulatedTime * playSpeed / animation [animName].length;
		float yDis = yDistance * bfpercent;
		if (HasCommand ()
			&& GetNextCommand () != ePlayerCommand.PlayerCommand_JumpUp
	      	&& Game.gameState != eGameState.GameState_ShowTutorPage) {
			if (bfpercent < animationBaseDataDic [currentAnimationName].frontCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				yOutValue = baseHeight + yDis;
				isZaHuoJianCenterJump = false;
				return;
			} else if (bfpercent > animationBaseDataDic [currentAnimationName].backCancelTimeSeg) {
				animation.Stop ();
				accumulatedTime = 0f;
				preStateProcessed = true;
				yOutValue = transform.position.y;
				baseHeight += yDistance;
				isZaHuoJianCenterJump = false;
				return;
			}
		}
		
		if (bfpercent < 0.99f) {
			yOutValue = baseHeight + yDis;
		} else {
			animation.Stop ();
			accumulatedTime = 0f;
			preStateProcessed = true;
			isZaHuoJianCenterJump = false;
			yOutValue = baseHeight + yDistance;
			baseHeight += yDistance;
		}
	}

	/// <summary>
	/// Maps accelerometer x to a lean flag with a dead zone of plus or minus 0.1.
	/// </summary>
	private void DetectLeanFlag ()
	{
		if (Input.acceleration.x < -0.1f) {
			setLeft ();
		} else if (Input.acceleration.x > 0.1f) {
			setRight ();
		} else {
			setMiddle ();
		}
	}
	
	public void Restart ()
	{
		StartGame ();
	}
	
	/// <summary>
	/// Applies the new speed to every clip, then pins handNipped and fallDown to 1 so the fall
	/// timing stays fixed.
	/// </summary>
	public void ResetSpeed (float speed)
	{	
		playSpeed = speed;
		foreach (AnimationState state in animation) {	
			state.speed = playSpeed;
		}
		animation ["handNipped"].speed = 1f;
		animation ["fallDown"].speed = 1f;
	}
	
	/// <summary>
	/// Re-reads the base from the transform, so call it after the position is set.
	/// </summary>
	private void ResetData ()
	{
		baseHeight = transform.position.y;
		baseLength = transform.position.x;
		foreach (AnimationState state in animation) {	
			state.speed = playSpeed;
		}
		accumulatedTime = 0f;
		isPausePretecting = false;
		pausePretectTime = 0f;
	}

	/// <summary>
	/// Fires the fall-down ending one second after the animation started.
	/// </summary>
	public IEnumerator YieldForFallDownAnimationEndedCallback ()
	{
		yield return new WaitForSeconds (1f);
		FallDownAnimationEndedCallback ();
	}

	/// <summary>
	/// For one second, blinks the child objects between layer 2 (Unity's Ignore Raycast) and layer
	/// 10 on a 0.2 s clock. Example: Time.time 1.3 gives count 6, which is even, so layer 2. It
	/// ends on layer 2 and clears the flag.
	/// </summary>
	private void UpdatePauseProtectState ()
	{
		if (pausePretectTime < 1f) {
			pausePretectTime += Time.deltaTime;
			int count = (int)(Time.time / 0.2f);
			if (count % 2 == 0) {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 2;
				}
			} else {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 10;
				}
			}
		} else {
			pausePretectTime = 0f;
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				gameObject.transform.GetChild (i).gameObject.layer = 2;
			}
			isPausePretecting = false;
		}
	}

	public IEnumerator YieldForHandsNippedAnimationEndedCallback ()
	{
		yield return new WaitForSeconds (1f);
		HandsNippedAnimationEndedCallback ();
	}
	
	/// <summary>
	/// Rope_Reborn_Effect runs before the game-state gate, so the reborn countdown advances in
	/// every state.
	/// </summary>
	private void Update ()
	{
		Rope_Reborn_Effect ();
	
		if (Game.gameState != eGameState.GameState_Gaming 
	    	&& Game.gameState != eGameState.GameState_Invincible
	    	&& Game.gameState != eGameState.GameState_ShowTutorPage) {
			return;
		}
		// d is the distance from the player to the height of globalFloorCount floors. Below 18 the
		// loop generates floors. Example: d = 13 gives i < 2.5, so three floors.
		float d = Game.infiniteWallManager.floorCountData.globalFloorCount * roomHeight - transform.position.y;
		if (d < 18) {
			for (int i = 0; i < (18 - d) / 2; i++) {
				Game.infiniteWallManager.GenerateOneFloor ();
			}
		}
		if (isPausePretecting) {
			UpdatePauseProtectState ();
		}
		if (fallDownAnimStarted) {
			fallDownAnimStarted = false;
			StartCoroutine (YieldForFallDownAnimationEndedCallback ());
		}
		if (handsNippedAnimStarted) {
			handsNippedAnimStarted = false;
			StartCoroutine (YieldForHandsNippedAnimationEndedCallback ());
		}
		if (!IsFalling) {
			// The floor count subtracts the 3.9 start height and truncates. Example: y 9.9 gives
			// (9.9 - 3.9) / 2 = 3.
			preFrameHeight = transform.position.y;
			Game.gameDataManager.lastPlayFloorsNum = (int)((transform.position.y - 3.9f) / roomHeight);
		}
		if (preStateProcessed) {
			// With nothing queued the player keeps climbing up. In the tutorial, a pending
			// waitForStop opens the page and returns without dequeuing.
			if (commandQueue.Count == 0) {
				if (!Game.gameDataManager.gameData.settingsData.showTutorial) {
					commandQueue.Enqueue (ePlayerCommand.PlayerCommand_ClimbUp);
				} else {
					if (Game.uiController.tutor.isShowPage) {
					} else {
						if (Game.uiController.tutor.waitForStop) {
							Game.uiController.tutor.waitForStop = false;
							Game.uiController.tutor.ShowPage ();
							return;
						} else {
							commandQueue.Enqueue (ePlayerCommand.PlayerCommand_ClimbUp);
						}
					}
				}
			}
			// Saved before dequeuing so CheckPlayerPosValid can compare the previous and current
			// commands.
			lastPlayerCommand = currentPlayerCommand;
			currentPlayerCommand = commandQueue.Dequeue ();
			if (currentPlayerCommand == ePlayerCommand.PlayerCommand_ClimbUp) {
				// Alternates hands. Any name ending in R, such as climbR or jumpRL, leads to
				// fastClimbRL.
				if (currentAnimationName.EndsWith ("R")) {
					animation.Play ("fastClimbRL");
					currentAnimationName = "fastClimbRL";
				} else {
					animation.Play ("fastClimbLR");
					currentAnimationName = "fastClimbLR";
				}
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_ClimbUp;	
				// The target cell is checked as the move begins; a bad cell queues Hitted and
				// makes the next frame dispatch it.
				if (!CheckPlayerPosValid ()) {
					preStateProcessed = true;
					PushCommand (ePlayerCommand.PlayerCommand_Hitted);
					return;
				}
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_ClimbLeft) {
				Game.audioManager.PlayClimbLeftOrRightMusic ();
				animation.Play ("climbL");
				currentAnimationName = "climbL";
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_ClimbLeft;	
				if (!CheckPlayerPosValid ()) {
					preStateProcessed = true;
					PushCommand (ePlayerCommand.PlayerCommand_Hitted);
					return;
				}
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_ClimbRight) {
				Game.audioManager.PlayClimbLeftOrRightMusic ();
				animation.Play ("climbR");
				currentAnimationName = "climbR";
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_ClimbRight;	
				if (!CheckPlayerPosValid ()) {
					preStateProcessed = true;
					PushCommand (ePlayerCommand.PlayerCommand_Hitted);
					return;
				}
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_JumpUp) {
				Game.audioManager.PlayJumpupMusic ();
				// Jumps alternate the same way: a name ending in L leads to jumpLR.
				if (currentAnimationName.EndsWith ("L")) {
					animation.Play ("jumpLR");
					currentAnimationName = "jumpLR";
				} else {
					animation.Play ("jumpRL");
					currentAnimationName = "jumpRL";
				}
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_JumpUp;
				if (!CheckPlayerPosValid ()) {
					preStateProcessed = true;
					PushCommand (ePlayerCommand.PlayerCommand_Hitted);
					return;
				}
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_Hitted) {
				IsFalling = true;
				animation.Play ("handNipped");
				preStateProcessed = false;
				Game.uiController.HideStopMovingReminderTime ();
				currentPlayerState = ePlayerState.PlayerState_Hitted;
				handsNippedAnimStarted = true;
				// The base is frozen at the hit point, since the fall moves the transform
				// directly.
				baseHeight = transform.position.y;
				baseLength = transform.position.x;
				Game.audioManager.PlayCryMusic ();
				iTween.ShakePosition (Camera.mainCamera.gameObject, 
				                      Vector3.one / 5f, 
				                      0.5f);
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_HandNipped) {
				IsFalling = true;
				animation.Play ("handNipped");
				preStateProcessed = false;
				Game.uiController.HideStopMovingReminderTime ();
				currentPlayerState = ePlayerState.PlayerState_HandNipped;
				handsNippedAnimStarted = true;
				Game.audioManager.PlayCryMusic ();
				iTween.ShakePosition (Camera.mainCamera.gameObject, 
				                      Vector3.one / 5f, 
				                      0.5f);
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_BlowDown) {
				IsFalling = true;
				animation.CrossFade ("fallDown", 0.3f);
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_BlowDown;
				fallDownAnimStarted = true;
				Game.audioManager.PlayCryMusic ();
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_Prepare) {
				animation.Play ("slowClimb");
				currentAnimationName = "slowClimb";
				preStateProcessed = false;
				currentPlayerState = ePlayerState.PlayerState_Preparing;
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_Fly) {
				preStateProcessed = false;
				Game.audioManager.PlayFlyMusic ();
				animation.Play ("fly");
				currentPlayerState = ePlayerState.PlayerState_Flying;
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_RopeReborn) {
				preStateProcessed = false;
				animation.Play ("idle");
				currentPlayerState = ePlayerState.PlayerState_RopeReborn;
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_StopMoving) {
				preStateProcessed = false;
				animation.Play ("idle");
				currentPlayerState = ePlayerState.PlayerState_StopMoving;
			} else if (currentPlayerCommand == ePlayerCommand.PlayerCommand_Landing) {
				preStateProcessed = false;
				animation.Play ("fastClimbLR");
				currentAnimationName = "fastClimbLR";
				currentPlayerState = ePlayerState.PlayerState_Landing;
			}
		}
		// Runs the current state's step every frame, including frames that just dispatched a
		// command.
		if (currentPlayerState == ePlayerState.PlayerState_ClimbUp) {
			ProcessClimbUpState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_ClimbLeft) {
			ProcessClimbLeftState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_ClimbRight) {
			ProcessClimbRightState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_JumpUp) {
			// A center jump on rocket cells rises one floor (2 units) instead of two.
			if (isZaHuoJianCenterJump) {
				ProcessJumpUpState (2f);
			} else {
				ProcessJumpUpState (4f);
			}
			
		} else if (currentPlayerState == ePlayerState.PlayerState_HandNipped) {
			ProcessHandNippedState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_BlowDown) {
			ProcessBlowDownState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_Hitted) {
			ProcessHittedState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_Preparing) {
			ProcessPrepareState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_Flying) {
			ProcessFlyState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_StopMoving) {
			ProcessStopMovingState (Time.deltaTime);
		} else if (currentPlayerState == ePlayerState.PlayerState_Landing) {
			ProcessLandingState (Time.deltaTime);
		}
	}

	/// <summary>
	/// Newest command wins: any pending one is discarded. It does nothing before Start creates the
	/// queue.
	/// </summary>
	public void PushCommand (ePlayerCommand command)
	{
		if (commandQueue == null) {
			return;
		}
		if (commandQueue.Count >= 1) {
			commandQueue.Clear ();
		}
		commandQueue.Enqueue (command);
	}

	/// <summary>
	/// Forces the command to start next frame, abandoning the current move without advancing the
	/// base. It is ignored while flying. Damage commands are dropped while invincible or
	/// pause-protected.
	/// </summary>
	public void PushImmediateCommand (ePlayerCommand command)
	{
		if (currentPlayerState == ePlayerState.PlayerState_Flying) {
			return;
		}

		if (Game.gameState == eGameState.GameState_Invincible || isPausePretecting) {
			if (command == ePlayerCommand.PlayerCommand_Hitted) {
				return;
			}
			if (command == ePlayerCommand.PlayerCommand_HandNipped) {
				return;
			}
			if (command == ePlayerCommand.PlayerCommand_BlowDown) {
				return;
			}
		}

		// Leaving the reborn idle jumps the countdown to 53, skipping straight to the second blink
		// phase.
		if (currentPlayerState == ePlayerState.PlayerState_RopeReborn) {
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				gameObject.transform.GetChild (i).gameObject.layer = 2;
			}
			rope_rebornTime = 53f;
		}
		PushCommand (command);



		preStateProcessed = true;
		accumulatedTime = 0f;
	}

	/// <summary>
	/// Input is ignored while a damage or fly command is pending, or while flying or landing. In
	/// the stop and reborn states, commands go through PushImmediateCommand, and an upward input
	/// becomes ClimbUp rather than JumpUp.
	/// </summary>
	private void ProcessInput (float deltaTime)
	{
		if (commandQueue.Count > 0) {
			if (commandQueue.Peek () == ePlayerCommand.PlayerCommand_BlowDown
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_HandNipped
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_Hitted
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_Fly) {
			
				return;
			}
		}
		if (currentPlayerState == ePlayerState.PlayerState_Flying
		    || currentPlayerState == ePlayerState.PlayerState_Landing) {
			
			return;
		}
		if (!Game.useKeyBoard) {
			if (Input.touchCount > 0) {
				Touch curTouch = Input.GetTouch (0);
				if (curTouch.phase == TouchPhase.Began) {
					// Marks a touch that began here, so only its own release can issue a command.
					commandAdded = true;
					touchBeginPoint = Input.GetTouch (0).position;
				} else if (curTouch.phase == TouchPhase.Ended && commandAdded) {
					commandAdded = false;
					// Swipes shorter than 12 pixels are ignored.
					if ((curTouch.position - touchBeginPoint).magnitude < 12f) {
						return;
					}
					Vector2 attendVector = curTouch.position - touchBeginPoint;
					attendVector.Normalize ();
					// The normalized y picks the direction. From -0.866 (60 degrees down) to 0.707
					// (45 degrees up) it is sideways by the sign of x. Steeper up is a jump, and
					// steeper down does nothing. Example: (30, 40) normalizes to (0.6, 0.8), which
					// is above 0.707, so jump.
					if (attendVector.y >= -(Mathf.Sqrt (3f) / 2f) && attendVector.y <= (Mathf.Sqrt (2f) / 2f)) {
						if (attendVector.x >= 0) {
							if (currentPlayerState != ePlayerState.PlayerState_StopMoving
							    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
								PushCommand (ePlayerCommand.PlayerCommand_ClimbRight);
							} else {
								ResetStopMovingState ();
								PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbRight);
							}
						} else {
							if (currentPlayerState != ePlayerState.PlayerState_StopMoving
							    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
								PushCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
							} else {
								ResetStopMovingState ();
								PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
							}
						}
					} else if (attendVector.y > (Mathf.Sqrt (2f) / 2f)) {
						if (currentPlayerState != ePlayerState.PlayerState_StopMoving
						    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
							PushCommand (ePlayerCommand.PlayerCommand_JumpUp);
						} else {
							ResetStopMovingState ();
							PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbUp);
						}
					}
				}
			} 
		} else {
			// Holding a key issues one command; commandAdded stays latched until every key is
			// released.
			if (!Input.anyKey) {
				commandAdded = false;
			}
			if (Input.GetKey (KeyCode.A)) {
				if (!commandAdded) {
					commandQueue.Clear ();
					if (currentPlayerState != ePlayerState.PlayerState_StopMoving
					    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						PushCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
					} else {
						ResetStopMovingState ();
						PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
					}
					commandAdded = true;
				}
			} else if (Input.GetKey (KeyCode.D)) {
				if (!commandAdded) {
					commandQueue.Clear ();
					if (currentPlayerState != ePlayerState.PlayerState_StopMoving
					    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						PushCommand (ePlayerCommand.PlayerCommand_ClimbRight);
					} else {
						ResetStopMovingState ();
						PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbRight);
					}
					commandAdded = true;
				}
			} else if (Input.GetKey (KeyCode.W)) {
				if (!commandAdded) {
					commandQueue.Clear ();
					if (currentPlayerState != ePlayerState.PlayerState_StopMoving
					    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						PushCommand (ePlayerCommand.PlayerCommand_JumpUp);
					} else {
						ResetStopMovingState ();
						PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbUp);
					}
					commandAdded = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Maps external order codes to the same commands as keyboard input, with the same gating.
	/// </summary>
	public void controllPlayerByShoe (int order)
	{
		Debug.Log ("into cotrollPlayerByShoe:");
		Debug.Log (order);
		if (commandQueue.Count > 0) {
			if (commandQueue.Peek () == ePlayerCommand.PlayerCommand_BlowDown
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_HandNipped
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_Hitted
				|| commandQueue.Peek () == ePlayerCommand.PlayerCommand_Fly) {
			
				return;
			}
		}
		if (currentPlayerState == ePlayerState.PlayerState_Flying
		    || currentPlayerState == ePlayerState.PlayerState_Landing) {
			return;
		}
		switch (order) {
		case PELLABEX_MOTION_FORWARD:
			Debug.Log ("PELLABEX_MOTION_FORWARD");
			commandQueue.Clear ();
			if (currentPlayerState != ePlayerState.PlayerState_StopMoving
			    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
				PushCommand (ePlayerCommand.PlayerCommand_JumpUp);
			} else {
				ResetStopMovingState ();
				PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbUp);
			}
			break;
		case PELLABEX_MOTION_BACKWARD:
			break;
		case PELLABEX_MOTION_RIGHT:
			Debug.Log ("PELLABEX_MOTION_RIGHT");
			commandQueue.Clear ();
			if (currentPlayerState != ePlayerState.PlayerState_StopMoving
			    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
				PushCommand (ePlayerCommand.PlayerCommand_ClimbRight);
			} else {
				ResetStopMovingState ();
				PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbRight);
			}
			break;
		case PELLABEX_MOTION_LEFT:
			Debug.Log ("PELLABEX_MOTION_LEFT");
			commandQueue.Clear ();
			if (currentPlayerState != ePlayerState.PlayerState_StopMoving
			    && currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
				PushCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
			} else {
				ResetStopMovingState ();
				PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbLeft);
			}
			break;
		case PELLABEX_MOTION_UPDOWN:
			break;
		}
	}
	
	/// <summary>
	/// Clears both lean flags and requests a glide back to center.
	/// </summary>
	private void setMiddle ()
	{
		flag = FLAG_MIDDLE;
		this.bRightLean = false;
		this.bLeftLean = false;
		this.bRestore = true;
	}
	
	private bool inMiddle ()
	{
		return this.flag == FLAG_MIDDLE;
	}
	
	private void setLeft ()
	{
		this.flag = FLAG_LEFT;
		this.bLeftLean = true;
		this.bRightLean = false;
		this.bRestore = false;
	}
	
	private bool inLeft ()
	{
		return this.flag == FLAG_LEFT;
	}
	
	private void setRight ()
	{
		this.flag = FLAG_RIGHT;
		this.bRightLean = true;
		this.bLeftLean = false;
		this.bRestore = false;
	}
	
	private bool inRight ()
	{
		return this.flag == FLAG_RIGHT;
	}
	
	/// <summary>
	/// Tilt hysteresis: lean left starts below -0.1 and ends above -0.05 (mirrored on the right).
	/// Speed is 8 + 5 * |x| / 0.3. Example: x = 0.3 gives 13 units per second.
	/// </summary>
	private void UpdateLeanMotion (float deltaTime)
	{
		currentAcceX = Input.acceleration.x;
		if (this.inMiddle ()) {
			if (currentAcceX < -0.1f) {
				setLeft ();
			} else if (currentAcceX > 0.1f) {
				setRight ();
			}
		} else if (this.inLeft ()) {
			if (currentAcceX > -0.05f) {
				setMiddle ();
			}
		} else {
			if (this.inRight ()) {
				if (currentAcceX < 0.05f) {
					setMiddle ();
				}
			}
		}
		leanV = 8f + 5f * Mathf.Abs (currentAcceX) / 0.3f;
		if (bLeftLean) {
			// Stops at -roomWidth / 3 and trims the overshoot. Example: leanDis -1.0 with a step
			// of 0.2 moves only 0.0667, ending at -1.0667.
			if (leanDis > -roomWidth / 3f) {
				leanDis -= Time.deltaTime * leanV;
				if (leanDis >= -roomWidth / 3f) {
					transform.position -= new Vector3 (deltaTime * leanV, 0, 0);
				} else {
					this.transform.position -= new Vector3 (deltaTime * leanV - (-roomWidth / 3f - leanDis), 0, 0);
					leanDis = -roomWidth / 3f;
				}
			}
		} else if (bRightLean) {
			if (leanDis < roomWidth / 3f) {
				leanDis += Time.deltaTime * leanV;
				if (leanDis <= roomWidth / 3) {
					transform.position += new Vector3 (deltaTime * leanV, 0, 0);
				} else {
					this.transform.position += new Vector3 (deltaTime * leanV - (leanDis - roomWidth / 3f), 0, 0);
					leanDis = roomWidth / 3f;
				}
			}
		} else if (bRestore) {
			// Glides back to zero offset at the same speed, trimming the last step so the offset
			// lands exactly on 0.
			if (leanDis != 0) {
				if (leanDis > 0) {
					leanDis -= Time.deltaTime * leanV;
					if (leanDis >= 0) {
						this.transform.position -= new Vector3 (deltaTime * leanV, 0, 0);
					} else {
						this.transform.position -= new Vector3 (deltaTime * leanV + leanDis, 0, 0);
						leanDis = 0;
					}	
				} else if (leanDis < 0) {
					leanDis += Time.deltaTime * leanV;
					if (leanDis <= 0) {
						this.transform.position = transform.position + new Vector3 (deltaTime * leanV, 0, 0);
					} else {
						this.transform.position += new Vector3 (deltaTime * leanV - leanDis, 0, 0);
						leanDis = 0;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// One floor (2 units) up; only y changes, so any lean offset in x is kept.
	/// </summary>
	private void ProcessClimbUpState (float deltaTime)
	{
		float xAxis = 0;
		float yAxis = 0;
		CalculateDistance ("fastClimbLR", 0f, 2f, out xAxis, out yAxis);
		this.transform.position = new Vector3 (transform.position.x, yAxis, transform.position.z);
	}
	
	private void ProcessClimbLeftState (float deltaTime)
	{
		float xAxis = 0;
		float yAxis = 0;
		// One column left (-3.2) and one floor up (2).
		CalculateHDistance ("climbL", -3.2f, 2f, out xAxis, out yAxis);
		this.transform.position = new Vector3 (xAxis, yAxis, transform.position.z);
	}
	
	private void ProcessClimbRightState (float deltaTime)
	{
		float xAxis = 0;
		float yAxis = 0;
		CalculateHDistance ("climbR", 3.2f, 2f, out xAxis, out yAxis);
		this.transform.position = new Vector3 (xAxis, yAxis, transform.position.z);
	}
	
	/// <summary>
	/// Timing always uses the jumpLR clip length, whichever variant is playing.
	/// </summary>
	private void ProcessJumpUpState (float h)
	{
		float yAxis = 0;
		CaculateJumpDistance ("jumpLR", h, out yAxis);
		this.transform.position = new Vector3 (transform.position.x, yAxis, transform.position.z);
	}
	
	/// <summary>
	/// Falls at 5 units per second until the end coroutine takes over.
	/// </summary>
	private void ProcessBlowDownState (float deltaTime)
	{
		transform.Translate (0, -5 * deltaTime, 0, Space.World);
	}
	
	private void ProcessHandNippedState (float deltaTime)
	{
		transform.Translate (0, -5 * deltaTime, 0, Space.World);
	}
	
	private void ProcessHittedState (float deltaTime)
	{
		transform.Translate (0, -5 * deltaTime, 0, Space.World);
	}
	
	/// <summary>
	/// Slow climb of three floors (6 units).
	/// </summary>
	private void ProcessPrepareState (float deltaTime)
	{
		float xAxis = 0;
		float yAxis = 0;
		CalculateDistance ("slowClimb", 0f, 6f, out xAxis, out yAxis);
		this.transform.position = new Vector3 (transform.position.x, yAxis, transform.position.z);
	}
	
	/// <summary>
	/// Near the safe-landing floor, a forward ray from in front of the player snaps it onto the
	/// first wall hit and queues Landing. Otherwise it flies toward midPos along the start-to-mid
	/// direction, rises straight to endPos, and then rebuilds flyPath from the section the ray
	/// hits.
	/// </summary>
	private void ProcessFlyState (float deltaTime)
	{
		if (Game.gameDataManager.lastPlayFloorsNum + 1 >= Game.infiniteWallManager.floorCountData.safeLandStartFloor) {		
			RaycastHit hit;

			if (Physics.Raycast (transform.position + new Vector3 (0.0f, 0.5f, -5.0f), Vector3.forward, out hit, 10f)) {
				Wall other = ((Wall)(hit.collider.transform.root.gameObject.GetComponent ("Wall")));
				baseHeight = other.transform.position.y - 0.1f;
				baseLength = other.transform.position.x;
				PushCommand (ePlayerCommand.PlayerCommand_Landing);
				transform.position = new Vector3 (baseLength, baseHeight, -3.0f);
				Game.daoJumManager.huoJianBagController.flyOver = true;
				preStateProcessed = true;
				isUsingZhuangBei = false;
				Game.audioManager.StopFlyMusic ();
				return;
			}
		}
		
		if (transform.position.y < flyPath.midPos.y) {	
			Vector3 directionVector = flyPath.midPos - flyPath.startPos;
			directionVector.Normalize ();

			// A zero or flat direction would never raise y, so the player jumps directly to
			// midPos.
			if (directionVector == Vector3.zero || directionVector.y == 0) {
				transform.position = flyPath.midPos;
				return;
			} else {
				Vector3 delta = Game.daoJumManager.huoJianBagController.flyV * deltaTime * directionVector;
				this.transform.Translate (delta, Space.World);
				// Clamps x at midPos so the diagonal leg cannot overshoot sideways.
				if ((flyPath.midPos.x > flyPath.startPos.x 
			    && transform.position.x > flyPath.midPos.x) 
			    || (flyPath.midPos.x < flyPath.startPos.x 
				&& transform.position.x < flyPath.midPos.x)) {
				
					transform.position = new Vector3 (flyPath.midPos.x, transform.position.y, transform.position.z);
				}
			}
			
		} else if (transform.position.y < flyPath.endPos.y) {
			this.transform.Translate (Game.daoJumManager.huoJianBagController.flyV * deltaTime * Vector3.up, Space.World);
		} else {
			RaycastHit hit;
			
			if (Physics.Raycast (transform.position + new Vector3 (0.0f, 0.5f, -5.0f), Vector3.forward, out hit, 10f)) {
				Wall other = ((Wall)(hit.collider.transform.root.gameObject.GetComponent ("Wall")));
				float tempx = other.parentSection.xOffset + roomWidth * (other.parentSection.ExitIndex - 1);
				// Column positions come from section indices. Example: EntryIndex 2 gives xOffset
				// + 3.2.
				flyPath.startPos = new Vector3 (other.parentSection.xOffset + roomWidth * (other.parentSection.EntryIndex - 1),
			                                other.parentSection.yOffset, 0f);
			
				flyPath.midPos = new Vector3 (tempx,
			                              other.parentSection.yOffset + (other.parentSection.GetSectionFloorNum () - 1) * roomHeight,
			                              0f);
				flyPath.endPos = new Vector3 (tempx,
			                              other.parentSection.yOffset + other.parentSection.GetSectionFloorNum () * roomHeight,
			                              0f);
				
				// If the new start is below the safe floor + 2 height and within 40 units of it,
				// mid and end are raised 12 units.
				if (flyPath.startPos.y < (Game.infiniteWallManager.floorCountData.safeLandStartFloor + 2) * roomHeight
				    && flyPath.startPos.y + 40 > (Game.infiniteWallManager.floorCountData.safeLandStartFloor + 2) * roomHeight) {
				
					flyPath.midPos.y += 12;
					flyPath.endPos.y += 12;
				}	
			}
			
		}
		float z = transform.position.z;
		float deltaz = 0;
		// Velocity restarts at 0 every frame, so this acts as a fixed-fraction ease of z toward
		// -3.
		z = Mathf.SmoothDamp (z, -3f, ref deltaz, 0.1f);
		transform.position = new Vector3 (transform.position.x, transform.position.y, z);
	}
	
	/// <summary>
	/// Climbs one floor while easing z back to the wall plane; on completion the next command (by
	/// default ClimbUp) takes over.
	/// </summary>
	private void ProcessLandingState (float deltaTime)
	{
		float xAxis = 0;
		float yAxis = 0;
		CalculateDistance ("fastClimbLR", 0f, 2f, out xAxis, out yAxis);
		this.transform.position = new Vector3 (transform.position.x, yAxis, transform.position.z);
		
		float z = transform.position.z;
		float deltaz = 0;
		z = Mathf.SmoothDamp (z, 0f, ref deltaz, 0.1f);
		transform.position = new Vector3 (transform.position.x, transform.position.y, z);
	}

	/// <summary>
	/// Reborn countdown in phases. Rope_Reborn sets 101, and it blinks down to 100. While still in
	/// the reborn state, ClimbUp is pushed and the value set to 53. It blinks down to 50, then play
	/// returns to normal and Rope_Reset sets 0.
	/// </summary>
	private float rope_rebornTime;
	/// <summary>
	/// Respawns at rebornPos if a wall lies there; otherwise uses the exit column of the top floor
	/// of wallSectionBelong. Example: xOffset 0, ExitIndex 2, yOffset 20, 5 floors gives (3.2,
	/// 27.9).
	/// </summary>
	public void Rope_Reborn ()
	{
		Vector3 tempV = rebornPos;
		Vector3 rayFrom = tempV + new Vector3 (0, 3f, -10);
		RaycastHit hit;
		if (!Physics.Raycast (rayFrom, Vector3.forward, out hit, 20f)) {
			float tempx = wallSectionBelong.xOffset + (wallSectionBelong.ExitIndex - 1) * 3.2f;
			float tempy = wallSectionBelong.yOffset + (wallSectionBelong.GetSectionFloorNum () - 1) * 2.0f;
			if (wallSectionBelong.isCutted) {
			
				tempy += 12f;
			}
			transform.position = new Vector3 (tempx,
			                                  tempy - 0.1f, 0.0f);
		} else {
  			transform.position = tempV -
				(new Vector3 (0, 0.1f, 0));
		}
		baseLength = transform.position.x;
		baseHeight = transform.position.y;
		// Starts the first blink phase; the game state becomes Invincible until the countdown
		// falls to 50.
		rope_rebornTime = 101f;
		currentPlayerState = ePlayerState.PlayerState_RopeReborn;
		Game.gameState = eGameState.GameState_Invincible;
		animation.Play ("idle");
		IsFalling = false;
		Game.uiController.LouCengTiShiReset ();
	}

	/// <summary>
	/// Shows or hides the hat and rocket renderers together for the blink effect.
	/// </summary>
	void Property_SetVisivle (bool show)
	{
		hat_set (show);
		jet_set (show);
	
	}

	void hat_set (bool show)
	{
		Transform hat = gameObject.transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/Dummy_helmet/Hat");
		if (hat != null) {
			for (int i = 0; i < hat.GetChildCount(); i++) {
				if(hat.GetChild(i).renderer != null){
					hat.GetChild (i).renderer.enabled = show;
				}
			}
		}
	}

	void jet_set (bool show)
	{
		Transform rocket = gameObject.transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back/Rocket");
		if (rocket != null) {
			for (int i = 0; i < rocket.GetChildCount(); i++) {
				if(rocket.GetChild(i).renderer != null){
					rocket.GetChild (i).renderer.enabled = show;
				}
			}
		}
	}

	/// <summary>
	/// Ends reborn effects: zero countdown, all objects active, children back on layer 2, hat
	/// shown.
	/// </summary>
	public void Rope_Reset ()
	{
		rope_rebornTime = 0f;
		gameObject.SetActiveRecursively (true);
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			gameObject.transform.GetChild (i).gameObject.layer = 2;
		}
		hat_set (true);
	}

	/// <summary>
	/// Advances the countdown described on rope_rebornTime. Blinking toggles layers 2 and 10 and
	/// the prop renderers on a 0.2 s clock.
	/// </summary>
	void Rope_Reborn_Effect ()
	{
		if (rope_rebornTime > 100f) {
			rope_rebornTime -= Time.deltaTime;
			int count = (int)(Time.time / 0.2f);
			if (count % 2 == 0) {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 2;
				}
				Property_SetVisivle (true);
			} else {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 10;
				}
				Property_SetVisivle (false);
			}		
		} else if (rope_rebornTime > 90f && currentPlayerState == ePlayerState.PlayerState_RopeReborn) {
			accumulatedTime = 0f;
			currentAnimationName = "fastClimbRL";
			PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbUp);
			rope_rebornTime = 100.0f - 47;
			
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				gameObject.transform.GetChild (i).gameObject.layer = 2;
			}
			Property_SetVisivle (true);
		} else if (rope_rebornTime > 50f) {
			rope_rebornTime -= Time.deltaTime;
			int count = (int)(Time.time / 0.2f);
			if (count % 2 == 0) {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 2;
				}
				Property_SetVisivle (true);
			} else {
				for (int i = 0; i < gameObject.transform.childCount; i++) {
					gameObject.transform.GetChild (i).gameObject.layer = 10;
				}
				Property_SetVisivle (false);
			}
		} else if (rope_rebornTime > 0f) {
			if (Game.gameState == eGameState.GameState_Invincible) {
				Game.gameState = eGameState.GameState_Gaming;
			}
			Rope_Reset ();
		}
	}

	/// <summary>
	/// Coroutine that waits x seconds, then forces a ClimbUp.
	/// </summary>
	IEnumerator Rope_pushcommand (float x)
	{
		yield return new WaitForSeconds (x);
		PushImmediateCommand (ePlayerCommand.PlayerCommand_ClimbUp);
	}
	
	/// <summary>
	/// Order matters here. The transform is placed before ResetSpeed and ResetData read it. ClimbUp
	/// is queued while idle plays, and Update stays gated by the countdown or tutorial state until
	/// play begins.
	/// </summary>
	public void StartGame ()
	{
		Game.daoJumManager.Reset ();
		Game.daoJumManager.GetHat = false;
		Game.daoJumManager.CollideCount = 0;
		Rope_Reset ();
		IsFalling = false;

		leanDis = 0.0f;
		playSpeed = 0.55f;
		preStateProcessed = true;
		currentAnimationName = "fastClimbLR";
		animation.Stop ();
		transform.position = new Vector3 (1 * roomWidth, 2 * roomHeight - 0.1f, -0.0f);
		preFrameHeight = transform.position.y;
		// Puts the camera 3.4 below and 6 behind the player before retargeting the follow script.
		Camera.mainCamera.transform.position = Game.player.transform.position - new Vector3 (0, 3.4f, 6);
		((CameraSmoothFollow)Camera.mainCamera.GetComponent ("CameraSmoothFollow")).target = Game.player.transform;
		((CameraSmoothFollow)Camera.mainCamera.GetComponent ("CameraSmoothFollow")).ResetWantedPos ();
		ResetSpeed (playSpeed);
		ResetData ();
		ResetStopMovingState ();
		commandQueue.Clear ();
		if (!Game.gameDataManager.gameData.settingsData.showTutorial) {
			Game.gameState = eGameState.GameState_CountDownTimer;
		} else {
			Game.gameState = eGameState.GameState_ShowTutorPage;
			Game.uiController.countDownTimer.gameObject.active = false;
		}
		commandQueue.Enqueue (ePlayerCommand.PlayerCommand_ClimbUp);
		currentPlayerState = ePlayerState.PlayerState_ClimbUp;
		animation ["idle"].wrapMode = WrapMode.Loop;
		animation.Play ("idle");
		isZaHuoJianCenterJump = false;
	}

	/// <summary>
	/// Casts a ray from 10 units in front of the root bone into the wall and judges the cell by
	/// wall type. While invincible every hit is valid and only rebornPos is chosen. Otherwise brick
	/// walls always fail. Rocket and cave cells pass only above 1.5 or for a jump right after a
	/// climb up. ZhuanLouYangTai passes only beyond 1 to the right. No hit means invalid.
	/// </summary>
	private bool CheckPlayerPosValid ()
	{
		bool valid;
		RaycastHit hit;
		Vector3 ray = transform.FindChild ("Bip01").position + new Vector3 (0, 0f, -10);
		if (Physics.Raycast (ray, Vector3.forward, out hit, 20f)) {
			Vector3 tempPos = hit.collider.transform.position;
			Vector3 playerPos = ray;

			Wall contactWall = null;
			if (hit.collider.transform.root != null) {
				contactWall = (Wall)hit.collider.transform.root.GetComponent ("Wall");
				// The hit wall's section is remembered for Rope_Reborn's fallback spawn.
				wallSectionBelong = contactWall.parentSection;
			} else {
				contactWall = (Wall)hit.collider.transform.GetComponent ("Wall");
				wallSectionBelong = contactWall.parentSection;
			}

					
			if (Game.gameState == eGameState.GameState_Invincible) {
				if ((contactWall.wallType == eWallType.WallType_ZhuanLouZaHuoJian
				     || contactWall.wallType == eWallType.WallType_MoTianZaHuoJian
				     || contactWall.wallType == eWallType.WallType_MiGongShiKu)) {
					rebornPos = tempPos + new Vector3 (0f, 2f, 0f);
				} else if (contactWall.wallType == eWallType.WallType_ZhuanLouYangTai) {
					rebornPos = tempPos + new Vector3 (3.2f, 0f, 0f);
				} else if (contactWall.wallType == eWallType.WallType_MiGongYangTai) {
					if (playerPos.x - tempPos.x > 1f) {
						rebornPos = tempPos + new Vector3 (3.2f, 0f, 0f);
					} else {
						rebornPos = tempPos;
					}
				} else if (contactWall.wallType ==eWallType.WallType_MiGong2
				           || contactWall.wallType ==eWallType.WallType_MoTian2
				           || contactWall.wallType ==eWallType.WallType_ZhuanLou2) {
					if (playerPos.y - tempPos.y > 1.5f) {
						rebornPos = tempPos + new Vector3 (0f, 2f, 0f);
					} else {
						rebornPos = tempPos;
					}
				} else if (contactWall.wallType == eWallType.WallType_MiGong3
				           || contactWall.wallType == eWallType.WallType_MoTian3
				           || contactWall.wallType == eWallType.WallType_ZhuanLou3) {
					// Multi-floor walls place rebornPos on the floor the player reached. Example:
					// player 3.0 above the wall origin gives +2.
					if (playerPos.y - tempPos.y > 3.5f) {
						rebornPos = tempPos + new Vector3 (0f, 4f, 0f);
					} else if (playerPos.y - tempPos.y > 1.5f) {
						rebornPos = tempPos + new Vector3 (0f, 2f, 0f);
					} else {
						rebornPos = tempPos;
					}
				} else {
					rebornPos = tempPos;
				}
				valid = true;
			} else if (contactWall.wallType == eWallType.WallType_ZhuanLouZhuanQiang
			           || contactWall.wallType == eWallType.WallType_MoTianZhuanQiang
			           || contactWall.wallType == eWallType.WallType_MiGongZhuanQiang) {
				rebornPos = tempPos;
				valid = false;
			} else if (contactWall.wallType == eWallType.WallType_ZhuanLouZaHuoJian
			           || contactWall.wallType == eWallType.WallType_MoTianZaHuoJian
			           || contactWall.wallType == eWallType.WallType_MiGongShiKu) {
				rebornPos = tempPos + new Vector3 (0f, 2f, 0f);

				if (playerPos.y - tempPos.y > 1.5f) {
					valid = true;
				} else {
					// Lets a climb-up followed by a jump use the short center jump instead of
					// failing.
					if (lastPlayerCommand == ePlayerCommand.PlayerCommand_ClimbUp
					    && currentPlayerCommand == ePlayerCommand.PlayerCommand_JumpUp) {
						isZaHuoJianCenterJump = true;
						valid = true;
					} else {
						valid = false;
					}
				}
			} else if (contactWall.wallType == eWallType.WallType_ZhuanLouYangTai) {
				rebornPos = tempPos + new Vector3 (3.2f, 0f, 0f);
				if (playerPos.x - tempPos.x > 1f) {
					valid = true;
				} else {
					valid = false;
				}
			} else if (contactWall.wallType == eWallType.WallType_MiGongYangTai) {
				if (playerPos.x - tempPos.x > 1f) {
					rebornPos = tempPos + new Vector3 (3.2f, 0f, 0f);
				} else {
					rebornPos = tempPos;
				}
				valid = true;
			} else if (contactWall.wallType == eWallType.WallType_MiGong2
			           || contactWall.wallType == eWallType.WallType_MoTian2
			           || contactWall.wallType == eWallType.WallType_ZhuanLou2) {
				if (playerPos.y - tempPos.y > 1.5f) {
					rebornPos = tempPos + new Vector3 (0f, 2f, 0f);
				} else {
					rebornPos = tempPos;
				}
				valid = true;
			} else if (contactWall.wallType == eWallType.WallType_MiGong3
			           || contactWall.wallType == eWallType.WallType_MoTian3
			           || contactWall.wallType == eWallType.WallType_ZhuanLou3) {
				if (playerPos.y - tempPos.y > 3.5f) {
					rebornPos = tempPos + new Vector3 (0f, 4f, 0f);
				} else if (playerPos.y - tempPos.y > 1.5f) {
					rebornPos = tempPos + new Vector3 (0f, 2f, 0f);
				} else {
					rebornPos = tempPos;
				}
				valid = true;
			} else {
				rebornPos = tempPos;
				valid = true;
			}
		} else {
			valid = false;
		}
		return valid;
	}

	void OnDrawGizmos ()
	{
		// Draws the first flight leg in the scene view.
		Gizmos.DrawLine(flyPath.startPos,flyPath.midPos);
	}
	
	/// <summary>
	/// Ends the stop once the elapsed time reaches the target, handing control back to the queue.
	/// </summary>
	private void ProcessStopMovingState (float deltaTime)
	{
		stopAccumulatedTime += deltaTime;
		if (stopAccumulatedTime >= stopTargetTime) {
			preStateProcessed = true;
			ResetStopMovingState ();
		}
	}
	
	/// <summary>
	/// Zeroes the stop timers and hides the reminder UI.
	/// </summary>
	private void ResetStopMovingState ()
	{
		addStopCommandCount = 0;
		stopAccumulatedTime = 0f;
		stopTargetTime = 0f;
		Game.uiController.HideStopMovingReminderTime ();
	}

	/// <summary>
	/// Attaches a rocket named Rocket under Bone_back, the path jet_set looks for. Any exception is
	/// caught and discarded, leaving isUsingZhuangBei set.
	/// </summary>
	public void InitializeFlyState ()
	{
		try {
			isUsingZhuangBei = true;
			GameObject rocket = Instantiate (Game.infiniteWallManager.GetRocketItem ()) as GameObject;
			rocket.transform.name = "Rocket";
			rocket.transform.parent = transform.FindChild ("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back");
			rocket.transform.localPosition = Vector3.zero;
		} catch  {
		}
	
	}

	public void ClearCommandQueue ()
	{
		commandQueue.Clear ();
	}
}
