/*
 * Global light: the day light level and colour go to WelkienLighting. noLightSim is true when the
 * "Max Light Sim" setting is 0; disableHeadTest freezes the sky axis in WelkienHeadTest.
 */
using UnityEngine;

public static class DynamicLightManager
{
    public static bool disableHeadTest;

    public static bool noLightSim
    {
        get { return (int)Settings.Get("Max Light Sim", 10) == 0; }
    }

    public static void SetLight(float level)
    {
        WelkienLighting.SetLightLevel(level);
    }

    public static void SetColor(Color color)
    {
        WelkienLighting.SetLightColor(color);
    }
}
