/*
 * A destructible target that dies when its hit points run out, when it touches the shield, or
 * while the player's bomb flag is set. Each death spawns an explosion and adds 20 to the shared
 * score. Touching the player instead destroys the plane, spawns the player explosion and calls the
 * spawner's GameOver. Every live instance also draws the score label.
 */
using UnityEngine;
 
public class Burst : MonoBehaviour {
    public GameObject BaoZ;
    public GameObject BaoZplay;
    public int hp = 1;
    public bool isDeath;
    public PlayController play;
	// Use this for initialization
    void Awake()
    {
        // Takes the object tagged Player at Awake; once the plane is gone, play stays null and no
        // bomb reaches this object.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        play = player == null ? null : player.GetComponent<PlayController>();
    }
	void Update () { 
        // The bomb flag stays true for 1 second after a bomb pickup, so every instance alive in
        // that window dies.
        if (hp <= 0 || (play != null && play.bomb_open))
        {
            Todie();
        }
	}
    void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "Bullet")
        {
            // With the default hp of 1, a single bullet drops it to 0, and the next Update calls
            // Todie.
            hp--;
        }
        if (other.tag == "HuDun")
        {
            Todie();
        }
        if (other.tag == "Player")
        {
            //实例化爆炸预制体
            Instantiate(BaoZplay, other.transform.position, other.transform.rotation);
            //调游戏结束
            spawn.over.GameOver();
            //消灭（飞机）
            Destroy(other.gameObject);
        }
                      
    }
    void OnGUI(){ 

        // Each live instance draws this same label at the same spot every GUI pass.
        string num ="分数  "+GameController.intance.score;
        GUIStyle label = new GUIStyle();
        label.normal.textColor = new Color(0, 0, 1);
        label.fontSize = 30;
        GUI.Label(new Rect(12, 12, 0, 0), num, label);
  	}
    void Todie()
    {
        Instantiate(BaoZ, transform.position, transform.rotation);
        // The score goes up by 20 regardless of the score field on the moving enemy scripts.
        GameController.intance.score += 20;
        Destroy(gameObject);
    }
}
