// Stand-ins for two outside pieces the game names: the Game Center plug-in's sign-in call (the
// sign-in service is not rebuilt: it records the call and nobody is signed in) and the Standard
// Assets blur image effect (nothing is drawn).
using UnityEngine;

public class GameCenterBinding
{
	public static void authenticateLocalPlayer()
	{
		Host.Record("GameCenter", "authenticateLocalPlayer: " + (Host.signedIn ? "signed in" : "not signed in"));
	}
}

public class BlurEffect : MonoBehaviour
{
}
