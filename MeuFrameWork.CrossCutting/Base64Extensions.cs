/*
 * Converts strings to and from Base64 through their UTF-8 bytes, so decoding gives back exactly
 * the text that encoding received.
 */
using System;
using System.Text;

namespace MeuFrameWork.CrossCutting
{
    public static class Base64Extensions
    {
        public static string Base64Encode(this string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        public static string Base64Decode(this string base64EncodedData)
        {
            // Throws FormatException when the input is not valid Base64.
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }
    }
}
