using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Cipher component of the SaveData object: Rijndael with a 128-bit block (AES) and a 256-bit key.
/// Each text gets a fresh IV, kept in front of the cipher text.
/// </summary>
public class Rijndael : MonoBehaviour {
    // 32文字 = 256bit
    private const string KEY = "p4Vh9sQe2LkT7wZr1XbN8cJm5GfY3dUa";

    public string Encrypt(string plainText) {
        using (Aes aes = Aes.Create()) {
            aes.Key = Encoding.UTF8.GetBytes(KEY);
            byte[] iv = aes.IV; // Aes.Create makes a random one
            byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), iv);
            byte[] data = new byte[iv.Length + cipher.Length];
            iv.CopyTo(data, 0);
            cipher.CopyTo(data, iv.Length);
            return Convert.ToBase64String(data);
        }
    }

    public string Decrypt(string cipherText) {
        byte[] data = Convert.FromBase64String(cipherText);
        using (Aes aes = Aes.Create()) {
            aes.Key = Encoding.UTF8.GetBytes(KEY);
            int ivLength = aes.BlockSize / 8;
            byte[] plain = aes.DecryptCbc(data.AsSpan(ivLength), data.AsSpan(0, ivLength));
            return Encoding.UTF8.GetString(plain);
        }
    }
}
