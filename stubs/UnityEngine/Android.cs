// Stand-in for the Unity engine (UnityEngine): the Android bridge, which accepts every call on any platform, prints and records it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // "<className>.<method>(<args>)"; constructors as "new <className>(<args>)", static fields as "<className>.<field>".
        public static List<string> Calls = new List<string>();

        readonly string className;

        /// <summary>
        /// Creates no Java object, unlike Unity, which builds one through JNI on Android. Here the
        /// constructor call is only printed and added to Calls.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new " + className + "(" + Join(args) + ")");
        }

        internal AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => Record(className + "." + methodName + "(" + Join(args) + ")");

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>(methodName);
        }

        /// <summary>
        /// No static Java method runs here, unlike Unity's CallStatic. The call is recorded and
        /// answered exactly like an instance Call.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>(methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Record(className + "." + fieldName);
            return Answer<T>(fieldName);
        }

        // A string answers "<className>.<member>", an object a new one of that name, anything else its default.
        T Answer<T>(string member)
        {
            if (typeof(T) == typeof(string))
                return (T)(object)(className + "." + member);
            if (typeof(T).IsAssignableFrom(typeof(AndroidJavaObject)))
                return (T)(object)new AndroidJavaObject(className + "." + member, true);
            return default(T);
        }

        static void Record(string call)
        {
            Console.WriteLine("[android] " + call);
            Calls.Add(call);
        }

        static string Join(object[] args) => args == null ? "" : string.Join(", ", args.Select(Show));

        static string Show(object arg)
        {
            if (arg is AndroidJavaObject)
                return ((AndroidJavaObject)arg).className;
            if (arg is Array)
                return "[" + Join(((Array)arg).Cast<object>().ToArray()) + "]";
            return arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true)
        {
        }
    }
}
