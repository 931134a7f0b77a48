/// <summary>
/// Turns the cached server record into on/off answers for ad and analytics features. Each method
/// reads the field set ending in 0 when Game.systemLanguage casts to 0, and the set ending in 1 for
/// any other language. A switch counts as on when its value is above 0.
/// </summary>
public class SwitchHelper
{
	
	/// <summary>
	/// Checks four switches in a fixed priority and reports the first one that is on as adType 1 to
	/// 4. If none is on, adType is 0 and the result is false.
	/// </summary>
	public static bool GetAdvertiseEnabled(out int adType)
	{
		int language = (int)Game.systemLanguage;
		
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		if(language == 0)
		{
			if(wwwRecord.simpleAdmobSwitch0 > 0)
			{
				adType = 1; 
				return true;
			}
			else if( wwwRecord.punchboxSwitch0 > 0)
			{
				adType = 2;
				return true;
			}
			else if(wwwRecord.mangoSwitch0 > 0 )
			{
				adType = 3;
				return true;
			}
			else if(wwwRecord.juHeAdmobSwitch0 > 0 )
			{
				adType = 4;
				return true;
			}
		}
		else 
		{
		   if(wwwRecord.simpleAdmobSwitch1 > 0)
			{
				
				adType = 1; 
				return true;
			}
			else if( wwwRecord.punchboxSwitch1 > 0)
			{
				
				adType = 2;
				return true;
			}
			else if(wwwRecord.mangoSwitch1 > 0 )
			{
				
				adType = 3;
				return true;
			}
			else if(wwwRecord.juHeAdmobSwitch1 > 0 )
			{
				
				adType = 4;
				return true;
			}
		}
		adType = 0;
		return false;
	}
	
	public static bool ChartBoostIsOn(bool back2Game)
	{
		int language = (int)Game.systemLanguage;
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		
		int switchVal = 0;
		// The flag selects which of the two switch pairs is read.
		if(back2Game== true)
		{
			if(language == 0)
				switchVal = wwwRecord.chartboost_Switch_0;
			else switchVal = wwwRecord.chartboost_Switch_1;
		}
		else 
		{
			if(language == 0)
				switchVal = wwwRecord.chartboost_back2game_Switch_0;
			else switchVal = wwwRecord.chartboost_back2game_Switch_1;		
		}
		
		if(switchVal>0)
			return true;
		else return false;
	}
	
	public static bool FlurryIsOn()
	{
		int language = (int)Game.systemLanguage;
		MSGSub wwwRecord = Game.gameDataManager.gameData.wwwRecord;
		
		int switchVal = 0;

		if(language == 0)
			switchVal = wwwRecord.flurry_gameover_Swich_0;
		else switchVal = wwwRecord.flurry_gameover_Swich_1;
		
		if(switchVal>0)
			return true;
		else return false;
	}
	
}
