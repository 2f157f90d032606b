/*
 * Deals fall damage for the drop between leaving the ground and landing. Update starts a reading
 * when the controller is airborne and records the rounded height relative to the floating origin.
 * It cancels the reading if the block under the player is water. On landing it deals one damage
 * for each block past four; StopRead lets other code cancel a fall in progress.
 */
using Torlelix.FloatingOrigin;
using Torlelix.Core;
using UnityEngine;

public class SurvivorFallDamage : MonoBehaviour
{
    private CharacterController controller;
    private bool reading;

    // fall height gets saved on protag fall
    // once protag lands - determine damage based on relative position

    private int fallStartY;

    private void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    public void StopRead()
    {
        reading = false;
    }

    private void Update()
    {
        if(!controller.isGrounded && !reading)
        {
            // No reading starts while loading or while the player is hidden.
            if (Config.Runtime.Values.Loading || Config.Runtime.Values.HidePlayer)
                return;

            reading = true;
            fallStartY = Mathf.RoundToInt(transform.position.y);
            fallStartY -= Origin.worldY;
        }

        if (reading && InWater())
            reading = false;

        if (controller.isGrounded && reading)
        {
            reading = false;

            // Landing while loading or hidden clears the reading without dealing damage.
            if (Config.Runtime.Values.Loading || Config.Runtime.Values.HidePlayer)
                return;

            int dist = GetFallDistance();

            // For example, a fall from 80 to 70 gives a distance of 10 and deals 6 damage.
            if (dist > 4)
                Subsistion.DecreaseHealth(dist - 4);
        }
    }

    private int GetFallDistance()
    {
        int playerPos = Mathf.RoundToInt(transform.position.y);
        playerPos -= Origin.worldY;

        // Landing at or above the starting height counts as no fall.
        if (fallStartY <= playerPos)
            return 0;

        return fallStartY - playerPos;
    }

    private bool InWater() => World.data[Mathf.RoundToInt(transform.position.x) - Origin.worldX,
        Mathf.RoundToInt(transform.position.y - 0.5f) - Origin.worldY,
        Mathf.RoundToInt(transform.position.z) - Origin.worldZ] == BlockId.Water;
}
