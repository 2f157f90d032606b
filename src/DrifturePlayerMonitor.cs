/*
 * Every 1.64 seconds, the first time after one second, this sends the object's position to the
 * server, converted from Unity space to offset space, but only if it has moved.
 */
using UnityEngine;

public class DrifturePlayerMonitor : MonoBehaviour {
    Vector3 posCache;
    float timer = 1f;

    void Update() {
        timer-=Time.deltaTime;
        // Once the timer has run out, it restarts at 1.64 seconds; on every other frame the method
        // returns early.
        if( timer<0f ) timer = 1.64f;
        else return;
        if( posCache==transform.position ) return;
        posCache = transform.position;
        Drifture.Submanager.SyncPlayerPosToServer( Torlelix.FloatingOrigin.Origin.UnityToOffset( transform.position ) );
    }
}
