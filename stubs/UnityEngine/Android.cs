// Stand-in for Unity's Android bridge and Handheld: there is no phone, so each call prints one line
// with its method and arguments.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.output(className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(className + "." + fieldName);
            }
            // Any field not asked for as an object gives its type's default here, whereas Unity
            // reads the real Java field.
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public static class Handheld
    {
        public static void StartActivityIndicator()
        {
            Engine.output("Handheld.StartActivityIndicator()");
        }
    }
}
