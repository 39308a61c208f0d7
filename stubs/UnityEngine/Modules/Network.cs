// Stand-in for Unity's WWW and Android bridge (AndroidJavaClass/Object): no network and no Android here; each call prints one line and answers plainly (SDK_INT as a current device, a string constant with its name).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        readonly int startFrame;
        public bool isDone { get { return Time.frameCount > startFrame; } }
        /// <summary>
        /// Each request fails with no network one frame after it starts; Unity's WWW fetches the
        /// URL and gives a null error on success.
        /// </summary>
        public string error { get { return isDone ? "no network" : null; } }

        public WWW(string url)
        {
            startFrame = Time.frameCount;
            Console.WriteLine("[WWW] " + url);
        }

        public object Current { get { return null; } }
        public bool MoveNext() { return !isDone; }
        public void Reset() { }
        public void Dispose() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new", args);
        }

        internal AndroidJavaObject(string className, bool quiet) { this.className = className; }

        void Print(string member, object[] args)
        {
            string list = args == null ? "" : "(" + string.Join(", ", args.Select(a => a == null ? "null" : a is AndroidJavaObject o ? o.className : a.ToString())) + ")";
            Console.WriteLine("[Android] " + className + "." + member + list);
        }

        T Answer<T>(string member, object[] args)
        {
            Print(member, args);
            if (typeof(T) == typeof(AndroidJavaObject) && member != "getLaunchIntentForPackage")
                return (T)(object)new AndroidJavaObject(className + "." + member, true);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName, args); }
        public T GetStatic<T>(string fieldName)
        {
            T value = Answer<T>(fieldName, null);
            // SDK_INT is fixed at 34; a real device reports its own API level.
            if (fieldName == "SDK_INT") return (T)(object)34;
            return typeof(T) == typeof(string) ? (T)(object)fieldName : value;
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
