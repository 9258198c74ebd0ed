using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;

namespace Brivelin.PrilaZo.Configuration  {
    /// <summary>
    /// Represents an INI (a text-based INI with key/value pairs) file. In order for the methods to work one should call one\
    /// of the Read methods first.
    /// </summary>
    public class IniFile : ICloneable {
        /// <summary>
        /// Empty until a Read call succeeds; FileName is never set by Read or Write, only copied
        /// between instances.
        /// </summary>
        private string mFileName;
        private readonly BaseList<IniFileSection> mSectionList;
        /// <summary>
        /// Cache for the private section indexer so repeated lookups of one section skip the linear
        /// scan. It is reset whenever the list is emptied.
        /// </summary>
        private IniFileSection mLastAccessedSection;

        /// <summary>
        /// Constructs a new INIFileEx instance by using the local default system Encoding.
        /// </summary>
        public IniFile() {
            mFileName = string.Empty;
            mSectionList = new BaseList<IniFileSection>();
        }

        /// <summary>
        /// Constructs a new INIFileEx instance by copying the state of the given INIFileEx instance.
        /// </summary>
        /// <param name="source"></param>
        public IniFile(IniFile source) {
            mFileName = source.mFileName;
            // Each section of the source is cloned, so no section is shared with the source;
            // Clone relies on this constructor too.
            mSectionList = new BaseList<IniFileSection>();
            foreach(IniFileSection iniFileSection in source.mSectionList) {
                mSectionList.Add((IniFileSection)iniFileSection.Clone());
            }
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new instance from this existing one, copying the full state.
        /// </summary>
        /// <returns></returns>
        public object Clone() {
            return new IniFile(this);
        }

        #endregion

        /// <summary>
        /// The Path of the file.
        /// </summary>
        public string FileName {
            get {
                return mFileName;
            }
        }

        /// <summary>
        /// If you do not wish to go through the clone process again (you did already clone once and want to reuse this) 
        /// you may copy the content values from this instance to another (existing) instance.
        /// </summary>
        /// <param name="destFile"></param>
        public void CopyValuesTo(IniFile destFile) {
            if(destFile == null) return;
            destFile.mFileName = mFileName;

            // A different section count forces a full rebuild with cloned sections. An equal count
            // copies section by section by position, including names, so sections are matched by
            // index, not by name.
            if(destFile.mSectionList.Count != mSectionList.Count) {
                destFile.mSectionList.Clear();
                destFile.mLastAccessedSection = null;
                foreach(IniFileSection iniFileSection in mSectionList) {
                    destFile.mSectionList.Add((IniFileSection)iniFileSection.Clone());
                }
            }
            else {
                for(int i = 0; i < mSectionList.Count; i++) {
                    mSectionList[i].CopyValuesTo(destFile.mSectionList[i]);
                }
            }
        }

        /// <summary>
        /// If you do not wish to go through the clone process again (you did already clone once and want to reuse this) 
        /// you may copy the content values from an existing instance to this existing one.
        /// </summary>
        /// <param name="sourceFile"></param>
        public void CopyValuesFrom(IniFile sourceFile) {
            if(sourceFile == null) return;
            sourceFile.CopyValuesTo(this);
        }

        /// <summary>
        /// Returns true if a specific section exists in the INI File.
        /// </summary>
        /// <param name="section">The section name.</param>
        /// <returns></returns>
        public bool SectionExists(string section) {
            // Section names compare case-sensitively with ==.
            return this[section] != null;
        }

        /// <summary>
        /// Returns true if a specific Key exists in the INI File.
        /// </summary>
        /// <param name="section">The section name.</param>
        /// <param name="key">The specific key within this section.</param>
        /// <returns></returns>
        public bool KeyExists(string section, string key) {
            IniFileSection iniSection = this[section];
            return iniSection != null && iniSection.KeyExists(key);
        }

        /// <summary>
        /// Reads the content of the given INI File.
        /// </summary>
        /// <param name="path">The INI File.</param>
        public void Read(string path) {
            // A missing file leaves the current sections untouched and logs nothing.
            if(!File.Exists(path)) {
                return; //Silently fail (probably member class is committed to saving a new .ini file)
            }

            // Clearing happens only once the file exists, so a read replaces all earlier content
            // instead of merging with it.
            mSectionList.Clear();
            mLastAccessedSection = null;

            try {
                using(StreamReader iniFile = new StreamReader(path, Encoding.Default)) {
                    string line;
                    IniFileSection section = null;
                    // Lines starting with ';' are skipped. A '[' before any '=', with a
                    // later ']', starts a new section.
                    while((line = iniFile.ReadLine()) != null) {
                        // If not commented...
                        if(!line.StartsWith(";")) {
                            // Find a section?
                            int index = line.IndexOf("[");
                            int equalsIndex = line.IndexOf("=");
                            if(index >= 0 && (equalsIndex < 0 || index < equalsIndex)) {
                                index ++;

                                int lastIndex = line.LastIndexOf("]");
                                // The name needs at least one character: "[]" fails, and so does
                                // "[a]" because the bracket sits right after the name start. Such
                                // lines fall through to the key/value parse.
                                if(lastIndex >= 0 && lastIndex > index) {
                                    // For "[Main]" the name start is 1 and the bracket is at 5,
                                    // giving "Main". Text outside the brackets is dropped.
                                    section = new IniFileSection(line.Substring(index, lastIndex - index));
                                    mSectionList.Add(section);
                                    continue;
                                }
                            }

                            index = line.IndexOf("=");
                            // Pairs that come before the first section, or lines starting with
                            // '=', are ignored. Only the first '=' splits, so "a=b=c" stores "b=c"
                            // under "a".
                            if(section != null && index > 0) {
                                string key = line.Substring(0, index);
                                // Whitespace around the key and before the value is trimmed.
                                // Trailing value whitespace is kept.
                                key = key.Trim(null);

                                // Value begins AFTER the '=' character.
                                index ++;

                                // A repeated key within a section overwrites the earlier value. A
                                // repeated section header adds a second section with the same
                                // name, and lookups find only the first one.
                                section.SetValue(key, line.Substring(index, line.Length - index).TrimStart(null));
                            }
                        }
                    }
                }
            }
            catch(Exception ex) {
                // I/O errors are logged, not thrown. Sections read before the error stay loaded.
                Logging.Log(this, "Read", ex.Message, LoggingType.ExceptionCaught);
            }
        }

        /// <summary>
        /// Save the content of the INI File instance to the given path.
        /// </summary>
        /// <param name="path">The INI File.</param>
        public void Write(string path) {
            try {
                // Overwrites the file, using the same system default encoding that Read uses, so
                // the two must stay matched.
                using(StreamWriter sw = new StreamWriter(path, false, Encoding.Default)) {
                    bool first = true;
                    foreach(IniFileSection section in mSectionList) {
                        // A blank line goes between sections but not before the first one.
                        if(!first) sw.WriteLine(string.Empty);
                        sw.WriteLine("[{0}]", section.Name);
                        first = false;

                        foreach(KeyValuePair<string, string> entry in section.Entries) {
                            sw.WriteLine("{0}={1}", entry.Key, entry.Value);
                        }
                    } //end foreach
                }
            }
            catch(Exception ex) {
                Logging.Log(this, "Write", ex.Message, LoggingType.ExceptionCaught);
                throw;
            }
        }

        public bool GetValue(string section, string key, bool defaultValue) {
            IniFileSection iniSection = this[section];
            return iniSection != null ? iniSection.GetValue(key, defaultValue) : defaultValue;
        }

        /// <summary>
        /// Returns a string value assocated with key in the specified section. If any of them are not present, it returns
        /// the default value supplied instead. Note that this will also return the default value if the value stored in the 
        /// file was an empty string.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetValue(string section, string key, string defaultValue) {
            IniFileSection iniSection = this[section];
            return iniSection != null ? iniSection.GetValue(key, defaultValue) : defaultValue;
        }

