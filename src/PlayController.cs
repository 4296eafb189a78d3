/*
 * Drives the player plane: dragging with the left mouse button moves it by the pointer's
 * world-space offset, clamped to a box. Award pickups start timed coroutines that set flags.
 * Update turns these flags into the left gun switching and the shield showing. Burst reads the
 * bomb flag itself. Counters let overlapping pickups extend the gun and shield instead of ending
 * early.
 */
using UnityEngine;
using System.Collections;
 
public class PlayController : MonoBehaviour {
    private Transform Player;
    public Gun gunTop;
    public Gun gunLeft;
    public GameObject HuDun;

    /// <summary>
    /// bullet_open is true while an extra-gun timer runs.
    /// </summary>
    public bool bullet_open;
    /// <summary>
    /// zidandiaoyong is a latch: true means the left gun is stopped and ready to be switched on.
    /// Either switch therefore runs once per change, not every frame.
    /// </summary>
    public bool zidandiaoyong;
    public bool bomb_open;
    public bool HuDun_open;
    /// <summary>
    /// These count the gun and shield coroutines still running, so the first to finish does not
    /// switch the effect off.
    /// </summary>
    private int bullet_count;
    private int HuDun_count;
    
    private Vector3 lastMousePosition = Vector3.zero;
    
    void Start()
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
        Player = GameObject.FindGameObjectWithTag("Player").transform;
    }
    // Update is called once per frame
    void Update()
    {
        // Trace: the latch starts false, so the first Update stops the left gun and sets the
        // latch. A pickup makes transformToSuperGun run once and clear the latch. When the timer
        // ends, the normal-gun branch runs once again.
        if (bullet_open)
        {
            if (zidandiaoyong)
            {
                transformToSuperGun();//变成超级武器
            }
        }
        else if (!zidandiaoyong)
        {
            tranformToNormalGun();//变成普通武器
        }
        
        if (HuDun_open)
        {
            // The shield object follows the flag every frame, so it is hidden until a type 2 award
            // is picked up.
            HuDun.SetActive(true);
        }
        else
        {
            HuDun.SetActive(false);
        }
        
        //当鼠标放开的时候，清空lastMousePosition。
        if (Input.GetMouseButtonUp(0))
        {
            lastMousePosition = Vector3.zero;
        }

        if (Input.GetMouseButton(0))
        {
            // This counter rises once per frame while the button is held, so it counts frames, not
            // seconds.
            TimeController.intance.time ++;
            //判断当前lastMousePosition值是否为默认值，如果为默认值，就不知心if里面的代码
            if (lastMousePosition != Vector3.zero)
            {
                //鼠标当前值在屏幕中的三维坐标Input.mousePosition
                //Camera.main.ScreenToWorldPoint()方法作用：输入一个屏幕中三维坐标，生成一个世界中的坐标
                //这里的ScreenToWorldPoint（）方法主要是计算事件触发的时候相对于当前镜头中的某一个坐标点，然后生成一个世界坐标
                Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                // Example: the pointer's world point moves from (1, 0) to (1.5, 0.2), so the plane
                // moves by (0.5, 0.2) and is then clamped.
                transform.position += offset;
                checkPosition();
            }
            // The point is stored after the move, so the next frame adds only new motion. Because
            // it is also set on the first held frame, a fresh press does not make the plane jump.
            lastMousePosition =Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        

    }
    /// <summary>
    /// Clamps x to [-3.5, 3.5] and y to [-1.8, 1.8] and forces z to 0; for example, (4.2, -0.5)
    /// becomes (3.5, -0.5, 0).
    /// </summary>
    void checkPosition()
    {
        Vector3 pos = transform.position;
        float posx = pos.x;
        float posy = pos.y;

        if (posx < -3.5f)
        {
            posx = -3.5f;
        }
        if (posx > 3.5)
        {
            posx = 3.5f;
        }
        if (posy < -1.8f)
        {
            posy = -1.8f;
        }
        if (posy > 1.8f)
        {
            posy = 1.8f;
        }

        transform.position = new Vector3(posx, posy, 0);
     }
    public void OnTriggerEnter(Collider other)
    {
        // Award types 0, 1 and 2 start the gun, bomb and shield timers; any other type leaves the
        // award object in place.
        if (other.tag == "Award")
        {
            Award award = other.GetComponent<Award>();
            if (award.type == 0)
            {
                StartCoroutine(Zidan());
                Destroy(other.gameObject);
            }
            else if (award.type == 1 )
            {
                StartCoroutine(Zhadan());
                Destroy(other.gameObject);
            }
            else if(award.type == 2)
            {
                StartCoroutine(BAOHUDUN());
                Destroy(other.gameObject);
            }

        }
    }



    void transformToSuperGun() 
    { 
        zidandiaoyong=false;
        gunLeft.openFire();
    }

    void tranformToNormalGun()
    {
        zidandiaoyong=true;
        gunLeft.stopFire();

    }
    /// <summary>
    /// Example: pickups at 0 s and 5 s raise the count to 2. The first ends at 12 s with the count
    /// at 1, so the gun stays on until 17 s.
    /// </summary>
    IEnumerator Zidan() 
    {
        bullet_open = true;
        bullet_count++;
        // The extra gun lasts 12 seconds after the last pickup; each pickup runs its own coroutine.
        yield return new WaitForSeconds(12);
        bullet_open = --bullet_count > 0;
    }

    /// <summary>
    /// There is no counter here, so the first bomb coroutine to finish clears the flag. Pickups at
    /// 0 s and 0.5 s both end the bomb at 1 s.
    /// </summary>
    IEnumerator Zhadan()
    {
        bomb_open = true;
        yield return new WaitForSeconds(1f);
        bomb_open = false;
    }
    IEnumerator BAOHUDUN()
    {
        HuDun_open = true;
        HuDun_count++;
        // The shield is active for 5 seconds after the last pickup; Burst objects touching it die.
        yield return new WaitForSeconds(5);
        // Example: pickups at 0 s and 3 s keep the shield up until 8 s.
        HuDun_open = --HuDun_count > 0;
    }
}
