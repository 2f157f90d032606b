/*
 * Packet 39 from the server carries a clip name and an x, y, z position, and plays that clip
 * locally in 3D. Sound.Play sends the same layout to the server as packet 38, while PlayLocal only
 * plays it here. The walk components play a sound each time their object has moved more than 1.32
 * units, if a block lies downPark below it.
 */
using BlitzBit;

public static class SoundEvents {
    public static void Setup(){
        Network.tcpClient.AddPacket(39, (e)=>{
            BlitPacket p = new BlitPacket(e);
            string name = p.GetString();
            // C# evaluates arguments left to right, so the floats are read in x, y, z order.
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(p.GetSingle(), p.GetSingle(), p.GetSingle());
            ReverbAudioManager.Play3D(name, pos);
        });
    }
}

public static class Sound {

    public static void Play(string name, UnityEngine.Vector3 location){
        BlitPacket p = new BlitPacket();
        p.Append(name);
        p.Append(location.x);
        p.Append(location.y);
        p.Append(location.z);
        Network.tcpClient.Send(38, p.ToArray());
    }
    public static void PlayLocal(string name, UnityEngine.Vector3 location){
        ReverbAudioManager.Play3D(name, location);
    }
}
public class WalkSoundEffect : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Vector3 offset;
	public float downPark;
	
	UnityEngine.Vector3 posCache;
	
	void Update () {
		// posCache starts at the zero vector, so an object placed away from the origin plays on
		// its first frame.
		if((posCache - transform.position).magnitude > 1.32f){
			posCache = transform.position;
			// The rounded position minus the floating origin's offset indexes World.data; downPark
			// moves the probe down to the block underfoot.
			var id = Torlelix.Core.World.data[
				UnityEngine.Mathf.RoundToInt(transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX,
				UnityEngine.Mathf.RoundToInt(transform.position.y - downPark) - Torlelix.FloatingOrigin.Origin.worldY,
				UnityEngine.Mathf.RoundToInt(transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ
			];
			// Block id 0 plays nothing.
			if(id != 0){
				ReverbAudioManager.Play3D(BlockSoundIndex.BlockStepSound(id), transform.position - offset, -0.64f, 0.1f);
			}
		}
	}
}
public class WalkSoundEffectCustomSound : UnityEngine.MonoBehaviour {

  public UnityEngine.Vector3 offset;
  public float downPark;

  UnityEngine.Vector3 posCache;
  public string[] names;

  void Update () {
		if((posCache - transform.position).magnitude > 1.32f){
			posCache = transform.position;
			var id = Torlelix.Core.World.data[
				UnityEngine.Mathf.RoundToInt(transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX,
				UnityEngine.Mathf.RoundToInt(transform.position.y - downPark) - Torlelix.FloatingOrigin.Origin.worldY,
				UnityEngine.Mathf.RoundToInt(transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ
			];
			if(id != 0){
				// The clip comes from names at random, whatever the block type; the block only has
				// to be non-zero.
				ReverbAudioManager.Play3D(
					names[UnityEngine.Random.Range(0, names.Length)],
					transform.position - offset,
					-0.64f, 0.1f
				);
			}
		}
	}
}
