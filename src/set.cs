/*
 * Editor helpers that put Language_StyleAttach components on child SpriteText objects and adjust
 * them.
 */
using UnityEngine;

[ExecuteInEditMode]
public class set : MonoBehaviour {
	public Language_Setter ls;
	/// <summary>
	/// Adds a new component on every call, so running it twice stacks duplicates; both fields start
	/// at -1.
	/// </summary>
	public void DoItAll()
	{
			SpriteText[] tempComArr = GetComponentsInChildren<SpriteText>();
		
			foreach (SpriteText tmpCom in tempComArr) 
			{
				Language_StyleAttach tmpScript = tmpCom.gameObject.AddComponent<Language_StyleAttach>();
				tmpScript.font_style = -1;
				tmpScript.text_ID= -1;
			}
	}
	/// <summary>
	/// Only buttons named TotalCoins are touched. Their SpriteText must already carry a
	/// Language_StyleAttach, such as DoItAll adds, or tmpScript is null.
	/// </summary>
	[ContextMenu("SetID")]
	public void Set()
	{
		UIButton[] tempComArr = GetComponentsInChildren<UIButton>();
		
			foreach (UIButton tmpCom in tempComArr) 
			{
				if(tmpCom.name=="TotalCoins")
				{
				if(tmpCom.GetComponentInChildren<SpriteText>()!=null)
				{
				SpriteText tmpST = tmpCom.GetComponentInChildren<SpriteText>();
				Language_StyleAttach tmpScript = tmpST.GetComponent<Language_StyleAttach>();
				tmpScript.font_style = 1;
				}
				}
			}
	}
}
