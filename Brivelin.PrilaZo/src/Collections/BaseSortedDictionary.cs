using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brivelin.PrilaZo.Collections
{
	/// <summary>
	/// <inheritdoc cref="SortedDictionary{TKey, TValue}">
	/// <para>Konkretisierung des BaseSortedDictionary-Typs (System.Collections)
	/// mit erhöhter Kompatibilität (z. B. Cloning).</para>
	/// </inheritdoc>
	/// </summary>
	[Serializable]
	public class BaseSortedDictionary<TKey, TValue> : SortedDictionary<TKey, TValue>, ICloneable, ISerializable
    {
		#region Konstanten
		private const int DICTIONARY_DATA_VERSION = 0;
		/// <summary>
		/// These prefixes differ from BaseDictionary's "bdk" and "bdv", so the two types cannot
		/// read each other's data. Renaming them breaks reading stored data.
		/// </summary>
		private const string DICTIONARY_KEY_ENUM_NAME = "bsdk{0}";
		private const string DICTIONARY_VALUE_ENUM_NAME = "bsdv{0}";
		#endregion
		
		#region Variablen
		private int dataVersion;
		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// Erstellt eine neue BaseSortedDictionary-Instanz.
		/// </summary>
		public BaseSortedDictionary() : base()
		{
			dataVersion = DICTIONARY_DATA_VERSION;
		}

		/// <summary>
		/// Erstellt eine neue BaseSortedDictionary-Instanz.
		/// </summary>
		/// <param name="source">Die Quell-Instanz.</param>
		public BaseSortedDictionary(BaseSortedDictionary<TKey, TValue> source)
		{
			// The copy uses the default key comparer, not the source's, and shares the source's
			// key and value references.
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
		protected BaseSortedDictionary(SerializationInfo info, StreamingContext context)
		{
			try
			{
				this.dataVersion = info.GetInt32("dataVersion");
				int count = info.GetInt32("count");
				Type keyType = typeof(TKey);
				Type valueType = typeof(TValue);
				for (int i = 0; i < count; i++)
				{
					// Entries are read by index from 0 to count-1. The sorted dictionary orders
					// them itself as they are added.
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
			return new BaseSortedDictionary<TKey, TValue>(this);
		}

		/// <summary>
		/// Liest die serialisierbaren Daten aus.
		/// </summary>
		/// <param name="info">Die zu füllenden Serialisierungsdaten.</param>
		/// <param name="context">Der Serialisierungskontext.</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("dataVersion", this.dataVersion);
			info.AddValue("count", this.Count);
			int i = 0;
			// Enumeration is in key order, so index 0 holds the smallest key. With two entries the
			// data is dataVersion, count = 2, bsdk0, bsdv0, bsdk1, bsdv1.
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
