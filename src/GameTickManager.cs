/*
 * Each frame, runs the queued TCP and UDP callbacks from Update and then steps the entity
 * simulation.
 */
using UnityEngine;

public class GameTickManager : MonoBehaviour 
{
    public void Update() 
    {
        Network.tcpClient.RunCallBacks();
        Network.udpClient.RunCallBacks();

        DriftureInterface.Simulate();
    }
}
