using UnityEngine;
 
public class Award : MonoBehaviour {
    // 0 the extra gun, 1 the bomb, 2 the shield, read by PlayController.OnTriggerEnter.
    public int type;
}
