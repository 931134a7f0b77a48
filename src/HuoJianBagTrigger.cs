/*
 * Rocket pack pickup that spins until touched and removes itself once the player is 6 units above
 * it. When a player who is not falling touches it, it raycasts to the wall, builds the fly path
 * and starts the flight as DaoJuManager.Rocket does. It uses its own object as the worn pack and
 * does not spawn a new one.
 */
using UnityEngine;

public class HuoJianBagTrigger : MonoBehaviour {
	bool isCollided = false;
	void Start () 
	{
		transform.localRotation = Quaternion.Euler(new Vector3(-90,0,0));
	}
	
	void Update () 
	{
        if (!isCollided)
        {
            transform.Rotate(new Vector3(0, 180 * Time.deltaTime, 0), Space.World);
        }
		if(Game.player.transform.position.y - transform.position.y > 6.0f){
			Destroy(gameObject,0.01f);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player" && !Game.playerController.IsFalling)
		{
            // Set even if the raycast misses, so the spin stops although nothing else happens.
            isCollided = true;
			RaycastHit hit;
			// The ray starts 5 units back in z from the pickup, not from the player, so it finds
			// the wall where the pickup stands.
			if (Physics.Raycast(transform.position + new Vector3(0, 0, -5), Vector3.forward, out hit, 10.0f))
			{
				PlayerController playerController = (PlayerController)Game.player.GetComponent("PlayerController");
				Wall wall = (Wall)hit.collider.transform.root.gameObject.GetComponent("Wall");
				float xx = wall.parentSection.xOffset + 3.2f*(wall.parentSection.ExitIndex-1);
				playerController.flyPath.startPos = wall.transform.position;
				playerController.flyPath.midPos = new Vector3(xx,wall.parentSection.yOffset + (wall.parentSection.GetSectionFloorNum()-1)*2,0);
				playerController.flyPath.endPos = new Vector3(xx,wall.parentSection.yOffset + wall.parentSection.GetSectionFloorNum()*2,0);
				if(wall.parentSection.isCutted){
					playerController.flyPath.midPos.y += 12;
					playerController.flyPath.endPos.y += 12;
				}
				// The name Rocket lets RemoveHuoJianBagFromPlayer find and destroy this object
				// under the back bone.
				transform.name = "Rocket";
				Game.player.transform.position = wall.transform.position;
				transform.parent = Game.player.transform.FindChild("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bone_back");
				transform.localPosition = Vector3.zero;
				transform.localRotation = Quaternion.Euler(new Vector3(90,270,0));
				Game.daoJumManager.huoJianBagController.getHuoJianBag = true;
				playerController.PushImmediateCommand(ePlayerCommand.PlayerCommand_Fly);
                Game.daoJumManager.huoJianBagController.flyV = 25;

                // Level 0 skips the safe-landing count, so the table is never read at index -1.
                if (!Game.playerController.isUsingZhuangBei && Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel > 0)
                {
                    Game.infiniteWallManager.SetSafeLandFloorCount(ConstantData.huoJianBeiBaoFlyFloorNum[Game.gameDataManager.gameData.daoJuItemLevel.huoJianBeiBaoLevel - 1]);
                }

				Game.gameDataManager.use4DaoJu[3] = true;
			}
		}	
	}
}
