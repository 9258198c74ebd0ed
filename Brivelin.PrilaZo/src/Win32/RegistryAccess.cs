/*
 * Reads and writes named values under the current user's application key, opening the key for each
 * call and closing it right after. Reads give the caller's default when the key or value is
 * missing, and writes create the key when needed.
 */
using System;
using Microsoft.Win32;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.PrilaZo.Win32
{
	/// <summary>
	/// Values of the application kept in the current user's registry key
	/// (HKEY_CURRENT_USER\Software\Brivelin).
	/// </summary>
	public static class RegistryAccess
	{
		/// <summary>
		/// The path is relative to HKEY_CURRENT_USER.
		/// </summary>
		private const string ApplicationKey = @"Software\" + CyConfig.DefaultSubPath;

		public static string GetStringRegistryValue(string name, string defaultValue)
		{
			object value = GetValue(name);
			return value != null ? value.ToString() : defaultValue;
		}

		public static void SetStringRegistryValue(string name, string value)
		{
			SetValue(name, value, RegistryValueKind.String);
		}

		public static int GetIntRegistryValue(string name, int defaultValue)
		{
			object value = GetValue(name);
			// A value of another kind, such as the string "5", is not an int and gives the
			// default.
			return value is int ? (int)value : defaultValue;
		}

		public static void SetIntRegistryValue(string name, int value)
		{
			SetValue(name, value, RegistryValueKind.DWord);
		}

		/// <summary>
		/// Removes the named value; a missing value is no error.
		/// </summary>
		public static void RemoveRegistryKey(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ApplicationKey, true))
			{
				if (key != null)
				{
					key.DeleteValue(name, false);
				}
			}
		}

		private static object GetValue(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ApplicationKey, false))
			{
				// The key is opened read-only, so reading needs no write access.
				return key != null ? key.GetValue(name) : null;
			}
		}

		private static void SetValue(string name, object value, RegistryValueKind kind)
		{
			// CreateSubKey opens the key for writing if it exists and creates it otherwise.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ApplicationKey))
			{
				key.SetValue(name, value, kind);
			}
		}
	}
}
