/*
 * Scrolls left at the shared static speed each frame, then jumps 17.58 units right at x ≤ -8.7,
 * for example to 8.88, so it loops.
 */
using UnityEngine;
 
public class Bj : MonoBehaviour {
    public static float moveSpeed = 2.0f;
     void Update () 
    {
        transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
        Vector3 pos = transform.position;
        if (pos.x <= -8.7f)
        {
            transform.position = new Vector3(pos.x + 17.58f,pos.y, pos.z);
        }
	}
}
