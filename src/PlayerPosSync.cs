/*
 * Sends the local player's position and camera pitch and yaw to the server, offset by the floating
 * origin's world coordinates. Update sends over UDP at most every 0.025 seconds, and only when
 * position or rotation changed. LateUpdate repeats the same packet over TCP about once a second.
 * ForcePosSync sends over TCP with no checks. LateUpdate keeps its own caches, so a change that went
 * out only over UDP, which may be lost, is sent again over TCP.
 */
using UnityEngine;
using BlitzBit;

public class PlayerPosSync : MonoBehaviour {
	public Transform player;
	public Transform cam;

    /// <summary>
    /// Starting at 1 delays the first UDP send by about a second.
    /// </summary>
    private float timer = 1;
	private float ensuretimer = 1;
	
	private Vector3 posCache;
	private Quaternion rotCache; 
	private Vector3 ensurePosCache;
	private Quaternion ensureRotCache;
	
	/// <summary>
	/// While true, y is sent as -32767 instead of the real height.
	/// </summary>
	bool hidePlayer{get{return Config.Runtime.Values.Loading || Config.Runtime.Values.HidePlayer;}}
	
	void Update(){
		timer -= Time.deltaTime;
		// Resetting to 0.025 caps UDP sends at roughly 40 per second, fewer if frames are slower.
		if(timer < 0){timer = 0.025f;}
		else return;
		// Comparing against the cache skips sends while the player stands still and looks in the
		// same direction.
		if(posCache == player.position && rotCache == cam.rotation)return;
		posCache = player.position;
		rotCache = cam.rotation;
		BlitPacket p = new BlitPacket();
		p.Append(Config.Runtime.Values.Username);
		p.Append(player.position.x - Torlelix.FloatingOrigin.Origin.worldX);
		p.Append(hidePlayer ? -32767 : player.position.y - Torlelix.FloatingOrigin.Origin.worldY);
		p.Append(player.position.z - Torlelix.FloatingOrigin.Origin.worldZ);
		p.Append(cam.eulerAngles.x);
		p.Append(cam.eulerAngles.y);
		Network.udpClient.Send(0, p.ToArray());
	}
	
	void LateUpdate(){
		ensuretimer -= Time.deltaTime;
		if(ensuretimer < 0){ensuretimer = 1.025f;}
		else return;
		if(ensurePosCache == player.position && ensureRotCache == cam.rotation)return;
		ensurePosCache = player.position;
		ensureRotCache = cam.rotation;
		BlitPacket p = new BlitPacket();
		p.Append(Config.Runtime.Values.Username);
		p.Append(player.position.x - Torlelix.FloatingOrigin.Origin.worldX);
		p.Append(hidePlayer ? -32767 : player.position.y - Torlelix.FloatingOrigin.Origin.worldY);
		p.Append(player.position.z - Torlelix.FloatingOrigin.Origin.worldZ);
		p.Append(cam.eulerAngles.x);
		p.Append(cam.eulerAngles.y);
		Network.tcpClient.Send(0, p.ToArray());
	}
	
	public void ForcePosSync(){
		BlitPacket p = new BlitPacket();
		p.Append(Config.Runtime.Values.Username);
		p.Append(player.position.x - Torlelix.FloatingOrigin.Origin.worldX);
		p.Append(hidePlayer ? -32767 : player.position.y - Torlelix.FloatingOrigin.Origin.worldY);
		p.Append(player.position.z - Torlelix.FloatingOrigin.Origin.worldZ);
		p.Append(cam.eulerAngles.x);
		p.Append(cam.eulerAngles.y);
		Network.tcpClient.Send(0, p.ToArray());
	}
}
