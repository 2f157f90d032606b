/*
 * Drives a hostile creature that re-rolls an action every one to five seconds. It chases the
 * nearest player if they were within 16 units at that re-roll, and otherwise wanders. After
 * moving, each Tick runs AttackCheck, which hurts and knocks back the local player on contact at
 * most once a second. It then runs SunCheck, which has the creature attack itself for 2 once a
 * second in daytime when nothing lies above it. HP falls through OnAttack and SmotherTick, and
 * CheckDeath removes the entity with a drop, a sound and particles at zero HP. OnSpawn must run
 * before Tick.
 */
using UnityEngine;

public class ZombieEntity : EntityBehaviour
{
    private CreatureVoiceController voiceController;
    private Rigidbody rigidBody;
    public int damageStrength;
    /// <summary>
    /// Seconds until the next hit can land; it keeps falling while no player is close, so the first
    /// contact hits at once.
    /// </summary>
    private float damageDelay;

    /// <summary>
    /// Seconds until the next sunlight check; it only counts down in daytime.
    /// </summary>
    private float sunDelay;
    private float timer;
    private int action;
    private int subAction;
    private Transform closestPlayer;

    public float moveSpeed;
    public float turnSpeed;
    public float jumpPower;
    public int HP = 10;
    /// <summary>
    /// Chase mode, set only when an action is re-rolled.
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
            rigidBody.AddForce(0.0f, (jumpPower / 2.5f) * Time.deltaTime, 0.0f);
        }

        if(rigidBody.velocity.magnitude > 6f)
        {
                // Caps the speed at 6 without changing its direction.
                rigidBody.velocity = Vector3.ClampMagnitude(rigidBody.velocity, 6f);
        }

        AttackCheck();
        SunCheck();
    }

    private void AttackCheck()
    {
        damageDelay -= Time.deltaTime;
        if(damageDelay > 0f)
           return;
        
        // Distance is measured to PlayerRef, not to closestPlayer, and must be under one unit.
        if((transform.position - PlayerRef.transform.position).magnitude < 1f)
        {
            damageDelay = 1f;
            Subsistion.DecreaseHealth(damageStrength);
            // Forward plus two units up, times 4: facing (1, 0, 0) gives a knockback of (4, 8, 0).
            Knockback.Apply((transform.forward + new Vector3(0f, 2f, 0f)) * 4f);
        }
    }

    private void SunCheck()
    {
        // At night the sun timer is frozen, so the first check after dawn happens when the
        // remaining delay runs out.
        if(!Config.Runtime.Values.IsDay)
            return;

        sunDelay -= Time.deltaTime;
        if(sunDelay > 0f)
           return;
        
        // The delay is reset before the sky test, so the check runs once a second whether or not
        // the creature is covered.
        sunDelay = 1f;

        // Anything within 64 units straight up counts as shade and skips the damage.
        if(Physics.Raycast(new Ray(transform.position, transform.up), 64f))
           return;

        // Sunlight damage goes through the same entity attack path as a player hit, for 2 points
        // with the sender "entity.self".
        DriftureManager.AttackEntity(entityId, 2, "entity.self");
    }

    public override void SmotherTick()
    {
        transform.Translate(Vector3.up);

        // Each smother tick costs one HP after the body is lifted one unit.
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

                    // Caps the loop at 63 lerp steps, so it ends even if the angle never falls
                    // below 48 degrees.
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
        // The head aims at the target and the body copies only its yaw, so the creature stays
        // upright.
        head.LookAt(closestPlayer);
        transform.eulerAngles = new Vector3(0.0f, head.eulerAngles.y, 0.0f);
    }

    private void WalkForwards()
    {
        transform.Translate(Vector3.forward * (moveSpeed * Time.deltaTime));
        head.eulerAngles = transform.eulerAngles;

        // Both probes start half a unit below the pivot; a jump needs a hit within 0.82 units
        // ahead and ground within 0.82 units below.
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
        // Knockback is applied before the HP guard, so a body at zero HP is still pushed but never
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
        if(HP <= 0)
        {
            DriftureManager.DeleteEntity(entityId);
            // Drops a random 1, 2 or 3 Dirt, with an upward vector of (0, 4, 0).
            EffectManager.SpawnFloatingItem(transform.position, new BlockItem(BlockId.Dirt, (ushort)Random.Range(1, 4)), new Vector3(0, 4, 0));
            Sound.Play("zombiedeath", transform.position);
            ParticleSpawner.SpawnParticle("ascend", transform.position);
        }
    }

    public override void OnAttackShow(int damage, object sender)
    {
        voiceController.PlayHurtSound();
        ParticleSpawner.SpawnParticle("damage", transform.position);
    }
}
