using System;

namespace Brivelin.PrilaZo.Globalization
{
#region current version

	// DictionaryEntry:
	// - Contains everything needed about a single Dictionary entry 
    // 
    [Serializable]
    public sealed class DictionaryEntry
                 : IComparable, System.Collections.IComparer
    {

        #region public members

		private System.Guid m_entryGuid = System.Guid.NewGuid();
		private string m_entryValue = "";
		private int m_entryCultureLCID = System.Globalization.CultureInfo.CurrentCulture.LCID;

        public DictionaryEntry()
        {
        }

        public DictionaryEntry(DictionaryEntry sourceEntry)
        {
			if (sourceEntry == null)
                throw new BaseArgumentNullException("sourceEntry");
			m_entryGuid = sourceEntry.m_entryGuid;
			m_entryValue = sourceEntry.m_entryValue;
			m_entryCultureLCID = sourceEntry.m_entryCultureLCID;
        }

        public DictionaryEntry(System.Guid newEntryGuid, string newEntryValue,
							   int newEntryCultureLCID)
        {
			m_entryGuid = newEntryGuid;
			m_entryValue = newEntryValue;
			m_entryCultureLCID = newEntryCultureLCID;
        }

		public System.Guid EntryGuid
		{
			get { return m_entryGuid; }
			set { m_entryGuid = value; }
		}

		public string EntryValue
		{
			get { return m_entryValue; }
			set {
				if (value == null)
		            throw new BaseArgumentNullException("value");
				m_entryValue = value;
			}
		}

		public int EntryCultureLCID
		{
			get { return m_entryCultureLCID; }
			set { m_entryCultureLCID = value; }
		}

		// IComparable.CompareTo:
		// - sort by m_entryGuid, sub-sort by m_entryCultureLCID
		// - parameter: must be a DictionaryEntry object
		//
		public int CompareTo(Object obj)
		{
			if (obj == null)
				throw new BaseArgumentNullException("obj");
			if (!(obj is DictionaryEntry))
                throw new BaseArgumentException("obj is not a DictionaryEntry!");
			DictionaryEntry de = (DictionaryEntry)obj;
			int compRes = m_entryGuid.CompareTo(de.m_entryGuid);
			if (compRes != 0)
				return compRes;
			if (m_entryCultureLCID < de.m_entryCultureLCID)
				return -1;
			if (m_entryCultureLCID > de.m_entryCultureLCID)
				return 1;
			return 0;
		}

		// IComparer.Compare:
		// - sort by m_entryGuid, sub-sort by m_entryCultureLCID
		// - parameters: x must be a DictionaryEntry object
		//
		public int Compare(Object x, Object y)
		{
			if (x == null)
				throw new BaseArgumentNullException("x");
			if (!(x is DictionaryEntry))
                throw new BaseArgumentException("x is not a DictionaryEntry!");
            return (x as DictionaryEntry).CompareTo(y);
		}
        #endregion
    }

    // DictionaryEntryList:
    // - A List of DictionaryEntry objects.
    // 
    public class DictionaryEntryList
                 : System.Collections.Generic.List<DictionaryEntry>
    {
        public DictionaryEntryList()
        {
        }
    }

    // DictionaryGuidEntryListMap:
    // - A sorted associative mapping whose keys are Guid's and
    //   whose values are DictionaryEntryList's
    // 
    public class DictionaryGuidEntryListMap
                 : System.Collections.Generic.SortedDictionary<System.Guid,
                                                               DictionaryEntryList>
    {
        public DictionaryGuidEntryListMap() : base()
        {
        }
    }
#endregion

    // Dictionary:
    // - A very high-performance dictionary for fast lookups of data that
    //   rarely changes
    // 
    [Serializable]
    public sealed class Dictionary
    {
        #region private members

		// The dictionary itself:
        static readonly DictionaryGuidEntryListMap m_dictionary
						                         = new DictionaryGuidEntryListMap();

		// Dictionary LCID:
		static int m_dictionaryLCID = System.Globalization.CultureInfo.CurrentCulture.LCID;

		static readonly System.Threading.Mutex m_mutex =
									   new System.Threading.Mutex(false, "Ahhs&%rdRRd)(");
		#endregion

        #region public members

        private Dictionary()
        {
        }

