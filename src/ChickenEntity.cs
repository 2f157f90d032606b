/*
 * A wandering chicken driven by Tick. A 1 to 5 second timer picks a random action and sub-action:
 * DoAction plays them at walking pace, or after damage DoFastAction runs with turns. Tick also
 * lifts the chicken in water and caps its speed at 6. Attacks and smothering lower HP through
 * CheckDeath, which marks the chicken hurt; at zero HP it deletes the entity and drops an item.
 */
using UnityEngine;

public class ChickenEntity : EntityBehaviour {
	public int HP = 10;

	CreatureVoiceController voiceController;
	Rigidbody rigidBody;

	public override void OnSpawn(){
		voiceController = GetComponent<CreatureVoiceController>();
		rigidBody = GetComponent<Rigidbody>();
	}

	float timer;
	int action;
	int subAction;
	Transform closestPlayer;

	public float moveSpeed;
	public float turnSpeed;
	public float jumpPower;

	bool hurt = false;

	public override void Tick(){
		timer-=Time.deltaTime;
		if(timer < 0f){
			GetNewAction();
		}

		if(!hurt)
			DoAction();
		else
			DoFastAction();

		//Floating
		if(InWater())
			rigidBody.AddForce(0f, (jumpPower/2.5f) * Time.deltaTime, 0f);

		//Terminal Velocity
		if(rigidBody.velocity.magnitude > 6f){
			// ClampMagnitude keeps the direction: a velocity of (8, 0, 6), magnitude 10, becomes
			// (4.8, 0, 3.6).
			rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity, 6f);
		}
	}

	public override void SmotherTick(){
		transform.Translate(Vector3.up);
		HP--;
		CheckDeath();
		OnInteractShow(0);
	}

	void GetNewAction(){
		// The integer Range excludes its max, so action is 0 to 4 and subAction is 0 or 1. Only
		// subAction 0 clears hurt, so running can carry over into new actions.
		action = Random.Range(0, 5);
		subAction = Random.Range(0, 2);
		timer = Random.Range(1f, 5f);

		if(subAction == 0)
			hurt = false;

		//Update Player Positions
		closestPlayer = PlayerManager.instance.GetClosestPlayer(transform.position, true);

		//Reset Body
		transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
	}

	void DoAction(){
		switch(action){
			//Walk Forwards
			default:
				WalkForwards();
			break;

			//Walk Left
			case 1:
				transform.Rotate(Vector3.up, turnSpeed*Time.deltaTime);
			break;

			//Walk Right
			case 2:
				transform.Rotate(Vector3.up, -turnSpeed*Time.deltaTime);
			break;

			//Look at Player
			case 3:
			case 4:
				if(subAction == 0){
					head.LookAt(closestPlayer);
					Quaternion euler = Quaternion.Euler(0, head.eulerAngles.y, 0);

					// At most 63 lerp steps of 10% toward the head's rotation run within a single
					// frame, stopping once the body is within 48 degrees of the head's yaw.
					int limiter = 64;
					while(Quaternion.Angle(transform.rotation, euler) > 48){
						limiter--;
						if(limiter <= 0)
							break;

						transform.rotation = Quaternion.Lerp(transform.rotation, head.rotation, 0.1f);
					}
					
					//Reset Body
					transform.eulerAngles = new Vector3(0f, transform.eulerAngles.y, 0f);
				}
			break;
		}
	}

	void DoFastAction(){
		switch(action){
			default:
				RunForwards();
			break;

			case 1:
			case 2:
				RunForwards();	transform.Rotate(Vector3.up, turnSpeed*Time.deltaTime);
			break;

			case 3:
			case 4:
				RunForwards(); transform.Rotate(Vector3.up, -turnSpeed*Time.deltaTime);
			break;
		}
	}

	void WalkForwards(){
		transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
		head.eulerAngles = transform.eulerAngles;

		// A jump push is added only when there is something within 0.82 units ahead and ground
		// within 0.82 units below.
		if(Physics.Raycast(new Ray(transform.position, transform.forward), 0.82f)){
			if(Physics.Raycast(new Ray(transform.position, -transform.up), 0.82f)){
				rigidBody.AddForce(0f, jumpPower * Time.deltaTime, 0f);
			}
		}
	}

	void RunForwards(){
		transform.Translate(Vector3.forward * (moveSpeed*2f) * Time.deltaTime);
		head.eulerAngles = transform.eulerAngles;

		if(Physics.Raycast(new Ray(transform.position, transform.forward), 0.82f)){
			if(Physics.Raycast(new Ray(transform.position, -transform.up), 0.82f)){
				rigidBody.AddForce(0f, jumpPower * Time.deltaTime, 0f);
			}
		}
	}

	//EVENTS

	void OnCollisionEnter(Collision c){
		voiceController.PlayIdleSound();
	}

	public override void OnInteractShow(object sender){
		voiceController.PlayIdleSound();
	}

	public override void OnAttack(int damage, object sender){
		// Knockback applies even at 0 HP, but the early return keeps further hits from reaching
		// CheckDeath again.
		rigidBody.AddForce(PlayerManager.instance.GetPlayerDirection((string)sender) * 2048f);

		//Disable if Dead during Cooldown
		if(HP <= 0)
			return;

		HP -= damage;
		CheckDeath();
	}

	void CheckDeath(){
		hurt = true;

		//Actual death
		if(HP <= 0){
			DriftureManager.DeleteEntity.Invoke(entityId);
			// Drops 1 to 3 of item 1, because Range excludes 4, launched upward at 4 units per
			// second.
			EffectManager.SpawnFloatingItem(
				transform.position,
				new BlockItem(BlockId.Dirt, (ushort)Random.Range(1, 4)),
				new Vector3(0f, 4f, 0f)
			);
			ParticleSpawner.SpawnParticle("ascend", transform.position);
		}
	}

	public override void OnAttackShow(int damage, object sender){
		voiceController.PlayHurtSound();
		ParticleSpawner.SpawnParticle("damage", transform.position);
	}
}
