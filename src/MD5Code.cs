using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 digests of strings, as lower-case hex (the pay log's file name is one).
/// </summary>
public static class MD5Code
{
    public static string Encode(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }

    /// <summary>
    /// A digest cannot be turned back into its text: this always throws.
    /// </summary>
    public static string Decode(string digest)
    {
        throw new NotSupportedException("MD5Code.Decode: an MD5 digest cannot be turned back into its text");
    }
}
