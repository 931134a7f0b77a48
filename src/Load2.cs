using UnityEngine;

/// <summary>
/// Continues the bar from the progress LoadGameLevel saved, then fills it over at most two seconds.
/// </summary>
public class Load2 : MonoBehaviour {
	public UIProgressBar bar;
	void Awake() {
		bar.Value = PlayerPrefs.GetFloat("LoadingbarProgress");
	}
	
	void Update() {
		bar.Value += Time.deltaTime * 0.5f;
		if (bar.Value >= 1.0f) {
			// Destroyed as the bar reaches 1, then the main page is shown.
			Destroy(this.gameObject);
			
			Game.uiController.ShowMainPage();
		}
	}
}
