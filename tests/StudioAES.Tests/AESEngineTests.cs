/*
 * Checks that AESEngine, with one password, round-trips strings, files and byte buffers the caller
 * supplies, and checks its MD5 hex digests.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace StudioAES.Tests
{
    [TestClass]
    public class AESEngineTests
    {
        [TestMethod]
        public void StringRoundTripsAndNeedsThePassword()
        {
            var engine = new AESEngine("secret");
            string cipher = engine.Encrypt("Tank level 42");
            Assert.AreNotEqual("Tank level 42", cipher);
            Assert.AreEqual("Tank level 42", engine.Decrypt(cipher));
            // Decrypting with another password returns a string instead of throwing, and that
            // string is not the plain text.
            Assert.AreNotEqual("Tank level 42", new AESEngine("other").Decrypt(cipher));
        }

        [TestMethod]
        public void FileRoundTrips()
        {
            string path = Path.GetTempFileName();
            var engine = new AESEngine("secret");
            Assert.IsTrue(engine.WriteToEncryptedFile(path, "line one\nline two"));
            Assert.AreNotEqual("line one\nline two", File.ReadAllText(path));
            Assert.AreEqual("line one\nline two", engine.ReadFromEncryptedFile(path));
            File.Delete(path);
            Assert.ThrowsException<FileNotFoundException>(() => engine.ReadFromEncryptedFile(path));
        }

        [TestMethod]
        public void ByteArraysComeBackInTheCallersBuffers()
        {
            var engine = new AESEngine("secret");
            byte[] plain = Encoding.ASCII.GetBytes("0123456789");
            byte[] cipher = new byte[32];
            int cipherLength = engine.Encrypt(plain, cipher);
            // Ten plain bytes give 16 cipher bytes, one padded AES block. Encrypt returns how much
            // of the larger buffer it filled.
            Assert.AreEqual(16, cipherLength);
            byte[] back = new byte[32];
            // Only the filled bytes are passed, so the unused tail of the 32-byte buffer is not
            // taken as cipher text. Decrypt returns the 10 plain bytes it wrote.
            int plainLength = engine.Decrypt(cipher.Take(cipherLength).ToArray(), back);
            Assert.AreEqual(10, plainLength);
            Assert.AreEqual("0123456789", Encoding.ASCII.GetString(back, 0, plainLength));
        }

        [TestMethod]
        public void Md5OfStringAndBytes()
        {
            var engine = new AESEngine("secret");
            Assert.AreEqual("900150983cd24fb0d6963f7d28e17f72", engine.MD5("abc"));
            // The string and byte overloads give the same lowercase hex digest for the same ASCII
            // text.
            Assert.AreEqual("900150983cd24fb0d6963f7d28e17f72", engine.MD5(Encoding.ASCII.GetBytes("abc")));
        }
    }
}
