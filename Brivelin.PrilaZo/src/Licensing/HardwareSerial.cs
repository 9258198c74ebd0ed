/*
 * Builds a machine-specific serial by reading processor, BIOS and baseboard properties through
 * WMIHelper, joining them into labelled text, hashing that text with MD5 and printing the digest
 * as uppercase hex groups. Value is the only entry point, and it caches the result in a static
 * field so the WMI queries run once per process.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Brivelin.PrilaZo.Licensing
{
	/// <summary>
	/// Hilfklasse zum Auslesen der Hardware-Details für eine Seriennummer.<br />
	/// Der Algorithmus nutzt Details der CPU, des Mainboards und des BIOS, um eine MD5-Prüfsumme dieser Hardware-Daten zu erstellen.
	/// </summary>
	public class HardwareSerial
	{
		#region Konstanten
		private const string WIN32_PROCESSOR = "Win32_Processor";
		private const string WIN32_BIOS = "Win32_BIOS";
		private const string WIN32_BASEBOARD = "Win32_BaseBoard";
		#endregion

		#region Variablen
		/// <summary>
		/// An empty string marks "not computed yet". Value checks this field before doing any WMI
		/// work.
		/// </summary>
		private static string hardwareSerial = string.Empty;
		#endregion

		#region Funktionen
		/// <summary>
		/// Die Hardware-basierende Seriennummer.
		/// </summary>
		/// <returns>Die <see cref="string"/>-Seriennummer des Rechners.</returns>
		public static string Value()
		{
			if (string.IsNullOrEmpty(hardwareSerial))
			{
				StringBuilder buffer = new StringBuilder();
				buffer.AppendFormat("CPU: {0}\n", GetCPUInfo());
				buffer.AppendFormat("BIOS: {0}\n", GetBIOSInfo());
				buffer.AppendFormat("Board: {0}\n", GetBaseBoardInfo());
				// The labels, their order and the "\n" separators are all part of the hashed text.
				// Changing this format changes every serial that was computed before.
				string hardwareInfo = buffer.ToString();
				Logging.Log(null, string.Format("Detected hardware:\n{0}", hardwareInfo), LoggingType.Debug);
				hardwareSerial = HashInfo(hardwareInfo);
				Logging.Log(null, string.Format("Determined hardware serial: {0}", hardwareSerial), LoggingType.Information);
			}

			return hardwareSerial;
		}
		
		private static string HashInfo(string hardwareInfo)
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			ASCIIEncoding encoder = new ASCIIEncoding();
			// Non-ASCII characters in WMI values are replaced with '?' by ASCIIEncoding before
			// hashing.
			return ByteArrayToString(md5.ComputeHash(encoder.GetBytes(hardwareInfo)));
		}
		
		private static string ByteArrayToString(byte[] md5Digest)
		{
			StringBuilder buffer = new StringBuilder();
			for (int i = 0; i < md5Digest.Length; i++)
			{
				int b = md5Digest[i];
				// Splits the byte into two hex digits. For example, 0xAF gives upper 10, which
				// becomes 'A', and lower 15, which becomes 'F'.
				int upper = ((b >> 4) & 0xf);
				int lower = (b & 0xf);
				if (upper > 9)
				{
					buffer.Append(((char)(upper - 10 + 'A')).ToString(System.Globalization.CultureInfo.InvariantCulture));
				} else {
					buffer.Append(upper.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
				if (lower > 9)
				{
					buffer.Append(((char)(lower - 10 + 'A')).ToString(System.Globalization.CultureInfo.InvariantCulture));
				} else {
					buffer.Append(lower.ToString(System.Globalization.CultureInfo.InvariantCulture));
				}
				// A dash follows every second byte except the last. The 16-byte MD5 digest
				// therefore prints as 8 groups of four hex digits with 7 dashes, 39 characters in
				// all.
				if (((i + 1) != md5Digest.Length) && (((i + 1) % 2) == 0)) buffer.Append("-");
			}
			
			return buffer.ToString();
		}

		private static string GetCPUInfo()
		{
			WMIHelper CPUInfo = new WMIHelper(WIN32_PROCESSOR);
			
			string ProcessorID = CPUInfo.GetProperty("UniqueId");
			// Properties are tried in order, and the first non-empty one wins. If all of them are
			// empty, the last lookup's null or empty value is returned, and it prints as nothing
			// after "CPU: ".
			if (!string.IsNullOrEmpty(ProcessorID)) return ProcessorID;
			
			ProcessorID = CPUInfo.GetProperty("ProcessorId");
			if (!string.IsNullOrEmpty(ProcessorID)) return ProcessorID;
			
			ProcessorID = CPUInfo.GetProperty("Name");
			if (!string.IsNullOrEmpty(ProcessorID)) return ProcessorID;
			
			ProcessorID = CPUInfo.GetProperty("Manufacturer");
			if (!string.IsNullOrEmpty(ProcessorID)) return ProcessorID;

			//Try for max speed instead
			ProcessorID = CPUInfo.GetProperty("MaxClockSpeed");
			if (!string.IsNullOrEmpty(ProcessorID)) return ProcessorID;
			
			return ProcessorID;
		}
		
		private static string GetBIOSInfo()
		{
			WMIHelper BIOSInfo = new WMIHelper(WIN32_BIOS);
			
			StringBuilder biosKey = new StringBuilder();
			// Null properties append nothing, and the values are joined without separators.
			// Different value splits can therefore produce the same text.
			biosKey.Append(BIOSInfo.GetProperty("Manufacturer"));
			biosKey.Append(BIOSInfo.GetProperty("SMBIOSBIOSVersion"));
			biosKey.Append(BIOSInfo.GetProperty("IdentificationCode"));
			biosKey.Append(BIOSInfo.GetProperty("SerialNumber"));
			biosKey.Append(BIOSInfo.GetProperty("ReleaseDate"));
			biosKey.Append(BIOSInfo.GetProperty("Version"));
			
			return biosKey.ToString();
		}
		
		private static string GetBaseBoardInfo()
		{
			WMIHelper BaseBoard = new WMIHelper(WIN32_BASEBOARD);
			
			StringBuilder boardKey = new StringBuilder();
			boardKey.Append(BaseBoard.GetProperty("Model"));
			boardKey.Append(BaseBoard.GetProperty("Manufacturer"));
			boardKey.Append(BaseBoard.GetProperty("Name"));
			boardKey.Append(BaseBoard.GetProperty("SerialNumber"));
			
			return boardKey.ToString();
		}
		#endregion
	}
}
