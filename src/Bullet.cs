/*
 * Moves right each frame and destroys itself once x passes 3.8.
 */
using UnityEngine;
 
public class Bullet : MonoBehaviour {
    //子弹移动速度 
    public float speed = 2.0f;
    void Start()
    {
        // The rigidbody is also given a forward velocity, so physics adds its own motion on top of
        // the per-frame Translate.
        rigidbody.velocity = transform.forward * speed;
    }
	void Update () {
        transform.Translate(Vector3.right * speed * Time.deltaTime);

        if (transform.position.x > 3.8)
        {
            Destroy(gameObject);
        }
	}
}
