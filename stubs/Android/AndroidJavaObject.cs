// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject), standing for the Android
// app around the game: the billing SDK behind YunbuPay. Calls are recorded in UnityHost.AndroidBridge.Calls.
// "buyproduct" answers the way the Android side does with UnitySendMessage: the pay object "YunbuPay" gets
// payFail with the order's ybConfig JSON (unpaid), or OnBuy only when a test set AndroidBridge.AnswerPaid.
// "exit" quits the application. Anything else does nothing.
using System.Collections.Generic;

namespace UnityHost
{
    public static class AndroidBridge
    {
        public static bool AnswerPaid;                 // test hook: false = every purchase is answered unpaid
        public static readonly List<string> Calls = new List<string>();
        public const string PayObject = "YunbuPay";    // the object the Android side sends its answers to
        static int lastOrder;

        internal static void Call(string className, string methodName, object[] args)
        {
            Calls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
            UnityEngine.Debug.Log("Android: " + Calls[Calls.Count - 1]);
            switch (methodName)
            {
                case "buyproduct":
                    string json = "{\"orderID\":" + (++lastOrder) + ",\"productId\":\"" + args[0] + "\"}";
                    UnityEngine.GameObject pay = UnityEngine.GameObject.Find(PayObject);
                    if (pay == null) UnityEngine.Debug.LogError("Android: no " + PayObject + " object to answer");
                    else pay.SendMessage(AnswerPaid ? "OnBuy" : "payFail", json);
                    break;
                case "exit":
                    UnityEngine.Application.Quit();
                    break;
            }
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            UnityHost.AndroidBridge.Call(className, methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        // The one static the scripts read is the player's currentActivity.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            return default(T);
        }
    }
}
