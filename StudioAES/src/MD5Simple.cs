/*
 * Turns bytes, or a string taken as UTF-8, into its MD5 digest written as lowercase hexadecimal;
 * each public call creates and disposes its own MD5 instance.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace StudioAES
{
    public class MD5Simple
    {
        public static string GetMd5Hash(byte[] input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                return GetMd5Hash(md5Hash, input);
            }
        }

        public static string GetMd5Hash(string input)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                return GetMd5Hash(md5Hash, input);
            }
        }

        private static string GetMd5Hash(MD5 md5Hash, byte[] input)
        {
            byte[] data = md5Hash.ComputeHash(input);

            // Create a new Stringbuilder to collect the bytes and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte digest becomes a
                // 32-character string.
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// Fixing UTF-8 makes the same text hash alike whatever the machine's default encoding is.
        /// </summary>
        private static string GetMd5Hash(MD5 md5Hash, string input)
        {
            byte[] data = Encoding.UTF8.GetBytes(input);
            return GetMd5Hash(md5Hash, data);
        }

        private static bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
        {
            string hashOfInput = GetMd5Hash(md5Hash, input);
            // OrdinalIgnoreCase lets an uppercase hex string match the lowercase output of
            // GetMd5Hash.
            StringComparer comparer = StringComparer.OrdinalIgnoreCase;
            if (0 == comparer.Compare(hashOfInput, hash))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}// namespace
