/*
 * Each frame, prints the name of the collider under the mouse.
 */
using UnityEngine;

public class example : MonoBehaviour {
	void Update () {
	Ray ray = gameObject.camera.ScreenPointToRay(Input.mousePosition);
	RaycastHit hit;
	if (Physics.Raycast(ray, out hit, 1000000)) {
		print (hit.collider.name);
	}
}
}
