/*
 * Plays all game sound. Background music and the jet loop have their own AudioSources, while every
 * effect is a PlayOneShot on the component's own audio source. Effect volume is read from the
 * saved soundVolume at each call, so a slider change applies to the next sound. Start runs Init,
 * which copies the saved volumes into the options-page sliders and sources, so the options page
 * must already be reachable through Game.uiController at that point. The Set*Volume methods go the
 * other way, from slider to saved settings.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Background music source, whose volume follows the saved musicVolume rather than soundVolume.
    /// </summary>
    public AudioSource music;//背景音乐
    /// <summary>
    /// Looping jet sound for flight. Its volume is set from soundVolume directly, unlike the
    /// one-shot effects, which pass soundVolume on each call.
    /// </summary>
    public AudioSource jet;	//喷气式飞机音乐

    public AudioClip secondClip;
	public AudioClip jumpUpClip;
	public AudioClip climbUp;
	public AudioClip climpLeftOrRight;
    public AudioClip maleCry;
    public AudioClip femaleCry;
    public AudioClip ninJaCry;
    public AudioClip xingXingCry;
	public AudioClip glassBroken;
	public AudioClip tvBroken;
	public AudioClip hitAdvertiseBoard;
	public AudioClip buttonPressed;
	public AudioClip coinCollided;
    public AudioClip openWindow;

    public AudioClip bigCoin;
    public AudioClip uiClip;

    /// <summary>
    /// Voice lines per character. The random index drawn in the jump and climb methods is also the
    /// array index, so these sizes must stay at least 7, 5, 7 and 5.
    /// </summary>
    public AudioClip[] randomFemale = new AudioClip[7];
    //忍者于猫
    public AudioClip[] ninJa = new AudioClip[5];
    //斜眼猫的喊话
    public AudioClip[] xingXing = new AudioClip[7];
    //男性老鼠
    public AudioClip[] randomMale = new AudioClip[5];

    // Use this for initialization
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //暂停播放
    public void Pause()
    {
        // Pauses the music and the effect source; the jet source is handled separately by
        // PauseFlyMusic.
        music.Pause();
        audio.Pause(); 	//暂停播放特效音乐
    }

    //继续播放
    public void UnPause()
    {
        // Resumes the effect source before the music; the jet stays off until UnpauseFlyMusic
        // runs.
        audio.Play();
        music.Play();		//继续播放背景音乐
    }

    public void PlayOpenWindowMusic()
    {
        // The window sound plays at half the saved sound volume.
        audio.PlayOneShot(openWindow, Game.gameDataManager.gameData.settingsData.soundVolume * 0.5f);
    }

    //播放第二段音乐
    public void PlaySecondMusic()
    {
        audio.PlayOneShot(secondClip, Game.gameDataManager.gameData.settingsData.soundVolume);
    }

    //jumpup
    public void PlayJumpupMusic()
    {
        // The character name picks the voice set. Random.Range with ints excludes the upper bound,
        // so FangNu draws 0..19 and speaks only for 0..4, a 5 in 20 chance; YiZu has 7 in 28,
        // NinJa 5 in 20 and XingXing 7 in 27. Any other name gets no voice, only the jump clip at
        // the end.
        if (Game.gameDataManager.currentCharacter.name == "FangNu")
        {
            int randomIndex = UnityEngine.Random.Range(0, 20);
            if (randomIndex < 5)
            {

                // Voices get 0.2 extra volume only when sound is on, so a zero setting stays
                // silent.
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(randomMale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);				//男性老鼠随机jumpup喊话
                }
                else
                {
                    audio.PlayOneShot(randomMale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "YiZu")
        {
            int randomIndex = UnityEngine.Random.Range(0, 28);
            if (randomIndex < 7)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(randomFemale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);				//妹子老鼠随机jumpup喊话
                }
                else
                {
                    audio.PlayOneShot(randomFemale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "NinJa")
        {
            int randomIndex = UnityEngine.Random.Range(0, 20);
            if (randomIndex < 5)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(ninJa[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);
                }
                else
                {
                    audio.PlayOneShot(ninJa[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "XingXing")
        {
            int randomIndex = UnityEngine.Random.Range(0, 27);
            if (randomIndex < 7)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(xingXing[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);
                }
                else
                {
                    audio.PlayOneShot(xingXing[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        // The jump clip plays every time, whether or not a voice line was chosen.
        audio.PlayOneShot(jumpUpClip, Game.gameDataManager.gameData.settingsData.soundVolume);
    }

    //climbup
    public void PlayClimbupMusic()
    {
        audio.PlayOneShot(climbUp, Game.gameDataManager.gameData.settingsData.soundVolume);				//爬墙又往上跑的声音
    }

    //climbleftright
    public void PlayClimbLeftOrRightMusic()
    {
        // Uses the same character voice draw as PlayJumpupMusic, then plays the sideways climb
        // clip.
        if (Game.gameDataManager.currentCharacter.name == "FangNu")
        {
            int randomIndex = UnityEngine.Random.Range(0, 20);
            if (randomIndex < 5)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(randomMale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);			//男性老鼠随机climbleft喊话
                }
                else
                {
                    audio.PlayOneShot(randomMale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);	
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "YiZu")
        {
            int randomIndex = UnityEngine.Random.Range(0, 28);
            if (randomIndex < 7)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(randomFemale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);			//妹子老鼠随机climbleft喊话
                }
                else
                {
                    audio.PlayOneShot(randomFemale[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "NinJa")
        {
            int randomIndex = UnityEngine.Random.Range(0, 20);
            if (randomIndex < 5)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(ninJa[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);
                }
                else
                {
                    audio.PlayOneShot(ninJa[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);	
                }
            }
        }
        else if (Game.gameDataManager.currentCharacter.name == "XingXing")
        {
            int randomIndex = UnityEngine.Random.Range(0, 27);
            if (randomIndex < 7)
            {
                if (Game.gameDataManager.gameData.settingsData.soundVolume > 0)
                {
                    audio.PlayOneShot(xingXing[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume + 0.2f);
                }
                else
                {
                    audio.PlayOneShot(xingXing[randomIndex], Game.gameDataManager.gameData.settingsData.soundVolume);
                }
            }
        }
        audio.PlayOneShot(climpLeftOrRight, Game.gameDataManager.gameData.settingsData.soundVolume);			//爬墙左右移动的声音
    }

    //被其他人抓住的时候会喊救命的音效
    public void PlayCryMusic()
    {
        // Only the four known character names get a cry; any other name plays nothing.
        if (Game.gameDataManager.currentCharacter.name == "FangNu")
        {
            audio.PlayOneShot(maleCry, Game.gameDataManager.gameData.settingsData.soundVolume);		//男性老鼠被抓住了喊叫
        }
        else if (Game.gameDataManager.currentCharacter.name == "YiZu")
        {
            audio.PlayOneShot(femaleCry, Game.gameDataManager.gameData.settingsData.soundVolume);		//妹子老鼠被抓住了喊叫
        }
        else if (Game.gameDataManager.currentCharacter.name == "NinJa")
        {
            audio.PlayOneShot(ninJaCry, Game.gameDataManager.gameData.settingsData.soundVolume);		//忍者
        }
        else if (Game.gameDataManager.currentCharacter.name == "XingXing")
        {
            audio.PlayOneShot(xingXingCry, Game.gameDataManager.gameData.settingsData.soundVolume);
        }
    }

    //碰到玻璃时的声音
    public void PlayGlassBrokenMusic()
    {
        audio.PlayOneShot(glassBroken, Game.gameDataManager.gameData.settingsData.soundVolume);			//碰到玻璃的声音
    }

    //碰到电视机时的声音
    public void PlayTvBrokenMusic()
    {
        audio.PlayOneShot(tvBroken, Game.gameDataManager.gameData.settingsData.soundVolume);						//碰到电视机的声音
    }

    //碰到广告牌时的声音
    public void PlayAdvertiseBoard()
    {
        audio.PlayOneShot(hitAdvertiseBoard, Game.gameDataManager.gameData.settingsData.soundVolume);				//碰到广告牌的声音
    }

    //按键按下时的声音
    public void PlayButtonPressedMusic()
    {
        audio.PlayOneShot(buttonPressed, Game.gameDataManager.gameData.settingsData.soundVolume);	//ui中按按钮的声音
    }

    //收集金币时的声音
    public void PlayCoinCollidedMusic()
    {
        // Skipped whenever audio.isPlaying is true; otherwise plays at half the saved sound
        // volume.
        if (!audio.isPlaying)
        {
            audio.PlayOneShot(coinCollided, Game.gameDataManager.gameData.settingsData.soundVolume * 0.5f);	
        }
    }

    //火箭飞行背景声音播放
    public void PlayFlyMusic()
    {
        jet.Play();
    }

    //停止飞行音乐
    public void StopFlyMusic()
    {
        jet.Stop();
    }

    //暂停飞行音乐
    public void PauseFlyMusic()
    {
        // Stops rather than pauses, so UnpauseFlyMusic starts the jet loop from the beginning.
        jet.Stop();
    }

    //继续喷气式飞机音乐
    public void UnpauseFlyMusic()
    {
        // Restarts the jet only if the player is still flying, so resuming outside flight stays
        // quiet.
        if (Game.playerController.GetCurrentState() == ePlayerState.PlayerState_Flying)
        {
            jet.Play();
        }
    }

    //设置背景音乐的音量
    public void SetMusicVolume()
    {
        // Acts only while the options page is shown. The slider value is saved to settings at once
        // and then applied to the music source.
        if (Game.gameState == eGameState.GameState_ShowOptionsPage)
        {
            UISlider slider = Game.uiController.gameOptionsPage.transform.FindChild("OptionsPage/MusicVolume").GetComponent<UISlider>();

            float value = slider.Value;
            Game.gameDataManager.gameData.settingsData.musicVolume = value;
            Game.gameDataManager.Save();
            music.volume = value;
        }
    }

    //设置音效声音大小
    public void SetSoundVolume()
    {
        if (Game.gameState == eGameState.GameState_ShowOptionsPage)
        {
            UISlider slider = Game.uiController.gameOptionsPage.transform.FindChild("OptionsPage/SoundVolume").GetComponent<UISlider>();

            float value = slider.Value;
            // Only the jet source takes the value directly; one-shot effects pick up the saved
            // value on their next call.
            jet.volume = value; //喷气发动机的音乐
            Game.gameDataManager.gameData.settingsData.soundVolume = value;
            Game.gameDataManager.Save();

        }
    }

    public void Init()
    {
        // Needs the sliders at OptionsPage/MusicVolume and OptionsPage/SoundVolume under
        // gameOptionsPage to exist when Start runs.
        InitMusicVolume();
        InitSoundVolume();
    }

    public void InitMusicVolume()
    {
        // Sets the slider first and then the music source, so the page shows the loaded value.
        UISlider slider = Game.uiController.gameOptionsPage.transform.FindChild("OptionsPage/MusicVolume").GetComponent<UISlider>();
        slider.Value = Game.gameDataManager.gameData.settingsData.musicVolume;
        music.volume = Game.gameDataManager.gameData.settingsData.musicVolume;

    }


    public void InitSoundVolume()
    {
        UISlider slider = Game.uiController.gameOptionsPage.transform.FindChild("OptionsPage/SoundVolume").GetComponent<UISlider>();
        slider.Value = Game.gameDataManager.gameData.settingsData.soundVolume;
        // The saved soundVolume also sets the jet loop here, while effects read it on each call
        // instead.
        jet.volume = Game.gameDataManager.gameData.settingsData.soundVolume;

    }

    public void PlayBigCoinMusic()
    {
        audio.PlayOneShot(bigCoin, Game.gameDataManager.gameData.settingsData.soundVolume);
    }

    public void PlayUiMusic()
    {
        audio.PlayOneShot(uiClip, Game.gameDataManager.gameData.settingsData.soundVolume);
    }
}
