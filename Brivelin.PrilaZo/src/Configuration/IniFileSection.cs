using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using Brivelin.PrilaZo.Collections;

namespace Brivelin.PrilaZo.Configuration {

    /// <summary>
    /// Represents a section in an INI File.
    /// </summary>
    public class IniFileSection : ICloneable {
        private string mName;
        /// <summary>
        /// Keys are stored exactly as parsed, with no case folding.
        /// </summary>
        private readonly BaseDictionary<string,string> mEntries;

        public IniFileSection(string name) {
            mName = name;
            mEntries = new BaseDictionary<string, string>();
        }

        public IniFileSection(IniFileSection source) {
            mName = source.mName;
            // The cast expects BaseDictionary.Clone to return a BaseDictionary.
            mEntries = (BaseDictionary<string, string>)source.mEntries.Clone();
        }

        #region ICloneable Members

        public object Clone() {
            return new IniFileSection(this);
        }

        #endregion

        public string Name {
            get {
                return mName;
            }
        }

        protected internal BaseDictionary<string,string> Entries {
            get {
                return mEntries;
            }
        }

        public void CopyValuesTo(IniFileSection destDesc) {
            if(destDesc == null) return;
            // The destination takes this section's name as well as its entries.
            destDesc.mName = mName;

            // Entries are replaced outright, not merged, so keys present only in the destination
            // are lost.
            destDesc.mEntries.Clear();
            foreach(KeyValuePair<string, string> item in mEntries) {
                destDesc.mEntries.Add(item.Key, item.Value);
            }
        }

        public void CopyValuesFrom(IniFileSection sourceDesc) {
            if(sourceDesc == null) return;
            sourceDesc.CopyValuesTo(this);
        }

        public bool KeyExists(string key) {
            return mEntries.ContainsKey(key);
        }

        /// <summary>
        /// Returns the value associated with a particular key. If the given key does not exist then the default
        /// supplied value is returned instead.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool GetValue(string key, bool defaultValue) {
            // A missing key gives null here, which is treated the same as an empty value, so the
            // default is returned.
            string value = this[key];
            if(!string.IsNullOrEmpty(value)) {
                try {
                    // XmlConvert accepts only "true", "false", "1" and "0", with no case variants.
                    // Anything else is logged and the default is returned.
                    return XmlConvert.ToBoolean(value);
                }
                catch(Exception ex) {
                    Logging.Log(this, "GetValue", ex.Message, LoggingType.ExceptionCaught);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the value associated with a particular key. If the given key does not exist then the default
        /// supplied value is returned instead.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetValue(string key, string defaultValue) {
            string value = this[key];
            if(!string.IsNullOrEmpty(value)) {
                try {
                    return value;
                }
                catch(Exception ex) {
                    Logging.Log(this, "GetValue", ex.Message, LoggingType.ExceptionCaught);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the value associated with a particular key. If the given key does not exist then the default
        /// supplied value is returned instead.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public double GetValue(string key, double defaultValue) {
            string value = this[key];
            if(!string.IsNullOrEmpty(value)) {
                try {
                    // XmlConvert uses invariant formatting, so a file is read the same way under
                    // any culture. For example "1.5" parses, but "1,5" fails and returns the
                    // default.
                    return XmlConvert.ToDouble(value);
                }
                catch(Exception ex) {
                    Logging.Log(this, "GetValue", ex.Message, LoggingType.ExceptionCaught);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Returns the value associated with a particular key. If the given key does not exist then the default
        /// supplied value is returned instead.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetValue(string key, int defaultValue) {
            string value = this[key];
            if(!string.IsNullOrEmpty(value)) {
                try {
                    return XmlConvert.ToInt32(value);
                }
                catch(Exception ex) {
                    Logging.Log(this, "GetValue", ex.Message, LoggingType.ExceptionCaught);
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Works only for floats. So assumes the string entry is actually a serialized array of floats. Returns the
        /// value associated with a particular key. If the given key does not exist then the default
        /// supplied value is returned instead. Split based comma (,) characters.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValues"></param>
        /// <returns></returns>
        public double[] GetValues(string key, double[] defaultValues) {
            // The default array is returned by reference, not copied.
            double[] newValues = defaultValues;

            string values = this[key];
            if(!string.IsNullOrEmpty(values)) {
                try {
                    // Each part is parsed on its own. For "1.5,2" the result is {1.5, 2}. One bad
                    // part, or an empty part as in "1,,2", discards the whole result and returns
                    // the defaults.
                    string[] stringValues = values.Split(',');
                    newValues = new double[stringValues.Length];

                    for(int i = 0; i < stringValues.Length; i++) {
                        newValues[i] = XmlConvert.ToDouble(stringValues[i]);
                    }
                }
                catch(Exception ex) {
                    Logging.Log(this, "GetValues", ex.Message, LoggingType.ExceptionCaught);
                    return defaultValues;
                }
            }

            return newValues;
        }

        /// <summary>
        /// Sets a string value associated with a key. If the key exists, its value is replaced. If it does not exist, it is created
        /// and assigned the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        public void SetValue(string key, bool newValue) {
            // Values are stored as "true" or "false", which the boolean GetValue reads back.
            SetValue(key, XmlConvert.ToString(newValue));
        }

        /// <summary>
        /// Sets a string value associated with a key. If the key exists, its value is replaced. If it does not exist, it is created
        /// and assigned the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        public void SetValue(string key, string newValue) {
            try {
                if(mEntries.ContainsKey(key)) {
                    mEntries[key] = newValue;
                }
                else {
                    mEntries.Add(key, newValue);
                }
            }
            catch(Exception ex) {
                Logging.Log(this, "SetValue", ex.Message, LoggingType.ExceptionCaught);
            }
        }

        /// <summary>
        /// Sets a string value associated with a key. If the key exists, its value is replaced. If it does not exist, it is created
        /// and assigned the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        public void SetValue(string key, double newValue) {
            SetValue(key, XmlConvert.ToString(newValue));
        }

        /// <summary>
        /// Sets a string value associated with a key. If the key exists, its value is replaced. If it does not exist, it is created
        /// and assigned the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValue"></param>
        public void SetValue(string key, int newValue) {
            SetValue(key, XmlConvert.ToString(newValue));
        }

        /// <summary>
        /// Works only for floats. So assumes the string entry is actually a serialized array of floats. If the key exists, its value is
        /// replaced. If it does not exist, it is created and assigned the given value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="newValues"></param>
        public void SetValues(string key, double[] newValues) {
            try {
                StringBuilder sb = new StringBuilder();
                // An empty array stores an empty string, and GetValues then reads that back as the
                // defaults. A null array throws inside the try and is logged, so nothing is
                // stored.
                for(int i = 0; i < newValues.Length; i++) {
                    sb.Append(XmlConvert.ToString(newValues[i]));

                    if(i < newValues.Length - 1) {
                        sb.Append(",");
                    }
                }

                SetValue(key, sb.ToString());
            }
            catch(Exception ex) {
                Logging.Log(this, "SetValues", ex.Message, LoggingType.ExceptionCaught);
            }
        }

        /// <summary>
        /// Returns the value assocated with a key if it exists in this section. Otherwise it retuns NULL.
        /// </summary>
        public virtual string this[string key] {
            get {
                try {
                    // A missing key throws and is caught, so every lookup of an absent key writes
                    // a log entry.
                    return mEntries[key];
                }
                catch(Exception ex) {
                    Logging.Log(this, "Indexer", ex.Message, LoggingType.ExceptionCaught);
                    return null;
                }
            }
        }
    }
}
