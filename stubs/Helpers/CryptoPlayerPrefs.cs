// Stand-in for CryptoPlayerPrefs (encrypted PlayerPrefs). Each value is kept in PlayerPrefs as a string under a key
// made from the salt and the name ("cpp_" and 16 hex digits), scrambled by XOR with a SHA-256 stream of the salt and
// the name, in base64. A value written under one salt cannot be read under another (it reads as absent).
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class CryptoPlayerPrefs
{
    static int salt;
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    public static void setSalt(int value) => salt = value;

    static byte[] Stream(string key) => SHA256.HashData(Encoding.UTF8.GetBytes(salt.ToString(inv) + "|" + key));
    static string StoreKey(string key) => "cpp_" + Convert.ToHexString(Stream("key:" + key), 0, 8).ToLowerInvariant();

    static byte[] Xor(byte[] data, string key)
    {
        byte[] ks = Stream("value:" + key), r = new byte[data.Length];
        for (int i = 0; i < data.Length; i++) r[i] = (byte)(data[i] ^ ks[i % ks.Length] ^ (i / ks.Length));
        return r;
    }
    static void Put(string key, char type, string value) =>
        PlayerPrefs.SetString(StoreKey(key), Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(type + value), key)));
    static string Take(string key, char type)
    {
        string k = StoreKey(key);
        if (!PlayerPrefs.HasKey(k)) return null;
        try
        {
            string s = Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(k)), key));
            return s.Length > 0 && s[0] == type ? s.Substring(1) : null;
        }
        catch (FormatException) { return null; }
    }

    public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(StoreKey(key));
    public static int GetInt(string key) => int.TryParse(Take(key, 'i'), NumberStyles.Integer, inv, out int v) ? v : 0;
    public static void SetInt(string key, int value) => Put(key, 'i', value.ToString(inv));
    public static string GetString(string key, string defaultValue) => Take(key, 's') ?? defaultValue;
    public static void SetString(string key, string value) => Put(key, 's', value ?? "");
}
