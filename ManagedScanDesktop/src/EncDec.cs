/*
 * Converts a string to base-64 ciphertext and back with Rijndael. The key and IV both come from
 * one PBKDF2 (Rfc2898) derivation of the caller's passphrase and a fixed salt, so a passphrase
 * always yields the same key and IV. Decrypt only restores text that Encrypt produced with the
 * same passphrase.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ManagedScanDesktop
{
    /// <summary>Encrypts stored credentials with a key; the text is kept as base 64.</summary>
    public static class EncDec
    {
        private static readonly byte[] salt = Encoding.ASCII.GetBytes("ManagedScanDesktop");

        /// <summary>
        /// Key takes the first 32 bytes and IV the next 16 of one derived stream, so they never
        /// overlap. Changing the order, sizes, salt or the 1000 iterations makes text already
        /// stored unreadable.
        /// </summary>
        private static SymmetricAlgorithm Algorithm(string key)
        {
            Rijndael rijndael = Rijndael.Create();
            Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(key, salt, 1000);
            rijndael.Key = derived.GetBytes(32);
            rijndael.IV = derived.GetBytes(16);
            return rijndael;
        }

        /// <summary>
        /// The CryptoStream must be disposed before ToArray, because disposing writes the final
        /// padded block; reading the output earlier would drop it.
        /// </summary>
        private static byte[] Transform(byte[] data, ICryptoTransform transform)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (CryptoStream crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static string Encrypt(string text, string key)
        {
            using (SymmetricAlgorithm algorithm = Algorithm(key))
                return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), algorithm.CreateEncryptor()));
        }

        /// <summary>Throws a CryptographicException when the text was encrypted with another key.</summary>
        public static string Decrypt(string text, string key)
        {
            using (SymmetricAlgorithm algorithm = Algorithm(key))
                return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), algorithm.CreateDecryptor()));
        }
    }
}
