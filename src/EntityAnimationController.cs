/*
 * Every 0.1 seconds compares the root transform's position with the last sample and then sets or
 * resets the WALKING animator trigger. The isWalking flag makes Walk and Idle act only when the
 * state changes.
 */
using UnityEngine;

public class EntityAnimationController : MonoBehaviour {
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
