/*
 * Encrypts and decrypts strings with TripleDES and produces MD5 hex digests. Encrypt and Decrypt
 * derive the same key: the MD5 hash of either the caller's key plus a fixed salt or, when no key
 * is given, two fixed constants joined together. Text goes in as UTF-8 and ciphertext comes out as
 * Base64, so Decrypt only recovers text made by Encrypt with the same strKey. GenerateMD5 hashes a
 * string and formats the digest through ByteArrayToString.
 */
namespace Norvovik.Util.mail
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class CryptorEngine
    {
        private const string keyTmp = "KEY_PART_1_PLACEHOLDER";

        private const string keyTmp1 = "KEY_PART_2_PLACEHOLDER";

        #region Public Methods and Operators

        /// <param name="toEncrypt">
        /// The to Encrypt.
        /// </param>
        /// <param name="strKey">
        /// The str Key.
        /// </param>
        /// <returns>
        /// The encrypt.
        /// </returns>
        public static string Encrypt(string toEncrypt, string strKey)
        {
            try
            {
                int key = 1;
                var keyString = keyTmp + keyTmp1;
               
                var toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
                // A null or empty strKey keeps the built-in key; any other value replaces it
                // entirely, so "abc" and "" give different keys.
                if (strKey != null && strKey.Length > 0)
                {
                    keyString = strKey + "SALT_PLACEHOLDER";
                }

                byte[] keyArray;
                if (key == 1)
                {
                    var hashmd5 = new MD5CryptoServiceProvider();
                    // MD5 yields 16 bytes, which TripleDES accepts as a two-part key, so any key
                    // string length works here.
                    keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(keyString));
                    hashmd5.Clear();
                }
                else
                {
                    keyArray = Encoding.UTF8.GetBytes(keyString);
                }

                // ECB uses no IV, so the same plaintext and key always give the same ciphertext;
                // PKCS7 pads the input to whole 8-byte blocks, e.g. 5 bytes become one 8-byte
                // block and 8 bytes become two.
                var tdes = new TripleDESCryptoServiceProvider
                               {
                                   Key = keyArray,
                                   Mode = CipherMode.ECB,
                                   Padding = PaddingMode.PKCS7
                               };

                var cTransform = tdes.CreateEncryptor();
                var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Mirrors Encrypt step for step; a wrong key or altered Base64 makes TransformFinalBlock
        /// fail on padding or return garbled text.
        /// </summary>
        public static string Decrypt(string cipherString,  string strKey)
        {
            try
            {
                int key = 1;
                var keyString = keyTmp + keyTmp1;
                
                if (strKey != null && strKey.Length > 0)
                {
                    keyString = strKey + "SALT_PLACEHOLDER";
                }

             
                byte[] keyArray;
                // Base64 is decoded before key derivation, so malformed input throws a
                // FormatException here.
                var toDecryptArray = Convert.FromBase64String(cipherString);
                if (key == 1)
                {
                    var hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(Encoding.UTF8.GetBytes(keyString));
                    hashmd5.Clear();
                }
                else
                {
                    keyArray = Encoding.UTF8.GetBytes(keyString);
                }

                var tdes = new TripleDESCryptoServiceProvider
                               {
                                   Key = keyArray,
                                   Mode = CipherMode.ECB,
                                   Padding = PaddingMode.PKCS7
                               };

                var cTransform = tdes.CreateDecryptor();
                var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                tdes.Clear();
                return Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the 16-byte MD5 digest of the UTF-8 text as 32 lowercase hex characters.
        /// </summary>
        public static string GenerateMD5(string strData)
        {
            var md5Obj = new MD5CryptoServiceProvider();
            var bytesToHash = Encoding.UTF8.GetBytes(strData);
            return ByteArrayToString(md5Obj.ComputeHash(bytesToHash));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each byte becomes two uppercase hex digits, e.g. 0xAB gives "AB", and the whole string
        /// is lowercased at the end, so the result is twice the input length.
        /// </summary>
        private static string ByteArrayToString(byte[] arrInput)
        {
            var strOutput = new StringBuilder(arrInput.Length);
            for (int i = 0; i < arrInput.Length; i++)
            {
                strOutput.Append(arrInput[i].ToString("X2"));
            }

            return strOutput.ToString().ToLower();
        }

        #endregion
    }
}
