/*
 * Encrypts and decrypts strings with DES using one shared static key. Encrypt turns UTF-8 text
 * into Base64 ciphertext and Decrypt reverses it, so both sides must run with the same key value.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

public sealed class DESEncrypt
{
    /// <summary>
    /// Only the first 8 characters are used, and DES needs them to encode to exactly 8 UTF-8 bytes.
    /// A shorter key makes Substring throw.
    /// </summary>
    public static string key="changeme";

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="encryptString">待加密的字符串</param>
    /// <returns>加密后的字符串</returns>
    public static string Encrypt(string encryptString)    {        byte[] rgbKey = Encoding.UTF8.GetBytes(key.Substring(0, 8));                byte[] rgbIV = rgbKey;                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);        
        // The key bytes double as the IV. FlushFinalBlock writes the padded last block before the
        // buffer is read and Base64-encoded.
        DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();        MemoryStream mStream = new MemoryStream();        CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);        cStream.Write(inputByteArray, 0, inputByteArray.Length);        cStream.FlushFinalBlock();        return Convert.ToBase64String(mStream.ToArray());    }
    public static string Decrypt(string decryptString)    {        byte[] rgbKey = Encoding.UTF8.GetBytes(key.Substring(0, 8));                byte[] rgbIV = rgbKey;                byte[] inputByteArray = Convert.FromBase64String(decryptString);        
        // The input must be valid Base64 produced with the same key; otherwise FromBase64String or
        // the final block flush throws.
        DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();        MemoryStream mStream = new MemoryStream();        CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);        cStream.Write(inputByteArray, 0, inputByteArray.Length);        cStream.FlushFinalBlock();        return Encoding.UTF8.GetString(mStream.ToArray());    }
}
