// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject). Calls are dispatched to stand-ins of the
// Java classes the game names, registered in JavaClasses; a Java class with no stand-in prints the call, as a log of
// what the phone was asked. android.content.Intent, android.net.Uri and com.unity3d.player.UnityPlayer live here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public delegate object JavaMethod(AndroidJavaObject self, string method, object[] args);

    public static class JavaClasses
    {
        // Class name -> its stand-in: static fields and the methods called on the class or on its objects.
        public static readonly Dictionary<string, JavaMethod> Methods = new Dictionary<string, JavaMethod>
        {
            ["android.content.Intent"] = Intent,
            ["android.net.Uri"] = (self, m, a) => m == "parse" ? new AndroidJavaObject("android.net.Uri") { Text = (string)a[0] } : null,
            ["com.unity3d.player.UnityPlayer"] = (self, m, a) => m == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null,
            ["android.app.Activity"] = (self, m, a) =>
            {
                if (m == "startActivity") Debug.Log("[android] startActivity " + a[0]);
                return null;
            },
        };
        public static readonly Dictionary<string, object> StaticFields = new Dictionary<string, object>
        {
            ["android.content.Intent.ACTION_SEND"] = "android.intent.action.SEND",
            ["android.content.Intent.EXTRA_TEXT"] = "android.intent.extra.TEXT",
            ["android.content.Intent.EXTRA_STREAM"] = "android.intent.extra.STREAM",
            ["android.content.Intent.EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
        };
        static object Intent(AndroidJavaObject self, string m, object[] a)
        {
            switch (m)
            {
                case "setAction": self.Fields["action"] = a[0]; return self;
                case "setType": self.Fields["type"] = a[0]; return self;
                case "putExtra": self.Fields[a[0].ToString()] = a[1]; return self;
                case "createChooser":
                    var chooser = new AndroidJavaObject("android.content.Intent");
                    chooser.Fields["action"] = "android.intent.action.CHOOSER";
                    chooser.Fields["title"] = a[1];
                    chooser.Fields["intent"] = a[0];
                    return chooser;
            }
            return null;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public readonly string ClassName;
        public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();
        public string Text;
        /// <summary>
        /// The constructor arguments are dropped and no Java object is made, while Unity passes
        /// them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }
        protected object Dispatch(string method, object[] args, bool isStatic)
        {
            if (JavaClasses.Methods.TryGetValue(ClassName, out var m)) return m(this, method, args ?? new object[0]);
            Debug.Log("[android] " + ClassName + "." + method + "(" + string.Join(", ", (args ?? new object[0]).Select(x => x ?? "null")) + ")");
            return null;
        }
        static T As<T>(object v) => v == null ? default : v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
        public void Call(string method, params object[] args) => Dispatch(method, args, false);
        public T Call<T>(string method, params object[] args) => As<T>(Dispatch(method, args, false));
        public void CallStatic(string method, params object[] args) => Dispatch(method, args, true);
        public T CallStatic<T>(string method, params object[] args) => As<T>(Dispatch(method, args, true));
        public T GetStatic<T>(string field) =>
            JavaClasses.StaticFields.TryGetValue(ClassName + "." + field, out var v) ? As<T>(v) : As<T>(Dispatch(field, new object[0], true));
        /// <summary>
        /// Frees nothing, while Unity's Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
        /// <summary>
        /// Unity's ToString calls the Java object's toString. Here it gives Text, or else the class
        /// name and the fields set on the object.
        /// </summary>
        public override string ToString() => Text ?? ClassName + (Fields.Count == 0 ? "" : " {" + string.Join(", ", Fields.Select(f => f.Key + "=" + f.Value)) + "}");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
