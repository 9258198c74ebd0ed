using System;
using System.Security.Cryptography;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// The obviously mis-named CryptoHelper is used to encrypt/decrypt simple
	/// strings, typically for encrypting HTTP password strings.
	/// </summary>
	public class CryptoHelper
	{
		// Key: placeholder, must be 8 bytes
		static byte[] m_key = Encoding.UTF8.GetBytes("CHANGEME");

		// IV: Doesn't much matter what these 8 bytes are - 
		//     but you have to use the same ones for encryption and decryption
		// Futher, these must be distinct from the key bytes
		// 
		static byte[] m_IV = {0x02,0x3F,0x09,0x24,0xEB,0xAE,0x4E,0x0C};
		
		// Encrypt a string
		//
		public static string EncryptString(string input)
		{
			try
			{
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
			
				ICryptoTransform transform = 
					provider.CreateEncryptor(m_key, m_IV);

				byte[] inputBytes = Encoding.UTF8.GetBytes(input);
			
				byte[] cryptedBytes =  
					transform.TransformFinalBlock(inputBytes, 0, 
								inputBytes.Length);

				return Convert.ToBase64String(cryptedBytes);
			}
			catch (Exception e) {
				Logging.Log(null, "CryptoHelper.EncryptString", e.Message, 
							LoggingType.ExceptionCaught);
			}
			return string.Empty;
		}

		// Decrypt a string
		//
		public static string DecryptString(string input)
		{
			try {
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();

				ICryptoTransform transform = 
					provider.CreateDecryptor(m_key, m_IV);

				byte[] inputBytes = Convert.FromBase64String(input);
				byte[] outputBytes = transform.TransformFinalBlock(inputBytes, 0, 
										inputBytes.Length); 
					
				return Encoding.UTF8.GetString(outputBytes);
			}
			catch (Exception e) {
				Logging.Log(null, "CryptoHelper.DecryptString", e.Message, 
							LoggingType.ExceptionCaught);
			}
			return string.Empty;
		}
	}
}
