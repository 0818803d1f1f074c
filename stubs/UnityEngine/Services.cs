// Part of the stand-in for the Unity engine (not the engine): services that reach nothing here.
// Analytics and the leaderboard are recorded and printed; the Android bridge is a stand-in
// device whose installed packages Host.AndroidPackages lists; the other namespaces are empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics.Experimental
{
    public enum ShareType { None }
    public enum SocialNetwork { None, Facebook }
    public static class AnalyticsEvent
    {
        public static List<string> Sent = new List<string>();
        static void Send(string ev, object a = null, string name = null, IDictionary<string, object> data = null)
        {
            var s = ev + (a == null ? "" : " " + a) + (name == null ? "" : " " + name)
                  + (data == null ? "" : " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}");
            Sent.Add(s);
            Console.WriteLine("Analytics: " + s);
        }
        public static void LevelStart(int levelIndex) { Send("LevelStart", levelIndex); }
        public static void LevelComplete(int levelIndex, string levelName = null, IDictionary<string, object> eventData = null) { Send("LevelComplete", levelIndex, levelName, eventData); }
        public static void LevelFail(int levelIndex, string levelName = null, IDictionary<string, object> eventData = null) { Send("LevelFail", levelIndex, levelName, eventData); }
        public static void ScreenVisit(string screenName, IDictionary<string, object> eventData = null) { Send("ScreenVisit", screenName, null, eventData); }
        public static void FirstInteraction(string actionId = null) { Send("FirstInteraction", actionId); }
        public static void SocialShare(ShareType shareType, SocialNetwork socialNetwork) { Send("SocialShare", shareType + " " + socialNetwork); }
    }
}

namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
namespace UnityEngine.SocialPlatforms.Impl { public class Leaderboard { } }
namespace UnityEngine.Advertisements { public static class Advertisement { } }
namespace UnityEngine.SceneManagement { public static class SceneManager { } }

namespace UnityEngine
{
    public static class Social
    {
        public static int LeaderboardShown;
        public static void ShowLeaderboardUI() { LeaderboardShown++; Console.WriteLine("Social.ShowLeaderboardUI"); }
    }

    // The calls StoreController.IsAppInstalled makes: UnityPlayer.currentActivity,
    // getPackageManager(), getLaunchIntentForPackage(id) (null unless id is installed).
    public class AndroidJavaObject
    {
        readonly string cls;
        /// <summary>
        /// The arguments are ignored and no Java object stands behind this instance; in Unity this
        /// constructor calls the named Java class's constructor with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { cls = className; }
        public T GetStatic<T>(string fieldName)
        {
            if (cls == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
            // Unknown fields and methods throw a plain Exception whose message only names
            // AndroidJavaException, so a handler that catches AndroidJavaException, as it would in
            // Unity, does not catch it here.
            throw new Exception("AndroidJavaException: no static field " + fieldName + " in " + cls);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getPackageManager") return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            if (methodName == "getLaunchIntentForPackage") return (T)(object)(Host.AndroidPackages.Contains((string)args[0]) ? new AndroidJavaObject("android.content.Intent") : null);
            throw new Exception("AndroidJavaException: no method " + methodName + " in " + cls);
        }
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
