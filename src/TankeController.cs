/*
 * Registers the instance in the static field over during Awake, so other code can reach it without
 * a scene search.
 */
using UnityEngine;
 
public class TankeController : MonoBehaviour {
    public GameObject wuti;
 
    private  bool  tanke  ;
     
    public static  TankeController over;
    void Awake()
    {
        TankeController.over = this;
    }
	// Use this for initialization
	void Start () {
	
	}
}
