/*
 * Spawns two enemy types and three award types at this object's x with a random y. Each type runs
 * on its own repeating timer. The instance publishes itself in the static field over, and Burst
 * calls GameOver through it. GameOver cancels every timer at once and shows the end message.
 */
using UnityEngine;
 
public class spawn : MonoBehaviour {
    /// <summary>
    /// Start empties this text, so it stays blank until GameOver writes it.
    /// </summary>
    public GUIText gameOverText; 
    public static spawn over;
    private bool gameOver;
	public GameObject enemy1Prefab;
	public GameObject enemy2Prefab;
	public GameObject awardType1Prefab;
	public GameObject awardType2Prefab;
    public GameObject awardType3Prefab;


    /// <summary>
    /// These are seconds between spawns. They are read only in Start, so changing them later does
    /// not alter running timers.
    /// </summary>
    public float enemy1Rate = 5.0f;
	public float enemy2Rate = 3.0f;
    public float awardType1Rate = 7.0f;
	public float awardType2Rate = 7.0f;
    public float awardType3Rate = 7.0f;

    void Awake()
    {
        spawn.over = this;
    }


	void Start () {
    
		// Example: enemy 1 first appears at 1 s, then at 6 s and 11 s; enemy 2 appears at 2 s, 5 s
		// and 8 s.
		InvokeRepeating("createEnemy1",1.0f,enemy1Rate);
        gameOverText.text = string.Empty;
		InvokeRepeating("createEnemy2",2.0f,enemy2Rate);
        gameOverText.text = string.Empty;
		InvokeRepeating("createAwardType1",1.0f,awardType1Rate);
        gameOverText.text = string.Empty;
        InvokeRepeating("createAwardType2", 1.0f, awardType2Rate);
        gameOverText.text = string.Empty;
        InvokeRepeating("createAwardType3", 1.0f, awardType3Rate);
        gameOverText.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
	public void createEnemy1(){
		// y is drawn from -2.1 to 2.1 and z is fixed at 0, so every spawn shares the spawner's x.
		float ran=Random.Range(-2.1f,2.1f);
		Instantiate(enemy1Prefab,new Vector3(this.transform.position.x,ran,0),Quaternion.identity);
	}
	
	
	public void createEnemy2(){
		float ran=Random.Range(-2.1f,2.1f);
		Instantiate(enemy2Prefab,new Vector3(this.transform.position.x,ran,0),Quaternion.identity);
	}
	
	/// <summary>
	/// All three award types use the same 7-second default and 1-second start, so they appear
	/// together unless their rates are changed.
	/// </summary>
	public void createAwardType1(){
		float ran=Random.Range(-2.1f,2.1f);
		Instantiate(awardType1Prefab,new Vector3(this.transform.position.x,ran,0),Quaternion.identity);
	}
	
	public void createAwardType2(){
		float ran=Random.Range(-2.1f,2.1f);
		Instantiate(awardType2Prefab,new Vector3(this.transform.position.x,ran,0),Quaternion.identity);
       
	}

	public void createAwardType3()
	{
        float ran = Random.Range(-2.1f,2.1f);
        Instantiate(awardType3Prefab, new Vector3(this.transform.position.x, ran, 0), Quaternion.identity);
	}


    /// <summary>
    /// A plain CancelInvoke with no name stops all five spawn timers on this component together.
    /// </summary>
    public void GameOver()
    {
        // Stops every spawner. Sets the flag to false, and nothing else reads it; only the text
        // marks the end of the game.
        CancelInvoke();
        gameOver = false;
        gameOverText.text = "游戏结束.请单击!";
    }

}
