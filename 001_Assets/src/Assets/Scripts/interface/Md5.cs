/*
 * Hashes a string's UTF8 bytes with MD5 and returns the digest as lowercase hexadecimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;


public class MD5
{
    /// <summary>
    ///  md5
    /// </summary>
    /// <param name="strToEncrypt">默认值编码:UTF8</param>
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        string hashString = "";
        // Each of the 16 digest bytes becomes two hex digits: 10 gives "a", padded to "0a". The
        // result always has 32 characters, so the final PadLeft changes nothing.
        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashString.PadLeft(32, '0');
    }
} 
