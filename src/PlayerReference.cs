/*
 * Publishes this object's transform and its head to the static PlayerRef.
 */
using UnityEngine;

public class PlayerReference : MonoBehaviour {
	public Transform head;
	void Start(){
		PlayerRef.transform = transform;
		PlayerRef.head = head;
	}
}
