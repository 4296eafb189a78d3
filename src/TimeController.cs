/*
 * Holds an integer counter reached through a static instance set in Awake; PlayController raises
 * it each frame the mouse is held.
 */
using UnityEngine;
 
public class TimeController : MonoBehaviour {
    public int time;
    public static TimeController intance;

    void Awake()
    {
        TimeController.intance = this;
    }
}
