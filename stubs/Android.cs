// Stand-in for the Android side: the game's activity with the channels' SDK plug-in, and
// android.widget.Toast. No ad is shown and nothing calls back by itself; the host reads what was
// called and sends the results through GameObject.SendMessage, as UnitySendMessage would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        /// <summary>UnityPlayer.currentActivity; the host can take it away (null).</summary>
        public static AndroidJavaObject Activity;
        /// <summary>The APK's channel, the activity's answer to UChannel.</summary>
        public static string Channel;
        /// <summary>Every other call on the activity, with its arguments.</summary>
        public static readonly List<string> Calls = new List<string>();
        /// <summary>The text of every toast shown.</summary>
        public static readonly List<string> Toasts = new List<string>();

        readonly string className;
        readonly string toastText;

        static AndroidJavaObject() => Reset();

        public AndroidJavaObject(string className, string toastText = null)
        {
            this.className = className;
            this.toastText = toastText;
        }

        internal static void Reset()
        {
            Activity = new AndroidJavaObject("activity");
            Channel = "";
            Calls.Clear();
            Toasts.Clear();
        }

        public T GetStatic<T>(string fieldName) =>
            fieldName == "currentActivity" ? (T)(object)Activity : (T)(object)1; // Toast.LENGTH_LONG

        public T CallStatic<T>(string methodName, params object[] args) =>
            (T)(object)new AndroidJavaObject("android.widget.Toast", (string)args[1]); // makeText(context, text, duration)

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "UChannel")
                return (T)(object)Channel;
            if (methodName == "runOnUiThread")
                ((AndroidJavaRunnable)args[0])();
            else if (toastText != null)
                Toasts.Add(toastText);
            else
                Calls.Add($"{methodName}({string.Join(", ", args)})");
            return default;
        }

        public override string ToString() => className;

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
