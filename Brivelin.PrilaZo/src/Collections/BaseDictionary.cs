using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.PrilaZo.Collections
{
	/// <summary>
	/// <inheritdoc cref="Dictionary{TKey, TValue}">
	/// <para>Konkretisierung des BaseDictionary-Typs (System.Collections)
	/// mit erhöhter Kompatibilität (z. B. Cloning).</para>
	/// </inheritdoc>
	/// </summary>
	[Serializable]
	public class BaseDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ICloneable, ISerializable
	{
		#region Konstanten
		private const int DICTIONARY_DATA_VERSION = 0;
		/// <summary>
		/// These format strings are part of the stored data. Renaming them, or the "dataVersion"
		/// and "count" names, makes data written earlier unreadable.
		/// </summary>
		private const string DICTIONARY_KEY_ENUM_NAME = "bdk{0}";
		private const string DICTIONARY_VALUE_ENUM_NAME = "bdv{0}";
		#endregion
		
		#region Variablen
		private int dataVersion;
		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue BaseDictionary-Instanz.
		/// </summary>
		public BaseDictionary() : base()
		{
			dataVersion = DICTIONARY_DATA_VERSION;
		}

		/// <summary>
		/// Erstellt eine neue BaseDictionary-Instanz.
		/// </summary>
		/// <param name="source">Die Quell-Instanz.</param>
		public BaseDictionary(BaseDictionary<TKey, TValue> source)
		{
			// The copy uses the default key comparer and shares the source's key and value
			// references.
			if (source == null) throw new BaseArgumentNullException("source");
			this.dataVersion = source.dataVersion;
			foreach (KeyValuePair<TKey, TValue> item in source)
			{
				Add(item.Key, item.Value);
			}
		}

		/// <summary>
		/// Deserialisierungs-Konstruktor.
		/// </summary>
		/// <param name="info">Die gespeicherten Serialisierungsdaten.</param>
		/// <param name="context">Der Serialisierungskontext.</param>
		protected BaseDictionary(SerializationInfo info, StreamingContext context)
		{
			try
			{
				this.dataVersion = info.GetInt32("dataVersion");
				int count = info.GetInt32("count");
				Type keyType = typeof(TKey);
				Type valueType = typeof(TValue);
				for (int i = 0; i < count; i++)
				{
					// Entries are read by index from 0 to count-1, matching the order in which
					// GetObjectData wrote them.
					this.Add((TKey)info.GetValue(string.Format(DICTIONARY_KEY_ENUM_NAME, i), keyType),
					         (TValue)info.GetValue(string.Format(DICTIONARY_VALUE_ENUM_NAME, i), valueType));
				}
			}
			catch (Exception ex)
			{
				// Any failure, such as a missing entry or a duplicate key, is logged. Entries
				// added before the failure stay, and the rest are dropped.
				Logging.Log(this, "Deserialization constructor.", ex, LoggingType.ExceptionCaught);
				Logging.LogSerilizationData(this, info, context);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gibt die Versionsnummer des internen Datenformats zurück.
		/// </summary>
		protected int DataVersion
		{
			get
			{
				return this.dataVersion;
			}
			set
			{
				// Only raises the version: setting 1 after 3 leaves it at 3.
				this.dataVersion = value > this.dataVersion ? value : this.dataVersion;
			}
		}
		#endregion

		#region Funktionen
		/// <summary>
		/// Gibt eine Kopie der aktuellen Instanz zurück.
		/// </summary>
		/// <returns>Die erzeugte Kopie.</returns>
		public virtual object Clone()
		{
			return new BaseDictionary<TKey, TValue>(this);
		}

		/// <summary>
		/// Liest die serialisierbaren Daten aus.
		/// </summary>
		/// <param name="info">Die zu füllenden Serialisierungsdaten.</param>
		/// <param name="context">Der Serialisierungskontext.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("dataVersion", this.dataVersion);
			// With two entries the data is dataVersion, count = 2, then bdk0, bdv0, bdk1, bdv1.
			info.AddValue("count", this.Count);
			int i = 0;
			foreach(KeyValuePair<TKey, TValue> item in this)
			{
				info.AddValue(string.Format(DICTIONARY_KEY_ENUM_NAME, i), item.Key);
				info.AddValue(string.Format(DICTIONARY_VALUE_ENUM_NAME, i), item.Value);
				i++;
			}
		}
		#endregion
	}
}
