/*
 * Plain state holder. The constructor runs Reset, which clears the pickup flag, the timers and the
 * collide count but leaves hat, keepTime, flashTime and renderEntity as they were set.
 */
using UnityEngine;

public class HatController
{
    public bool getHat;

    public GameObject hat;

    public float keepTime;

    public float flashTime;//间隔
    public float accumulatedTime;//实际

    public float flashStepTime;//闪烁用时

    public Transform renderEntity;

    public int collideCount;

    public HatController()
    {
        Reset();
    }

    public void Reset()
    {
        getHat = false;

        accumulatedTime = 0;

        flashStepTime = 0;
        
        collideCount = 0;
    }
}
