using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Validation
{
    /// <summary>
    /// Decrypts the program's saved state and packaged content: Rijndael (AES, CBC, PKCS7) with the
    /// key taken as the SHA-256 of the key text and the IV as the MD5 of the IV text.
    /// </summary>
    public static class RijndaelHelper
    {
        public static byte[] DecryptToBytes(string base64, string key, string iv)
        {
            return Decrypt(Convert.FromBase64String(base64), key, iv);
        }

        public static byte[] Decrypt(byte[] data, string key, string iv)
        {
            using (ICryptoTransform transform = Create(key, iv).CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        public static byte[] Encrypt(byte[] data, string key, string iv)
        {
            using (ICryptoTransform transform = Create(key, iv).CreateEncryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Rijndael Create(string key, string iv)
        {
            Rijndael rijndael = Rijndael.Create();
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            using (SHA256 sha = SHA256.Create())
            {
                rijndael.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            using (MD5 md5 = MD5.Create())
            {
                rijndael.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(iv));
            }
            return rijndael;
        }
    }
}
