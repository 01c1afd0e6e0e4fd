/*
 * Encrypts and decrypts strings with DES in ECB mode with PKCS7 padding. The key bytes come from
 * the fixed Key string, and the ciphertext travels as Base64 text.
 */
using System.Text;
using System.Security.Cryptography;
using System;

public class Crypto3DES
{
    private Encoding encoding;
    public string Key
    {
        get
        {
            return "key_here";
        }
    }
    public Encoding Encoding
    {
        get
        {
            if (encoding == null)
            {
                encoding = Encoding.UTF8;
            }
            return encoding;
        }
        set
        {
            encoding = value;
        }
    }
    /// <summary>
    /// Reading the Encoding property for the key is what sets the encoding field that the plaintext
    /// step reads. PKCS7 pads to 8-byte blocks: a 5-byte input gives 8 cipher bytes (12 Base64
    /// characters), and an 8-byte input gives 16.
    /// </summary>
    public string Encrypt3DES(string strString)
    {
        var des = new DESCryptoServiceProvider();
        des.Key = Encoding.GetBytes(Key);
        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;
        var dc = des.CreateEncryptor();
        byte[] bytes = encoding.GetBytes(strString);
        return Convert.ToBase64String(dc.TransformFinalBlock(bytes, 0, bytes.Length));
    }

    /// <summary>
    /// Key and result are decoded as UTF8 here, whatever the Encoding property holds. Input that is
    /// not Base64 throws FormatException.
    /// </summary>
    public string Decrypt3DES(string strString)
    {
        var des = new DESCryptoServiceProvider();

        des.Key = Encoding.UTF8.GetBytes(Key);

        des.Mode = CipherMode.ECB;
        des.Padding = PaddingMode.PKCS7;
        var dc = des.CreateDecryptor();
        byte[] bytes = Convert.FromBase64String(strString);
        return Encoding.UTF8.GetString(dc.TransformFinalBlock(bytes, 0, bytes.Length));
    }
}