		public static int CurrentCultureLCID
		{
			get { return Dictionary.m_dictionaryLCID; }
			set { Dictionary.m_dictionaryLCID = value; }
		}

		// The following methods operate without regard to the particular locale
		// of the entry passed to them.

		public static void AddEntry(DictionaryEntry newEntry)
		{
			if (newEntry == null)
				throw new BaseArgumentNullException("newEntry");

			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return;
				}

				if (m_dictionary.Count == 0) {
					// allocate a new entryList for this entry
					DictionaryEntryList entryList = new DictionaryEntryList();
					entryList.Add(newEntry);
					m_dictionary.Add(newEntry.EntryGuid, entryList);
					return;
				}

				DictionaryEntryList foundEntryList;
				bool foundEntryListInMap
						   = m_dictionary.TryGetValue(newEntry.EntryGuid, out foundEntryList);
				if (foundEntryListInMap) {
					// try to match entries in the listEditor within the LCID
					// make the replacement
					if (foundEntryList == null) {
						foundEntryList = new DictionaryEntryList();
						foundEntryList.Add(newEntry);
						m_dictionary.Add(newEntry.EntryGuid, foundEntryList);
						return;
					}

					DictionaryEntry mutableEntry = null;
					foreach (DictionaryEntry listEntry in foundEntryList) {
						if (listEntry == null)
							continue;
						if (listEntry.EntryGuid.CompareTo(newEntry.EntryGuid) == 0
									    && listEntry.EntryCultureLCID
									                     == (int)newEntry.EntryCultureLCID) {
							mutableEntry = listEntry;
							break;
						}
					}

					if (mutableEntry != null) {
						mutableEntry.EntryValue = newEntry.EntryValue;
						return;
					}

					foundEntryList.Add(newEntry);
					return;
				}

				// entry not found in Dictionary, so add it
				// allocate a new entryList for this entry
				foundEntryList = new DictionaryEntryList();
				foundEntryList.Add(newEntry);

				// add this entryList to the dictionary
				m_dictionary.Add(newEntry.EntryGuid, foundEntryList);
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		public static void AddEntry(System.Guid entryGuid, string entryValue,
										  int entryCultureLCID)
		{
			DictionaryEntry newEntry = new DictionaryEntry(entryGuid, entryValue,
														   entryCultureLCID);

			Dictionary.AddEntry(newEntry);
		}

		public static void AddEntry(System.Guid entryGuid, string entryValue)
		{
			DictionaryEntry newEntry = new DictionaryEntry(entryGuid, entryValue,
														   Dictionary.m_dictionaryLCID);

			Dictionary.AddEntry(newEntry);
		}

		public static void ReplaceEntry(DictionaryEntry newEntry)
		{
			if (newEntry == null)
				throw new BaseArgumentNullException("newEntry");

			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return;
				}

				// don't bother if the dictionary is empty
				if (m_dictionary.Count == 0)
					return;

				DictionaryEntryList foundEntryList;
				bool entryListFound =
				    m_dictionary.TryGetValue(newEntry.EntryGuid, out foundEntryList);

				if (entryListFound && foundEntryList != null) {
					// try to match entries in the listEditor within the LCID
					// make the replacement
					DictionaryEntry mutableEntry = null;
					foreach (DictionaryEntry listEntry in foundEntryList) {
						if (listEntry == null)
							continue;
						if (listEntry.EntryGuid.CompareTo(newEntry.EntryGuid) == 0
									    && listEntry.EntryCultureLCID
									                     == (int)newEntry.EntryCultureLCID)
						{
							mutableEntry = listEntry;
							break;
						}
					}
					if (mutableEntry != null) {
						mutableEntry.EntryValue = newEntry.EntryValue;
					}
				}
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		public static void ReplaceEntry(System.Guid entryGuid, string entryValue,
											   int entryCultureLCID)
		{
			DictionaryEntry newEntry = new DictionaryEntry(entryGuid, entryValue,
														   entryCultureLCID);

			Dictionary.ReplaceEntry(newEntry);
		}

		public static void ReplaceEntry(System.Guid entryGuid, string entryValue)
		{
			DictionaryEntry newEntry = new DictionaryEntry(entryGuid, entryValue,
														   Dictionary.m_dictionaryLCID);

			Dictionary.ReplaceEntry(newEntry);
		}

