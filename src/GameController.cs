/*
 * Keeps the running score and publishes the instance in a static field during Awake; Burst adds to
 * it.
 */
using UnityEngine;
 
public class GameController : MonoBehaviour {
    public int score;
    public static GameController intance;
   

    void Awake()
    {
        GameController.intance = this;
    }
}
