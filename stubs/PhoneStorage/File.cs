// Stand-in for the phone's storage. Compiled into the game only (VoxelRush.csproj), where, being internal, it stands in
// place of System.IO.File for the game's own file calls: a path on the phone's shared storage (/mnt/sdcard/..., /sdcard/...)
// goes to the "sdcard" folder in the data folder (VOXELRUSH_DATA), whose folders exist as a phone's do (dcim...); every
// other path is unchanged. The game's code stays as it is on the phone.
using System.Text.RegularExpressions;

namespace System.IO
{
    internal static class File
    {
        static string OnPhone(string path)
        {
            var m = Regex.Match(path, "^/(mnt/)?sdcard/(.*)$");
            if (!m.Success) return path;
            string mapped = Path.Combine(UnityEngine.StandInSettings.DataFolder, "sdcard", m.Groups[2].Value);
            Directory.CreateDirectory(Path.GetDirectoryName(mapped));
            return mapped;
        }

        public static bool Exists(string path) => new FileInfo(OnPhone(path)).Exists;

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            using var s = new FileStream(OnPhone(path), FileMode.Create);
            s.Write(bytes, 0, bytes.Length);
        }

        public static void WriteAllText(string path, string text)
        {
            using var w = new StreamWriter(OnPhone(path));
            w.Write(text);
        }

        public static string[] ReadAllLines(string path)
        {
            var lines = new Collections.Generic.List<string>();
            using var r = new StreamReader(OnPhone(path));
            for (string line; (line = r.ReadLine()) != null;) lines.Add(line);
            return lines.ToArray();
        }
    }
}
