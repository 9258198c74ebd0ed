namespace Brivelin.PrilaZo.Globalization
{
    #region using statements

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using PrilaZo.Globalization;

    #endregion using statements

    /// <summary>
    ///   An enum (or more generally, list) type converter that gets localized display names from a resource provider, rather than using either the Enum.ToString() method
    ///   or the DescriptionAttribute on the enum to get the display names.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        /// <summary>The values of this enum type.</summary>
        private readonly Array _values;

        /// <summary>True if the values are flags.</summary>
        private readonly bool _isFlags;

        /// <summary>The dictionary mapping names back to values. Making it a dictionary speeds up translating from strings into values.</summary>
        private readonly Dictionary<string, object> _strings;

        /// <summary>
        /// Source of display strings, looked up with keys of the form TypeName_ValueName.
        /// </summary>
        private readonly IResourceReader _resourceReader;

        /// <summary>Initializes a new instance of the <see cref="ResourceEnumConverter"/> class that helps convert the specified enum type.</summary>
        /// <param name="type">The type.</param>
        /// <param name="resourceReader">The resource reader.</param>
        public ResourceEnumConverter(Type type, IResourceReader resourceReader) : base(type)
        {
            this._resourceReader = resourceReader;

            // Find out if this enum should be treated as a bitmask.
            object[] attrs = type.GetCustomAttributes(typeof(FlagsAttribute), true);
            // FlagsAttribute decides whether values are written and parsed as comma-separated
            // lists of single-flag names.
            this._isFlags = attrs.Length > 0;

            // _values is filled only for flags enums, and only the flag methods read it.
            if (this._isFlags)
            {
                // Get an array of the enum's possible values.
                this._values = Enum.GetValues(type);
            }

            // Make a dictionary of display strings. That way when we need to translate from display strings back to values, it's fast.
            ICollection standardValues = base.GetStandardValues();
            // Dictionary.Add throws on duplicate keys, so two values with the same display string
            // make this constructor throw. Display strings must be unique within the enum.
            this._strings = new Dictionary<string, object>(standardValues.Count);
            foreach (object value in standardValues)
            {
                string s = this.GetString(value);
                if (!string.IsNullOrEmpty(s))
                {
                    this._strings.Add(s, value);
                }
            }
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// This override checks to see if we have a localized string for the value, before deferring to the base class.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.
        /// </param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> to use as the current culture.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value, or null if the value couldn't be converted.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var stringValue = value as string;

            if (stringValue != null)
            {
                // If no display string matches (or, for flags, any part is unknown), the result is
                // null and the base parser gets the string instead.
                object result = this._isFlags ? this.GetMultiValue(stringValue) : this.GetValue(stringValue);
                if (result == null)
                {
                    result = base.ConvertFrom(context, culture, value);
                }

                return result;
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter 
        /// is invoked. This parameter or properties of this parameter can be null.
        /// </param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> to use as the current culture.
        /// </param>
        /// <param name="value">
        /// The <see cref="Object"/> to convert.
        /// </param>
        /// <param name="destinationType">
        /// The <see cref="Type"/> to convert the <paramref name="value"/> parameter to.
        /// </param>
        /// <returns>
        /// An <see cref="Object"/> that represents the converted value, or null if the value couldn't be converted.
        /// </returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only conversion to string is localized. Null values and other target types go to the
            // base converter.
            if ((value != null) && (destinationType == typeof(string)))
            {
                return this._isFlags ? this.GetMultiValue(value) : this.GetString(value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Determines whether the specified number is a power of two.
        /// </summary>
        /// <param name="number">
        /// The number to check.
        /// </param>
        /// <returns>
        /// True if the number is a power of 2.
        /// </returns>
        private static bool IsPowerOfTwo(uint number)
        {
            // For example, 8 & 7 == 0 gives true and 6 & 5 == 4 gives false. Zero is excluded, so
            // a zero member is never listed as a set bit.
            switch(number)
            {
                case 0:     return false;    
                case 1:     return true;
                default:    return ((number & (number - 1)) == 0);
            }
        }

        /// <summary>
        /// Finds the string that represents the specified value by looking it up in the resource provider.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The name, or the lookup key if there's no name matching that value.
        /// </returns>
        private string GetString(object value)
        {
            Type type = value.GetType();
            // For example, member Fast of an enum named Mode gives the key "Mode_Fast". An
            // undefined value formats as a number inside the key.
            string key = string.Format("{0}_{1}", type.Name, value);

            string name = this._resourceReader.ReadString(key);
            if (string.IsNullOrEmpty(name))
            {
                // With no resource entry, the key itself is shown. The constructor maps it back
                // too, so the key also parses.
                name = key;
            }

            return name;
        }

        /// <summary>
        /// Combines the names of all the bit values matching this value into a single comma-separated string.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The combined name, or null if there are no matching names.
        /// </returns>
        private string GetMultiValue(object value)
        {
            // A defined value, including a defined combined member or zero, shows under its own
            // name rather than being split into bits.
            if (Enum.IsDefined(value.GetType(), value))
            {
                return this.GetString(value);
            }

            // Convert.ToUInt32 throws OverflowException for negative underlying values, so flags
            // enums need non-negative members.
            uint uintValue = Convert.ToUInt32(value);

            string combinedName = null;

            // Go down the list finding either an exact match, or bits that are set in the value.
            foreach (object enumValue in this._values)
            {
                var check = Convert.ToUInt32(enumValue);

                // Only single-bit members are listed, in Enum.GetValues order. For example, 5 with
                // A=1, B=2, C=4 gives "A's name, C's name".
                if (IsPowerOfTwo(check) && (check & uintValue) == check)
                {
                    string displayName = this.GetString(enumValue);

                    if (combinedName == null)
                    {
                        combinedName = displayName;
                    }
                    else
                    {
                        combinedName = string.Format("{0}, {1}", combinedName, displayName);
                    }
                }
            }

            // The result is null when no single-bit member matches, and ConvertTo then returns
            // null.
            return combinedName;
        }

        /// <summary>
        /// Gets the value for a particular string.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The value object.
        /// </returns>
        private object GetValue(string value)
        {
            object theValue;
            this._strings.TryGetValue(value, out theValue);
            return theValue;
        }

        /// <summary>
        /// Gets the value of a multi-valued (bitmask) enum that has had a string output for it.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The value object.
        /// </returns>
        private object GetMultiValue(string value)
        {
            // This reverses the output above: each trimmed part is looked up and the values are
            // ORed, so 1 | 4 = 5. A display string that itself contains a comma cannot be matched.
            string[] list = value.Split(',');
            uint flagsAggregate = 0;
            foreach (string bitfield in list)
            {
                string trimmedField = bitfield.Trim();
                object theValue;
                if (!this._strings.TryGetValue(trimmedField, out theValue))
                {
                    // One unknown part fails the whole string, so the caller falls back to the
                    // base parser.
                    return null;
                }

                flagsAggregate |= Convert.ToUInt32(theValue);
            }

            return Enum.ToObject(this.EnumType, flagsAggregate);
        }
    }
}
