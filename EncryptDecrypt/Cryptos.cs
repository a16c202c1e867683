/*
 * Encrypts UTF-8 text with Triple DES to Base64 and decrypts it back, using a key made from the
 * MD5 hash of a fixed string. Encrypt and Decrypt each call Construct first to build the provider
 * for the current thread, and Decrypt clears it afterwards.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace EncryptDecrypt
{
	public static class Cryptos
	{
		#region "Declarations"

		/// <summary>
		/// Each thread gets its own copy of these fields, so Construct must run on that thread
		/// before use.
		/// </summary>
		[ThreadStatic]
		 static byte[] mabtyBuffer;
		[ThreadStatic]
		static TripleDESCryptoServiceProvider mobjDES;

		#endregion

		#region "Public"

		public static void Construct()
		{
			string strKey = "";
			strKey += "ENCRYPTION_KEY_PLACEHOLDER";

			byte[] abtyKey;

			MD5CryptoServiceProvider objMD5CryptoServiceProvider = new MD5CryptoServiceProvider();

			// MD5 gives 16 bytes, a two-key Triple DES key.
			abtyKey = objMD5CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(strKey));

			objMD5CryptoServiceProvider = null;

			mobjDES = new TripleDESCryptoServiceProvider();

			mobjDES.Key = abtyKey;
			mobjDES.Mode = CipherMode.ECB;

		}

		private static void Deconstruct()
		{
			if (mobjDES != null)
			{
				mobjDES = null;
			}
		}

		public static string Encrypt(string pstrText)
		{
			Construct();
			mabtyBuffer = Encoding.UTF8.GetBytes(pstrText);
			return Convert.ToBase64String(mobjDES.CreateEncryptor().TransformFinalBlock(mabtyBuffer, 0, mabtyBuffer.Length));
		}

		public static string EncryptFamilyTree(string pstrText)
		{
			// No key is involved: "a" becomes "RBPa", 8 UTF-16 bytes, 12 Base64 characters.
			return Convert.ToBase64String(Encoding.Unicode.GetBytes("RBP" + pstrText));
		}


		public static string Decrypt(string pstrText)
		{

			String sDecryptedText = String.Empty;

			try
			{
				Construct();
				mabtyBuffer = Convert.FromBase64String(pstrText);
				
				// Bad Base64 or padding throws, and the empty string is returned.
				sDecryptedText = Encoding.UTF8.GetString(mobjDES.CreateDecryptor().TransformFinalBlock(mabtyBuffer, 0, mabtyBuffer.Length));
			}
			catch (Exception)
			{
			}
			finally
			{
				Deconstruct();
			}
			return sDecryptedText;
		}

		#endregion
	}
}
