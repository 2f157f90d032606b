/*
 * Drives a passive animal that re-rolls a random action every one to five seconds and performs it
 * on each Tick: walking, turning, or turning its body toward the nearest player. A hit or a
 * smother sets hurt, which makes Tick run at double speed while turning, until a re-roll with
 * subAction 0 clears it. HP falls through OnAttack and SmotherTick, and CheckDeath removes the
 * entity with a drop and particles once HP reaches zero. OnSpawn has to run first to cache the
 * voice controller and rigidbody.
 */
using UnityEngine;

public class PigEntity : EntityBehaviour
{
    private CreatureVoiceController voiceController;
    private Rigidbody rigidBody;
    /// <summary>
    /// Countdown in seconds; when it goes below zero, Tick calls GetNewAction.
    /// </summary>
    private float timer;
    private int action;
    /// <summary>
    /// 0 or 1; only 0 lets actions 3 and 4 face the player or lets a re-roll clear hurt.
    /// </summary>
    private int subAction;
    private Transform closestPlayer;

    public float moveSpeed;
    public float turnSpeed;
    public float jumpPower;
    public int HP = 10;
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
            // Buoyancy is jumpPower divided by 2.5 and scaled by frame time, applied on every Tick
            // spent in water.
            rigidBody.AddForce(0.0f, (jumpPower / 2.5f) * Time.deltaTime, 0.0f);
        }

        // Speed cap of 6: (0, 10, 0) becomes (0, 6, 0).
        if(rigidBody.velocity.magnitude > 6f)
        {
                rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity, 6f);
        }
    }

    public override void SmotherTick()
    {
        transform.Translate(Vector3.up);

        HP--;
        CheckDeath();
        OnInteractShow(0);
    }

    private void GetNewAction()
    {
        action = Random.Range(0, 5);
        subAction = Random.Range(0, 2);

        // Range with float bounds, so the action lasts between 1 and 5 seconds.
        timer = Random.Range(1.0f,5.0f);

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

                    // No more than 63 lerp steps, so the loop stops even if the angle stays above
                    // 48 degrees.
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
            // Hurt movement always runs forward; actions 1 and 2 turn one way, 3 and 4 the other,
            // and 0 runs straight.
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

        // A hop needs both a hit within 0.82 units ahead and ground within 0.82 units below.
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
        // Plays the idle sound on every collision.
        voiceController.PlayIdleSound();
    }

    public override void OnInteractShow(object sender)
    {
        voiceController.PlayIdleSound();
    }

    public override void OnAttack(int damage, object sender)
    {
        // Knockback comes before the HP guard, so a body at zero HP is still pushed but never
        // takes damage again or dies twice.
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
        // Every hit, fatal or not, switches the animal to fleeing.
        hurt = true;
        if(HP <= 0)
        {
            DriftureManager.DeleteEntity(entityId);
            // Drops a random 1, 2 or 3 Dirt, with an upward vector of (0, 4, 0).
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
