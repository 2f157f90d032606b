/*
 * Switches fog distances between three states, kept in fogState so a call for the current state
 * returns at once. The state changes even when "Use Fog" is off, and in that case the distances
 * are left as they are. The end distance is ten times the render distance; the start is five
 * times, or 2.5 times for nether.
 */
using UnityEngine;

public static class FogOverride {
	static int fogState = 0;

	public static void ResetFog(){
		if(fogState == 0) return; else
		fogState = 0;

		if(!(bool)Settings.Get("Use Fog", true)) return;

		int rDistance = (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance);
		RenderSettings.fogEndDistance = rDistance*10;
		RenderSettings.fogStartDistance = rDistance*5;
	}

	public static void SetDeepFog(){
		if(fogState == 1) return; else
		fogState = 1;

		if(!(bool)Settings.Get("Use Fog", true)) return;

		int rDistance = (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance);
		RenderSettings.fogEndDistance = rDistance*10;
		RenderSettings.fogStartDistance = rDistance*5;
	}

	public static void SetNetherFog(){
		if(fogState == 2) return; else
		fogState = 2;

		if(!(bool)Settings.Get("Use Fog", true)) return;

		int rDistance = (int)Settings.Get("Render Distance", Config.Prefix.DefaultRenderDistance);
		RenderSettings.fogEndDistance = rDistance*10;
		// With a render distance of 8, the end is 80 and the start is 20.
		RenderSettings.fogStartDistance = rDistance*2.5f;
	}
}
