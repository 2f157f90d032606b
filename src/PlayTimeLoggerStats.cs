/*
 * Names play-time files 'data/sp.<key>.ptl' and turns their minute counts into text. SetSpecial
 * points PlayTimeLogger at a key's file, GetSpecial formats one key's minutes, and
 * GetTotalPlayTime sums every .ptl file in data.
 */
using System.IO;
using UnityEngine;

public static class PlayTimeLoggerStats
{
    public static void SetSpecial(string sp)
    {
        PlayTimeLogger.logfilePath = "data/sp." + sp + ".ptl";
    }

    public static string GetSpecial(string sp)
    {
        string logfilePath = "data/sp." + sp + ".ptl";
        int timeNow = 0;
        if (File.Exists(logfilePath))
        {
            timeNow = int.Parse(File.ReadAllText(logfilePath));
        }
        if(timeNow == 0)
        {
            return "Play Time: Not Yet Played.";
        }
        int hours = 0;
        // Splits the minutes into hours; for example, 125 gives '2 Hours and 5 Minutes', while 45
        // gives only '45 Minutes'.
        while(timeNow >= 60)
        {
            timeNow -= 60;
            hours++;
        }
        return "Play Time: " + (hours == 0 ? "" : (hours.ToString() + " Hours and ")) + timeNow.ToString() + " Minutes";
    }

    public static string GetTotalPlayTime()
    {
        int time = 0;
        foreach (string file in Directory.GetFiles("data/"))
        {
            // Files are matched by the text after their last dot, so only names ending in .ptl are
            // summed.
            string[] splt = file.Split('.');
            string type = splt[splt.Length - 1];
            if (type != "ptl") continue;
            time += int.Parse(File.ReadAllText(file));
        }
        if (time == 0)
        {
            return "Total Play Time: Not Yet Played.";
        }
        int hours = 0;
        while (time >= 60)
        {
            time -= 60;
            hours++;
        }
        return "Total Play Time: " + (hours == 0 ? "" : (hours.ToString() + " Hours and ")) + time.ToString() + " Minutes";
    }
}
