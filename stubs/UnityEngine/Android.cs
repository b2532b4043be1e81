// Stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (there is no Android player: each call is logged).
using System;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            StandInLog.Write("Android " + className + "." + methodName + "(" + CanShu(args) + ")");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            StandInLog.Write("Android " + className + "." + methodName + "(" + CanShu(args) + ")");
            // Always default(T) here; Unity returns the Java method's result.
            return default(T);
        }

        /// <summary>
        /// Gives a stand-in object named after the field.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            StandInLog.Write("Android " + className + "." + fieldName);
            // Unity reads the Java field. Here a T that cannot hold an AndroidJavaObject throws
            // InvalidCastException.
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        private static string CanShu(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            string[] texts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                texts[i] = args[i] == null ? "null" : Convert.ToString(args[i], CultureInfo.InvariantCulture);
            }
            return string.Join(", ", texts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
