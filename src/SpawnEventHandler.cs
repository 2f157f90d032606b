/*
 * One-shot spawner. Once loading is over, it clears the block at its own position, creates MobId
 * entities scattered within SpawnRange of it, and then removes itself.
 */
using UnityEngine;
using Torlelix.Core;
using Torlelix.Data;
public class SpawnEventHandler : MonoBehaviour
{
                public int MobId;
                

                [Space]
                public float SpawnRange;
                public int MinAmount;
                public int MaxAmount;

private void Start()
{
                this.Event();
}


                private void Event()
                {
                
                if(Config.Runtime.Values.Loading == true)
                {
                    // Invoke finds the method by name, so the string has to match Event. The check
                    // repeats every 2 seconds until loading ends.
                    base.Invoke("Event", 2f);
                    return;
                }
                

                
                Vector3 blockPos = Torlelix.FloatingOrigin.Origin.UnityToOffset(transform.position);

                // If the block there is already 0, Event returns without spawning. The component
                // stays attached but is not scheduled again.
                if(World.data[(int)blockPos.x, (int)blockPos.y, (int)blockPos.z] == 0)
                {
                                return;
                }


                World.ToggleBlock((int)blockPos.x, (int)blockPos.y, (int)blockPos.z, 0);

                // Integer Range excludes MaxAmount, so MinAmount 2 and MaxAmount 5 give 2 to 4
                // entities.
                for (int i = 0, count = Random.Range(MinAmount, MaxAmount); i < count; i++)
                {
                                DriftureManager.CreateEntity(MobId, Torlelix.FloatingOrigin.Origin.UnityToOffset(transform.position + new Vector3(Random.Range(-SpawnRange, SpawnRange), Random.Range(-SpawnRange, SpawnRange), Random.Range(-SpawnRange, SpawnRange))), new byte[0]);
                }

                
                // Destroy(this) removes only this component, not its GameObject.
                Destroy(this);
}
}
