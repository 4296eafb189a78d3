/*
 * Prints a message whenever an untagged collider enters this trigger.
 */
using UnityEngine;
 
public class BaoHU : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.tag=="Untagged"){
			print ("可穿行");
		}
	}
}
