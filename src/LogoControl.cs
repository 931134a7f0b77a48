using UnityEngine;

public class LogoControl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {	
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The logo renderer is shown only in the main page state and is checked every frame.
        if (Game.gameState == eGameState.GameState_ShowMainPage)
        {
            gameObject.renderer.enabled = true;
        }
        else 
        {
            gameObject.renderer.enabled = false;
        }
	}
}
