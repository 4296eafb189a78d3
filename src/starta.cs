/*
 * Clicking an object named "Start" loads the "Plane" scene; Main does nothing.
 */
using UnityEngine;

[System.Serializable]
public class starta : MonoBehaviour {
 public void OnMouseDown() {
    if(this.name == "Start")
      Application.LoadLevel("Plane");
  }
  public void Main () {
  }
}
