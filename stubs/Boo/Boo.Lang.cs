// Stand-in for Boo.Lang (Hash, a Hashtable) and Boo.Lang.Runtime.RuntimeServices (string joining with `+`, Coerce),
// which decompiled UnityScript calls.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
    public class Hash : Hashtable
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        static string Text(object o) => o == null ? "" : Convert.ToString(o, CultureInfo.InvariantCulture);
        public static string op_Addition(string lhs, string rhs) => lhs + rhs;
        public static string op_Addition(string lhs, object rhs) => lhs + Text(rhs);

        // The value as the type asks: itself when it already is one, else converted.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value)) return value;
            return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
        }
    }
}
