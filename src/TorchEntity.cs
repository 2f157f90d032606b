/*
 * Places the torch's first child, its flame, against the first solid neighbouring block when the
 * torch starts, checking the X neighbours before the Z neighbours.
 */
using UnityEngine;

public class TorchEntity : MonoBehaviour {
    
    public void Start() {
        Transform tinyFire = this.transform.GetChild(0);

        // Rounds the position to a block and subtracts the floating origin to index World.data: x
        // 10.2 with origin worldX 8 gives index 2.
        int worldX = Mathf.RoundToInt(this.transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX;
        int worldY = Mathf.RoundToInt(this.transform.position.y) - Torlelix.FloatingOrigin.Origin.worldY;
        int worldZ = Mathf.RoundToInt(this.transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ;

        // Checks in the order minus X, plus X, plus Z, minus Z; the first non-zero entry counts as
        // a wall and wins.
        if(Torlelix.Core.World.data[worldX - 1, worldY, worldZ] != 0) {
            tinyFire.position = new Vector3(-0.4f, 0f, 0f) + this.transform.position;
            tinyFire.rotation = Quaternion.Euler(-75f, 90f, -90f);
        }
        else if(Torlelix.Core.World.data[worldX + 1, worldY, worldZ] != 0) {
            tinyFire.position = new Vector3(0.4f, 0f, 0f) + this.transform.position;
            tinyFire.rotation = Quaternion.Euler(-75f, -90f, 90f);
        }
        else if(Torlelix.Core.World.data[worldX, worldY, worldZ + 1] != 0) {
            tinyFire.position = new Vector3(0f, 0f, 0.4f) + this.transform.position;
            tinyFire.rotation = Quaternion.Euler(-75f, -180f, 180f);
        }
        else if(Torlelix.Core.World.data[worldX, worldY, worldZ - 1] != 0) {
            tinyFire.position = new Vector3(0f, 0f, -0.4f) + this.transform.position;
            tinyFire.rotation = Quaternion.Euler(-105f, -180f, 180f);
        }
        else {
            // With no wall beside it, the flame sits centred, 0.15 units lower and upright.
            tinyFire.position = new Vector3(0f, -0.15f, 0f) + this.transform.position;
            tinyFire.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }
}
