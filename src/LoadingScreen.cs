/*
 * Shows and hides the loading overlay and, after LoadChunks, runs a two-stage load in Update. The
 * first stage waits until the block under the player is loaded and rendered, lifting the player
 * while that block is solid. The second counts frames into the loading bar until the bar's maximum
 * and then hides the screen. Show and Hide also switch player controls, the cursor and the runtime
 * Loading flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour
{
	public static LoadingScreen instance;
	
	public GameObject loadingScreen;
	public Text loadingMessage;
	public Slider loadingBar;

	[Space]
	public FirstPersonPlayerController playerControls;

	bool detectChunks;
	bool simulateChunks;
	int simulationFrames;

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (detectChunks == true)
		{
			SetLoadingScreenText("Downloading Terrain...");
			if (Torlelix.Core.World.PositionIsLoaded(GetX(), GetY(), GetZ()))
			{
				if (Torlelix.Core.World.PositionIsRendered(GetX(), GetY(), GetZ()))
				{
					// While the block below is solid, the player moves up 1 and shifts by -1, 0 or
					// 1 on X and Z each frame until it stands on a free spot.
					if (Torlelix.Data.Blocks.Argosy.Get(Torlelix.Core.World.data[GetX(), GetY(), GetZ()]).Solid)
					{
						PlayerRef.transform.position += new Vector3(Random.Range(-1, 2), 1, Random.Range(-1, 2));
					}
					else
					{
						detectChunks = false;
					}
				}
			}
		}
		else if (simulateChunks == true)
		{
			SetLoadingScreenText("Simulating Chunks...");
			// The frame count drives the bar; with a maxValue of 100, the screen hides on the
			// 100th frame of this stage.
			simulationFrames ++;
			loadingBar.value = simulationFrames;

			if (simulationFrames >= loadingBar.maxValue)
			{
				simulateChunks = false;
				Hide();
			}
		}
	}

    private int GetX()
    {
        return Mathf.RoundToInt(PlayerRef.transform.position.x) - Torlelix.FloatingOrigin.Origin.worldX;
    }

    private int GetY()
    {
        // Subtracting 0.5 before rounding targets the block under the player's position, which is
        // then offset by the floating origin.
        return Mathf.RoundToInt(PlayerRef.transform.position.y - 0.5f) - Torlelix.FloatingOrigin.Origin.worldY;
    }

    private int GetZ()
    {
        return Mathf.RoundToInt(PlayerRef.transform.position.z) - Torlelix.FloatingOrigin.Origin.worldZ;
    }
	
	public void SetLoadingScreenText(string newMessage)
	{
		// Assigns only when the text differs, because Update calls this every frame.
		if (loadingMessage.text != newMessage)
			loadingMessage.text = newMessage;
	}

	public void Show(string message)
	{
		loadingScreen.SetActive(true);
		loadingMessage.text = message;
		playerControls.enabled = false;
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
        Config.Runtime.Values.Loading = true;
    }

	public void Hide()
	{
		loadingScreen.SetActive(false);
		playerControls.enabled = true;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
        Config.Runtime.Values.Loading = false;
    }

	public void LoadChunks()
	{
        detectChunks = true;
        simulateChunks = true;
        simulationFrames = 0;
	}
}
