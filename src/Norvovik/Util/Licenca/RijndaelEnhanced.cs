/*
 * Rijndael (AES) encryption of a text with a key derived from a pass phrase (NorvovikSys.GetCode).
 * The key comes from PasswordDeriveBytes over the phrase with the given hash algorithm, the block
 * chaining uses the given 16-character initial vector, and the result is Base64. When maxSaltLen
 * is above zero, a random salt of minSaltLen..maxSaltLen bytes is put before the text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Norvovik.Util.Licenca
{
	public class RijndaelEnhanced
	{
		private readonly byte[] _kljuc;

		private readonly byte[] _iv;

		private readonly int _minSalt;

		private readonly int _maxSalt;

		public RijndaelEnhanced(string passPhrase, string initVector, int minSaltLen, int maxSaltLen, int keySize, string hashAlgorithm)
		{
			_iv = Encoding.ASCII.GetBytes(initVector);
			_minSalt = Math.Max(0, minSaltLen);
			_maxSalt = Math.Max(0, maxSaltLen);
			using (PasswordDeriveBytes izvedeni = new PasswordDeriveBytes(passPhrase, null, hashAlgorithm, 1))
			{
				_kljuc = izvedeni.GetBytes(keySize / 8);
			}
		}

		public string Encrypt(string plainText)
		{
			byte[] tekst = Encoding.UTF8.GetBytes(plainText ?? "");
			if (_maxSalt > 0)
			{
				byte[] salt = new byte[new Random().Next(Math.Min(_minSalt, _maxSalt), _maxSalt + 1)];
				using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
				{
					rng.GetBytes(salt);
				}
				byte[] saSalt = new byte[salt.Length + tekst.Length];
				Buffer.BlockCopy(salt, 0, saSalt, 0, salt.Length);
				Buffer.BlockCopy(tekst, 0, saSalt, salt.Length, tekst.Length);
				tekst = saSalt;
			}

			using (RijndaelManaged rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
			using (ICryptoTransform enkriptor = rijndael.CreateEncryptor(_kljuc, _iv))
			using (MemoryStream izlaz = new MemoryStream())
			{
				using (CryptoStream kripto = new CryptoStream(izlaz, enkriptor, CryptoStreamMode.Write))
				{
					kripto.Write(tekst, 0, tekst.Length);
				}
				return Convert.ToBase64String(izlaz.ToArray());
			}
		}
	}
}
