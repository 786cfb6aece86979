/*
 * Hashes the Plaintext string with MD5 over its ASCII bytes and returns the digest as uppercase
 * hex pairs joined by hyphens, the same shape as the RogerThat constant.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace torneTec.Common.Licensing;

public class Md5Hasher
{
    private string _sPlaintext;

    public Md5Hasher()
    {
    }

    public string ReadMD5Digest()
    {
        var text = ComputeHash(_sPlaintext);
        return text;
    }

    public static string RogerThat()
    {
        return "BD-2B-F8-92-0C-28-F8-FF-24-3D-3F-5B-E7-C9-BA-20";
    }

    public string Plaintext
    {
        get => _sPlaintext;
        set => _sPlaintext = value;
    }

    private static string ComputeHash(string s)
    {
        // Non-ASCII characters become '?' before hashing, and a null Plaintext makes GetBytes
        // throw ArgumentNullException.
        var rgb1 = Encoding.ASCII.GetBytes(s);
        var md = new MD5CryptoServiceProvider();
        var text1 = BitConverter.ToString(md.ComputeHash(rgb1));
        return text1;
    }
}
