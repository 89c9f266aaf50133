/*
 * Overrides PlayerPrefsFile's encode and decode so the JSON passes through AES on every Save and
 * when the constructor reads an existing file; both use the same static key, so text written by
 * encode reads back through decode.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZENRIVAN.SaveX
{
    /// <summary>
    /// The same JSON as PlayerPrefsFile, but AES encrypted on disk: a fresh 16 byte IV followed by
    /// the CBC cipher text, written as Base64.
    /// </summary>
    public class CryptedPlayerPrefsFile : PlayerPrefsFile
    {
        /// <summary>
        /// SHA-256 gives 32 bytes, so AES runs with a 256-bit key.
        /// </summary>
        private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("ZENRIVAN.SaveX/crypted-save"));

        public CryptedPlayerPrefsFile(IFileSystem fileSystem, string fileName) : base(fileSystem, fileName)
        {
        }

        protected override string encode(string json)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // Aes.Create picks a new random IV for each call, so saving the same values gives
                // different text.
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(json), aes.IV);
                byte[] data = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(data, 0);
                cipher.CopyTo(data, aes.IV.Length);
                return Convert.ToBase64String(data);
            }
        }

        protected override string decode(string fileText)
        {
            byte[] data = Convert.FromBase64String(fileText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                // AES always uses a 16 byte IV, which encode writes first.
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            }
        }
    }
}
