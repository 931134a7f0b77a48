/*
 * Chase camera that sits behind and below the target and moves in LateUpdate, after the player has
 * updated. It only moves while the player climbs, jumps, flies, lands or is in rope reborn; in any
 * other state it stays still. Each axis is smoothed separately with Mathf.SmoothDamp, which keeps
 * its current positions and velocities in fields. The camera also handles string messages that
 * call AddMoney_IAP or steer the player by number.
 */
using System;
using UnityEngine;

public class CameraSmoothFollow : MonoBehaviour
{
    public Transform target;

	private float distance = 8.0f;
	private float height = 0.8f;
	/// <summary>
	/// Smoothing time for x and y; z always uses 0.5 seconds.
	/// </summary>
	private float distanceSnapTime = 0.1f;
	Vector3 deltaPos = Vector3.zero;

    public float Distance
	{
		get { return distance; }
		set { distance = value; }
	}

	public float Height
	{
		get { return height; }
		set { height = value; }
	}

	public float SnapTime
	{
		get { return distanceSnapTime; }
		set { distanceSnapTime = value; }
	}

    Vector3 wantedPosition;
    float xVelocity = 0.0F;
    float yVelocity = 0.0F;
    float zVelocity = 0.0F;

    /// <summary>
    /// Smoothed camera coordinates. ResetWantedPos seeds them from the camera's position; otherwise
    /// they start at 0.
    /// </summary>
    float currentX;
    float currentY;
    float currentZ;

    ePlayerState eps;


    // Use this for initialization
    void Start()
    {

    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        eps = Game.GetPlayerState();

        if (eps == ePlayerState.PlayerState_RopeReborn ||
            eps == ePlayerState.PlayerState_ClimbLeft ||
            eps == ePlayerState.PlayerState_ClimbRight ||
            eps == ePlayerState.PlayerState_ClimbUp ||
            eps == ePlayerState.PlayerState_JumpUp ||
            eps == ePlayerState.PlayerState_Flying ||
            eps == ePlayerState.PlayerState_Landing)
        {
            if (Game.playerController.GetCurrentState() == ePlayerState.PlayerState_Flying)
            {

                Vector3 targetPos = target.position;
                wantedPosition.x = targetPos.x;
                wantedPosition.z = targetPos.z - 4;
                wantedPosition.y = targetPos.y - 2;

                currentX = Mathf.SmoothDamp(currentX, wantedPosition.x, ref xVelocity, distanceSnapTime);
                // Y smoothing time is distanceSnapTime * 0.01, which is 0.001 s with the default
                // 0.1, so height tracks the flying player almost at once while x and z still ease
                // in.
                currentY = Mathf.SmoothDamp(currentY, wantedPosition.y, ref yVelocity, distanceSnapTime* 0.01f);
                currentZ = Mathf.SmoothDamp(currentZ, wantedPosition.z, ref zVelocity, 0.5f);

                transform.position = new Vector3(currentX, currentY, currentZ);
                transform.LookAt(transform.position + new Vector3(0, 0.7f, 1));

                //无人机晃动
                transform.localPosition -= deltaPos;
                // Shake step: subtracts the previous random offset and adds a new x/y offset of
                // length at most 0.02, since insideUnitSphere has radius 1 and z is zeroed.
                deltaPos = UnityEngine.Random.insideUnitSphere / 50;
                deltaPos.z = 0;
                transform.localPosition += deltaPos;

            }
            else
            {

                Vector3 targetPos = target.position;
                wantedPosition.x = targetPos.x;
                // Outside flight the camera sits 5 units back instead of 4 and looks up more
                // steeply, 0.95 per unit forward instead of 0.7.
                wantedPosition.z = targetPos.z - 5;
                wantedPosition.y = targetPos.y - 2;

                currentX = Mathf.SmoothDamp(currentX, wantedPosition.x, ref xVelocity, distanceSnapTime);
                currentY = Mathf.SmoothDamp(currentY, wantedPosition.y, ref yVelocity, distanceSnapTime);
                currentZ = Mathf.SmoothDamp(currentZ, wantedPosition.z, ref zVelocity, 0.5f);

                transform.position = new Vector3(currentX, currentY, currentZ);
                transform.LookAt(transform.position + new Vector3(0, 0.95f, 1));
            }
        }
    }

    public void ResetWantedPos()
    {
        // Velocities are not reset, so speed left from earlier SmoothDamp calls carries over.
        wantedPosition = target.position;

        currentX = transform.position.x;
        currentY = transform.position.y;
        currentZ = transform.position.z;
    }

    void message(string str)
    {
        UnityEngine.Debug.Log(str);
        // Only these five payload strings add money, each by its matching amount; any other string
        // is only logged.
        if (str.Equals("payload1"))
        {
            Game.gameDataManager.AddMoney_IAP(1);
        }
        else if (str.Equals("payload2"))
        {
            Game.gameDataManager.AddMoney_IAP(2);
        }
        else if (str.Equals("payload5"))
        {
            Game.gameDataManager.AddMoney_IAP(5);
        }
        else if (str.Equals("payload10"))
        {
            Game.gameDataManager.AddMoney_IAP(10);
        }
        else if (str.Equals("payload15"))
        {
            Game.gameDataManager.AddMoney_IAP(15);
        }
    }

    void controllPlayer(string order)
    {
        PlayerController playerController = (PlayerController)Game.player.GetComponent("PlayerController");
        UnityEngine.Debug.Log("controllPlayer");
        UnityEngine.Debug.Log(playerController);
        if (playerController != null)
        {
            // int.Parse throws FormatException for a non-numeric order.
            playerController.controllPlayerByShoe(int.Parse(order));
        }
    }
}
