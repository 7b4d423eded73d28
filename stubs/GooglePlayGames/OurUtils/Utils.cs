// Stand-in for the Play Games plug-in's utilities (GooglePlayGames.OurUtils): its debug log and its
// argument check.
namespace GooglePlayGames.OurUtils
{
    using System;
    using UnityEngine;

    public static class Logger
    {
        public static void d(string msg)
        {
            if (PlayGamesPlatform.DebugLogEnabled)
            {
                Debug.Log("play games (debug): " + msg);
            }
        }
    }

    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null)
            {
                throw new ArgumentNullException();
            }
            return value;
        }
    }
}