        /// <summary>
        /// Returns a floating-point value assocated with key in the specified section. If any of them are not present, it returns
        /// the default value supplied instead.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public double GetValue(string section, string key, double defaultValue) {
            IniFileSection iniSection = this[section];
            return iniSection != null ? iniSection.GetValue(key, defaultValue) : defaultValue;
        }

        /// <summary>
        /// Returns an integer value assocated with key in the specified section. If any of them are not present, it returns
        /// the default value supplied instead.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetValue(string section, string key, int defaultValue) {
            IniFileSection iniSection = this[section];
            return iniSection != null ? iniSection.GetValue(key, defaultValue) : defaultValue;
        }

        /// <summary>
        /// Returns an array of floting-point values assocated with key in the specified section. If any of them are not present,
        /// it returns the default value given instead. Split based comma (,) characters.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValues"></param>
        /// <returns></returns>
        public double[] GetValues(string section, string key, double[] defaultValues) {
            IniFileSection iniSection = this[section];
            return iniSection != null ? iniSection.GetValues(key, defaultValues) : defaultValues;
        }

        /// <summary>
        /// Every SetValue and SetValues overload does nothing when the section is missing. No
        /// section is ever created here, so only sections that came from Read can be written to.
        /// </summary>
        public void SetValue(string section, string key, bool newValue) {
            IniFileSection iniFileSection = this[section];
            if(iniFileSection != null) {
                iniFileSection.SetValue(key, newValue);
            }
        }

        /// <summary>
        /// Writes (or updates) an entry that is composed of a key assigned to a string.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        public void SetValue(string section, string key, string newValue) {
            IniFileSection iniFileSection = this[section];
            if(iniFileSection != null) {
                iniFileSection.SetValue(key, newValue);
            }
        }

        public void SetValue(string section, string key, double newValue) {
            IniFileSection iniFileSection = this[section];
            if(iniFileSection != null) {
                iniFileSection.SetValue(key, newValue);
            }
        }

        public void SetValue(string section, string key, int newValue) {
            IniFileSection iniFileSection = this[section];
            if(iniFileSection != null) {
                iniFileSection.SetValue(key, newValue);
            }
        }

        public void SetValues(string section, string key, double[] newValues) {
            IniFileSection iniFileSection = this[section];
            if(iniFileSection != null) {
                iniFileSection.SetValues(key, newValues);
            }
        }

        /// <summary>
        /// Finds a section in the INI File. If the section does not exist NULL is returned.
        /// </summary>
        private IniFileSection this[string section] {
            get {
                // The cache is checked by name only; it is reset whenever the list is cleared.
                if(mLastAccessedSection != null && mLastAccessedSection.Name == section) {
                    return mLastAccessedSection;
                }
                else {
                    foreach(IniFileSection iniSection in mSectionList) {
                        if(iniSection.Name == section) {
                            mLastAccessedSection = iniSection;
                            return iniSection;
                        }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the value of a key stored in a specific section. 
        /// </summary>
        public virtual string this[string section, string key] {
            get {
                try {
                    // Returns null for a missing section or a missing key; the section indexer
                    // logs the missing key.
                    IniFileSection iniSection = this[section];
                    if(iniSection != null) {
                        return iniSection[key];
                    }
                }
                catch(Exception ex) {
                    Logging.Log(this, "Indexer", ex.Message, LoggingType.ExceptionCaught);
                }

                return null;
            }
        }
    }
}
