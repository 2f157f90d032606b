/*
 * Drives the sky from an hour value in time. When the hour or this object's rotation changes,
 * Update samples the gradients at time / 24, pushes sky and ground colours to Welkien and
 * re-renders it, turns the axis object, sets light through DynamicLightManager, and toggles the
 * stars and IsDay at hour 12.
 */
using UnityEngine;

public class WelkienHeadTest : MonoBehaviour
{
	public float time;
	public Gradient skyBand;
	public Gradient groundBand;
	public Gradient groundBandSet;

	public Transform axisObject;
	public GameObject starObject;

	public float maxLight;
	public float minLight;

	public Gradient lightColorBand;
	public Gradient lightLevelBand;

	Color skyColor
	{
		get
		{
			return skyBand.Evaluate(time / 24);
		}
	}

	Color groundColor
	{
		get
		{
			return groundBand.Evaluate(time / 24);
		}
	}

	Color groundSetColor
	{
		get
		{
			return groundBandSet.Evaluate(time / 24);
		}
	}

	Color lightColor
	{
		get
		{
			return lightColorBand.Evaluate(time / 24);
		}
	}

	float lightLevel
	{
		get
		{
			// The gradient's red channel, 0 to 1, blends from minLight to maxLight: with r = 0.5,
			// minLight 0.2 and maxLight 1, the level is 0.6.
			return Mathf.Lerp(minLight, maxLight, lightLevelBand.Evaluate(time / 24).r);
		}
	}

	Welkien welkien;

	private void Awake()
	{
		welkien = FindObjectOfType<Welkien>();
	}

	void Start ()
	{
		time = 6;
		welkien.Setup();
		welkien.Render();
	}

	float angleCache;
	float timeCache;
	bool disableCached;

	void Update ()
	{
		if(DynamicLightManager.disableHeadTest)
		{
			if(!disableCached)
			{
				axisObject.eulerAngles = new Vector3(90, 0, 0);
			}
			angleCache = -1;

			return;
		}

		// Quaternion.Angle gives 0 to 180 degrees, so dividing by 180 gives 0 to 1, which blends
		// groundSetColor toward groundColor.
		float angle = Quaternion.Angle(Quaternion.identity, transform.rotation) / 180;

		if (angleCache == angle && timeCache == time)
			return;

		angleCache = angle;

		timeCache = time;
		
		welkien.sky = skyColor;
		welkien.ground = Color.Lerp(groundSetColor, groundColor, angle);

		welkien.Render();

		axisObject.eulerAngles = new Vector3(time  / 24 * 360, 0, 0);

		DynamicLightManager.SetLight(lightLevel);
		DynamicLightManager.SetColor(lightColor);

		starObject.SetActive(time >= 12);
		Config.Runtime.Values.IsDay = time < 12;
	}
}
