/*
 * Loops a boss between its attack and idle animations. Start plays attack and adds an event at the
 * end of the attack clip that calls PostAttack. PostAttack plays idle, waits animationInterval
 * seconds and then plays attack again. The Play*Music methods play the boss voice and hand clips
 * at default volume.
 */
using UnityEngine;
using System.Collections;

public class BossAnimationController : MonoBehaviour 
{
    public AudioClip xingXingDuoJiao; //boss喊出“哼，甜头尝完了是想逃吗？”
    public AudioClip xingXingChuiXiong; //boss喊出“我只想要老鼠的尾巴你们为什么全部想要我的命”
    public AudioClip bossHuiDongHand; //抓取手挥动的音效

    public float animationSpeed = 1.0f;
    public float animationInterval = 2.0f;

    void Start()
    {
        foreach (AnimationState state in animation)
        {
            state.speed = animationSpeed;

            animation.wrapMode = WrapMode.Loop;
        }

        animation.Play("attack");

        AnimationEvent evt = new AnimationEvent();
        // The event time equals the clip length, so PostAttack fires when attack finishes.
        evt.time = animation["attack"].length;
        evt.functionName = "PostAttack";
        animation["attack"].clip.AddEvent(evt);

    }

    // Update is called once per frame
    void Update()
    {
	}

    IEnumerator PostAttack()
    {
        animation.Play("idle");

        yield return new WaitForSeconds(animationInterval);

        animation.Play("attack");
    }

    void PlayDuoJiaoMusic()
    {
        audio.PlayOneShot(xingXingDuoJiao);
    }

    void PlayChuiXiongMusic()
    {
        audio.PlayOneShot(xingXingChuiXiong);
    }

    void PlayHuiDongHandMusic()
    {
        audio.PlayOneShot(bossHuiDongHand);
    }
}