		public static void RemoveEntry(DictionaryEntry removeEntry)
		{
			if (removeEntry == null)
				throw new BaseArgumentNullException("removeEntry");

			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return;
				}

				DictionaryEntryList foundEntryList;
				bool entryListFound =
				    m_dictionary.TryGetValue(removeEntry.EntryGuid, out foundEntryList);

				if (entryListFound && foundEntryList != null) {
					// try to match entries in the listEditor within the LCID
					// remove the found entry
					DictionaryEntry foundEntry = null;
					foreach (DictionaryEntry listEntry in foundEntryList) {
						if (listEntry == null)
							continue;
						if (listEntry.EntryGuid == removeEntry.EntryGuid
								&& listEntry.EntryCultureLCID
									== removeEntry.EntryCultureLCID)
						{
							foundEntry = listEntry;
							break;
						}
					}
					// remove the entry from the entry list, and remove the
					// entryList from the dictionary if the entryList is empty
					if (foundEntry != null) {
						foundEntryList.Remove(foundEntry);
						if (foundEntryList.Count == 0) {
							// remove this key and value pair from the dictionary
							m_dictionary.Remove(foundEntry.EntryGuid);
						}
					}
				}
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		public static void RemoveEntry(System.Guid entryGuid, int entryCultureLCID)
		{
			DictionaryEntry removeEntry = new DictionaryEntry(entryGuid, "",
														      entryCultureLCID);

			Dictionary.RemoveEntry(removeEntry);
		}

		public static void RemoveEntry(System.Guid entryGuid)
		{
			DictionaryEntry removeEntry = new DictionaryEntry(entryGuid, "",
														      Dictionary.m_dictionaryLCID);

			Dictionary.RemoveEntry(removeEntry);
		}

		public static void RemoveEntries(System.Guid entryGuid)
		{
			try {
				// Called from finalizers: without exitContext, which throws on Mono's finalizer thread.
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, false))
				{
					return;
				}

				m_dictionary.Remove(entryGuid);
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		// Remove all entries in this LCID, from all Guids
		//
		public static void RemoveEntries(int entryCultureLCID)
		{
			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return;
				}

				System.Collections.Generic.SortedDictionary<System.Guid,
							DictionaryEntryList>.KeyCollection allKeys
								= m_dictionary.Keys;
				if (allKeys == null)
					return;

				System.Collections.Generic.List<System.Guid> allKeysList
							= new System.Collections.Generic.List<System.Guid>();
				foreach (System.Guid key in allKeys) {
					// add this key's guid to the keys list
					allKeysList.Add(key);
				}

				DictionaryEntryList foundEntryList;
				for (int i = (allKeysList.Count - 1); i >= 0; i--) {
					System.Guid entryGuid = allKeysList[i];
					bool entryListFound =
					    m_dictionary.TryGetValue(entryGuid, out foundEntryList);

					if (entryListFound && foundEntryList != null) {

						// Remove all entries in this DictionaryEntryList
						// whose LCID matches entryCultureLCID
						//
						for (int j = (foundEntryList.Count - 1); j >= 0; j--) {
							if (foundEntryList[j].EntryCultureLCID == entryCultureLCID)
								foundEntryList.RemoveAt(j);
						}

						// if this entryList is now empty, remove it from the dictionary

						if (foundEntryList.Count == 0) {
							// remove this key and value entry from the dictionary
							m_dictionary.Remove(entryGuid);
						}
					}
				}
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		// GetEntry: get a dictionary entry with the given LCID
		//
		public static string GetEntry(System.Guid entryGuid, int entryCultureLCID)
		{
			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return null;
				}

				DictionaryEntryList foundEntryList;
				bool entryListFound = m_dictionary.TryGetValue(entryGuid, out foundEntryList);
				if (entryListFound && foundEntryList != null) {
					DictionaryEntry entry = null;
					foreach (DictionaryEntry e in foundEntryList) {
						if (e == null)
							continue;
						System.Guid eg = e.EntryGuid;
						if (eg.CompareTo(entryGuid) == 0
								&& e.EntryCultureLCID == entryCultureLCID) {
							entry = e;
							break;
						}
					}

					if (entry != null) {
						return entry.EntryValue;
					}

					// if we could not find the desired LCID, resort to searching for
					// the invariant culture
					foreach (DictionaryEntry e in foundEntryList) {
						if (e == null)
							continue;
						if (e.EntryGuid.CompareTo(entryGuid) == 0
									    && e.EntryCultureLCID == 127) {
							// Invariant Culture LCID = 127
							return e.EntryValue;
						}
					}
				}
				return "";
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		// Execute GetEntry with the current dictionary LCID
		//
		public static string GetEntry(System.Guid entryGuid)
		{
			return Dictionary.GetEntry(entryGuid, Dictionary.m_dictionaryLCID);
		}

