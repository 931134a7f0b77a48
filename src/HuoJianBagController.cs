/*
 * Plain flight state holder. The constructor does not call Reset, so flyV is 20 until Reset runs;
 * Reset then sets it to 10 and clears the other fields.
 */
using UnityEngine;

public class HuoJianBagController
{
    public bool getHuoJianBag;//获得火箭背包

    public float flyV = 20.0f;//飞行速度
    public float flyAccumulatedDis;//飞行已经走过的距离

    public float flyAccumulatedTime;//飞行已经点用时


    public bool isSlowDown;//正在减速
    public bool flyOver;//飞行完毕

    public HuoJianBagController()
    {

    }

    public void Reset()
    {
        getHuoJianBag = false;//获得火箭背包

        flyAccumulatedDis = 0;

        flyAccumulatedTime = 0;


        isSlowDown = false;//正在减速
        flyOver = false;//飞行完毕

        flyV = 10;//飞行速度
    }
}
