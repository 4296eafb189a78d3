/*
 * Moves left at speed units per second and destroys itself once x drops below -3.8.
 */
using UnityEngine;
 
public class OneDi : MonoBehaviour {
    public float speed=2.0f;
    public int score = 100;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.left * speed * Time.deltaTime);

        if (transform.position.x < -3.8)
        {
            Destroy(gameObject);
        }
	}
}
