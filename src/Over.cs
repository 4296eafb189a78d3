/*
 * Clicking an object named "game over" loads the "Plane" scene; Main does nothing.
 */
using UnityEngine;

[System.Serializable]
public class Over : MonoBehaviour {
 public void OnMouseDown() {
    if(this.name == "game over")
      Application.LoadLevel("Plane");
  }
  public void Main () {
  }
}
