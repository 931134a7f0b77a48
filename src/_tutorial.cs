/*
 * Runs a four-page tutorial while the showTutorial setting is on. Restart arms page 1, which
 * CheckID shows at once. Its button unlocks after a three-second countdown; pressing it closes the
 * page, and PressBt then opens page 2. For pages 3 and 4, CheckID waits for the player to pass
 * heights 36 and 116, then stops the player and switches to GameState_ShowTutorPage. Pages slide
 * in from x -600 and out to x 850. The slide-out callback resumes play, or after page 4 turns the
 * tutorial off and starts the countdown state.
 */
using UnityEngine;
using System.Collections;

public class _tutorial : MonoBehaviour {
	
	/// <summary>
	/// Indexed by currentID - 1, so currentID 1 to 4 maps to slots 0 to 3; bts holds each page's
	/// confirm button, whose first child carries the label.
	/// </summary>
	public GameObject[] pages = new GameObject[4];
	public UIButton[] bts = new UIButton[4];
	
	private int currentID;
	
	/// <summary>
	/// Seconds left on the current button's countdown; any value at or below -50 means no countdown
	/// is running, which is why -100 serves as the idle value.
	/// </summary>
	private float minTime;
	private float minTimeMax = 3;
	
	// 42=="Confirm"
	private int confirmTxtID = 42;
	
	public bool isShowPage;
	/// <summary>
	/// Delay until the next page-3 hand demo, with the same -100 idle convention as minTime.
	/// </summary>
	private float moveHandTime;
	private float moveHandTimeMax = 3;
	
	// Use this for initialization
	void Start () {
		minTime = -100;
		for(int i=0;i<4;i++){
			pages[i].SetActiveRecursively(false);
		}
	}
	
	public void Restart() {
		// With the setting off, currentID -1 fails CheckID's currentID >= 1 test, so no page is
		// shown.
		if(Game.gameDataManager.gameData.settingsData.showTutorial) {
			minTime = -100;
			currentID = 1;
			InitBts();
			waitForStop = false;
			moveHandTime = -100;
		}else {
			currentID = -1;	
		}
	}
	
	/// <summary>
	/// Set once the player has been stopped for a height-gated page, so the stop is not pushed
	/// again every frame.
	/// </summary>
	public bool waitForStop;
	
	// Update is called once per frame
	void Update () {
		if(Game.gameDataManager.gameData.settingsData.showTutorial) {
			KeepMove();
			CheckID();
			UpdateMinTime();
		}
	}
	
	
	
