/*
 * Sets the player's death and damage callbacks when the component starts. On death it shows a
 * respawn screen and drops every non-empty main and input slot as a floating item with a random
 * velocity. It then clears the inventory, restores health and puts the player at a random spot
 * near the origin before reloading chunks. On damage it plays a sound, a screen flash and a
 * networked particle.
 */
using BlitzBit;
using UnityEngine;
using Torlelix.FloatingOrigin;

public class HealthManager : MonoBehaviour
{
    private void Start()
    {
        Subsistion.onDeath = () => {
            LoadingScreen.instance.Show("Respawning..");

            foreach (var slot in StandardInventoryManager.mainSlots)
            {
                if (!slot.isEmpty)
                    EffectManager.SpawnFloatingItem(PlayerRef.head.position, slot.data, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), 4f);
            }

            foreach (var slot in StandardInventoryManager.inputSlots)
            {
                if (!slot.isEmpty)
                    EffectManager.SpawnFloatingItem(PlayerRef.head.position, slot.data, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), 4f);
            }

            StandardInventoryManager.instance.Clear();
            Subsistion.RestoreHealth();
            // The origin is reset first so that the random position set next is measured from it.
            Origin.ReturnToOrigin();
            // x and z are random integers in [-32, 32), since the int overload of Random.Range
            // excludes its maximum; the height is 70.
            PlayerRef.transform.position = new Vector3(Random.Range(-32, 32), 70f, Random.Range(-32, 32));
            PlayerRef.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
            LoadingScreen.instance.LoadChunks();
        };

        Subsistion.onDamage = (e) => {
            ReverbAudioManager.Play("hurt");
            SurvivorScreenFlash.instance.Flash();
            // Particle.Play sends the effect over the network instead of spawning it here.
            Particle.Play("damage", PlayerRef.transform.position);
        };
    }
}
