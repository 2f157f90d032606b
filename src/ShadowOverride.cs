/*
 * Places and configures SettingsLoader's sun light behind a two-value flag, so each method acts
 * only when the state changes. Because shadowState starts at 0, ResetShadows does nothing until
 * DisableShadows has run. ResetShadows applies the "Sun Shadows" setting, and DisableShadows
 * forces the setting-0 placement.
 */
using UnityEngine;

public static class ShadowOverride {
	static int shadowState = 0;

	public static void ResetShadows(){
		if(shadowState == 0) return; else
		shadowState = 0;

		// Settings 0 and 1 both detach the light and put it at (0, 3, 0) pitched 90 degrees; only
		// setting 1 casts soft shadows. Any other value updates only the state.
		switch((int)Settings.Get("Sun Shadows", Config.Prefix.DefaultSunShadows)){
			case 0:
			//Backplane
			SettingsLoader.instance.sunLight.shadows = LightShadows.None;

			SettingsLoader.instance.sunLight.gameObject.transform.parent = null;

			SettingsLoader.instance.sunLight.gameObject.transform.position = new Vector3(0f, 3f, 0f);
			SettingsLoader.instance.sunLight.gameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			SettingsLoader.instance.sunLight.gameObject.transform.localScale = Vector3.one;
			break;

			case 1:
			SettingsLoader.instance.sunLight.shadows = LightShadows.Soft;

			SettingsLoader.instance.sunLight.gameObject.transform.parent = null;

			SettingsLoader.instance.sunLight.gameObject.transform.position = new Vector3(0f, 3f, 0f);
			SettingsLoader.instance.sunLight.gameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
			SettingsLoader.instance.sunLight.gameObject.transform.localScale = Vector3.one;
			break;

			case 2:
			//Global
			SettingsLoader.instance.sunLight.shadows = LightShadows.Soft;

			// The light is parented to welkienAxis and takes its pose. It is then moved 3 units
			// along its own up axis and rolled 4 degrees, so it follows that axis.
			SettingsLoader.instance.sunLight.gameObject.transform.parent = SettingsLoader.instance.welkienAxis;

			SettingsLoader.instance.sunLight.gameObject.transform.position = SettingsLoader.instance.welkienAxis.position;
			SettingsLoader.instance.sunLight.gameObject.transform.rotation = SettingsLoader.instance.welkienAxis.rotation;
			SettingsLoader.instance.sunLight.gameObject.transform.Translate(new Vector3(0f, 3f, 0f));
			SettingsLoader.instance.sunLight.gameObject.transform.Rotate(new Vector3(0f, 0f, 4f));
			SettingsLoader.instance.sunLight.gameObject.transform.localScale = Vector3.one;
			break;
		}
	}

	public static void DisableShadows(){
		if(shadowState == 1) return; else
		shadowState = 1;

		//Backplane
		SettingsLoader.instance.sunLight.shadows = LightShadows.None;

		SettingsLoader.instance.sunLight.gameObject.transform.parent = null;

		SettingsLoader.instance.sunLight.gameObject.transform.position = new Vector3(0f, 3f, 0f);
		SettingsLoader.instance.sunLight.gameObject.transform.eulerAngles = new Vector3(90f, 0f, 0f);
		SettingsLoader.instance.sunLight.gameObject.transform.localScale = Vector3.one;
	}
}
