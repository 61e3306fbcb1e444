// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no
// Java here. An object remembers the calls made on it and shows them as its text; a builder call
// gives the object back, and startActivity prints what it is asked to start.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className + Arguments(args);
        }

        protected static string Arguments(object[] args) => args.Length == 0 ? "" : "(" + string.Join(", ", args) + ")";

        public void Call(string methodName, params object[] args)
        {
            Call<AndroidJavaObject>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + Arguments(args));
            if (methodName == "startActivity") Debug.Log("Start activity: " + args[0]);
            return (T)(object)this;
        }

        public override string ToString() => className + (calls.Any() ? " { " + string.Join(", ", calls) + " }" : "");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + methodName, args);
        }

        // A static string field gives its own name; any other field, an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            string name = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)name : (T)(object)new AndroidJavaObject(name);
        }
    }
}
