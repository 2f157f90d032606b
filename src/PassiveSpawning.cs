/*
 * Daytime passive spawner, built like the hostile one. While it is day and fewer than 64 entities
 * exist, it runs a scan every 8.2 seconds (12.8 seconds before the first). Each scan
 * flood-searches up to 420 cells from a random point near the player and may spawn groups on open
 * ground. Unlike the hostile spawner, it ignores everything below height 48, has no light check,
 * and gives each entity its own type from RandomId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Torlelix.FloatingOrigin;
using Torlelix.Core;
using Torlelix.Data;
using Torlelix.Data.Blocks;
using Torlelix.Data.Storage.Structures;


public class PassiveSpawning : MonoBehaviour
{
                private int maxCreatures = 64;
                private int cycleMax = 420;
                private int creatureCount { get { return Drifture.EntityManager.Count; } }


                
                /// <summary>
                /// The timer only counts down during the day, because the night check returns
                /// before the decrement.
                /// </summary>
                private float timer = 12.8f;
private void Update()
{

                if (Config.Runtime.Values.IsDay == false)
                {
                                return;
                }


                if (this.timer < 0.0f)
                {

                                
                                this.timer = 8.2f;

                                
                                if (this.creatureCount < this.maxCreatures)
                                {
                                                


                                                this.PerformScan();
                                }

                }
                this.timer -= Time.deltaTime;
}


               

                private Queue<GridPos> bfsQueue = new Queue<GridPos>();
                private HashSet<GridPos> visited = new HashSet<GridPos>();
private void PerformScan()
{

                this.bfsQueue.Clear();
                this.visited.Clear();
                // The start is offset -64 to 63 on x and z and -16 to 15 on y from the player's
                // world block position.
                this.bfsQueue.Enqueue(new GridPos((int)PlayerRef.transform.position.x - Origin.worldX + Random.Range(-64, 64), (int)PlayerRef.transform.position.y - Origin.worldY + Random.Range(-16, 16), (int)PlayerRef.transform.position.z - Origin.worldZ + Random.Range(-64, 64)));

                while (this.visited.Count < this.cycleMax && this.bfsQueue.Count > 0)
                {
                                this.Check(this.bfsQueue.Dequeue());
                }
}

private void Check(GridPos pos)
{
                if (!this.visited.Add(pos)) return;
                
                // This test runs after the cell is marked visited but before its neighbours are
                // queued, so the search never spreads below 48, yet those cells still count toward
                // the 420. Example: a player at y 40 gives a start between 24 and 55, and any
                // start below 48 ends the scan after one cell.
                if(pos.y < 48)
                {
                                return;
                }


                if (Argosy.Get(World.data[pos.x, pos.y, pos.z]).Solid && World.data[pos.x, pos.y + 1, pos.z] != BlockId.Water && Argosy.Get(World.data[pos.x, pos.y + 1, pos.z]).Solid == false)
                {
                                this.CheckSpawn(pos);
                }
                                                                                                 
                this.bfsQueue.Enqueue(new GridPos(pos.x + 1, pos.y, pos.z));
                this.bfsQueue.Enqueue(new GridPos(pos.x - 1, pos.y, pos.z));
                this.bfsQueue.Enqueue(new GridPos(pos.x, pos.y + 1, pos.z));
                this.bfsQueue.Enqueue(new GridPos(pos.x, pos.y - 1, pos.z));
                this.bfsQueue.Enqueue(new GridPos(pos.x, pos.y, pos.z + 1));
                this.bfsQueue.Enqueue(new GridPos(pos.x, pos.y, pos.z - 1));
}


private void CheckSpawn(GridPos pos)
{               
                if(!World.PositionIsRendered(pos.x, pos.y, pos.z)) return;
                
                
                // Each candidate has a 1 in 32 chance. A hit spawns 1 to 5 entities, each with its
                // own RandomId, so one group can mix types.
                if(Random.Range(0, 32) == 0)  
                {
                                for (int i = 0, count = Random.Range(1, 6); i < count; i++)
                                {
                                               DriftureManager.CreateEntity(this.RandomId(), new Vector3(pos.x, pos.y+1, pos.z), new byte[0]);
                                }
                }
}
private int RandomId()
{
                // Integer Range(0, 3) returns 0, 1 or 2, so ids 0, 2 and 3 each come up a third of
                // the time.
                switch(Random.Range(0, 3))
                {
                                case 0:
                                                return 0;
                                case 1:
                                                return 2;
                                case 2: 
                                                return 3;
                }
                return 0;
}

}
