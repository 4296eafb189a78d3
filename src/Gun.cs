/*
 * Fires the bullet prefab from this gun's position on a repeating timer. The timer starts 1 second
 * after Start and repeats every rate seconds. stopFire cancels it, and PlayController switches the
 * left gun this way.
 */
using UnityEngine;
 
public class Gun : MonoBehaviour {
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

    public void stopFire()
    {
        // This cancels only the repeating fire call; a later openFire restarts it with the
        // 1-second delay.
        CancelInvoke("fire");
    }

}
