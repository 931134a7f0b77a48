/*
 * Keeps one energy pool that pays for the glove, magnet, hat and rocket, at 50 each from a cap of
 * 300. Restart refills the pool. OnGUI shows buttons that spend energy through Game.daoJumManager,
 * and Glove_CollideOnce spends it on collisions while Update counts down the glove's free window.
 */
using UnityEngine;

public class SkillManager : MonoBehaviour
{
	/// <summary>
	/// Stays at 0 until Restart sets it to energyMax.
	/// </summary>
	public int energy;
	
	int energyMax = 300;//能量条
	int enegyDecrese_glove = 50;//一组能量值
	int enegyDecrese_magnet = 50;
	int enegyDecrese_rocket = 50;
	int enegyDecrese_hat = 50;
	public bool gloveOn = false;//手套开关
	float glove_invicibleTime;//手套无敌时间
	float glove_invicibleTimeMax = 2f;
	
	// Use this for initialization
	void Start ()
	{
		 
	}
	
	// Update is called once per frame
	void Update ()
	{
		Glove_TimeUpdate ();
	}

	public void Restart()
	{
		energy = energyMax;
	}
	public void OnGUI()
	{
		string gloveStatus;
		
		if(gloveOn)
			gloveStatus = "On";
		else gloveStatus = "Off";
		
		if(GUI.Button(new Rect(0,0,100,50),gloveStatus))
		{
			gloveOn = !gloveOn;
		}
		
		
		// The item buttons appear only while the game is in the playing or invincible state, and
		// each one only when its item level is above 0.
		if(Game.gameState == eGameState.GameState_Gaming || Game.gameState == eGameState.GameState_Invincible)
		{
			if(Game.gameDataManager.gameData.daoJuItemLevel.ciTieLevel>0)
			{
				if(GUI.Button (new Rect(0,300,150,75),"Magnet"))
				{
					if(energy>=enegyDecrese_magnet)
					{
						energy-=enegyDecrese_magnet;
						Game.daoJumManager.Citie_Get();
					}
				}
			}
			if(Game.gameDataManager.gameData.daoJuItemLevel.maoZiLevel>0)
			{
				if(GUI.Button (new Rect(0,400,150,75),"hat"))
				{
					if(energy>=enegyDecrese_hat)
					{
						energy-=enegyDecrese_hat;
						Game.daoJumManager.AddHatToPlayer();
					}
				}
			}
			
			if(Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel>0)
			{
				if(GUI.Button (new Rect(0,500,150,75),"Rocket"))
				{
					if(energy>=enegyDecrese_rocket)
					{
						energy-=enegyDecrese_rocket;
						Game.daoJumManager.Rocket ();
					}
				}
			}
		}
		
		string energyInfo = "Energy: " + energy.ToString();
		
		GUI.Label (new Rect(200,0,100,50),energyInfo);
	}
	
	#region Glove
	
	void Glove_TimeUpdate ()
	{
		if(glove_invicibleTime>0)
		{
			glove_invicibleTime-=Time.deltaTime;
		}
		else 
		{
			glove_invicibleTime = 0;
		}
	}
	
	/// <summary>
	/// While the window is open, returns true at no cost. Otherwise, with 50 energy or more, it
	/// pays, returns true and opens a 2-second window in which further calls are free. With
	/// neither, it returns false.
	/// </summary>
	public bool Glove_CollideOnce()
	{
		bool hit = false;
		
		if(glove_invicibleTime>0)
		{
			hit = true;
			
		}
		else if(energy >= enegyDecrese_glove)
		{
			energy-=enegyDecrese_glove;
			hit = true;
			glove_invicibleTime = glove_invicibleTimeMax;
		}
			
		return hit;
	}
	
	#endregion
	
	public void AddEnergy(int num)
	{
		this.energy+=num;
		// Caps the pool at energyMax: 280 plus 50 gives 300.
		if(this.energy>=energyMax)
			this.energy=energyMax;
	}
}
