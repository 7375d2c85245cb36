/*
 * Encrypts and decrypts strings with AES under one 256-bit key, which the single shared instance
 * derives once with PBKDF2 over 1000 iterations. Encrypt puts a fresh random IV in front of the
 * cipher text and Base64-encodes both. Decrypt takes the IV back from the first block, so it only
 * reads Encrypt's output.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace lorlavan.src
{
    /// <summary>
    /// Symmetric (AES) encryption of stored values such as the password. Encrypt gives Base64 of
    /// the random IV followed by the cipher text; Decrypt of null or "" gives "".
    /// </summary>
    public class CSecurity
    {
        private static CSecurity mInstance = new CSecurity();
        private readonly byte[] mKey;

        private CSecurity()
        {
            using (var derive = new Rfc2898DeriveBytes("lorlavan.CSecurity", Encoding.UTF8.GetBytes("PELNOTEC.lorlavan"), 1000))
                mKey = derive.GetBytes(32);
        }

        public static CSecurity get()
        {
            return mInstance;
        }

        public string Encrypt(string s)
        {
            using (Aes aes = Aes.Create())
            using (MemoryStream ms = new MemoryStream())
            {
                aes.Key = mKey;
                ms.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block into ms, so ToArray
                // must come after this block.
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // null is encrypted as the empty string, and Decrypt turns that back into ""
                    // as well.
                    byte[] data = Encoding.UTF8.GetBytes(s ?? "");
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public string Decrypt(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            byte[] data = Convert.FromBase64String(s);
            using (Aes aes = Aes.Create())
            {
                aes.Key = mKey;
                // AES blocks are 128 bits, so the IV is 16 bytes. Encrypting "abc" gives 16 IV
                // bytes plus one padded 16-byte block, 32 bytes before Base64.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                    return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
            }
        }
    }
}
