/*
 * Encrypts and decrypts with a per-instance password, handing RijndaelSimple one fixed salt, IV,
 * iteration count and key size, so data only round-trips between instances holding the same
 * password. String methods use Base64 text; Array methods copy the result into a caller's array
 * and return the byte count. File helpers store that Base64 text, and MD5 forwards to MD5Simple.
 */
using System;
using System.IO;

namespace StudioAES
{
    public class AESEngine
    {
        private const string saltValue = "57216cde26696cd2ece568e3dc0a0431";
        private const string hashAlgorithm = "MD5";
        private const int passwordIterations = 1;
        private const string initVector = "191059b0ca99a6d6";
        /// <summary>
        /// Divided by 8 in RijndaelSimple, 128 bits gives a 16-byte key.
        /// </summary>
        private const int keySize = 128;

        private string password;

        public AESEngine(string _password) { password = _password; }
        /// <summary>
        /// Applies from the next call on; text encrypted earlier still needs the old password to
        /// decrypt.
        /// </summary>
        public void SetPassword(string _password) { password = _password; }

        public string Decrypt(string cipherText)
        {
            return RijndaelSimple.Decrypt(cipherText, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
        }
        /// <summary>
        /// cipherData must be a byte[] and plainData large enough for the plaintext, or the cast or
        /// Array.Copy throws; a failed decryption returns null, so plain.Length throws.
        /// </summary>
        public int Decrypt(Array cipherData, Array plainData)
        {
            byte[] plain = RijndaelSimple.Decrypt((byte[])cipherData, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            Array.Copy(plain, plainData, plain.Length);
            return plain.Length;
        }
        public string Encrypt(string plainText)
        {
            return RijndaelSimple.Encrypt(plainText, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
        }
        /// <summary>
        /// Output is the input rounded up to the next 16-byte block, e.g. 13 bytes give 16 and 16
        /// give 32, so cipherData must be sized for that.
        /// </summary>
        public int Encrypt(Array plainData, Array cipherData)
        {
            byte[] cipher = RijndaelSimple.Encrypt((byte[])plainData, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            Array.Copy(cipher, cipherData, cipher.Length);
            return cipher.Length;
        }

        /// <summary>
        /// A missing file throws, while a wrong password or damaged content gives "".
        /// </summary>
        public string ReadFromEncryptedFile(string filePath)
        {
            String cipherText = ReadFileContent(filePath);
            return RijndaelSimple.Decrypt(cipherText, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
        }
        public bool WriteToEncryptedFile(string filePath, string plainText)
        {
            String cipherText = RijndaelSimple.Encrypt(plainText, password, saltValue, hashAlgorithm, passwordIterations, initVector, keySize);
            return WriteFileContent(filePath, cipherText);
        }

        public string MD5(string data)
        {
            return MD5Simple.GetMd5Hash(data);
        }

        public string MD5(Array data)
        {
            return MD5Simple.GetMd5Hash((byte[])data);
        }

        private string ReadFileContent(string fileName)
        {
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("file cannot be read since it does not exist.", fileName);
            }

            String contents = "";

            using (FileStream SourceStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (StreamReader tempReader = new StreamReader(SourceStream))
                {
                    contents = tempReader.ReadToEnd();
                }
            }
            return contents;
        }
        /// <summary>
        /// Write errors throw instead of returning false, so false only follows a file that is gone
        /// after the write.
        /// </summary>
        private bool WriteFileContent(string fileName, string text)
        {
            using (StreamWriter outfile = new StreamWriter(fileName))
            {
                outfile.Write(text);
            }
            if (!File.Exists(fileName))
            {
                return false;
            }
            return true;
        }
    }
}// namespace
