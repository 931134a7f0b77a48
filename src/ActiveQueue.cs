/*
 * Activates queued GameObjects gradually instead of all at once. AddObj enqueues, and because this
 * is a plain class the owner must call Update every frame. While the player flies, the countdown
 * runs or the tutorial shows, Update drains the whole queue in one call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActiveQueue
{
    private Queue<GameObject> objQueue;
    int count = 0;
    int frameInterval = 2;

    public ActiveQueue()
    {
        objQueue = new Queue<GameObject>();
    }


    public void Update()
    {
        if (Game.playerController.currentPlayerState == ePlayerState.PlayerState_Flying ||
            Game.gameState == eGameState.GameState_CountDownTimer ||
            Game.gameDataManager.gameData.settingsData.showTutorial == true)
        {
            while (objQueue.Count > 0)
            {
                objQueue.Dequeue().SetActiveRecursively(true);
            }
        }
        else
        {
            // With frameInterval 2, two calls raise count to 2 and return early. The third call
            // activates one object and resets count, so one object comes on every three calls.
            if (frameInterval > count)
            {
                count++;
                if (count > 100000)
                {
                    count = 0;
                }
                return;
            }
            if (objQueue.Count > 0)
            {
                objQueue.Dequeue().SetActiveRecursively(true);
                count = 0;
            }
        }
    }

    public void AddObj(GameObject obj)
    {
        objQueue.Enqueue(obj);
    }

    public void ClearQueue()
    {
        objQueue.Clear();
    }
}
