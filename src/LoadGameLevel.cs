/*
 * Starts an async load of the "CrazyClimber" scene and mirrors its progress on a progress bar
 * while the loading page is shown. Each frame the bar's value from the previous frame is saved to
 * PlayerPrefs under "LoadingbarProgress" before the bar is updated. In Awake, scene objects are
 * rescaled by comparing the screen width with the width a 640x960 layout would have at the current
 * height. The Load methods store text values in ConstantData fields.
 */
using System;
using UnityEngine;
using System.Collections;

public class LoadGameLevel : MonoBehaviour {
	private float ScaleRate;
	/// <summary>
	/// Changed only in the near-640x960 branch, where it becomes the reciprocal of the horizontal
	/// ratio.
	/// </summary>
	private float SpecialScaleForAvartar = 1.0f;
	private float screen_X_Ratio;
	private float screen_Y_Ratio;
	private float screen_X_Ratio_Pos;
	private float screen_Y_Ratio_Pos;
	private float posX;
	private float posY;
	
	private float bar_Speed = 0.5f;
	public UIProgressBar progressBar;
	
	private bool loaded = false;
	private AsyncOperation async = null;

	void Awake() {
		// Rescaling runs before the bar is zeroed and before Start begins the load.
		ScreenAdjustment();
		progressBar.Value = 0;
	}
	
	IEnumerator Start() {
		async = Application.LoadLevelAsync("CrazyClimber");
        yield return async;
	}
	
	void Update() {
		// Skips frames until Start has created the load operation.
		if (async == null) return;
		// Saved before the new progress is read, so the stored value trails the load by one frame.
		PlayerPrefs.SetFloat("LoadingbarProgress", progressBar.Value);
		progressBar.Value = async.progress;
	}
	
	void ScreenAdjustment() {
		float BasicHeight = 960.0f;
		float BasicWidth = 640.0f;
		
		float CurrentHeight = Screen.height;
		// The width a 640x960 layout would have at this height. At 640x1136 it is 640 * 1136 / 960
		// = 757.3, so the ratio 640 / 757.3 = 0.845 is below 0.85 and the narrow branch is taken.
		float AdaptedWidth = BasicWidth * (CurrentHeight / BasicHeight);
		float CurrentWidth = Screen.width;
		
		// An exact float match, for example at 640x960, needs no rescaling.
		if (CurrentWidth == AdaptedWidth) { // Android 640 x 960 / iOS (iPhone)
			screen_X_Ratio_Pos = 1.0f;
			screen_Y_Ratio_Pos = 1.0f;
			ScaleRate = 1.0f;
		}
		else if (CurrentWidth / AdaptedWidth > 0.85f && CurrentWidth / AdaptedWidth < 1.15f) { // iPhone4
			screen_X_Ratio_Pos = CurrentWidth / AdaptedWidth;
			screen_Y_Ratio_Pos = 1.0f;
			ScaleRate = 1.0f;
			// The ratio is kept between 0.85 and 1.15, so this value stays between about 0.87 and
			// 1.18.
			SpecialScaleForAvartar = 1.0f / screen_X_Ratio_Pos;
			
			GameObject LoadingPage = GameObject.Find("LoadingPage");
			// The loading page is stretched horizontally to fill the width.
			LoadingPage.transform.localScale = new Vector3( LoadingPage.transform.localScale.x * (CurrentWidth / AdaptedWidth),
				LoadingPage.transform.localScale.y ,
				LoadingPage.transform.localScale.z);
			
			// Objects tagged FixedXYRate are narrowed by the same ratio, so they keep their
			// proportions inside the stretched page. Buttons change their width and other objects
			// change their x scale.
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("FixedXYRate")) {
				var Btn = obj.transform.GetComponent<UIButton>();
				if(Btn != null) {
					Btn.width = Btn.width / (CurrentWidth / AdaptedWidth);	
				}
				else {
					obj.transform.localScale = new Vector3(obj.transform.localScale.x / (CurrentWidth / AdaptedWidth),
						obj.transform.localScale.y ,
						obj.transform.localScale.z);
				}
			}
			foreach (SpriteText applyScale in UnityEngine.Object.FindObjectsOfType(typeof(SpriteText))) {
				// Text is narrowed in the same way, unless it is tagged FixedXYRate, which was
				// handled above, or Pos4NoMove.
				if (applyScale.gameObject.tag != "FixedXYRate" && applyScale.gameObject.tag != "Pos4NoMove") {
					applyScale.transform.localScale = new Vector3(applyScale.transform.localScale.x / (CurrentWidth / AdaptedWidth),
						applyScale.transform.localScale.y,applyScale.transform.localScale.z);
				}
			}
		}
		else if (CurrentWidth > AdaptedWidth) {  // ipad模式 
			screen_X_Ratio_Pos = CurrentWidth / AdaptedWidth;
			screen_Y_Ratio_Pos = 1.0f;
			// Screens wider than the 1.15 ratio widen only FullfillObj objects. For example,
			// 900x960 gives an adapted width of 640, a ratio of 1.406, and x scales multiplied by
			// that ratio.
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("FullfillObj")) {
				obj.transform.localScale = new Vector3(obj.transform.localScale.x * (CurrentWidth / AdaptedWidth),
					obj.transform.localScale.y , obj.transform.localScale.z);
			}
			ScaleRate = 1.0f;
		}
		else if (CurrentWidth < AdaptedWidth) {  // Android
			// ScaleRate is below 0.85 here, and the loading page is shrunk by it on both axes.
			ScaleRate = CurrentWidth /AdaptedWidth;
			
			GameObject LoadingPage = GameObject.Find("LoadingPage");
			LoadingPage.transform.localScale = new Vector3(LoadingPage.transform.localScale.x * ScaleRate,
				LoadingPage.transform.localScale.y * ScaleRate , LoadingPage.transform.localScale.z);
			
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("FullfillObj")) {
				// FullfillObj objects have their y scale divided by ScaleRate, which makes them
				// taller than the uniform shrink.
				obj.transform.localScale = new Vector3(obj.transform.localScale.x ,
					obj.transform.localScale.y / ScaleRate , obj.transform.localScale.z);
			}
		}
		else {
			screen_X_Ratio_Pos = 1.0f;
			screen_Y_Ratio_Pos = 1.0f;
			ScaleRate = 1.0f;
		}
		
		
	}
	
	#region - Set Config -
	void LoadAppID(string txt) {
		ConstantData.AppID = txt;
	}
	
	void LoadAppVersion(string txt) {
		double Ver = Convert.ToDouble(txt);
		ConstantData.AppVersion = (float)Ver;
	}
	
	void LoadAppString(string txt) {
		ConstantData.AppString = txt;
	}
	
	void LoadTapjoyID(string txt) {
		ConstantData.TapjoyID = txt;
	}
	
	void LoadTapjoyKey(string txt) {
		ConstantData.TapjoyKey = txt;
	}
	
	void LoadTier1_ID(string txt) {
		ConstantData.Tier1_ID = txt;
	}
	
	void LoadFlurryAdKey(string txt) {
		ConstantData.FlurryAd_Key = txt;
	}
	
	void LoadIsTest(string txt) {
		// Only the exact text "0" turns test mode off; any other value turns it on.
		if (txt == "0") {
			ConstantData.isTest = false;
		}
		else {
			ConstantData.isTest = true;
		}
		
	}
	#endregion
}
