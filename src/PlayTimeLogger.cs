/*
 * Adds one minute to the play-time file named by logfilePath for every 60 seconds this component
 * runs. PlayTimeLoggerStats.SetSpecial picks the file for the current world or server.
 */
using System.IO;
using UnityEngine;

public class PlayTimeLogger : MonoBehaviour
{
    public static string logfilePath;

    private void Start() 
    { 
        if(!Directory.Exists("data")) { Directory.CreateDirectory("data"); }
    }

    private void Update()
    {
        if(timer <= 0.0f)
        {
            IncrementAndSaveTime();
            timer = 60.0f;
        } else
        {
            timer -= Time.deltaTime;
        }
    }

    private float timer = 60;

    private void IncrementAndSaveTime()
    {
        int timeNow = 0;
        if(File.Exists(logfilePath))
        {
            // The file holds a plain minute count as text, so '125' means 2 hours and 5 minutes.
            timeNow = int.Parse(File.ReadAllText(logfilePath));
        }
        timeNow++;
        File.WriteAllText(logfilePath, timeNow.ToString());
    }

}
