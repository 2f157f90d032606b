/*
 * Deals environmental damage to the player on a one-second tick, which pauses while loading or
 * while the player is hidden. Each tick checks drowning, suffocation and lava under the player.
 * Drowning uses a separate 20-second air timer that runs down every frame. While the drown effect
 * is active, a bubble bar shows that timer; when the effect is off, the bar hides and the timer
 * resets.
 */
using SubsistionInternal;
using UnityEngine;
using UnityEngine.UI;
using Torlelix.Core;

public class DamageChecks : MonoBehaviour
{
    private float timer = 1f;

    public GameObject drownEffect;
    public GameObject bubbleDisplay;
    public Slider bubbleSlider;
    public GameObject smotherEffect;
    public float drownTimer = 20f;


    public void Update()
    {
        if (Config.Runtime.Values.Loading || Config.Runtime.Values.HidePlayer)
            return;

        drownTimer -= Time.deltaTime;
        timer -= Time.deltaTime;

        // Lets the checks run at most once per second; at 60 fps, about 59 frames return here
        // between checks.
        if (timer <= 0f)
            timer = 1f;
        else
            return;

        DrownCheck();
        SuffocateCheck();
        LavaCheck();
    }

    private void DrownCheck()
    {
        if(drownEffect.activeSelf)
        {
            bubbleDisplay.SetActive(true);
            // The slider shows the seconds of air left, clamped to 0..20; for example, 12.5
            // seconds left gives 12.5.
            bubbleSlider.value = Mathf.Clamp(drownTimer / 20 * 20, 0, 20);

            // Once the air runs out, each one-second tick deals 2 damage until the effect ends.
            if (drownTimer <= 0f)
                Subsistion.DecreaseHealth(2);
        }
        else
        {
            bubbleDisplay.SetActive(false);
            drownTimer = 20f;
        }
    }

    private void SuffocateCheck()
    {
        if (smotherEffect.activeSelf)
            Subsistion.DecreaseHealth(2);
    }

    private void LavaCheck()
    {
        // Turns the position into world-array indices by rounding and subtracting the
        // floating-origin offset, sampling half a unit below the transform; lava there deals 8
        // damage per tick.
        if(World.data[Mathf.RoundToInt(transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX,
            Mathf.RoundToInt(transform.position.y - 0.5f) - Torlelix.FloatingOrigin.Origin.worldY,
            Mathf.RoundToInt(transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ] == BlockId.Lava)
            Subsistion.DecreaseHealth(8);
    }
}
