using UnityEngine;
  
public class StartController : MonoBehaviour {
	// Use this for initialization
	private Transform  Player;
	void Start () {
		Screen.SetResolution(Screen.width, Screen.height, true);
		// Needs an object tagged Player in this scene, or Start throws.
		Player=GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
