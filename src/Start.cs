/*
 * Clicking the object named Start loads the scene named Plane.
 */
using UnityEngine;
 
public class Start : MonoBehaviour {
	void OnMouseDown () {
		if(this.name=="Start"){
			Application.LoadLevel("Plane");
		}
	}
}
