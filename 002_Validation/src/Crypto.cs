using System;
using System.Security.Cryptography;
using System.Text;

namespace Validation
{
    /// <summary>
    /// Encrypts reports for upload: AES with the SHA-256 of the key text and a random IV written
    /// before the cipher text, all as Base64 (escaped for a form post when urlEncode is set).
    /// </summary>
    public static class Crypto
    {
        public static string Encrypt(string text, string key, bool urlEncode)
        {
            byte[] cipher;
            byte[] iv;
            using (Aes aes = Aes.Create())
            {
                using (SHA256 sha = SHA256.Create())
                {
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                }
                aes.GenerateIV();
                iv = aes.IV;
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (ICryptoTransform transform = aes.CreateEncryptor())
                {
                    cipher = transform.TransformFinalBlock(plain, 0, plain.Length);
                }
            }
            byte[] all = new byte[iv.Length + cipher.Length];
            Buffer.BlockCopy(iv, 0, all, 0, iv.Length);
            Buffer.BlockCopy(cipher, 0, all, iv.Length, cipher.Length);
            string result = Convert.ToBase64String(all);
            return urlEncode ? Uri.EscapeDataString(result) : result;
        }

        /// <summary>
        /// The reverse of Encrypt (for a text that is not URL-escaped).
        /// </summary>
        public static string Decrypt(string base64, string key)
        {
            byte[] all = Convert.FromBase64String(base64);
            using (Aes aes = Aes.Create())
            {
                using (SHA256 sha = SHA256.Create())
                {
                    aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                }
                byte[] iv = new byte[aes.BlockSize / 8];
                Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform transform = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(transform.TransformFinalBlock(all, iv.Length, all.Length - iv.Length));
                }
            }
        }
    }
}
