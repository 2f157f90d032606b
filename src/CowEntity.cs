/*
 * Drives a passive animal that picks a random action every one to five seconds and carries it out
 * on each Tick: walking, turning either way, or swinging its body toward the nearest player. Any
 * hit or smother sets hurt, which switches Tick to running at double speed while turning, until a
 * later re-roll clears it. OnAttack and SmotherTick lower HP, and CheckDeath removes the entity
 * with a drop and particles once HP reaches zero. OnSpawn must run first, because every other
 * method uses the voice controller and rigidbody it caches.
 */
using UnityEngine;

public class CowEntity : EntityBehaviour
{
    private CreatureVoiceController voiceController;
    private Rigidbody rigidBody;
    /// <summary>
    /// Seconds left on the current action; Tick counts it down and re-rolls when it goes below
    /// zero.
    /// </summary>
    private float timer;
    /// <summary>
    /// Random choice from 0 to 4: 0 walks, 1 and 2 turn, 3 and 4 may face the nearest player.
    /// </summary>
    private int action;
    private int subAction;
    private Transform closestPlayer;

    public float moveSpeed;
    public float turnSpeed;
    public float jumpPower;
    public int HP = 10;
    /// <summary>
    /// When true, Tick runs DoFastAction instead of DoAction.
    /// </summary>
    private bool hurt;

    public override void OnSpawn()
    {
        voiceController = GetComponent<CreatureVoiceController>();
        rigidBody = GetComponent<Rigidbody>();
    }

    public override void Tick()
    {
        timer -= Time.deltaTime;
        if(timer < 0.0f)
        {
                GetNewAction();
        }

        if(hurt)
        {
                DoFastAction();
        }
        else
        {
                DoAction();
        }

        if(InWater())
        {
            // Upward push in water is jumpPower divided by 2.5 and scaled by frame time: a
            // jumpPower of 500 gives 200 times deltaTime on each tick.
            rigidBody.AddForce(0.0f, (jumpPower / 2.5f) * Time.deltaTime, 0.0f);
        }

        // Caps the total speed at 6: a velocity of (6, 6, 0) has a magnitude of about 8.49 and is
        // scaled to about (4.24, 4.24, 0).
        if(rigidBody.velocity.magnitude > 6f)
        {
                rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity, 6f);
        }
    }

    public override void SmotherTick()
    {
        transform.Translate(Vector3.up);

        // Each smother tick costs one HP after the body is lifted one unit, and it also marks the
        // animal as hurt.
        HP--;
        CheckDeath();
        OnInteractShow(0);
    }

    private void GetNewAction()
    {
        action = Random.Range(0, 5);
        subAction = Random.Range(0, 2);

        timer = Random.Range(1.0f,5.0f);

        // Only a subAction of 0 clears hurt, so a hurt animal keeps fleeing through about half of
        // its re-rolls.
        if(subAction == 0)
        {
            hurt = false;
        }

        closestPlayer = PlayerManager.instance.GetClosestPlayer(transform.position, true);
        transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
    }

    private void DoAction()
    {
        switch(action)
        {
            default:
                WalkForwards();
            break;

            case 1:
                transform.Rotate(Vector3.up,turnSpeed * Time.deltaTime);
            break;

            case 2:
                transform.Rotate(Vector3.up,-turnSpeed * Time.deltaTime);
            break;

            case 3:
            case 4:
                if(subAction == 0)
                {
                    head.LookAt(closestPlayer);
                    Quaternion euler = Quaternion.Euler(0.0f, head.eulerAngles.y, 0.0f);

                    // Caps the loop at 63 lerp steps, so it ends even if the angle never drops
                    // under 48 degrees.
                    int limiter = 64;
                    while(Quaternion.Angle(transform.rotation, euler) > 48.0f)
                    {
                        limiter--;
                        if(limiter <= 0)
                        {
                            break;
                        }
                        transform.rotation = Quaternion.Lerp(transform.rotation, head.rotation, 0.1f);
                    }

                    transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);
                }
            break;
        }
    }

    private void DoFastAction()
    {
        switch(action)
        {
            case 1:
            case 2:
                RunForwards();
                transform.Rotate(Vector3.up,turnSpeed * Time.deltaTime);
            break;

            case 3:
            case 4:
                RunForwards();
                transform.Rotate(Vector3.up,-turnSpeed * Time.deltaTime);
            break;

            default:
                RunForwards();
            break;
        }
    }

    private void WalkForwards()
    {
        transform.Translate(Vector3.forward * (moveSpeed * Time.deltaTime));
        head.eulerAngles = transform.eulerAngles;

        // Jumps only when something lies within 0.82 units ahead and ground lies within 0.82 units
        // below, so it hops obstacles but can't jump again in mid-air.
        if(Physics.Raycast(new Ray(transform.position, transform.forward), 0.82f))
        {
            if(Physics.Raycast(new Ray(transform.position, -transform.up), 0.82f))
            {
                rigidBody.AddForce(0.0f, jumpPower * Time.deltaTime, 0.0f);
            }
        }
    }

    private void RunForwards()
    {
        transform.Translate(Vector3.forward * ((moveSpeed * 2.0f) * Time.deltaTime));
        head.eulerAngles = transform.eulerAngles;

        if(Physics.Raycast(new Ray(transform.position, transform.forward), 0.82f))
        {
            if(Physics.Raycast(new Ray(transform.position, -transform.up), 0.82f))
            {
                rigidBody.AddForce(0.0f, jumpPower * Time.deltaTime, 0.0f);
            }
        }
    }



    void OnCollisionEnter(Collision c)
    {
        if(Random.Range(0, 8) == 0)
        {
            voiceController.PlayIdleSound();
        }
    }

    public override void OnInteractShow(object sender)
    {
        voiceController.PlayIdleSound();
    }

    public override void OnAttack(int damage, object sender)
    {
        // The push from the attacker's direction is applied before the HP guard, so a body already
        // at zero HP still gets knocked back; the guard only stops more damage and a second death.
        rigidBody.AddForce(PlayerManager.instance.GetPlayerDirection((string)sender) * 2048f);
        if(HP <= 0)
        {
            return;
        }

        HP-=damage;

        CheckDeath();
    }

    private void CheckDeath()
    {
        // Set on every hit, fatal or not, so a surviving animal starts running on its next Tick.
        hurt = true;
        if(HP <= 0)
        {
            DriftureManager.DeleteEntity(entityId);
            // Drops a BlockItem built from 1 and a random 1, 2 or 3, spawned with an upward vector
            // of (0, 4, 0).
            EffectManager.SpawnFloatingItem(transform.position, new BlockItem(BlockId.Dirt, (ushort)Random.Range(1, 4)), new Vector3(0f, 4f, 0f));
            ParticleSpawner.SpawnParticle("ascend", transform.position);
        }
    }

    public override void OnAttackShow(int damage, object sender)
    {
        voiceController.PlayHurtSound();
        ParticleSpawner.SpawnParticle("damage", transform.position);
    }
}
