/*
 * Drives a hostile creature that re-rolls an action every one to five seconds. When the nearest
 * player was within 16 units at that re-roll, it runs straight at them instead of wandering. Each
 * Tick it also checks whether the local player is within one unit and, at most once a second,
 * lowers that player's health and knocks them back. OnAttack and SmotherTick lower HP, and
 * CheckDeath removes the entity with a drop, a death sound and particles once HP reaches zero.
 * OnSpawn must run before Tick, because it caches the rigidbody and voice controller.
 */
using UnityEngine;

public class HellZombieEntity : EntityBehaviour
{
    private CreatureVoiceController voiceController;
    private Rigidbody rigidBody;
    public int damageStrength;
    /// <summary>
    /// Seconds until the next hit can land. It keeps falling while no player is close, so the first
    /// contact hits at once.
    /// </summary>
    private float damageDelay;
    private float timer;
    private int action;
    private int subAction;
    private Transform closestPlayer;

    public float moveSpeed;
    public float turnSpeed;
    public float jumpPower;
    public int HP = 10;
    /// <summary>
    /// Set only in GetNewAction, so it holds for the whole of the current action.
    /// </summary>
    private bool attack;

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

        if(attack)
        {
                DoAgressiveAction();
        }
        else
        {
                DoAction();
        }

        if(InWater())
        {
            // Upward push in water, at 40 percent of jumpPower and scaled by frame time.
            rigidBody.AddForce(0.0f, (jumpPower / 2.5f) * Time.deltaTime, 0.0f);
        }

        // Caps the speed at 6 while keeping the direction, for example after a strong knockback
        // from OnAttack.
        if(rigidBody.velocity.magnitude > 6f)
        {
                rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity, 6f);
        }

        damageDelay -= Time.deltaTime;
        if(damageDelay > 0f)
           return;
        
        // Contact range is measured to PlayerRef, not to closestPlayer, and is strictly under one
        // unit.
        if((transform.position - PlayerRef.transform.position).magnitude < 1f)
        {
            damageDelay = 1f;
            Subsistion.DecreaseHealth(damageStrength);
            // The knockback is the forward direction plus two units up, times 4: facing (0, 0, 1)
            // gives (0, 8, 4).
            Knockback.Apply((transform.forward + new Vector3(0f, 2f, 0f)) * 4f);
        }


    }

    public override void SmotherTick()
    {
        transform.Translate(Vector3.up);

        // Smothering costs one HP per call, after the body is lifted one unit.
        HP--;
        CheckDeath();
        OnInteractShow(0);
    }

    private void GetNewAction()
    {
        action = Random.Range(0, 5);
        subAction = Random.Range(0, 2);

        timer = Random.Range(1.0f,5.0f);

        closestPlayer = PlayerManager.instance.GetClosestPlayer(transform.position, true);
        transform.eulerAngles = new Vector3(0.0f, transform.eulerAngles.y, 0.0f);

        // A player who leaves the 16-unit range is still chased until the next re-roll.
        attack = (closestPlayer.position - transform.position).magnitude < 16f;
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

                    // Caps the loop at 63 lerp steps, so it ends even when the angle never falls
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

    private void DoAgressiveAction()
    {
        RunForwards();
        // The head aims at the player and the body copies only its yaw, so the creature stays
        // upright while it chases.
        head.LookAt(closestPlayer);
        transform.eulerAngles = new Vector3(0.0f, head.eulerAngles.y, 0.0f);
    }

    private void WalkForwards()
    {
        transform.Translate(Vector3.forward * (moveSpeed * Time.deltaTime));
        head.eulerAngles = transform.eulerAngles;

        // Both probes start half a unit below the pivot and reach 0.82 units, so it jumps only
        // with something ahead and ground beneath.
        if(Physics.Raycast(new Ray(transform.position - new Vector3(0f, 0.5f, 0f), transform.forward), 0.82f))
        {
            if(Physics.Raycast(new Ray(transform.position - new Vector3(0f, 0.5f, 0f), -transform.up), 0.82f))
            {
                rigidBody.AddForce(0.0f, jumpPower * Time.deltaTime, 0.0f);
            }
        }
    }

    private void RunForwards()
    {
        transform.Translate(Vector3.forward * ((moveSpeed * 2.0f) * Time.deltaTime));
        head.eulerAngles = transform.eulerAngles;

        if(Physics.Raycast(new Ray(transform.position - new Vector3(0f, 0.5f, 0f), transform.forward), 0.82f))
        {
            if(Physics.Raycast(new Ray(transform.position - new Vector3(0f, 0.5f, 0f), -transform.up), 0.82f))
            {
                rigidBody.AddForce(0.0f, jumpPower * Time.deltaTime, 0.0f);
            }
        }
    }



    void OnCollisionEnter(Collision c)
    {
        if(Random.Range(0, 4) == 0)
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
        // The knockback lands before the HP guard, so a body at zero HP is still pushed, but it
        // never takes damage again or dies twice.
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
        if(HP <= 0)
        {
            DriftureManager.DeleteEntity(entityId);
            // Drops a random 1, 2 or 3 Dirt, with an upward vector of (0, 4, 0).
            EffectManager.SpawnFloatingItem(transform.position, new BlockItem(BlockId.Dirt, (ushort)Random.Range(1, 4)), new Vector3(0, 4, 0));
            Sound.Play("hellzombiedeath", transform.position);
            ParticleSpawner.SpawnParticle("ascend", transform.position);
        }
    }

    public override void OnAttackShow(int damage, object sender)
    {
        voiceController.PlayHurtSound();
        ParticleSpawner.SpawnParticle("damage", transform.position);
    }
}
