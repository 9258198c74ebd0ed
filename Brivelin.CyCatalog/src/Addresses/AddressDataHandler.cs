/*
 * Loads the catalog's lookup tables (categories, main categories, occupations, occupation groups
 * and federal states) from XML files under GlobalConfig.DatabasePath into dictionaries keyed by
 * ID, then reads, filters and writes address entries in Addresses.xml. Stored entries hold IDs
 * joined by ';'. GetTexts turns those IDs into display texts when reading, and GetIDString turns
 * texts back into IDs when writing, so both directions depend on the dictionaries the constructor
 * fills. ReadEntry and GetXmlNodeFromData are the reading and writing halves of one entry layout,
 * shared by the read, search and save methods. Adding a category or occupation group changes the
 * in-memory dictionary and appends an element to the matching XML file right away.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using System.IO;


namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Handles AddressData to receive entries from the Addresses.xml database or entering new contacts to the Addresses.xml.
    /// </summary>
    public class AddressDataHandler
    {
        /// <summary>
        /// Fills the lookup dictionaries once. If GlobalConfig.DatabasePath is null, every
        /// dictionary stays empty and m_AddressFile stays null, so the read methods return empty
        /// lists.
        /// </summary>
        public AddressDataHandler()
        {

            if (GlobalConfig.DatabasePath != null)
            {
                // The address file's path is fixed relative to the database folder. It is stored
                // so every later read and save uses the same file.
                m_AddressFile = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Addresses.xml");
                // Occupations and both category tables must be loaded before GetOccupationGroups,
                // because that method resolves the groups' ID lists through m_Professions,
                // m_Catgories and m_MainCategories.
                m_Catgories = GetCategories(false);
                m_MainCategories = GetCategories(true);
                m_Professions = GetOccupations();
                // Fills m_OccupationGroups in place instead of returning a dictionary.
                GetOccupationGroups();
                // Federal states load last. Only ReadEntry and WriteBusinessSegments use them, not
                // the group loading above.
                m_FederalStates = GetFederalStates();
            }
        }

        /// <summary>
        /// Builds one BusinessSegmentInfo per OccupationGroup element, keyed by its ID attribute.
        /// The Names, Categories and MainCategories attributes are ';'-separated ID lists, and each
        /// is translated to texts through the matching dictionary.
        /// </summary>
        private void GetOccupationGroups()
        {
            string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");
            if (!string.IsNullOrEmpty(path))
            {
                if (File.Exists(path))
                {
                    XPathDocument doc = new XPathDocument(path);
                    XPathNavigator nav = doc.CreateNavigator();
                    // Occupation groups sit directly under the Professions root. The separate
                    // occupation list sits under Professions/Occupations and is read by
                    // GetOccupations.
                    XPathNodeIterator iter = nav.Select("Professions/OccupationGroup");
                    while (iter.MoveNext())
                    {
                        string id;
                        id = iter.Current.GetAttribute("ID", "");
                        // Elements with no ID are skipped. For duplicate IDs, only the first
                        // element is kept.
                        if (!string.IsNullOrEmpty(id))
                        {
                            if(m_OccupationGroups.ContainsKey(id) == false)
                            {
                                //lese jobtitles
                                string professions = iter.Current.GetAttribute("Names", "");
                                // Splitting keeps empty tokens (for example "3;;7" gives "3", "",
                                // "7"). GetTexts drops them, along with any ID missing from the
                                // dictionary.
                                List<string> namesSplitted = new List<string>(professions.Split(';'));
                                List<string> names = GetTexts(namesSplitted, m_Professions);

                                BusinessSegmentInfo bSegmentInfo = new BusinessSegmentInfo(names, id);
                                
                                string categories;
                                categories = iter.Current.GetAttribute("Categories", "");
                                bSegmentInfo.Categories = GetTexts(new List<string>(categories.Split(';')), this.m_Catgories);


                                string MainCategories;
                                MainCategories = iter.Current.GetAttribute("MainCategories", "");
                                bSegmentInfo.MainCategories = GetTexts(new List<string>(MainCategories.Split(';')), this.m_MainCategories);
                                // The group's ID attribute becomes the dictionary key.
                                // WriteBusinessSegments and AddOccupationGroup look groups up by
                                // this key.
                                this.m_OccupationGroups.Add(id, bSegmentInfo);

                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static, so it can be called without a handler. Returns an ID-to-name dictionary from
        /// Categories.xml. If the file is missing, the dictionary is empty.
        /// </summary>
        public static StringObjectDictionary GetCategories(bool mainCategories)
        {
            StringObjectDictionary dictionary = new StringObjectDictionary();
            string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Categories.xml");

            if (!string.IsNullOrEmpty(path))
            {
                if (File.Exists(path))
                {
                    XPathDocument doc = new XPathDocument(path);
                    XPathNavigator nav = doc.CreateNavigator();
                    XPathNodeIterator iter =null;
                    // The flag picks between MainCategory and Category elements under the same
                    // Categories root, so one file serves both tables.
                    if (mainCategories)
                    {
                        iter = nav.Select("Categories/MainCategory");
                    }
                    else
                    {
                        iter = nav.Select("Categories/Category");
                    }
                    while (iter.MoveNext())
                    {
                        string id;
                        id = iter.Current.GetAttribute("ID", "");
                        if (!string.IsNullOrEmpty(id))
                        {

                            // The first element with a given ID wins and later duplicates are
                            // ignored. Elements with an empty ID never get in.
                            if (dictionary.ContainsKey(id) == false)
                            {
                                dictionary.Add(id, iter.Current.GetAttribute("Name", ""));
                            }
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Reads the occupation ID-to-name table from the same OccupationGroups.xml file that
        /// GetOccupationGroups reads. Group name lists refer to these IDs.
        /// </summary>
        private StringObjectDictionary GetOccupations()
        {
            StringObjectDictionary dictionary = new StringObjectDictionary();
            string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");

            if (!string.IsNullOrEmpty(path))
            {
                if (File.Exists(path))
                {
                    XPathDocument doc = new XPathDocument(path);
                    XPathNavigator nav = doc.CreateNavigator();
                    XPathNodeIterator iter = nav.Select("Professions/Occupations/Occupation");
                    while (iter.MoveNext())
                    {
                        string id;
                        id = iter.Current.GetAttribute("ID", "");
                        if (!string.IsNullOrEmpty(id))
                        {

                            if (dictionary.ContainsKey(id) == false)
                            {
                                dictionary.Add(id, iter.Current.GetAttribute("Name", ""));
                            }
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Reads the federal-state ID-to-name table. Entries store working radii as these IDs, and
        /// ReadEntry shows them as names.
        /// </summary>
        public StringObjectDictionary GetFederalStates()
        {
            StringObjectDictionary dictionary = new StringObjectDictionary();
            string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Countries.xml");

            if (!string.IsNullOrEmpty(path))
            {
                if (File.Exists(path))
                {
                    XPathDocument doc = new XPathDocument(path);
                    XPathNavigator nav = doc.CreateNavigator();
                    // Only states listed under the Germany element of Countries.xml are loaded.
                    XPathNodeIterator iter = nav.Select("Countries/Germany/FederaleState");
                    while (iter.MoveNext())
                    {
                        string id;
                        id = iter.Current.GetAttribute("ID","");
                        if(!string.IsNullOrEmpty(id))
                        {

                            if (dictionary.ContainsKey(id) == false)
                            {
                                dictionary.Add(id, iter.Current.GetAttribute("Name", ""));
                            }
                        }
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Get all addresses from the database.
        /// </summary>
        /// <returns>A list of all Addresses from the database.</returns>
        public List<AddressData> ReadAddressData()
        {
            // Returns every entry in file order. The result is empty when the path is unset, the
            // file is missing, or Entries has no children.
            List<AddressData> addresses = new List<AddressData>();

            if (!string.IsNullOrEmpty(m_AddressFile))
            {
                if (File.Exists(m_AddressFile))
                {
                    XPathDocument doc = new XPathDocument(m_AddressFile);
                    XPathNavigator nav = doc.CreateNavigator();
                    XPathNodeIterator iter = nav.Select("CatalogEntries/Entries");
                    // Reads nothing unless there is an Entries element with at least one child.
                    if (iter.MoveNext() && iter.Current.MoveToFirstChild())
                    {
                        // The first child is read before the loop because MoveToFirstChild has
                        // already positioned the navigator on it. MoveToNext then walks the
                        // remaining siblings.
                        addresses.Add(ReadEntry(iter.Current));
                        while (iter.Current.MoveToNext())
                        {

                            // Every sibling under Entries is read as an entry, whatever its
                            // element name.
                            addresses.Add(ReadEntry(iter.Current));
                        }
                    }
                }
            }
            return addresses;
        }
        
        /// <summary>
        /// Gets all addressData from catalog which meets the criterias in the filter
        /// </summary>
        /// <param name="filter">The filter with all criterias to be fullfilled.</param>
        /// <returns>A list of AdressData matching the search criterias.</returns>
        public List<AddressData> ReadFilteredAddressData(AddressDataFilter filter)
        {
            // Applies the filter to each entry under Entries and collects the matches in file
            // order. SearchEntry appends to this list.
            List<AddressData> adresses = new List<AddressData>();
            if (!string.IsNullOrEmpty(m_AddressFile))
            {
                if (File.Exists(m_AddressFile))
                {
                    XPathDocument doc = new XPathDocument(m_AddressFile);
                    XPathNavigator nav = doc.CreateNavigator();
                    XPathNodeIterator iter = nav.Select("CatalogEntries/Entries");
                    // Searches nothing unless there is an Entries element with at least one child.
                    if (iter.MoveNext() && iter.Current.MoveToFirstChild())
                    do
                    {
                        // Only the first OccupationGroup child of each entry is used for the state
                        // and category checks.
                        XPathNodeIterator bSegmentsIter = iter.Current.Select("OccupationGroup");
                        bSegmentsIter.MoveNext();
                        this.SearchEntry(bSegmentsIter.Current, filter, iter.Current, adresses);
                    } while (iter.Current.MoveToNext());
                }
            }
            return adresses;
        }


        /// <summary>
        /// An entry must pass four checks before it is read: working radius against
        /// filter.FederaleStates, and names, categories and main categories against the filter's
        /// BusinessFilter lists. Each list check passes when the filter list is empty. After that
        /// come the name and postal-code checks, and a passing entry is appended to addresses.
        /// </summary>
        private void SearchEntry(XPathNavigator businessSegment, AddressDataFilter filter, XPathNavigator item, List<AddressData> addresses)
        {
            if (this.CheckFederaleState(businessSegment.Select("WorkingRadius"), filter.FederaleStates) &&
                this.CheckFederaleState(businessSegment.Select("Names"), filter.BusinessFilter.Names) &&
                this.CheckFederaleState(businessSegment.Select("Category"), filter.BusinessFilter.Categories) &&
                this.CheckFederaleState(businessSegment.Select("MainCategory"), filter.BusinessFilter.MainCategories))
            {
                // The entry is read first because the name and postal-code checks need its
                // attribute values rather than the raw XML.
                AddressData addressData = ReadEntry(item);
                // Case-insensitive substring match on surname, first name or company. An empty
                // filter name matches every entry, because Contains("") is true.
                if (addressData.Name.ToLower().Contains(filter.Name.ToLower()) ||
                    addressData.FirstName.ToLower().Contains(filter.Name.ToLower()) ||
                    addressData.Company.ToLower().Contains(filter.Name.ToLower()))
                {
                    if (this.CheckPostalCode(addressData.PostalCode, filter))
                    {
                        // The entry is read again here and that new instance is the one stored.
                        addresses.Add(ReadEntry(item));
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether an entry's postal code falls inside the filter's range. The range is
        /// inclusive at both ends.
        /// </summary>
        private bool CheckPostalCode(string postalCode, AddressDataFilter filter)
        {
            // With no postal-code option set, the range is ignored and every entry passes,
            // including those without a code.
            if(filter.PostalCodeSearchOptions == PostalCodeSearchOption.None)
            {
                return true;
            }
            if (postalCode == null || postalCode.Length == 0)
            {
                return false;
            }
            // Short codes are padded with zeros on the right. For example, "123" becomes "12300"
            // and is compared as 12300.
            while (postalCode.Length < 5)
            {
                postalCode = postalCode.Insert(postalCode.Length, "0");
            }

            // Only the first five characters count, so "123456" is compared as 12345.
            string myPostalCode = postalCode.Substring(0, 5);

            try
            {
                int myInt = Convert.ToInt32(myPostalCode);
                int min = Convert.ToInt32(filter.PostalCodeMin);
                int max = Convert.ToInt32(filter.PostalCodeMax);

                // Together these conditions mean min <= code <= max. With min "01000" and max
                // "01999", code "01999" passes and "02000" does not.
                if ((myInt >= min && myInt < max) || myInt == max)
                {
                    return true;
                }
            }
            catch
            {
                //post code is not valid => no need to checkwhy
                return false;
            }
            // Reached when the code parsed but lies outside the range.
            return false;
        }

        /// <summary>
        /// Searches for entern in the filter.FederaleStates
        /// </summary>
        /// <param name="navigator">the node which corresponds to workingradio which is a list of FederaleStates1;FederaleState2;FederaleState3 </param>
        /// <param name="list">the list containing the states.</param>
        /// <returns></returns>
        private bool CheckFederaleState(XPathNodeIterator navigator, List<string> list)
        {
            // Only the first matched node is looked at. Its ID attribute holds a ';'-separated
            // list, for example "2;5;9".
            navigator.MoveNext();
            // An empty filter list means the criterion is not in use, so the check passes by
            // default. Otherwise at least one token must appear in the list.
            bool retVal = list.Count > 0 ? false : true;
            string[] states;
            string statesString = navigator.Current.GetAttribute("ID", "");
            states = statesString.Split(';');
            foreach (string state in states)
            {
                // The raw tokens from the XML attribute are compared with the list entries exactly
                // as given, with no translation through the dictionaries.
                if (list.Contains(state))
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;

        }

        /// <summary>
        /// Gets all BusinessSegements from the database
        /// </summary>
        /// <returns>A List of BusinessSegments.</returns>
        public List<BusinessSegmentInfo> GetBusinessSegments()
        {
            // Returns the loaded occupation groups in the order of the m_OccupationGroups
            // dictionary.
            List<BusinessSegmentInfo> bussinessSegments = new List<BusinessSegmentInfo>();
            foreach (StringObjectPair sop in m_OccupationGroups)
            {
                // read occupation Group
                BusinessSegmentInfo bsegmentInfo = sop.Value as BusinessSegmentInfo;
                bussinessSegments.Add(bsegmentInfo);
            }
            return bussinessSegments;
        }

        /// <summary>
        /// Adds the AddressData to the database file.
        /// </summary>
        /// <param name="data">Entry to be added</param>
        /// <param name="doc">An XMLDocument for containing the data.</param>
        public void AddAdressToDatabase(AddressData data, XmlDocument doc)
        {
            // Builds the Entry element first, using the same document, so it can be appended under
            // that document's Entries node.
            XmlElement element = GetXmlNodeFromData(data, doc);

            // append  child to db-childs

            XmlNode dbNode = doc.SelectSingleNode("CatalogEntries");
            XmlNode entriesInDatabase = null;
            // Looks for an existing Entries child of CatalogEntries. When ReplaceAddresses has
            // just removed it, the first call here creates a new one.
            foreach (XmlNode childNode in dbNode.ChildNodes)
            {
                if (childNode.Name == "Entries")
                {
                    entriesInDatabase = childNode;
                    break;
                }
            }


            if (entriesInDatabase == null)
            {
                // Creates Entries on demand so adding works on a catalog that has no entries yet.
                entriesInDatabase = doc.CreateNode(XmlNodeType.Element, "", "Entries", "");
                dbNode.AppendChild(entriesInDatabase);
            }
            entriesInDatabase.AppendChild(element);

            // Each call writes the whole document to m_AddressFile. When ReplaceAddresses calls
            // this in a loop, the file is saved once per address.
            doc.Save(m_AddressFile);
        }

        /// <summary>
        /// Replaces all addresses in the database with the new ones.
        /// </summary>
        /// <param name="addresses">addresses to be saved in database.</param>
        public void ReplaceAddresses(List<AddressData> addresses)
        {
            // Loads the current file so that everything under CatalogEntries other than Entries is
            // kept.
            XmlDocument doc = new XmlDocument();

            doc.Load(m_AddressFile);


            // append  child to db-childs
            XmlNode dbNode = doc.SelectSingleNode("CatalogEntries");
            // The whole Entries node is removed in one step. AddAdressToDatabase then recreates it
            // for the first address in the list.
            XmlNode entriesInDatabase = dbNode.SelectSingleNode("Entries");
            if (entriesInDatabase != null)
            {
                //remove all entries
                dbNode.RemoveChild(entriesInDatabase);
            }

            // If the list is empty, the file is saved with no Entries node at all. ReadAddressData
            // then returns an empty list.
            foreach (AddressData data in addresses)
            {
                this.AddAdressToDatabase(data, doc);
            }
            // A final save also covers the empty-list case, where the loop never saves.
            doc.Save(m_AddressFile);
        }

        /// <summary>
        /// Adds a new occupation group to occupation groups catalog
        /// </summary>
        /// <param name="occupation">The occupation group to be added.</param>
        public BusinessSegmentInfo AddOccupationGroup(string occupation)
        {
            // Returns null when nothing is added. That happens for an empty name, a name that
            // matches a category text, or a name equal to the first name of an existing group.
            BusinessSegmentInfo bSegmentInfo = null;
            if (!string.IsNullOrEmpty(occupation) && this.m_Catgories.ContainsValue(occupation) == false)
            {
                foreach (StringObjectPair pair in m_OccupationGroups)
                {
                    // read occupation Group
                    BusinessSegmentInfo currentBusinessSegmentInfo = pair.Value as BusinessSegmentInfo;
                    if(currentBusinessSegmentInfo != null)
                    {
                        // Only the first entry of each group's Names list is compared with the new
                        // occupation.
                        if(currentBusinessSegmentInfo.Names[0] == occupation)
                        {
                            return bSegmentInfo;
                        }
                    }
                    
                }
                // Increases the counter until it finds an ID that is not a category or group key;
                // that ID then becomes the new group's key.
                while (m_Catgories.ContainsKey(this.m_MaxMainCategory.ToString()) || m_OccupationGroups.ContainsKey(this.m_MaxMainCategory.ToString()))
                {
                    // m_MaxMainCategory starts at 0 and keeps its value between calls. For
                    // example, with category keys "0" and "1" and group key "2", the loop stops at
                    // 3 and the new group gets key "3".
                    m_MaxMainCategory++;
                }
                bSegmentInfo = new BusinessSegmentInfo(occupation, m_MaxMainCategory.ToString());
                // The in-memory dictionary is updated before the file. If loading or saving the
                // file fails, the group stays in memory only.
                this.m_OccupationGroups.Add(this.m_MaxMainCategory.ToString(),bSegmentInfo);
                string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");

                XmlDocument doc = new XmlDocument();

                doc.Load(path);


                // append  child to db-childs
                XmlNode dbNode = doc.DocumentElement;
                XmlElement newElement = doc.CreateElement("OccupationGroup");
                newElement.SetAttribute("ID", m_MaxMainCategory.ToString());
                newElement.SetAttribute("Name", occupation);
                // GetIDString keeps only names found among the occupation texts, so a name not in
                // m_Professions is written as an empty Names list.
                newElement.SetAttribute("Names", GetIDString(bSegmentInfo.Names, this.m_Professions));
                dbNode.AppendChild(newElement);
                doc.Save(path);
            }
            return bSegmentInfo;
        }

        /// <summary>
        /// Finds the first group whose Name equals newOccupation.Name, swaps in the new object
        /// under the same key, and rewrites that group's XML element. If no group has that name,
        /// nothing changes.
        /// </summary>
        public void ChangeOccupationGroup(BusinessSegmentInfo newOccupation)
        {
            for (int i = 0; i < this.m_OccupationGroups.Count; i++)
            {

                StringObjectPair sop = m_OccupationGroups[i];
                BusinessSegmentInfo bSegmentInfo = sop.Value as BusinessSegmentInfo;
                if (bSegmentInfo != null)
                {
                    if(bSegmentInfo.Name == newOccupation.Name)
                    {
                        bSegmentInfo = newOccupation;
                        // A new pair is stored because reassigning the local variable above does
                        // not change the dictionary.
                        m_OccupationGroups[i] = new StringObjectPair(sop.Key, newOccupation);
                        string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\OccupationGroups.xml");

                        XmlDocument doc = new XmlDocument();

                        doc.Load(path);
                        XPathNavigator nav = doc.CreateNavigator();
                        // The key is inserted into the XPath literal as plain text, so it must not
                        // contain a single quote.
                        string query = "//Professions/OccupationGroup[@ID='$']".Replace("$", sop.Key);
                        XPathNodeIterator iter = nav.Select(query);
                        if (iter.MoveNext())
                        {
                            // The old element is deleted and a new one appended, so the rewritten
                            // group moves to the end of the file.
                            iter.Current.DeleteSelf();
                        }
                        // append  child to db-childs
                        XmlNode dbNode = doc.DocumentElement;
                        XmlElement newElement = doc.CreateElement("OccupationGroup");
                        newElement.SetAttribute("ID", sop.Key);
                        newElement.SetAttribute("Name", newOccupation.Name);
                        // Names, Categories and MainCategories are stored as ID lists in the same
                        // format GetOccupationGroups reads back.
                        newElement.SetAttribute("Names", GetIDString(newOccupation.Names, this.m_Professions));
                        newElement.SetAttribute("Categories", GetIDString(newOccupation.Categories, this.m_Catgories));
                        newElement.SetAttribute("MainCategories", GetIDString(newOccupation.MainCategories, this.m_MainCategories));
                        dbNode.AppendChild(newElement);
                        doc.Save(path);
                        // Only the first matching group is changed.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a category text under the first unused numeric key and appends a Category element
        /// to Categories.xml. Empty texts and texts already present are ignored.
        /// </summary>
        public void AddCategory(string category)
        {
            if (!string.IsNullOrEmpty(category) && this.m_Catgories.ContainsValue(category) == false)
            {
                // Same free-key search as AddOccupationGroup, but with its own counter, and
                // checking category keys only.
                while (m_Catgories.ContainsKey(this.m_MaxCategory.ToString()))
                {
                    m_MaxCategory++;
                }
                this.m_Catgories.Add(this.m_MaxCategory.ToString(), category);
                string path = System.IO.Path.Combine(GlobalConfig.DatabasePath, @"Addresses\Categories.xml");

                XmlDocument doc = new XmlDocument();

                doc.Load(path);


                // append  child to db-childs
                XmlNode dbNode = doc.DocumentElement;
                XmlElement newElement = doc.CreateElement("Category");
                newElement.SetAttribute("ID", m_MaxCategory.ToString());
                newElement.SetAttribute("Name", category);
                dbNode.AppendChild(newElement);
                doc.Save(path);

            }

        }
        /// <summary>
        /// Reads an AddressData entry from an XPathNavigator
        /// </summary>
        /// <param name="navigator">the XPathNavigator to get the information from</param>
        /// <returns></returns>
        private AddressData ReadEntry(XPathNavigator navigator)
        {
            // Builds one AddressData from an Entry element. Reads its attributes, then optionally
            // its OccupationGroup subtree, WorkingStatus and Logo. A missing attribute gives an
            // empty string.
            AddressData result = new AddressData();

            result.JobTitle = navigator.GetAttribute("Title", "");
            result.Company = navigator.GetAttribute("Company","");
            result.FirstName = navigator.GetAttribute("FirstName","");
            result.Name = navigator.GetAttribute("Name","");
            result.Address = navigator.GetAttribute("Address","");
            result.PostalCode = navigator.GetAttribute("PostalCode","");
            result.Town = navigator.GetAttribute("Town","");
            result.Phone = navigator.GetAttribute("Phone","");
            result.Fax = navigator.GetAttribute("Fax","");
            result.EMail = navigator.GetAttribute("EMail","");
            result.Url = navigator.GetAttribute("Url", "");
            result.Comment = navigator.GetAttribute("Comment", "");

            // The WorkingRadius attribute holds state IDs separated by ';'. Each non-empty ID is
            // replaced by its state name.
            string regionText = navigator.GetAttribute("WorkingRadius", "");
            List<string> regions = new List<string>(regionText.Split(';'));
            foreach (string s in regions)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    result.WorkingRadius.Add(this.m_FederalStates.GetByKey(s).ToString());
                }
            }
            XPathNodeIterator nodeIter;
            XPathNodeIterator businessIter = navigator.Select("OccupationGroup");
            // Business data is read only when an OccupationGroup child with a Names child exists.
            // Otherwise the entry keeps the default BusinessSegmentInfo set up by AddressData.
            if(businessIter.MoveNext()) 
            {
                nodeIter = businessIter.Current.Select("Names");

                if (nodeIter.MoveNext())
                {
                    string names = nodeIter.Current.GetAttribute("ID", "");

                    List<string> namesList = this.GetTexts( new List<string>(names.Split(';')), this.m_Professions);

                    // The group's ID attribute, written by WriteBusinessSegments, becomes the
                    // segment's ID.
                    BusinessSegmentInfo bSegmentInfo = new BusinessSegmentInfo(namesList, businessIter.Current.GetAttribute("ID", ""));
                    nodeIter = businessIter.Current.Select("Category");
                    if (nodeIter.MoveNext())
                    {
                        bSegmentInfo.Categories = GetTexts(new List<string>(nodeIter.Current.GetAttribute("ID", "").Split(';')), this.m_Catgories);
                    }
                    nodeIter = businessIter.Current.Select("MainCategory  ");
                    if (nodeIter.MoveNext())
                    {

                        bSegmentInfo.MainCategories = GetTexts(new List<string>(nodeIter.Current.GetAttribute("ID", "").Split(';')),this.m_MainCategories);
                    }
                    // If found, the radius list from the OccupationGroup subtree replaces the list
                    // built from the WorkingRadius attribute above.
                    nodeIter = businessIter.Current.Select("WorkingRadius ");
                    if (nodeIter.MoveNext())
                    {
                        result.WorkingRadius = GetTexts(new List<string>(nodeIter.Current.GetAttribute("ID", "").Split(';')), this.m_FederalStates);
                    }
                    result.BusinessesInfo = bSegmentInfo;
                }
            }
            //read Working Status
            int workingState = 0;
            string workingStatus = navigator.GetAttribute("WorkingStatus", "");
            if(!string.IsNullOrEmpty(workingStatus))
            {
                try
                {
                    // A missing or unparsable WorkingStatus leaves the value at 0, which is then
                    // cast to WorkingStatus.
                    workingState = XmlConvert.ToInt32(workingStatus);
                }
                catch 
                {
                    
                }
            }
            result.WorkingStatus = (WorkingStatus)workingState;
            MemoryStream myStream = null;

            try
            {
                // A clone is moved so the caller's navigator keeps its position. ReadAddressData
                // continues from that position with MoveToNext.
                XPathNavigator navClone = navigator.Clone();
                navClone.MoveToChild("Logo", "");
                // The logo is stored as Base64 in the Logo attribute of a Logo child element, the
                // format GetXmlNodeFromData writes.
                string logoString = navClone.GetAttribute("Logo", "");
                try
                {
                    // An empty Base64 string decodes to zero bytes, so entries without a logo skip
                    // the image step.
                    myStream = new MemoryStream(System.Convert.FromBase64String(logoString));
                    if (myStream.Length > 0)
                    {

                        result.Logo = System.Drawing.Image.FromStream(myStream);
                        // The reference is cleared so the finally block does not close the stream.
                        // Image.FromStream needs its stream to stay open for as long as the image
                        // is used.
                        myStream = null;
                    }
                }
                catch
                {
                    // no logo
                }
            }
            finally
            {
                // Closes the stream only when no image took it over, for example after zero bytes
                // or a failed decode.
                if (myStream != null)
                {
                    myStream.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads all ID's found at ';' into a list of names
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="typeDictionary"></param>
        /// <returns></returns>
        private List<string> GetTexts(List<string> ids, StringObjectDictionary typeDictionary)
        {
            // Maps each ID to its text and skips empty IDs and IDs not in the dictionary. For
            // example, "3;;7" with only "3" known gives one text.
            List<string> retVal = new List<string>();
            foreach (string id in ids)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    object businessText = typeDictionary.GetByKey(id);
                    if (businessText != null)
                    {
                        retVal.Add(businessText.ToString());
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Looks up names for a ';'-separated list of IDs under CatalogEntries/Categories in the
        /// address file. Names are returned in the order of the IDs, and IDs with no match are
        /// skipped.
        /// </summary>
        private List<string> GetMainCategories(string id)
        {
            List<string> categories = new List<string>();
            if (!string.IsNullOrEmpty(m_AddressFile))
            {
                if (File.Exists(m_AddressFile))
                {

                    XPathDocument doc = new XPathDocument(m_AddressFile);
                    XPathNavigator nav = doc.CreateNavigator();
                    //get all categories
                    XPathNodeIterator maincats = nav.Select("CatalogEntries/Categories");
                    maincats.MoveNext();
                    foreach (string categoryID in id.Split(';'))
                    {
                        // contains() also matches longer IDs, for example "12" when looking for
                        // "1". The loop below therefore keeps only an exact ID match.
                        string query = "//CatalogEntries/Categories//*[contains(@ID,'$')]".Replace("$", categoryID);
                        XPathNodeIterator iter = nav.Select(query);

                        while (iter.MoveNext())
                        {
                            if (iter.Current.GetAttribute("ID", "") == categoryID)
                            {
                                categories.Add(iter.Current.GetAttribute("Name", ""));
                                // Only the first exact match per ID is taken.
                                break;
                            }
                        }
                    }

                }
            }
            return categories;
        }

        /// <summary>
        /// Creates an Xml-Node from the given AdressData to save it in the database
        /// </summary>
        /// <param name="data">AddressData - the contact</param>
        /// <param name="doc">An Xml-Document to create the node.</param>
        /// <returns>An Xml-Node, containing the data.</returns>
        private XmlElement GetXmlNodeFromData(AddressData data, XmlDocument doc)
        {
            // Writes the entry in the layout ReadEntry reads: plain attributes, WorkingStatus as
            // its integer value, an OccupationGroup subtree and an optional Logo child.
            XmlElement element = doc.CreateElement("Entry");
            element.SetAttribute("Title", data.JobTitle);
            element.SetAttribute("Company", data.Company);
            element.SetAttribute("Name", data.Name);
            element.SetAttribute("FirstName", data.FirstName);
            element.SetAttribute("Address", data.Address);
            element.SetAttribute("PostalCode", data.PostalCode);
            element.SetAttribute("Town", data.Town);
            element.SetAttribute("Phone", data.Phone);
            element.SetAttribute("Fax", data.Fax);
            element.SetAttribute("EMail", data.EMail);
            element.SetAttribute("Url",data.Url);
            element.SetAttribute("Comment", data.Comment);
            element.SetAttribute("WorkingStatus", ((int)data.WorkingStatus).ToString());

            WriteBusinessSegments(data,doc,element);

            //copy image
            MemoryStream stream = new MemoryStream();
            if (data.Logo != null)
            {
                // The logo is always re-encoded as PNG, whatever its original format, then stored
                // as Base64.
                data.Logo.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                string base64;
                base64 = System.Convert.ToBase64String(stream.ToArray());
                XmlElement myElem = doc.CreateElement("Logo");
                myElem.SetAttribute("Logo", base64);
                element.AppendChild(myElem);
                stream.Close();
            }
            return element;
        }

        /// <summary>
        /// Writes the OccupationGroup subtree. Names, categories, main categories and working
        /// radius are converted from texts back to ';'-separated IDs.
        /// </summary>
        private void WriteBusinessSegments(AddressData data, XmlDocument doc, XmlNode parent)
        {
            BusinessSegmentInfo bSegmentInfo = data.BusinessesInfo;
            XmlElement businessElement = doc.CreateElement("OccupationGroup");

            foreach (StringObjectPair sop in m_OccupationGroups)
            {
                // The ID attribute is set to the key of the loaded group whose ID matches. If no
                // group matches, the element has no ID attribute.
                if (((BusinessSegmentInfo)sop.Value).ID == bSegmentInfo.ID)
                {
                    businessElement.SetAttribute("ID", sop.Key);
                }
            }


            string combinedString = GetIDString(bSegmentInfo.Names, this.m_Professions);
            XmlElement NamesElement = doc.CreateElement("Names");
            NamesElement.SetAttribute("ID", combinedString);
            businessElement.AppendChild(NamesElement);


            XmlElement categoriesElement = doc.CreateElement("Category");
            combinedString = GetIDString(bSegmentInfo.Categories, this.m_Catgories);
            categoriesElement.SetAttribute("ID", combinedString);
            businessElement.AppendChild(categoriesElement);

            combinedString = GetIDString(bSegmentInfo.MainCategories, this.m_MainCategories);

            XmlElement MainCategoriesElement = doc.CreateElement("MainCategory");
            MainCategoriesElement.SetAttribute("ID", combinedString);
            businessElement.AppendChild(MainCategoriesElement);

            //furtherEducations
            string names = GetIDString(bSegmentInfo.FurtherEducation, null);
            XmlElement businessFurther = doc.CreateElement("FurtherEducation");
            businessFurther.SetAttribute("Name", names);
            businessElement.AppendChild(businessFurther);

            //working radius

            combinedString = GetIDString(data.WorkingRadius, this.m_FederalStates);
            XmlElement businessWorkingRadius = doc.CreateElement("WorkingRadius");
            businessWorkingRadius.SetAttribute("ID", combinedString);
            businessElement.AppendChild(businessWorkingRadius);

            parent.AppendChild(businessElement);
        }

        /// <summary>
        /// Returns a string consisting of all ID's found in the dicitonary ordered by ';' of the given list.
        /// </summary>
        /// <param name="names">The list of names to be ordered.</param>
        /// <param name="typeDictionary">The dictionary containing all names.</param>
        /// <returns></returns>
        private string GetIDString(List<string> names, StringObjectDictionary typeDictionary)
        {
            // Reverse lookup from texts to keys, joined by ';'. For example, names "A", "B", "Z"
            // with {"1":"A","4":"B"} build "1;4;", which becomes "1;4". Unknown names are dropped.
            string retVal = string.Empty;
            int index;
            foreach (string name in names)
            {
                if (typeDictionary != null)
                {

                    index = typeDictionary.IndexOfValue(name);
                    if (index > -1)
                    {
                        retVal += typeDictionary[index].Key + ';';
                    }
                }
                else
                {
                    retVal += name + ';';
                }
            }
            if (retVal != string.Empty)
            {
                // Removes the trailing separator. An empty result stays empty.
                retVal = retVal.Remove(retVal.Length - 1, 1);
            }
            return retVal;
        }


        private string m_AddressFile;

        private const char _splitter = ';';
       
        /// <summary>
        /// Returns the handler's own category dictionary as loaded by the constructor and extended
        /// by AddCategory.
        /// </summary>
        public StringObjectDictionary Categories
        {
            get { return m_Catgories; }
        }
        public StringObjectDictionary MainCategories
        {
            get { return m_MainCategories; }
        }
        /// <summary>
        /// Keys are group IDs and values are the BusinessSegmentInfo objects built by
        /// GetOccupationGroups or AddOccupationGroup.
        /// </summary>
        public StringObjectDictionary OccupationGroups
        {
            get { return m_OccupationGroups; }

        }

        public StringObjectDictionary FederalStates
        {
            get { return this.m_FederalStates ; }

        }

        public StringObjectDictionary Occupations
        {
            get { return this.m_Professions; }
        }
        
        /// <summary>
        /// Both counters start at 0. They are the starting points for the free-key searches in
        /// AddCategory and AddOccupationGroup and only ever increase.
        /// </summary>
        private int m_MaxCategory;
        private int m_MaxMainCategory;

        /// <summary>
        /// All five dictionaries start empty and are filled by the constructor only when
        /// GlobalConfig.DatabasePath is set.
        /// </summary>
        private StringObjectDictionary m_Catgories = new StringObjectDictionary();
        private StringObjectDictionary m_MainCategories = new StringObjectDictionary();
        private StringObjectDictionary m_OccupationGroups = new StringObjectDictionary();
        private StringObjectDictionary m_FederalStates = new StringObjectDictionary();
        private StringObjectDictionary m_Professions = new StringObjectDictionary();


    }
}
