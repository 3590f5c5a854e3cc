// Stand-in for Dataspin's DS_Encrypt: scrambleJson is base64url (RFC 4648 section 5: '-' and '_', no '=' padding) of
// the text's UTF-8 bytes. The stand-in Dataspin server decodes exactly this.
using System;
using System.Text;

public static class DS_Encrypt
{
    public static string scrambleJson(string json) =>
        Convert.ToBase64String(Encoding.UTF8.GetBytes(json ?? "")).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
