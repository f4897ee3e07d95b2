/*
 * Makes a random 32-bit ID from four cryptographically random bytes; each byte is drawn non-zero
 * (1–255), so the result is never 0.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

public class IDFactory : MonoBehaviour {

    public uint CreateID() {
        byte[] randomBytes = new Byte[4];
        using (RNGCryptoServiceProvider random = new RNGCryptoServiceProvider()) {
            random.GetNonZeroBytes(randomBytes);
        }
        return BitConverter.ToUInt32(randomBytes, 0);
    }
}
