// Stand-in for the maker's Chill.Framework library, written from its callers in this repository.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Chill.Framework.Common
{
    /// <summary>
    /// Symmetric text encryption of personal fields (AES-128-CBC, fixed key and IV, Base64 text).
    /// The fixed IV makes equal inputs give equal cipher text. Text enciphered by the maker's
    /// library under its own key is not readable here and comes back unchanged from Decrypt.
    /// </summary>
    public static class Security
    {
        private static readonly byte[] Key = Derive("Chill.Framework.Security.Key");
        private static readonly byte[] IV = Derive("Chill.Framework.Security.IV");

        /// <summary>Encrypts the text to Base64; null or empty gives empty.</summary>
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            byte[] plain = Encoding.UTF8.GetBytes(text);
            using (Aes aes = Create())
            using (ICryptoTransform enc = aes.CreateEncryptor())
                return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
        }

        /// <summary>Decrypts Encrypt's output; text that is not such cipher text (e.g. a plain phone number) is returned unchanged.</summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return text ?? string.Empty;
            try
            {
                byte[] cipher = Convert.FromBase64String(text.Trim());
                if (cipher.Length == 0 || cipher.Length % 16 != 0) return text;
                using (Aes aes = Create())
                using (ICryptoTransform dec = aes.CreateDecryptor())
                {
                    byte[] plain = dec.TransformFinalBlock(cipher, 0, cipher.Length);
                    return new UTF8Encoding(false, true).GetString(plain);
                }
            }
            catch (Exception) // FormatException, CryptographicException (bad padding), DecoderFallbackException
            {
                return text;
            }
        }

        private static Aes Create()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Key;
            aes.IV = IV;
            return aes;
        }

        private static byte[] Derive(string seed)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] bytes = new byte[16];
                Array.Copy(sha.ComputeHash(Encoding.UTF8.GetBytes(seed)), bytes, 16);
                return bytes;
            }
        }
    }
}
