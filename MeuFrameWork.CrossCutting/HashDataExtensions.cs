/*
 * Hashes text with HMAC-SHA256 and returns the digest as Base64.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace MeuFrameWork.CrossCutting
{
    public static class HashDataExtensions
    {
        private const string _key = "<hmac-key>";

        public static String GetHashData(this String data, String key = null)
        {
            // When no key is given, a built-in constant key is used, so all callers that omit the
            // key share it; key and text are both encoded as UTF-8.
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? _key);
            // A null data throws from Encoding.GetBytes.
            byte[] textBytes = Encoding.UTF8.GetBytes(data);
            byte[] hash = HashHMAC(keyBytes, textBytes);
            // A SHA-256 digest is 32 bytes, so the result is always 44 Base64 characters.
            return Convert.ToBase64String(hash);
        }
        private static byte[] HashHMAC(byte[] key, byte[] message)
        {
            var hmac = new HMACSHA256(key);
            return hmac.ComputeHash(message);
        }
    }
}
