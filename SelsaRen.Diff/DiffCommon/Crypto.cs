/*
 * Turns strings into Base64 TripleDES ciphertext and back, deriving a 16-byte key from a seed
 * string and using a fixed 8-byte IV. The one-argument pair seeds the key with the machine name,
 * while the MachineIndepended pair passes an empty seed, which both two-argument methods replace
 * with the same fixed seed. Encrypt and Decrypt must build the key and IV identically, so a change
 * to one derivation has to be made in the other.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace SelsaRen.Diff.DiffCommon
{
    /// <summary>
    /// Escryption/decryption class
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Constructor
        /// </summary>
        private Crypto()
        {
        }

        /// <summary>
        /// Escryption
        /// </summary>
        /// <param name="data">Text to escrypt</param>
        /// <returns>Escrypted text</returns>
        public static string Encrypt(string data)
        {
            // The machine name is the seed, so the result decrypts only where the machine name
            // yields the same key.
            return Encrypt(data, System.Environment.MachineName);
        }

        /// <summary>
        /// Decryption
        /// </summary>
        /// <param name="data">Text to decript</param>
        /// <returns>Decrypted text</returns>
        public static string Decrypt(string data)
        {
            return Decrypt(data, System.Environment.MachineName);
        }

        /// <summary>
        /// Escryption
        /// </summary>
        /// <param name="data">Text to escrypt</param>
        /// <returns>Escrypted text</returns>
        public static string EncryptMachineIndepended(string data)
        {
            // An empty seed makes the two-argument overload fall back to its fixed seed, giving
            // the same key on every machine.
            return Encrypt(data, string.Empty);
        }

        /// <summary>
        /// Decryption
        /// </summary>
        /// <param name="data">Text to decript</param>
        /// <returns>Decrypted text</returns>
        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }

        /// <summary>
        /// Escryption
        /// </summary>
        /// <param name="data">Text to escrypt</param>
        /// <param name="keySeed">Machine name</param>
        /// <returns>Escrypted text</returns>
        public static string Encrypt(string data, string keySeed)
        {
            // Null or empty input returns an empty string, and Decrypt maps empty back to empty.
            if (string.IsNullOrEmpty(data)) { return string.Empty; }

            MemoryStream memoryStream = new MemoryStream();
            TripleDES triples = TripleDES.Create();
            if (string.IsNullOrEmpty(keySeed))
            {
                keySeed = "KEY_SEED_PLACEHOLDER";
            }
            byte[] iv = { 101, 112, 86, 120, 0x83, 84, 85, 0x81 };
            byte[] key = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                // Byte i takes seed character i only while i is below the seed length minus one,
                // and the rest stay zero; for seed "PC01" bytes 0 to 2 come from 'P', 'C', '0' and
                // bytes 3 to 15 are zero. The byte cast keeps only each character's low 8 bits.
                if (i < keySeed.Length - 1)
                {
                    key[i] = (byte)keySeed[i];
                }
                else
                {
                    key[i] = 0x00;
                }
            }
            triples.Key = key;
            triples.IV = iv;
            byte[] Text = Encoding.UTF8.GetBytes(data);

            CryptoStream crypto = new CryptoStream(memoryStream, triples.CreateEncryptor(), CryptoStreamMode.Write);
            crypto.Write(Text, 0, Text.Length);
            // Closing flushes the final padded block into the MemoryStream, so it must happen
            // before ToArray.
            crypto.Close();
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// Decryption
        /// </summary>
        /// <param name="data">Text to decript</param>
        /// <param name="keySeed">Machine name</param>
        /// <returns>Decrypted string</returns>
        public static string Decrypt(string data, string keySeed)
        {
            if (string.IsNullOrEmpty(data)) { return string.Empty; }

            MemoryStream memoryStream = new MemoryStream();
            TripleDES triples = TripleDES.Create();
            // PKCS7 is also the default padding Encrypt relies on, so both sides agree.
            triples.Padding = PaddingMode.PKCS7;

            if (string.IsNullOrEmpty(keySeed))
            {
                keySeed = "KEY_SEED_PLACEHOLDER";
            }
            byte[] iv = { 101, 112, 86, 120, 0x83, 84, 85, 0x81 };
            byte[] key = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                if (i < keySeed.Length - 1)
                {
                    key[i] = (byte)keySeed[i];
                }
                else
                {
                    key[i] = 0x00;
                }
            }
            triples.Key = key;
            triples.IV = iv;
            // Input that is not valid Base64 throws FormatException here, uncaught by this method.
            byte[] xx = Convert.FromBase64String(data);


            CryptoStream crypto = new CryptoStream(memoryStream, triples.CreateDecryptor(), CryptoStreamMode.Write);
            crypto.Write(xx, 0, xx.Length);
            // Close flushes the last block and strips the padding; a wrong key or altered data can
            // throw CryptographicException here.
            crypto.Close();

            byte[] fromD = memoryStream.ToArray();
            // Bytes are read as UTF-8, matching Encrypt.
            return Encoding.UTF8.GetString(fromD);
        }
    }
}
