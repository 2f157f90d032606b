/*
 * Applies saved settings to the running scene: field of view, frame cap, render distance, fog,
 * clouds, light and shadow quality, the light simulation limit, and the sun light's placement.
 * GameInitializer calls LoadSettings directly at startup. The static OnChange reapplies the
 * settings only while an instance is alive in the scene.
 */
using UnityEngine;

public class SettingsLoader : MonoBehaviour
{
	public static SettingsLoader instance;

	/// <summary>
	/// Cleared on destroy, so _OnChange does nothing once the scene object is gone.
	/// </summary>
	bool activeInScene;

	public GameObject cloudObject;
	public Transform welkienAxis;
	public Light sunLight;

	void Awake()
	{
		instance = this;
		activeInScene = true;
	}

	void OnDestroy()
	{
		activeInScene = false;
	}

	public void _OnChange()
	{
		if (!activeInScene)
			return;

		LoadSettings();
	}

	public static void OnChange()
	{
		if (instance == null)
			return;

		instance._OnChange();
	}

	public void LoadSettings()
	{
		FindObjectOfType<FirstPersonPlayerController>().SetFieldOfView((float)Settings.Get("Camera FOV", 70f));
		Application.targetFrameRate = (int)Settings.Get("Max FPS", 500);

		CubicChunkLoader chunkLoaderComponent = FindObjectOfType<CubicChunkLoader>();

		// Chunk positions are regenerated only when the render distance has changed.
		if (chunkLoaderComponent.renderDistance != (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance))
		{
			chunkLoaderComponent.renderDistance = (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance);
			chunkLoaderComponent.GenerateChunkPositions();
		}

		if ((bool)Settings.Get("Use Fog", true))
		{
			RenderSettings.fog = true;
			int renderDistance = (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance);
			// Fog scales with render distance: a distance of 8 gives fog from 40 to 80 units.
			RenderSettings.fogEndDistance = renderDistance * 10;
			RenderSettings.fogStartDistance = renderDistance * 5;
		}
		else
		{
			RenderSettings.fog = false;
		}

		cloudObject.SetActive((bool)Settings.Get("Use Clouds", true));
		QualitySettings.pixelLightCount = (int)(Settings.Get("Light Quality", 4));
		QualitySettings.shadowDistance = (int)(Settings.Get("Shadow Distance", 0));
		DynamicLightSimulation.instance.lightMax = (int)Settings.Get("Max Light Sim", 10);

		// Mode 0 turns sun shadows off and mode 1 makes them soft. Both unparent the light at
		// (0,3,0), pointing straight down. Mode 2 parents it to welkienAxis, moves it 3 units
		// along its own up and tilts it 4 degrees on Z, so it follows that transform. Any other
		// value leaves the light unchanged.
		switch ((int)Settings.Get("Sun Shadows", Config.Prefix.DefaultSunShadows))
		{
			case 0: // Off
			{
				sunLight.shadows = LightShadows.None;
				sunLight.gameObject.transform.parent = null;
				sunLight.gameObject.transform.position = new Vector3(0, 3, 0);
				sunLight.gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
				sunLight.gameObject.transform.localScale = Vector3.one;
				break;
			}

			case 1: // Fixed
			{
				sunLight.shadows = LightShadows.Soft;
				sunLight.gameObject.transform.parent = null;
				sunLight.gameObject.transform.position = new Vector3(0, 3, 0);
				sunLight.gameObject.transform.eulerAngles = new Vector3(90, 0, 0);
				sunLight.gameObject.transform.localScale = Vector3.one;
				break;
			}

			case 2: // Relative
			{
				sunLight.shadows = LightShadows.Soft;
				sunLight.gameObject.transform.parent = welkienAxis;
				sunLight.gameObject.transform.position = welkienAxis.position;
				sunLight.gameObject.transform.rotation = welkienAxis.rotation;
				sunLight.gameObject.transform.Translate(new Vector3(0, 3, 0));
				sunLight.gameObject.transform.Rotate(new Vector3(0, 0, 4));
				sunLight.gameObject.transform.localScale = Vector3.one;
				break;
			}
		}

		// Values 0 to 3 map to low through very high shadow resolution; any other value keeps the
		// current resolution.
		switch ((int)Settings.Get("Shadow Quality", Config.Prefix.DefaultShadowQuality))
		{
			case 0: { QualitySettings.shadowResolution = ShadowResolution.Low; break; }
			case 1: { QualitySettings.shadowResolution = ShadowResolution.Medium; break; }
			case 2: { QualitySettings.shadowResolution = ShadowResolution.High; break; }
			case 3: { QualitySettings.shadowResolution = ShadowResolution.VeryHigh; break; }
		}

	}
}
