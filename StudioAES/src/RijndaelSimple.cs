/*
 * Performs password-based CBC encryption: Rfc2898DeriveBytes derives keySize/8 key bytes from the
 * passphrase, the ASCII salt and the iteration count, and the ASCII initVector becomes the IV. The
 * byte overloads do the cipher work and return null on any exception; the string overloads wrap
 * them with UTF-8 and Base64 and return "" on failure. Decryption succeeds only with the same
 * passphrase, salt, iteration count, IV and key size used to encrypt.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace StudioAES
{
    public class RijndaelSimple
    {
        public static byte[] Encrypt(byte[] plainData, string passPhrase, string saltValue,
            string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            try
            {
                // The IV must come to 16 bytes, the default Rijndael block size; the 16-character
                // strings used here give exactly that.
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
                Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltValueBytes, passwordIterations);
                // keySize must be 128, 192 or 256 so this yields 16, 24 or 32 bytes; other sizes
                // make CreateEncryptor throw and the method return null.
                byte[] keyBytes = password.GetBytes(keySize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
                cryptoStream.Write(plainData, 0, plainData.Length);
                // Pads and writes the last block; without it ToArray would miss the tail of the
                // ciphertext.
                cryptoStream.FlushFinalBlock();
                byte[] cipherData = memoryStream.ToArray();
                memoryStream.Close();
                cryptoStream.Close();
                return cipherData;
            }
            catch (Exception e)
            {
                string msg = e.Message;
                return null;
            }
        }
        public static string Encrypt(string plainText, string passPhrase, string saltValue,
            string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            try
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                byte[] cipherBytes = Encrypt(plainBytes, passPhrase, saltValue,
                    hashAlgorithm, passwordIterations, initVector, keySize);
                // A null from the byte overload makes ToBase64String throw, which the catch turns
                // into "".
                return Convert.ToBase64String(cipherBytes);
            }
            catch (Exception e)
            {
                string msg = e.Message;
                return "";
            }
        }

        public static byte[] Decrypt(byte[] encryptedData, string passPhrase, string saltValue,
            string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            try
            {
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
                Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, saltValueBytes, passwordIterations);
                byte[] keyBytes = password.GetBytes(keySize / 8);
                RijndaelManaged symmetricKey = new RijndaelManaged();
                symmetricKey.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
                MemoryStream memoryStream = new MemoryStream(encryptedData);
                CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
                // Padding keeps the plaintext no longer than the ciphertext, so this buffer is
                // always big enough.
                byte[] plainDecryptedData = new byte[encryptedData.Length];
                int decryptedByteCount = 0;
                int bytesRead;
                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // buffer is full or the stream ends.
                while (decryptedByteCount < plainDecryptedData.Length &&
                    (bytesRead = cryptoStream.Read(plainDecryptedData, decryptedByteCount, plainDecryptedData.Length - decryptedByteCount)) > 0)
                {
                    decryptedByteCount += bytesRead;
                }
                // Trims the buffer to the real plaintext, e.g. a 16-byte ciphertext of "Hello,
                // World!" shrinks to 13 bytes.
                Array.Resize(ref plainDecryptedData, decryptedByteCount);
                memoryStream.Close();
                cryptoStream.Close();
                return plainDecryptedData;
            }
            catch (Exception e)
            {
                // Reached when a wrong password or damaged data usually fails the padding check
                // while reading, or when parameters are invalid.
                string msg = e.Message;
                return null;
            }
        }
        public static string Decrypt(string cipherText, string passPhrase, string saltValue,
            string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            try
            {
                // Input that is not valid Base64 throws FormatException here and ends as "".
                byte[] encryptedData = Convert.FromBase64String(cipherText);
                byte[] plainBytes = Decrypt(encryptedData, passPhrase, saltValue,
                    hashAlgorithm, passwordIterations, initVector, keySize);
                return Encoding.UTF8.GetString(plainBytes, 0, plainBytes.Length);
            }
            catch (Exception e)
            {
                string msg = e.Message;
                return "";
            }
        }

        /// <summary>
        /// Round-trips a sample string with a 256-bit key, so 32 key bytes, printing the plaintext,
        /// the Base64 ciphertext and the decrypted text.
        /// </summary>
        public void Test()
        {
            string plainText = "Hello, World!";
            string passPhrase = "TestPassword";
            string saltHash = "825cb7f017ffa47af24817761202b2d1";
            string hashAlgorithm = "SHA1";
            int passwordIterations = 2;
            string initVector = "7922aaddae7a4f92";
            int keySize = 256;
            string cipherText = "";
            string decryptedText = "";

            Console.WriteLine(String.Format("Plaintext : {0}", plainText));
            cipherText = Encrypt(plainText, passPhrase, saltHash, hashAlgorithm, passwordIterations, initVector, keySize);
            Console.WriteLine(String.Format("Encrypted : {0}", cipherText));
            decryptedText = Decrypt(cipherText, passPhrase, saltHash, hashAlgorithm, passwordIterations, initVector, keySize);
            Console.WriteLine(String.Format("Decrypted : {0}", decryptedText));
        }
    }
}
