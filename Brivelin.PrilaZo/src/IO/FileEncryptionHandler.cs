using System;
using System.IO;
using System.Security;
using System.Security.Cryptography;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Abstract base class for implementing file encryption methods
	/// </summary>
	public abstract class FileEncryptionHandler : IFileEncryptionHandler
	{
		/// <summary>
		///	Creates a crypto stream for encrypted writing 
		/// </summary>
		/// <param name="filename">filename of stream to be encrypted when written</param>
		/// <returns>crypto stream</returns>
		public Stream CreateEncryptorStream(string filename)
		{
			try 
			{
				FileStream fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None);
				CryptoStream cryptoStream = new CryptoStream(fileStream, encryptor, CryptoStreamMode.Write);
				return cryptoStream;
			}
			catch (SecurityException se)
			{
				Logging.Log(this, "CreateEncryptorStream", se.ToString(), LoggingType.ExceptionCaught);
			}
			return null;
		}

		
		/// <summary>
		///	Creates a crypto stream for decryption
		///	</summary>
		///	<param name="filename">filename of stream to be decrypted</param>
		/// <returns>crypto stream for decrypted reading</returns>
		public Stream CreateDecryptorStream(string filename)
		{
			try 
			{
				FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				CryptoStream cryptoStream = new CryptoStream(fileStream, decryptor, CryptoStreamMode.Read);
				return cryptoStream;
			}
			catch (SecurityException se)
			{
				Logging.Log(this, "CreateDecryptorStream", se.ToString(), LoggingType.ExceptionCaught);
			}
			return null;
		}

		
		/// <summary>
		/// Encrypts a file with the given file encryption method
		/// </summary>
		/// <param name="inputFile">filename of source file</param>
		/// <param name="outputFile">filename of output file (may not be the same as inputFile)</param>
		/// <returns>true if no errors</returns>
		public bool Encrypt(string inputFile, string outputFile)
		{
			try 
			{
				using (FileStream inputFileStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
				using (FileStream outputFileStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
				{

				CryptoStream cryptoStream = new CryptoStream(outputFileStream, encryptor, CryptoStreamMode.Write);

				int bufferSize = 4096;
				byte[] buffer = new byte[bufferSize];
				int bytesRead = 0;

				do
				{
					bytesRead = inputFileStream.Read(buffer, 0, bufferSize);
					cryptoStream.Write(buffer, 0, bytesRead);
				}
				while (bytesRead != 0);

				cryptoStream.Close();
				inputFileStream.Close();

				return true;
				}
			}
			catch (Exception ex) 
			{
				Logging.Log(this, "Encrypt", ex.ToString(), LoggingType.ExceptionCaught);
			}
			return false;
		}


		/// <summary>
		///	Decrypts a file with the given file encryption method
		///	</summary>
		///	<param name="inputFile">filename of source file</param>
		/// <param name="outputFile">filename of output file (may not be the same as inputFile)</param>
		/// <returns>true if no errors</returns>
		public bool Decrypt(string inputFile, string outputFile)
		{
			try 
			{
				using (FileStream inputFileStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read))
				using (FileStream outputFileStream = new FileStream(outputFile, FileMode.Create, FileAccess.Write))
				{

				CryptoStream cryptoStream = new CryptoStream(outputFileStream, decryptor, CryptoStreamMode.Write);

				int bufferSize = 4096;
				byte[] buffer = new byte[bufferSize];
				int bytesRead = 0;

				do
				{
					bytesRead = inputFileStream.Read(buffer, 0, bufferSize);
					cryptoStream.Write(buffer, 0, bytesRead);
				}
				while (bytesRead != 0);

				cryptoStream.Close();
				inputFileStream.Close();
				
				return true;
				}
			}
			catch (Exception ex) 
			{
				Logging.Log(this, "Decrypt", ex.ToString(), LoggingType.ExceptionCaught);
			}
			return false;
		}

		/// <summary>
		/// key data (base64-encoded in XML-file)
		/// </summary>
		protected string key = String.Empty;

		/// <summary>
		/// initialization vector (base64-encoded in XML-file)
		/// </summary>
		protected string iv = String.Empty;

		protected SymmetricAlgorithm algorithm;	///< algorithm used for encoding/decoding
		protected ICryptoTransform encryptor;		///< encoder 
		protected ICryptoTransform decryptor;		///< decoder
	}


	/// <summary>
	/// Rijndael algorithm
	/// </summary>
	public class RijndaelEncryptionHandler : FileEncryptionHandler
	{
		/// <summary>
		/// Constructur. Sets the algorithm used.
		/// </summary>
		public RijndaelEncryptionHandler()
		{
			algorithm        = Rijndael.Create();
			algorithm.Padding = PaddingMode.PKCS7;
			algorithm.Mode = CipherMode.CBC;
			algorithm.GenerateKey();
			algorithm.GenerateIV();
			encryptor = algorithm.CreateEncryptor();
			decryptor = algorithm.CreateDecryptor();
		}
	}


	/// <summary>
	/// Triple DES algorithm
	/// </summary>
	public class TripleDESEncryptionHandler : FileEncryptionHandler
	{
		/// <summary>
		/// Constructur. Sets the algorithm used.
		/// </summary>
		public TripleDESEncryptionHandler()
		{
			algorithm        = TripleDES.Create();
			algorithm.GenerateKey();
			algorithm.GenerateIV();
			encryptor = algorithm.CreateEncryptor();
			decryptor = algorithm.CreateDecryptor();
		}
	}


	/// <summary>
	/// DES algorithm
	/// </summary>
	public class DESEncryptionHandler : FileEncryptionHandler
	{
		/// <summary>
		/// Constructur. Sets the algorithm used.
		/// </summary>
		public DESEncryptionHandler()
		{
			algorithm = DES.Create();
			algorithm.Padding = PaddingMode.PKCS7;
			algorithm.Mode = CipherMode.CBC;
			algorithm.GenerateKey();
			algorithm.GenerateIV();
			encryptor = algorithm.CreateEncryptor();
			decryptor = algorithm.CreateDecryptor();
		}
	}


	/// <summary>
	/// Rc2 algorithm
	/// </summary>
	public class RC2EncryptionHandler : FileEncryptionHandler
	{
		/// <summary>
		/// Constructur. Sets the algorithm used.
		/// </summary>
		public RC2EncryptionHandler()
		{
			algorithm        = RC2.Create();
			algorithm.Padding = PaddingMode.PKCS7;
			algorithm.Mode = CipherMode.CBC;
			algorithm.GenerateKey();
			algorithm.GenerateIV();
			encryptor = algorithm.CreateEncryptor();
			decryptor = algorithm.CreateDecryptor();
		}
	}
}
