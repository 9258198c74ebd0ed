using System.IO;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Provides methods for encryption and decryption, typically for Document files.
	/// </summary>
	public interface IFileEncryptionHandler
	{
		/// <summary>
		/// Encrypt the input file and save it to the output filename.
		/// </summary>
		/// <param name="inputFile">A valid temporary file maybe create via IO.GetTemporaryFile</param>
		/// <param name="outputFile">A valid filename where the user wants the file saved.</param>
		/// <returns>False if an exception is encountered.</returns>
		bool Encrypt(string inputFile,string outputFile);

		/// <summary>
		/// Decrypt the input file and save it to the output filename.
		/// </summary>
		/// <param name="inputFile">A valid file maybe create via the IO.GetTemporaryFile method.</param>
		/// <param name="outputFile">A valid filename where the user wants the file saved.</param>
		/// <returns>False if an exception is encountered.</returns>
		bool Decrypt(string inputFile,string outputFile);
		
		/// <summary>
		/// Creates a stream usually with a CryptoStream and FileStream
		/// </summary>
		/// <param name="filename"></param>
		/// <returns>The output stream for encrypting a file.</returns>
		Stream CreateEncryptorStream(string filename);

		/// <summary>
		/// Creates a stream usually with a CryptoStream and FileStream
		/// </summary>
		/// <param name="filename"></param>
		/// <returns>The decrypting input stream.</returns>
		Stream CreateDecryptorStream(string filename);
	}
}
