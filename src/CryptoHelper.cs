/*
 * Encrypts strings to Base64 text with AES in ECB mode and PKCS7 padding, and turns such text back
 * into the string. Both methods build the cipher from the same AesKey field, so changing it makes
 * earlier output unreadable.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public class CryptoHelper
{
    //Encryption
    public static string Encrypt(string data)
    {
        var toEncryptArray = Encoding.UTF8.GetBytes(data);

        RijndaelManaged rm = new RijndaelManaged();
        // The UTF-8 byte length of AesKey must be 16, 24 or 32, or setting Key throws.
        rm.Key = Encoding.UTF8.GetBytes(AesKey);
        rm.Mode = CipherMode.ECB;
        rm.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rm.CreateEncryptor();
        return Convert.ToBase64String(cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length));
    }
    //Decryption
    public static string Decrypt(string data)
    {
        RijndaelManaged rm = new RijndaelManaged();
        rm.Key = Encoding.UTF8.GetBytes(AesKey);
        rm.Mode = CipherMode.ECB;
        rm.Padding = PaddingMode.PKCS7;
        ICryptoTransform cTransform = rm.CreateDecryptor();
        // Text that is not valid Base64 throws here, and corrupt data usually throws on the
        // padding check.
        byte[] toDecryptArray = Convert.FromBase64String(data);
        return Encoding.UTF8.GetString(cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length));
    }
    public static string AesKey = "YOUR_AES_KEY_16B";
}
