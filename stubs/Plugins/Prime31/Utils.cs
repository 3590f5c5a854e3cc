// Stand-in for Prime31's namespace and its Utils.logObject (prints an object, lists and dictionaries as JSON).
using System;
using UnityEngine;

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            string text;
            try { text = obj == null ? "null" : System.Text.Json.JsonSerializer.Serialize(obj, obj.GetType()); }
            catch (Exception) { text = obj.ToString(); }
            Debug.Log(text);
        }
    }
}
