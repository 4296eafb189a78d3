/*
 * Fires the bullet prefab from this object's position every rate seconds, starting 1 second after
 * Start. Nothing here cancels the timer, so it runs for as long as the object exists.
 */
using UnityEngine;
 
public class enemy_Gun : MonoBehaviour {
    public GameObject bullet;
    public float rate = 0.2f;
    void Start()
    {
        openFire();
    }
    public void fire()
    {
        //子弹预设体从HRROW口中发射资源到枪膛口中。
        Instantiate(bullet, transform.position, Quaternion.identity);
    }

    public void openFire()
    {
        //执行间隔函数
        InvokeRepeating("fire", 1.0f, rate);
    }     
}
