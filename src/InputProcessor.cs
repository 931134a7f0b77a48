/*
 * Turns the first touch's swipe, or a held A, D or W key, into climb or jump commands on
 * Game.playerController. Input is ignored unless the game is in the Gaming or Invincible state,
 * the head of the command queue is not a hit or fly reaction, and the player is not flying or
 * landing. The controller's commandAdded flag is shared state: it pairs a touch's start with its
 * end, and it lets a held key give only one command. In StopMoving and RopeReborn the command goes
 * through PushImmediateCommand, and "up" becomes ClimbUp instead of JumpUp.
 */
using UnityEngine;

public class InputProcessor : MonoBehaviour {
	
	Vector2 touchBeginPoint = Vector2.zero;
	
	void Start() {
		// Frame rate requested once at startup; per-frame polling in Update depends on it.
		Application.targetFrameRate = 60;
	}
	
	void Update() {
		if (Game.gameState != eGameState.GameState_Gaming && Game.gameState != eGameState.GameState_Invincible) {
			return ;
		}
		
		// if player is busy with something important
		if (Game.playerController.commandQueue.Count > 0) {
			if  (Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_BlowDown 					||
				 Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_HandNipped 					||
				 Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_Hitted 						||
				 Game.playerController.commandQueue.Peek() == ePlayerCommand.PlayerCommand_Fly) {
				return;
			}
		}
		if (Game.playerController.currentPlayerState == ePlayerState.PlayerState_Flying 	||
			Game.playerController.currentPlayerState == ePlayerState.PlayerState_Landing) {
			return;
		}
		
		// listen for touch or keyboard input
		if (!Game.useKeyBoard) {
			// Only the first touch is read; any other fingers are ignored.
			if (Input.touchCount <= 0) {
				return;
			}
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began) {
				// Marks that a swipe has started, so an Ended phase without a matching Began is
				// dropped.
				Game.playerController.commandAdded = true;
				touchBeginPoint = Input.GetTouch(0).position;
			}else if (touch.phase == TouchPhase.Ended && Game.playerController.commandAdded) {
				Game.playerController.commandAdded = false;
				// Movements under 12 pixels count as a tap and give no command, but commandAdded
				// is already cleared so the next touch starts fresh.
				if ((touch.position - touchBeginPoint).magnitude < 12) {
					return ;
				}
				Vector2 diff = touch.position - touchBeginPoint;
				diff.Normalize();
				// On the unit vector, y between -0.866 and 0.707 counts as sideways. A swipe of
				// (30, 40) normalizes to (0.6, 0.8); 0.8 is above 0.707, so it counts as up. A
				// swipe with y below -0.866, within 30 degrees of straight down, matches no branch
				// and is dropped.
				if (diff.y >= -(Mathf.Sqrt(3) / 2) && diff.y <= (1 / Mathf.Sqrt(2))) {
					if (diff.x >= 0) {
						if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
							Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
							Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbRight);
						}else {
							Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbRight);
						}
					}else {
						if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
							Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
							Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
						}else {
							Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
						}
					}
				}else if (diff.y > (1 / Mathf.Sqrt(2))) {
					if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
						Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_JumpUp);
					}else {
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbUp);
					}
				}
			}
		}else {
			// if no button is Down then reset commandAdded 
			if (!Input.anyKey) {
				// With no key held the flag is cleared, so the next key press gives one new
				// command.
				Game.playerController.commandAdded = false;
			}
			if (Input.GetKey(KeyCode.A)) {
				if (!Game.playerController.commandAdded) {
					// Unlike touch input, a key press drops any queued commands first, so the new
					// direction replaces them.
					Game.playerController.commandQueue.Clear();
					if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
						Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
					}else {
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbLeft);
					}
					Game.playerController.commandAdded = true;
				}
			}else if (Input.GetKey(KeyCode.D)) {
				if (!Game.playerController.commandAdded) {
					Game.playerController.commandQueue.Clear();
					if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
						Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbRight);
					}else {
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbRight);
					}
					Game.playerController.commandAdded = true;
				}
			}else if (Input.GetKey(KeyCode.W)) {
				if (!Game.playerController.commandAdded) {
					Game.playerController.commandQueue.Clear();
					if (Game.playerController.currentPlayerState != ePlayerState.PlayerState_StopMoving &&
						Game.playerController.currentPlayerState != ePlayerState.PlayerState_RopeReborn) {
						Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_JumpUp);
					}else {
						Game.playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_ClimbUp);
					}
					Game.playerController.commandAdded = true;
				}
			}
		} 
	}
}
