// Stand-in for Unity's Android Java bridge (AndroidJavaClass/AndroidJavaObject). The only Java side is
// the camera plugin's (stubs/Plugins/CameraPlugin.cs): every call is recorded in Calls (class, method,
// args) and answers default values, so the payment plugins never report a payment.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<(string sClass, string sMethod, object[] args)> Calls = new List<(string, string, object[])>();

        public readonly string sClass;

        public AndroidJavaObject(string className)
        {
            sClass = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Calls.Add((sClass, methodName, args));
            if (sClass == CameraPlugin.CLASS) CameraPlugin.Call(methodName, args);
        }

        // A Java method returning an object answers a proxy of that class.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Calls.Add((sClass, methodName, args));
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(sClass) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
