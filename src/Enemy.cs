/*
 * Moves straight down at speed units per second and destroys itself once y reaches -5.6. At speed
 * 2, one unit takes half a second.
 */
using UnityEngine;
 
public class enemy : MonoBehaviour {
    public int hp=1;
    public float speed =2f;
    public int score = 100;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.down*speed * Time.deltaTime);

        if (transform.position.y <=-5.6f)
        {
            Destroy(gameObject);
        }
	}
}
