using StudioAES;

namespace CalroRel
{
    /// <summary>
    /// Decrypts a published screen with the AES engine of StudioAES.
    /// </summary>
    public static class Crypto
    {
        public static string Decrypt(string cipherText, string password)
        {
            return new AESEngine(password).Decrypt(cipherText);
        }

        public static string GetAuxString(string value)
        {
            return value;
        }
    }
}