	void CheckID() {
		if(!isShowPage && currentID >= 1) {
			if(currentID == 1) {
				ShowPage();
			}else {
				float height = 10000;
				if(currentID == 2) {
					height = 10000;
				}else if(currentID == 3) {
					height = 36;
				}else if(currentID == 4) {
					height = 116;
				}
				// The 0.1 margin fires slightly below the threshold; for example, page 3 fires
				// once y exceeds 35.9.
				if(Game.player.transform.position.y > height - 0.1f && !waitForStop) {
					for(int i=0;i<Game.playerController.commandQueue.Count;i++) {
						Game.playerController.commandQueue.Peek();
					}
					Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_StopMoving);
					waitForStop = true;
					Game.gameState = eGameState.GameState_ShowTutorPage;
				}
			}
		}
	}
	
	
	public IEnumerator DO () {
		yield return new WaitForSeconds (5);
		minTime = minTimeMax;
		pages[currentID - 1].SetActiveRecursively(true);
		Game.gameState = eGameState.GameState_ShowTutorPage;
		pages[currentID - 1].transform.position = new Vector3(-600, 0, -9002);
		iTween.MoveTo(pages[currentID - 1], iTween.Hash("position", new Vector3(0,0,-9002), 
			"time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
		
	}
	
	
	void UpdateMinTime() {
		if(minTime > -50) {
			if(minTime > 0) {
				// Adding 1 before truncating shows a rounded-up count: 2.4 seconds left displays 3
				// and 0.3 displays 1, so 0 is never shown.
				int t = (int)(minTime + 1);
				bts[currentID - 1].transform.GetChild(0).GetComponent<SpriteText>().Text = t.ToString();
				minTime -= Time.deltaTime;
			}else {
				bts[currentID - 1].transform.GetChild(0).GetComponent<SpriteText>().Text = Game.language_Setter.GetLanguageText(confirmTxtID);
				// Only here does a page's button become clickable, so a page cannot be dismissed
				// before its countdown ends.
				minTime = -100;
				bts[currentID - 1].collider.enabled = true;
			}
		}
	}
	
	public void InitBts() {
		foreach(UIButton bt in bts) {
			bt.collider.enabled = false;
		}
	}
	
	public void PressBt() {
		if(isShowPage) {
			ClosePage();
			// ClosePage passes the old currentID to its completion callback before this increment,
			// so the callback hides the page just closed; only page 2 opens straight away.
			currentID += 1;
			if(currentID == 2) {
				ShowPage();
				
			}
		}
	}
	
	
	public void ShowPage() {
		isShowPage = true;
		minTime = minTimeMax;
		pages[currentID - 1].SetActiveRecursively(true);
		Game.gameState = eGameState.GameState_ShowPausePage;
		pages[currentID - 1].transform.position = new Vector3(-600, 0, -9002);
		iTween.MoveTo(pages[currentID - 1], iTween.Hash("position", new Vector3(0,0,-9002), 
			"time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear));
		
		// The first hand demo starts 0.4 seconds after the page appears, and KeepMove then repeats
		// it every moveHandTimeMax seconds.
		moveHandTime = 0.4f;
		if(currentID == 3) {
			StartCoroutine(SetHand3(0));
		}

	}
	
	public void KeepMove() {
		if(isShowPage && moveHandTime > -50) {
			if(moveHandTime > 0) {
				moveHandTime -= Time.deltaTime;
			}else {
				moveHandTime = moveHandTimeMax;
				MoveHandAll();
			}
		}
	}
	
	public void MoveHandAll() {
		// Page 3's demo slides the hand up 180 at 0 s, snaps it back at 0.8 s, slides it again at
		// 1.2 s and snaps it back at 2 s, all within the 3-second repeat.
		if(currentID == 3) {
			StartCoroutine(MoveHand3(0));
			StartCoroutine(SetHand3(0.8f));
			StartCoroutine(MoveHand3(1.2f));
			StartCoroutine(SetHand3(2));
		}
	}
	
	public void ClosePage() {
		isShowPage = false;
		moveHandTime = -100;
		// Removing the hand's running tween stops it moving while the page slides away.
		if(currentID == 3) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			iTween oiTween = obj.GetComponent<iTween>();
			if(oiTween != null) {
				UnityEngine.Object.Destroy(oiTween);
			}
		}
		iTween.MoveTo(pages[currentID - 1], iTween.Hash("position", new Vector3(850,0,-9002), 
			"time", 0.3 * Time.timeScale, "easetype", iTween.EaseType.linear,
			"oncomplete","MoveTutorPageComplete","oncompleteTarget",this.gameObject,"oncompleteparams", currentID));

	}
	
	/// <summary>
	/// pageId is the id captured when the slide-out began, not the current value of currentID.
	/// </summary>
	void MoveTutorPageComplete(int pageId) {
		pages[pageId - 1].SetActiveRecursively(false);
		if(pageId == 1) {
			return;
		}else if(pageId == 4) {
			Game.gameDataManager.SetShowTutorial(false);
			Game.gameState = eGameState.GameState_CountDownTimer;
			Game.uiController.pauseBaseTime = Time.realtimeSinceStartup;
		}else {//pageId == 2 or  3
			Game.gameState = eGameState.GameState_Gaming;
			Game.playerController.PushCommand(ePlayerCommand.PlayerCommand_ClimbUp);
		}
	}
	
	
	public IEnumerator Hide() {
		// Waits for the 0.3 × timeScale slide to finish before hiding the previous page.
		yield return new WaitForSeconds(0.3f * Time.timeScale);
		if(currentID - 2 >= 0) {
			pages[currentID - 2].SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Resets the hand to its start and slides it 230 units left; MoveHand2 does the same to the
	/// right.
	/// </summary>
	public IEnumerator MoveHand1 (float ti){
		yield return new WaitForSeconds(ti);
		if(currentID - 1 >= 0 && pages[currentID - 1].transform.FindChild("_hand") != null) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			obj.transform.localPosition = new Vector3(60, -34, -45);
			iTween.MoveTo(obj, iTween.Hash("position", obj.transform.position + new Vector3(-230, 0, 0), 
				"time", 0.4 * Time.timeScale, "easetype", iTween.EaseType.linear));
		}


	}
	
	public IEnumerator MoveHand2 (float ti){
		yield return new WaitForSeconds(ti);
		if(currentID - 1 >= 0 && pages[currentID - 1].transform.FindChild("_hand") != null) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			obj.transform.localPosition = new Vector3(60, -34, -45);
			iTween.MoveTo(obj, iTween.Hash("position", obj.transform.position + new Vector3(230, 0, 0), 
				"time", 0.4 * Time.timeScale, "easetype", iTween.EaseType.linear));
		}

	}
	
	
	public IEnumerator MoveHand3 (float ti){
		yield return new WaitForSeconds(ti);
		if(currentID - 1 >= 0 && pages[currentID - 1].transform.FindChild("_hand") != null) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			obj.transform.localPosition = new Vector3(-110, -130, -45);
			iTween.MoveTo(obj, iTween.Hash("position", obj.transform.position + new Vector3(0, 180, 0), 
				"time", 0.4 * Time.timeScale, "easetype", iTween.EaseType.linear));
		}

	}
	
	public IEnumerator SetHand (float ti){
		yield return new WaitForSeconds(ti);
		if(currentID - 1 >= 0 && pages[currentID - 1].transform.FindChild("_hand") != null) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			obj.transform.localPosition = new Vector3(60, -34, -45);
		}
	}
	
	public IEnumerator SetHand3 (float ti){
		yield return new WaitForSeconds(ti);
		if(currentID - 1 >= 0 && pages[currentID - 1].transform.FindChild("_hand") != null) {
			GameObject obj = pages[currentID - 1].transform.FindChild("_hand").gameObject;
			obj.transform.localPosition = new Vector3(-110, -130, -45);
		}
	}
}
