/*
 * Moves this object to the player's position every frame, copying PlayerRef's transform
 * coordinates.
 */
using UnityEngine;

public class WelkienPosFollow : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        transform.position = PlayerRef.transform.position;
    }
}
