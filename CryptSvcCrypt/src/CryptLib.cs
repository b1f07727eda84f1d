/*
 * Encrypts and decrypts UTF-8 text with Triple DES, but only after a string check: the constructor
 * compares its argument with a fixed string and, only on an exact match, enables the instance and
 * creates the cipher provider. Encrypt and Decrypt share the fixed KEY and IV fields, so text from
 * one enabled instance decrypts in any other. Both return null when the instance is disabled or
 * any step fails. GenRandomBytes needs no enabling.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace CryptSvc.Crypt
{
    public class CryptLib
    {
        private Boolean enabled = false;
        /// <summary>
        /// Stays null unless the constructor's string check matched.
        /// </summary>
        private TripleDESCryptoServiceProvider trides;
        // Placeholder values; supply the real key material.
        private byte[] KEY = new byte[24] {
                 1,  2,  3,  4,  5,  6,  7,  8,
                 9, 10, 11, 12, 13, 14, 15, 16,
                17, 18, 19, 20, 21, 22, 23, 24
            };
        private byte[] IV = new byte[8] {
                1, 2, 3, 4, 5, 6, 7, 8
            };

        private string cryptKey;
        public CryptLib(string key)
        {
            cryptKey = "<ACCESS_KEY>";
            // String.Equals here is ordinal and case-sensitive, and a null key gives false,
            // leaving the instance disabled.
            if(String.Equals(key, cryptKey))
            {
                this.enabled = true;
                trides = new TripleDESCryptoServiceProvider();
            }
        }
      
        public byte[] GenRandomBytes(int length)
        {
            byte[] Key = new byte[length];
            // A zero length returns an empty array, and a negative length throws at array
            // creation.
            RandomNumberGenerator.Fill(Key);
            return Key;
        }
      
        public string Encrypt(string message)
        {
            string encSignature = String.Empty;
            try
            {
                if (!this.enabled)
                    throw new UnauthorizedAccessException("Unauthorized use. The action has been terminated.");
                byte[] aclBinSign = Encoding.UTF8.GetBytes(message);
                using (MemoryStream csStreaming = new MemoryStream())
                {
                    // With the provider's default PKCS7 padding, a 5-byte message pads to one
                    // 8-byte block and becomes 12 Base64 characters, and an empty message still
                    // yields one block.
                    using (CryptoStream cs = new CryptoStream(csStreaming, trides?.CreateEncryptor(KEY, IV), CryptoStreamMode.Write))
                    {
                        cs.Write(aclBinSign, 0, aclBinSign.Length);
                        cs.FlushFinalBlock();
                    }

                    encSignature = Convert.ToBase64String(csStreaming.ToArray());
                }

                return encSignature;
            }
            catch (Exception)
            {
                // Null, not a text: a refusal or bad input must not pass for a result.
                return null;
            }
        }

        public string Decrypt(string message)
        {
            string decSignature = String.Empty;
            byte[] cmd = new byte[message?.Length ?? 0];

            try
            {
                if (!this.enabled)
                    throw new UnauthorizedAccessException("Unauthorized use. The action has been terminated.");
                // A null or malformed Base64 string throws here, so the method returns null.
                cmd = Convert.FromBase64String(message);

                using (MemoryStream csStreaming = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(csStreaming, trides?.CreateDecryptor(KEY, IV), CryptoStreamMode.Write))
                    {
                        cs.Write(cmd, 0, cmd.Length);
                        // Removes the padding, so a wrong key or altered data usually fails the
                        // padding check and the method returns null.
                        cs.FlushFinalBlock();
                    }

                    decSignature = Encoding.UTF8.GetString(csStreaming.ToArray());
                }

                return decSignature;
            }
            catch (Exception)
            {
                // Null, not a text: a refusal or bad input must not pass for a result.
                return null;
            }
        }

    }
}
