/*
 * Static DES helpers that turn a string into Base64 ciphertext and back. The first 8 characters of
 * the private key, as UTF8 bytes, serve as both key and IV. DESCryptoServiceProvider's defaults
 * apply, so the mode is CBC with PKCS7 padding, and a string encrypted by DesEncrypt decrypts with
 * DesDecrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary> DES加解密
/// DES密钥 
/// </summary>
public class DESEncrypt
{
    /// <summary>key秘钥, 位数不能小于8位
    /// 
    /// </summary>
    private static string key = "mykey123";

    /// <summary> 加密字符串
    /// 
    /// </summary>
    /// <param name="encryptString">准备加密的字符串</param>
    public static string DesEncrypt(string encryptString)
    {
        // A null or empty input returns an empty string rather than a ciphertext of padding alone.
        if (String.IsNullOrEmpty(encryptString))
        {
            return String.Empty;
        }

        // Substring(0, 8) throws ArgumentOutOfRangeException if key has fewer than 8 characters.
        // Any characters after the eighth are ignored.
        byte[] Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
        byte[] IV = Key; //使用Key作为IV 
        byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock writes the last padded block into mStream. ToArray must come after it,
        // or the final block would be missing.
        cStream.FlushFinalBlock();
        return Convert.ToBase64String(mStream.ToArray());
    }


    /// <summary> 解密字符串
    /// 
    /// </summary>
    /// <param name="decryptString">准备解密的字符串</param> 
    public static string DesDecrypt(string decryptString)
    {
        // Empty input maps to an empty result, mirroring DesEncrypt.
        if (String.IsNullOrEmpty(decryptString))
        {
            return String.Empty;
        }

        byte[] Key = Encoding.UTF8.GetBytes(key.Substring(0, 8));
        byte[] IV = Key; //使用Key作为IV 
        // Text that is not Base64 throws FormatException here. Wrong key bytes or damaged data
        // usually fail at FlushFinalBlock with CryptographicException because the padding check
        // fails.
        byte[] inputByteArray = Convert.FromBase64String(decryptString);
        DESCryptoServiceProvider des = new DESCryptoServiceProvider();
        MemoryStream mStream = new MemoryStream();
        CryptoStream cStream = new CryptoStream(mStream, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
        cStream.Write(inputByteArray, 0, inputByteArray.Length);
        cStream.FlushFinalBlock();
        return Encoding.UTF8.GetString(mStream.ToArray());
    }

}
