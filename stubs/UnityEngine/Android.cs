// Stand-in for the Android side: AndroidJavaClass/AndroidJavaObject and the game's activity
// (com.unity3d.player.UnityPlayer.currentActivity). The activity is a fake phone: it writes one
// log line per call (method and arguments) and answers the device getters with fixed values.
// Billing ALWAYS answers unpaid: billingPointUp calls back billingPointCB with the product id
// followed by result code 1 (paid would be 2), delivered on the next frame to the scene object
// "AndroidPlugins" as Android's UnitySendMessage does. No setting can make it answer paid.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal AndroidJavaObject(string className, bool _) { this.className = className; }

        public void Call(string methodName, params object[] args) => Activity.Call(this, methodName, args);
        public T Call<T>(string methodName, params object[] args)
        {
            var r = Activity.Call(this, methodName, args);
            return r is T t ? t : default;
        }
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(Activity.Name, true);
            Debug.LogError("AndroidJavaObject: no static field " + fieldName + " on " + className);
            return default;
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    internal static class Activity
    {
        internal const string Name = "StandInActivity";

        internal static object Call(AndroidJavaObject target, string method, object[] args)
        {
            args ??= new object[0];
            Debug.Log("[activity] " + method + "(" + string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a?.ToString() ?? "null")) + ")");
            if (target.className != Name) return null;
            string Arg(int i) => i < args.Length ? args[i]?.ToString() : null;
            switch (method)
            {
                case "Operator":
                    if (Arg(0) != "koosysmodule") return "";
                    switch (Arg(1))
                    {
                        case "GetImei": return "860000000000001";
                        case "GetImsi": return "460000000000001";
                        case "GetVersion": return "1.0";
                        case "GetDevice": return "StandIn";
                        case "getmusiccontrol": return Environment.GetEnvironmentVariable("UNITY_MUSIC_CONTROL") ?? "1";
                        default: return "";
                    }
                case "getMNO": return "ChinaMobile";
                case "billingPointUp":
                    Loop.Post("AndroidPlugins", "billingPointCB", Arg(2) + "1");  // 1 = not paid
                    return null;
                default: return null;   // logTalkingData, queryQuitGame, startQQWeb, syncMicBlog: logged only
            }
        }
    }
}
