/*
 * Static setters reach the instance that Awake registers: a level goes to the sky light and the
 * render ambient intensity, and a colour goes to the sky light.
 */
using UnityEngine;

public class WelkienLighting : MonoBehaviour
{
	public static WelkienLighting instance;
	public Light skyLight;
	public float ambientLevel;
	public Color ambientColor;

	private void Awake()
	{
		instance = this;
	}

	public static void SetLightLevel(float level)
	{
		instance.ambientLevel = level;
		instance.skyLight.intensity = level;
		RenderSettings.ambientIntensity = level;
	}

	public static void SetLightColor(Color color)
	{
		instance.ambientColor = color;
		instance.skyLight.color = color;
	}
}
