using System;
using System.Resources;
using System.Globalization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Globalization;

namespace Brivelin.CyVisu
{
	/// <summary>
	/// Reads localized string resources of this assembly
	/// </summary>
	public sealed class ResourceHelper : Brivelin.PrilaZo.Globalization.IResourceReader
	{
		/// <summary>
		/// The instance of this resource reader
		/// </summary>
		public static readonly ResourceHelper Instance = new ResourceHelper();

		
		/// <summary>
		/// Do not allow external instantiations
		/// </summary>
		private ResourceHelper()
		{
			// Keys are looked up as the name plus "_" plus an upper-case two-letter language code,
			// e.g. "Title_DE" under a German culture.
			myResManager = new ResourceManager("Brivelin.CyVisu.Resources.Strings", typeof(ResourceHelper).Assembly);
			// The culture is read once, when Instance is created. Later culture changes take
			// effect only through LanguagePostfix.
			myLanguagePostfix = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpper();
		}

		/// <summary>
		/// The Resource Manager
		/// </summary>
		private readonly ResourceManager myResManager;

		/// <summary>
		/// The current language postfix
		/// </summary>
		private string myLanguagePostfix;

		/// <summary>
		/// The default language postfix
		/// </summary>
		private readonly string myDefaultLanguagePostfix = "EN";

		/// <summary>
		/// Reads a string resource
		/// </summary>
		public string ReadString(string name)
		{
			string returnValue;

			// Is the string found using the current language?
			returnValue = myResManager.GetString(name + "_" + myLanguagePostfix);
			// An empty resource value counts as missing and falls through to the next lookup.
			if (!String.IsNullOrEmpty(returnValue)) return returnValue;

			// Is the string found using the default language (EN)?
			if (myLanguagePostfix != myDefaultLanguagePostfix)
			{
				returnValue = myResManager.GetString(name + "_" + myDefaultLanguagePostfix);
				if (!String.IsNullOrEmpty(returnValue)) return returnValue;
			}

			// Is the locale-independent string found?
			returnValue = myResManager.GetString(name);
			if (!String.IsNullOrEmpty(returnValue)) return returnValue;

			/* We could not locate the string so we have to produce an error */
			Logging.Log(this, "ReadString", "Fatal error: Could not locate string resource " + name, LoggingType.Error);
			// Callers get an empty string, never null, when no variant of the key exists. The miss
			// is only logged.
			return string.Empty;
		}
		
		/// <summary>
		/// Reads a Guid
		/// </summary>
		public System.Guid ReadGuid(string name)
		{
			return Guid.Empty;
		}

		/// <summary>
		/// Reads a bitmap
		/// </summary>
		public System.Drawing.Bitmap ReadBitmap(string name)
		{
			return null;
		}

		/// <summary>
		/// Gets or sets the current language postfix
		/// </summary>
		public string LanguagePostfix
		{
			get
			{
				return myLanguagePostfix;
			}
			set
			{
				// Stored upper-case so it matches the suffix form built in the constructor.
				myLanguagePostfix = value.ToUpper();
			}
		}

		/// <summary>
		/// Gets the default language postfix
		/// </summary>
		public string DefaultLanguagePostfix
		{
			get
			{
				return myDefaultLanguagePostfix;
			}
		}

		/// <summary>
		/// Reads a string
		/// </summary>
		public static string GetString(string name)
		{
			return Instance.ReadString(name);
		}
	}



}
