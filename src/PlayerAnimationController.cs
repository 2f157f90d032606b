/*
 * Samples the root object's position every 0.1 seconds. A change since the previous sample calls
 * Walk, which fires the WALKING trigger once; no change calls Idle, which resets it once.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour {
	public Animator animator;

	bool isWalking = false;

	public void Walk(){
		if(isWalking)
			return;

		animator.SetTrigger("WALKING");
		isWalking = true;
	}

	public void Idle(){
		if(!isWalking)
			return;

		animator.ResetTrigger("WALKING");
		isWalking = false;
	}

	Transform root;

	void Start(){
		root = transform.root;
	}

	Vector3 lastPosition;
	float timer = 0f;

	void Update(){
		if(timer < 0f){
			timer = 0.1f;

			if(lastPosition != root.position)
				Walk();
			else
				Idle();

			lastPosition = root.position;
		} else
		timer -= Time.deltaTime;
	}
}
