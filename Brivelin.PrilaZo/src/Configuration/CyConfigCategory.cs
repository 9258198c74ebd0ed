using System;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A named section of a configuration: options and sub categories.
	/// </summary>
	public class CyConfigCategory : CyConfigBase
	{
		private readonly CyConfigOptionCollection options;
		private readonly CyConfigCategoryCollection categories;

		public CyConfigCategory(string itemName)
			: base(itemName)
		{
			options = new CyConfigOptionCollection(this);
			categories = new CyConfigCategoryCollection(this);
		}

		public override CyConfigBaseType BaseType
		{
			get { return CyConfigBaseType.CyConfigCategory; }
		}

		public CyConfigOptionCollection Options
		{
			get { return options; }
		}

		public CyConfigCategoryCollection Categories
		{
			get { return categories; }
		}

		/// <summary>
		/// The sub category of this name, or null.
		/// </summary>
		public CyConfigCategory FindCategory(string name)
		{
			return categories[name];
		}

		/// <summary>
		/// The value of the named option; defaultValue when the option is missing, holds null or a
		/// value that does not convert to T.
		/// </summary>
		public T GetValue<T>(string name, T defaultValue)
		{
			CyConfigOption option = options[name];
			if (option == null || option.Value == null)
			{
				return defaultValue;
			}
			object value = option.Value;
			if (value is T)
			{
				return (T)value;
			}
			try
			{
				Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				if (type.IsEnum)
				{
					return (T)Enum.ToObject(type, value is string ? Enum.Parse(type, (string)value) : value);
				}
				return (T)Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		/// <summary>
		/// Sets the value of the named option, creating the option if needed.
		/// </summary>
		public void SetValue<T>(string name, T value)
		{
			options[name, true].Value = value;
		}

		/// <summary>
		/// The value of an option of a sub category, converted to the type of defaultValue; defaultValue
		/// when the category or option is missing.
		/// </summary>
		public object this[string category, string option, object defaultValue]
		{
			get
			{
				CyConfigCategory sub = categories[category];
				if (sub == null || defaultValue == null)
					return sub == null ? defaultValue : sub.GetValue<object>(option, null);
				return typeof(CyConfigCategory).GetMethod("GetValue").MakeGenericMethod(defaultValue.GetType()).Invoke(sub, new object[] { option, defaultValue });
			}
		}

		/// <summary>
		/// Sets an option of a sub category, creating both as needed.
		/// </summary>
		public object this[string category, string option]
		{
			set { categories[category, true].SetValue(option, value); }
		}
	}
}
