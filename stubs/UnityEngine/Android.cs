// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): a device
// stand-in that prints each call and answers default values, so the game's scripts build and run
// without Unity or Android.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(fieldName);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }

        /// <summary>
        /// Prints "android: Class.method(args)"; an AndroidJavaObject asked for is a new one named
        /// after this class, anything else is default.
        /// </summary>
        T Answer<T>(string member, params object[] args)
        {
            Console.Out.WriteLine("android: " + className + "." + member + "(" + string.Join(", ", args) + ")");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
