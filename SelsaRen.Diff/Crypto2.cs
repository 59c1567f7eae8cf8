using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Diff
{
	/// <summary>
	/// Simple class to encrypt and decrypt strings.
	/// </summary>
	public static class Crypto2
	{
		/// <summary>
		/// Encrypts the specified string.
		/// </summary>
		/// <param name="data">A string to encrypt.</param>
		/// <returns>An encrypted string.</returns>
		public static string Encrypt(string data)
		{
			// Uses the host name as the key seed, so the text only decrypts on a machine with the
			// same name.
			return Encrypt(data, Environment.MachineName);
		}

		/// <summary>
		/// Decrypts the specified string.
		/// </summary>
		/// <param name="data">A string to decrypt.</param>
		/// <returns>An decrypted string.</returns>
		public static string Decrypt(string data)
		{
			return Decrypt(data, Environment.MachineName);
		}

		/// <summary>
		/// Passes an empty seed, so the key does not depend on the host and the text can move
		/// between machines.
		/// </summary>
		public static string EncryptMachineIndepended(string data)
		{
			return Encrypt(data, string.Empty);
		}

		public static string DecryptMachineIndepended(string data)
		{
			return Decrypt(data, string.Empty);
		}

		/// <summary>
		/// Encrypts the specified string.
		/// </summary>
		/// <param name="data">A string to encrypt.</param>
		/// <param name="keySeed"></param>
		/// <returns>An encrypted string.</returns>
		public static string Encrypt(string data, string keySeed)
		{
			return DoCryptoOperation(data, keySeed, DoEncrypt);
		}

		/// <summary>
		/// Decrypts the specified string.
		/// </summary>
		/// <param name="data">A string to decrypt.</param>
		/// <param name="keySeed"></param>
		/// <returns>An decrypted string.</returns>
		public static string Decrypt(string data, string keySeed)
		{
			return DoCryptoOperation(data, keySeed, DoDecrypt);
		}

		/// <summary>
		/// Do specific crypto action.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="keySeed"></param>
		/// <param name="handler"></param>
		/// <returns></returns>
		private static string DoCryptoOperation(
			string data,
			string keySeed,
			CryptoOperationHandler handler)
		{
			// Null or empty input yields an empty string in both directions, so null never
			// survives a round trip.
			if (string.IsNullOrEmpty(data))
			{
				return string.Empty;
			}

			MemoryStream ms = new MemoryStream();
			TripleDES alg = TripleDES.Create();
			// TripleDES needs an 8-byte IV (its block size). Encryption and decryption must use
			// the same bytes.
			byte[] initialVector = new byte[] { 0x65, 0x70, 0x56, 0x78, 0x83, 0x54, 0x55, 0x81 };

			// Must stay 24 bytes, a three-key TripleDES key. Setting Key rejects an invalid
			// length.
			byte[] base32Key = new byte[]
				{
					0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08,
					0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
					0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18
				};

			// Only the first 24 seed characters count. Each char is cast to a byte, so its high
			// byte is dropped.
			if (!string.IsNullOrEmpty(keySeed))
			{
				for (int i = 0; i < base32Key.Length; i++)
				{
					if (i >= keySeed.Length) break;
					base32Key[i] ^= (Byte)keySeed[i];
				}
			}

			alg.Key = base32Key;
			alg.IV = initialVector;

			// The handler writes into the same MemoryStream created here.
			return handler(alg, ms, data);
		}
		/// <summary>
		/// Encryption method
		/// </summary>
		/// <param name="des"></param>
		/// <param name="stream"></param>
		/// <param name="data"></param>
		/// <returns>Encrypted string</returns>
		private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
		{
			var bytes = Encoding.UTF8.GetBytes(data);

			// Closing the CryptoStream writes the final padded block and closes the MemoryStream.
			// ToArray still works on a closed MemoryStream.
			using (CryptoStream encodingStream = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
			{
				encodingStream.Write(bytes, 0, bytes.Length);
				encodingStream.Close();
			}

			return Convert.ToBase64String(stream.ToArray());
		}

		/// <summary>
		/// Decryption method
		/// </summary>
		/// <param name="des"></param>
		/// <param name="stream"></param>
		/// <param name="data"></param>
		/// <returns>Decrypted string</returns>
		private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
		{
			// Invalid Base64 throws FormatException. A wrong key or seed usually throws
			// CryptographicException when the stream is closed.
			byte[] bytes = Convert.FromBase64String(data);

			using (CryptoStream encodingStream = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
			{
				encodingStream.Write(bytes, 0, bytes.Length);
				encodingStream.Close();
			}

			byte[] stringData = stream.ToArray();
			return Encoding.UTF8.GetString(stringData);
		}

		/// <summary>
		/// Crypto operation delegate.
		/// </summary>
		private delegate string CryptoOperationHandler(
			SymmetricAlgorithm alg,
			MemoryStream stream,
			string data);
	}
}
