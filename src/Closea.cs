/*
 * Quits the application from Main, but only when this object is named "Closea".
 */
using UnityEngine;

[System.Serializable]
public class Closea : MonoBehaviour {
	public void Main() {
	if(this.name == "Closea")
	{
		print (77);
		Application.Quit();
	}
	}
	}
