using System;
using System.Text;

using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace DataSEED
{
	/// <summary>
	/// The save file's encoding: the 128-bit SEED block cipher in ECB mode with PKCS7 padding, over
	/// UTF-8 text, written as Base64. ECB has no IV, so the same text and key always give the same
	/// output; DataManager relies on this to find an entry again by its encrypted key name.
	/// </summary>
	public class SEED
	{
		/// <summary>
		/// 암호화 (UTF-8 text -> Base64)
		/// </summary>
		public static string Encrypt(string text, byte[] key)
		{
			byte[] _input = Encoding.UTF8.GetBytes(text);
			byte[] _output = Process(true, _input, key);

			return Convert.ToBase64String(_output);
		}

		/// <summary>
		/// 복호화 (Base64 -> UTF-8 text). Data that was not written by Encrypt with the same key
		/// throws, either as bad Base64 or as a bad padding block.
		/// </summary>
		public static string Decrypt(string data, byte[] key)
		{
			byte[] _input = Convert.FromBase64String(data);
			byte[] _output = Process(false, _input, key);

			return Encoding.UTF8.GetString(_output);
		}

		/// <summary>
		/// The engine is used directly (ECB); a new cipher per call keeps the calls independent.
		/// </summary>
		private static byte[] Process(bool _isEncrypt, byte[] _input, byte[] _key)
		{
			PaddedBufferedBlockCipher _cipher = new PaddedBufferedBlockCipher(new SeedEngine(), new Pkcs7Padding());
			_cipher.Init(_isEncrypt, new KeyParameter(_key));

			return _cipher.DoFinal(_input);
		}
	}
}
