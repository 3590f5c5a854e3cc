// Stand-in for the Unify wiki's JPGEncoder: a real JPEG of the texture (StbImageWriteSharp), made at construction,
// so isDone is true at once.
using System.IO;
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] bytes;
    public bool isDone;

    public JPGEncoder(Texture2D texture, float quality)
    {
        using var ms = new MemoryStream();
        new StbImageWriteSharp.ImageWriter().WriteJpg(texture.GetRGBA(), texture.width, texture.height,
            StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, (int)Mathf.Clamp(quality, 1f, 100f));
        bytes = ms.ToArray();
        isDone = true;
    }

    public byte[] GetBytes() => bytes;
}
