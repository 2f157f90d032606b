/*
 * About every 0.4 seconds, refreshes an on-screen text with the smoothed frame rate, the target
 * frame rate and the player's position relative to the floating origin's world offset.
 */
using UnityEngine;

public class DebugText : MonoBehaviour {
	UnityEngine.UI.Text display;
	float timer = 0f;

	void Start () {
		display = GetComponent<UnityEngine.UI.Text>();
	}

	void Update () {
		timer-=Time.deltaTime;

		if(timer < 0f)
			timer = 0.4f;
		else
			return;

		// A smoothed frame time of 0.02 s shows as FPS: 50.
		display.text = 	"FPS: " + (1f / Time.smoothDeltaTime).ToString("0") + " / Target: " + Application.targetFrameRate;
					display.text+= 	"\nPOS: " +
									(PlayerRef.transform.position.x-Torlelix.FloatingOrigin.Origin.worldX).ToString("0.0")
					+ ", " +		(PlayerRef.transform.position.y-Torlelix.FloatingOrigin.Origin.worldY).ToString("0.0")
					+ ", " +		(PlayerRef.transform.position.z-Torlelix.FloatingOrigin.Origin.worldZ).ToString("0.0");
	}
}
