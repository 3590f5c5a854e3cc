// Stand-in for UnityScript.Lang, which decompiled UnityScript calls: UnityBuiltins.parseInt, UnityRuntimeServices
// (enumerating a Transform's children; Update writes back into a UnityScript Array and has nothing to do here) and
// the UnityScript Array (a growable list).
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        public static int parseInt(float value) => (int)value;
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => obj is IEnumerable e ? e.GetEnumerator() : new[] { obj }.GetEnumerator();
        public static void Update(IEnumerator e, object newValue) { }
    }
}