		// SetEntry simply calls AddEntry
		//
		public static void SetEntry(System.Guid entryGuid, string entryValue,
											  int entryCultureLCID)
		{
			Dictionary.AddEntry(entryGuid, entryValue, entryCultureLCID);
		}

		public static void SetEntry(System.Guid entryGuid, string entryValue)
		{
			Dictionary.AddEntry(entryGuid, entryValue, Dictionary.m_dictionaryLCID);
		}

		// This method fetches all entries that use the given entryGuid parameter
		//
		public static DictionaryEntryList GetEntries(System.Guid entryGuid)
		{
			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true)) {
					return null;
				}

				DictionaryEntryList targetList;
				bool entryListFound
					 = m_dictionary.TryGetValue(entryGuid, out targetList);

				if (entryListFound) {
					if (targetList != null) {
						DictionaryEntryList copyList = new DictionaryEntryList();
						copyList.AddRange(targetList);
						return copyList;
					}
					return new DictionaryEntryList();
				}

				// In this case, there are no translated values for the given Guid
				// Return if no other return code triggered
				return new DictionaryEntryList();
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		// This method fetches all entries with the given LCID, from all Guids
		//
		public static DictionaryEntryList GetEntries(int entryCultureLCID)
		{
			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true)) {
					return null;
				}

				DictionaryEntryList retEntryList = new DictionaryEntryList();

				System.Collections.Generic.SortedDictionary<System.Guid,
								DictionaryEntryList>.ValueCollection allEntryLists
							= m_dictionary.Values;
				if (allEntryLists == null)
					return retEntryList;

				foreach (DictionaryEntryList foundEntryList in allEntryLists) {
					if (foundEntryList != null) {
						foreach (DictionaryEntry entry in foundEntryList) {
							if (entry.EntryCultureLCID == entryCultureLCID) {
								retEntryList.Add(entry);
							}
						}
					}
				}

				// Return if no other return code triggered
				return retEntryList;
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}

		// This method splits a DictionaryEntryList into separate lists, one
		// per unique LCID
		//
		public static DictionaryEntryList[] SplitListByLocale(
												DictionaryEntryList sourceList)
		{
			if (sourceList == null)
				throw new BaseArgumentNullException("sourceList");

			try {
				if (!m_mutex.WaitOne(System.Threading.Timeout.Infinite, true))
				{
					return null;
				}

				if (sourceList.Count == 0) {
					return null;
				}

				int entryIndex;

				// get a count of distinct LCIDs in all the entries

				int[] distinctLCIDs = new int[sourceList.Count];
				int nDistinct = 0;

				foreach (DictionaryEntry entry in sourceList) {
					if (entry == null)
						continue;
					bool foundLCID = false;
					for (int i = 0; i < nDistinct; ++i) {
						if (distinctLCIDs[i] == entry.EntryCultureLCID) {
							foundLCID = true;
							break;
						}
					}

					if (!foundLCID) {
						distinctLCIDs[nDistinct] = entry.EntryCultureLCID;
						++nDistinct;
					}
				}

				DictionaryEntryList[] entryListsByLCID
							= new DictionaryEntryList[nDistinct];

				// separate the entries in the sourceList into arrays, with one
				// array per unique LCID

				foreach (DictionaryEntry entry in sourceList) {
					if (entry == null)
						continue;
					for (entryIndex = 0;
							entryIndex < nDistinct;
							entryIndex++)
					{
						// match locales, then add the entry to this list
						if (distinctLCIDs[entryIndex] == entry.EntryCultureLCID) {
							if (entryListsByLCID[entryIndex] == null)
							{
								entryListsByLCID[entryIndex]
										= new DictionaryEntryList();
							}
							entryListsByLCID[entryIndex].Add(entry);
							break;
						}
					}
				}

				return entryListsByLCID;
			}
			finally {
				m_mutex.ReleaseMutex();
			}
		}
        #endregion
    }
}
