/*
 * Converts strings to Base64 TripleDES ciphertext and back, using a key derived from a seed string
 * and a fixed IV. The one-argument methods use the machine name as the seed, so their output
 * decrypts only where the machine name gives the same key. The MachineIndepended variants pass an
 * empty seed, for which each class uses a fixed key. Crypto copies seed characters into a 16-byte
 * key, while Crypto2 XORs them into a fixed 24-byte key, so a value should be decrypted by the
 * class that encrypted it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Diff.Shared.DiffCommon
{
	public class Crypto
	{
        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }
		
		public static string Encrypt(string data, string keySeed)
		{
			// Null or empty data returns an empty string instead of ciphertext, and Decrypt maps
			// an empty string back to empty, so empty values round-trip.
			if (string.IsNullOrEmpty(data))
				return string.Empty;

			MemoryStream stream = new MemoryStream();
			TripleDES des = TripleDES.Create();

			// A null or empty seed is swapped for a built-in seed, so keySeed.Length in the loop
			// below never runs on null.
			if (string.IsNullOrEmpty(keySeed))
				keySeed = "KEY_SEED_PLACEHOLDER";

			byte[] numArray = new byte[8] {101, 112, 86, 120, 131, 84, 85, 129};
			byte[] rgbKey = new byte[16];			
			// Each seed character is cast to byte, which keeps only its low 8 bits, and unfilled
			// positions stay zero. A 16-byte key makes TripleDES run in two-key mode.
			for (int i = 0; i < 16; i++)
			{
				if (i < keySeed.Length - 1)
					rgbKey[i] = (byte)keySeed[i];
				else
					rgbKey[i] = (byte)0;
			}
			
			des.Key = rgbKey;
			// The IV bytes must stay identical to the copy in Decrypt; changing either copy breaks
			// decryption of values already stored.
			des.IV = numArray;
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);

			using (var cs = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
			{
				cs.Write(bytes, 0, bytes.Length);
				// Closing the CryptoStream writes the final padded block and also closes the
				// MemoryStream. MemoryStream.ToArray still works after close, which is why the
				// result is read after this block.
				cs.Close();
			}
						
			return Convert.ToBase64String(stream.ToArray());
		}

		public static string Decrypt(string data, string keySeed)
		{
			if (string.IsNullOrEmpty(data))
				return string.Empty;

			MemoryStream stream = new MemoryStream();
			TripleDES des = TripleDES.Create();
			// PKCS7 is also the default padding for TripleDES, so this matches Encrypt, which
			// leaves padding unset.
			des.Padding = PaddingMode.PKCS7;

			if (string.IsNullOrEmpty(keySeed))
				keySeed = "KEY_SEED_PLACEHOLDER";

			byte[] numArray = new byte[8] {101, 112, 86, 120, 131, 84, 85, 129};
			byte[] rgbKey = new byte[16];
			
			for (int i = 0; i < 16; i++)
			{
				if (i < keySeed.Length - 1)
					rgbKey[i] = (byte)keySeed[i];
				else
					rgbKey[i] = (byte)0;
			}
			
			des.Key = rgbKey;
			des.IV = numArray;

			// Input that is not valid Base64 throws FormatException here; only null or empty input
			// gets the empty-string shortcut.
			byte[] data2 = Convert.FromBase64String(data);

			using (var cs = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
			{
				cs.Write(data2, 0, data2.Length);
				cs.Close();
			}

			byte[] bytes = stream.ToArray();
			// The decrypted bytes are read as UTF-8, matching the encoding Encrypt used.
			return System.Text.Encoding.UTF8.GetString(bytes);
		}

        /// <summary>
        /// The private constructor blocks instances; every member of Crypto is static.
        /// </summary>
        private Crypto()
        {
        }
    }

	/// <summary>
	/// Crypto2 implements some changes comparing to Crypto class:
	/// - Static class
	/// </summary>
    public static class Crypto2
    {
        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }

        public static string Encrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoEncrypt);
        }

        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoDecrypt);
        }

        /// <summary>
        /// This is the setup shared by both directions. It returns empty for null or empty data,
        /// then builds the key and IV and hands the algorithm and a fresh stream to DoEncrypt or
        /// DoDecrypt.
        /// </summary>
        private static string DoCryptoOperation(string data, string keySeed, CryptoOperationHandler handler)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            var stream = new MemoryStream();
            var des = TripleDES.Create();
            byte[] rgbIV = new byte[] { 101, 112, 86, 120, 131, 84, 85, 129 };
            byte[] rgbKey = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

            // With a seed, its characters are XORed into the base key up to the shorter of the two
            // lengths; without one, the base key is used unchanged. For example, seed "AB" turns
            // bytes 1 and 2 into 65^1=64 and 66^2=64 and leaves bytes 3 to 24 as they are.
            if (!string.IsNullOrEmpty(keySeed))
            {
                for (int index = 0; index < rgbKey.Length; index++)
                {
                    if (index >= keySeed.Length)
                    {
                        break;
                    }

                    rgbKey[index] ^= (byte)keySeed[index];
                }
            }

            des.Key = rgbKey;
            des.IV = rgbIV;

            return handler(des, stream, data);
        }

        /// <summary>
        /// Encodes the text as UTF-8, encrypts it into the supplied stream and returns the stream's
        /// bytes as Base64. Closing the CryptoStream first flushes the padded final block, and
        /// ToArray remains valid on the closed MemoryStream.
        /// </summary>
        private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);

            using (var cs = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(bytes, 0, bytes.Length);
                cs.Close();
            }

            return Convert.ToBase64String(stream.ToArray());
        }

        /// <summary>
        /// Mirrors DoEncrypt: it decodes Base64, decrypts into the stream and reads the bytes back
        /// as UTF-8. Input that is not valid Base64 throws FormatException.
        /// </summary>
        private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] data2 = Convert.FromBase64String(data);

            using (var cs = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(data2, 0, data2.Length);
                cs.Close();
            }

            byte[] bytes = stream.ToArray();
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// This signature is shared by DoEncrypt and DoDecrypt, so DoCryptoOperation can run either
        /// one after the common key setup.
        /// </summary>
        private delegate string CryptoOperationHandler(SymmetricAlgorithm alg, 
            MemoryStream stream, string data);
    }
}
