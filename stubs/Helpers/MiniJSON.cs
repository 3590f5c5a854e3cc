// Stand-in for MiniJSON (namespace MiniJSON, Json.Serialize): hands the work on to System.Text.Json.
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>
        /// An object that is not a dictionary, list or primitive is written with its public
        /// properties here, unlike MiniJSON, which writes it as its ToString() text.
        /// </summary>
        public static string Serialize(object obj) => obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType());
    }
}
