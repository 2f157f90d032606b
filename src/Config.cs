/*
 * Holds paths, per-session values and platform defaults shared by the menus and the game. Path is
 * empty on desktop, so folders resolve against the working directory; at startup on Android it
 * becomes the persistent data folder with a trailing slash. EnsureDirectory and the menus prepend
 * Path. Runtime.Values carries the chosen world or server and the last error between scenes: the
 * menus and Network write these values, and they are read after the next scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Config
{
    public static string Path = "";

    /// <summary>
    /// With no argument, Unity runs this once, after the first scene has loaded.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void OnBoot()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Path = Application.persistentDataPath + "/";
        }
    }

    public static void EnsureDirectory(string dir)
    {
        // Creates the folder only if it is missing; CreateDirectory also builds any missing parent
        // folders.
        if (!System.IO.Directory.Exists(Path + dir))
        {
            System.IO.Directory.CreateDirectory(Path + dir);
        }
    }

    public static class Runtime
    {
        public static class Conditions
        {
            public static bool Android { get { return (Application.platform == RuntimePlatform.Android); } }
        }

        public static class Values
        {
            public static string WorldName;
            public static string ServerName;
            public static string ServerAddress;
            public static int    ServerTcpPort;
            public static int    ServerUdpPort;
            public static bool   LocalHosting;
            public static string ErrorTitle;
            public static string ErrorContent;
            public static string Username;

            public static bool HideUI;
            public static bool Loading;

            public static bool HidePlayer;
            public static bool IsDay;
            public static bool InNether;
            public static bool SubZero;

        }
    }

    public static class Prefix
    {
        /// <summary>
        /// Android gets lower defaults: render distance 4 instead of 10, and sun shadows and shadow
        /// quality 0 instead of 1.
        /// </summary>
        public static int DefaultRenderDistance { get { 
                if(Application.platform == RuntimePlatform.Android)
                {
                    return 4;
                } else
                {
                    return 10;
                }
            } }

        public static int DefaultSunShadows { get {
                if (Application.platform == RuntimePlatform.Android)
                {
                    return 0;
                } else
                {
                    return 1;
                }
            } }

        public static int DefaultShadowQuality
        {
            get
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        public static string DefaultUsername { get { return "Billard"; } }
    }


}
