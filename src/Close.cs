using UnityEngine;
 
public class Close : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void  OnMouseDown(){ 
        // The script acts only on an object named Closea, so the same script can sit on other
        // buttons without effect.
        if (this.name == "Closea")
        {
            print("7676"); 
            Application.Quit();
        }
    }
}
