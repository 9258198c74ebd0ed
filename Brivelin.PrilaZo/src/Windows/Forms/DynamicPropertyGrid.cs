using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

namespace Brivelin.PrilaZo.Windows.Forms
{
	#region PropertyDefinition
	/// <summary>
	/// Defines a dynamic property.
	/// </summary>
	public class PropertyDefinition
	{
		/// <summary>
		/// Type, editor and converter are held as assembly-qualified name strings. The Type
		/// overloads convert with AssemblyQualifiedName and throw NullReferenceException when given
		/// a null Type. The string overloads accept null.
		/// </summary>
		private Attribute[] attributes;
		private string category;
		/// <summary>
		/// Null means there is no default: the descriptor then disables reset and serializes any
		/// non-null value.
		/// </summary>
		private object defaultVal;
		private string desc;
		private string editorType;
		/// <summary>
		/// The name-based lookups in PropertyDefinitionCollection compare Name, not Key.
		/// </summary>
		private string key;
		private string name;
		private string type;
		private string typeconv;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		public PropertyDefinition(string key, string name, string type) :
			this(key, name, type, null, null, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The type of the property.</param>
		public PropertyDefinition(string key, string name, Type type) :
			this(key, name, type.AssemblyQualifiedName, null, null, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		public PropertyDefinition(string key, string name, string type, string category) :
			this(key, name, type, category, null, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		public PropertyDefinition(string key, string name, Type type, string category) :
			this(key, name, type.AssemblyQualifiedName, category, null, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description) :
			this(key, name, type, category, description, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description) :
			this(key, name, type.AssemblyQualifiedName, category, description, null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description,object defaultValue)
		{
			// Every other constructor ends here. The editor and converter names stay null unless
			// the eight-argument overload sets them after this body runs.
			this.key = key;
			this.name = name;
			this.type = type;
			this.category = category;
			this.desc = description;
			this.defaultVal = defaultValue;
			// Attributes stay null until assigned through the Attributes property; no constructor
			// fills them.
			attributes = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description, object defaultValue) :
			this(key, name, type.AssemblyQualifiedName, category, description, defaultValue)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The assembly qualified name of the editor to use.</param>
		/// <param name="typeConverter">The assembly qualified name of the type converter.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description, object defaultValue, 
			string editor, string typeConverter) :
			this(key, name, type, category, description, defaultValue)
		{
			this.editorType = editor;
			this.typeconv = typeConverter;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The assembly qualified name of the editor to use.</param>
		/// <param name="typeConverter">The assembly qualified name of the type converter.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description, object defaultValue, 
			string editor, string typeConverter) :
			this(key, name, type.AssemblyQualifiedName, category, description, defaultValue, 
			editor, typeConverter)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The editor to use.</param>
		/// <param name="typeConverter">The assembly qualified name of the type converter.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description, object defaultValue, 
			Type editor, string typeConverter) :
			this(key, name, type, category, description, defaultValue,
			editor.AssemblyQualifiedName, typeConverter)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The editor to use.</param>
		/// <param name="typeConverter">The assembly qualified name of the type converter.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description, object defaultValue, 
			Type editor, string typeConverter) :
			this(key, name, type.AssemblyQualifiedName, category, description, defaultValue,
			editor.AssemblyQualifiedName, typeConverter)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The assembly qualified name of the editor to use.</param>
		/// <param name="typeConverter">The type converter.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description, object defaultValue, 
			string editor, Type typeConverter) :
			this(key, name, type, category, description, defaultValue, 
			editor, typeConverter.AssemblyQualifiedName)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The assembly qualified name of the editor to use.</param>
		/// <param name="typeConverter">The type converter.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description, object defaultValue, 
			string editor, Type typeConverter) :
			this(key, name, type.AssemblyQualifiedName, category, description, defaultValue, 
			editor, typeConverter.AssemblyQualifiedName)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The assembly qualified name of the type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The editor to use.</param>
		/// <param name="typeConverter">The type converter.</param>
		public PropertyDefinition(string key, string name, string type, 
			string category, string description, object defaultValue, 
			Type editor, Type typeConverter) :
			this(key, name, type, category, description, defaultValue,
			editor.AssemblyQualifiedName, typeConverter.AssemblyQualifiedName)
		{}
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinition"/> class.
		/// </summary>
		/// <param name="key">The unique key.</param>
		/// <param name="name">The display name of the property.</param>
		/// <param name="type">The type of the property.</param>
		/// <param name="category">The category of the property in a PropertyGrid.</param>
		/// <param name="description">The description of the property.</param>
		/// <param name="defaultValue">The default value of the key.</param>
		/// <param name="editor">The editor to use.</param>
		/// <param name="typeConverter">The type converter.</param>
		public PropertyDefinition(string key, string name, Type type, 
			string category, string description, object defaultValue, 
			Type editor, Type typeConverter) :
			this(key, name, type.AssemblyQualifiedName, category, description, defaultValue,
			editor.AssemblyQualifiedName, typeConverter.AssemblyQualifiedName)
		{}
		#endregion

		/// <summary>
		/// Gets or sets the attributes which shall be added.
		/// </summary>
		public Attribute[] Attributes
		{
			get {return attributes;} 
			set {attributes = value;}}

		/// <summary>
		/// Gets or sets the category of the property.
		/// </summary>
		public string Category
		{
			get { return category;} 
			set { category = value;}}

		/// <summary>
		/// Gets or sets the assembly qualified name of the type converter.
		/// </summary>
		public string ConverterTypeName
		{
			get { return typeconv; }
			set { typeconv = value; }
		}

		/// <summary>
		/// Gets or sets the default value of the key.
		/// </summary>
		public object DefaultValue
		{
			get { return defaultVal;} 
			set { defaultVal = value;}
		}

		/// <summary>
		/// Gets or sets the description of the property.
		/// </summary>
		public string Description
		{
			get { return desc;} 
			set { desc = value;}
		}
		
		/// <summary>
		/// Gets or sets the assembly qualified name of the type of the editor.
		/// </summary>
		public string EditorTypeName
		{
			get { return editorType;}
			set { editorType = value;}
		}

		/// <summary>
		/// Gets or sets the key of the property.
		/// </summary>
		public string Key
		{
			get { return key;} 
			set { key = value;}
		}

		/// <summary>
		/// Gets or sets the display name of the property.
		/// </summary>
		public string Name
		{
			get { return name;}
			set { name = value;}
		}

		/// <summary>
		/// Gets or sets the assembly qualified name of the type of the property.
		/// </summary>
		public string TypeName
		{
			// The descriptor resolves this with Type.GetType. A type outside mscorlib and the
			// calling assembly therefore needs its assembly-qualified name, or it resolves to
			// null.
			get { return type;} 
			set { type = value;}
		}
	}
	#endregion

	#region PropertyDefinitionCollection
	/// <summary>
	/// Encapsulates a list of <see cref="PropertyDefinition"/> objects.
	/// </summary>
	[Serializable]
	public class PropertyDefinitionCollection : IList
	{
		/// <summary>
		/// Untyped store. The explicit IList members cast to PropertyDefinition, so adding any
		/// other type through IList throws InvalidCastException; null passes the cast.
		/// </summary>
		private ArrayList props;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinitionCollection"/> class.
		/// </summary>
		public PropertyDefinitionCollection()
		{
			props = new ArrayList();
		}
		#endregion

		/// <summary>
		/// Gets the number of items in the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		public int Count
		{
			get{ return props.Count;}
		}
		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool IsFixedSize
		{
			get{ return false;}
		}

		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool IsReadOnly
		{
			get{ return false;}
		}
		/// <summary>
		/// Always returns false.
		/// </summary>
		public bool IsSynchronized
		{
			get{ return false;}
		}
		
		/// <summary>
		/// Gets an object that can be used to synchronize access to
		/// the <see cref="PropertyDefinitionCollection"/> object.
		/// </summary>
		object System.Collections.ICollection.SyncRoot
		{
			get{ return null;}
		}

		/// <summary>
		/// Gets or sets the item at the specified index's position.
		/// </summary>
		public PropertyDefinition this[int index]
		{
			get { return (PropertyDefinition)props[index]; }
			set { props[index] = value; }
		}

		/// <summary>
		/// Adds an item to the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		/// <param name="value">The System.Object to add to the <see cref="PropertyDefinitionCollection"/>.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(PropertyDefinition value)
		{
			// ArrayList.Add returns the new index, which equals Count before the add.
			return props.Add(value);
		}
		/// <summary>
		/// Adds a range of elements into the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		/// <param name="array">A <see cref="PropertyDefinition"/> array which elements shall be added.</param>
		public void AddRange(PropertyDefinition[] array)
		{
			// A null array throws ArgumentNullException. Null elements inside the array are added
			// as they are.
			props.AddRange(array);
		}

		/// <summary>
		/// Removes all items from the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		public void Clear()
		{
			props.Clear();
		}

		/// <summary>
		/// Determines whether a value is in the collection.
		/// </summary>
		/// <param name="item">The Object to locate in the collection.</param>
		/// <returns>True if the Object is found in the collection; otherwise - false.</returns>
		public bool Contains(PropertyDefinition item)
		{
			// PropertyDefinition does not override Equals, so this matches by reference. A
			// separate instance with the same field values is not found.
			return props.Contains(item);
		}
		/// <summary>
		/// Checks wether a property exists with the specified name.
		/// </summary>
		/// <param name="name">The name of the item to search for.</param>
		/// <returns>True if found; otherwise false.</returns>
		public bool Contains(string name)
		{
			// String == compares ordinally and case-sensitively, and a null name matches
			// definitions whose Name is null. A null entry in the list throws
			// NullReferenceException here.
			foreach(PropertyDefinition def in props)
				if(def.Name == name)
					return true;
			return false;
		}

		/// <summary>
		/// Copies the entire <see cref="PropertyDefinitionCollection"/> to a
		/// compatible one-dimensional System.Array, starting at the beginning
		/// of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the destination
		/// of the elements copied from <see cref="PropertyDefinitionCollection"/>. The System.Array
		/// must have zero-based indexing.</param>
		public void CopyTo(PropertyDefinition[] array)
		{
			// The target must have room for Count elements, or ArrayList.CopyTo throws
			// ArgumentException.
			props.CopyTo(array);
		}
		/// <summary>
		/// Copies the entire <see cref="PropertyDefinitionCollection"/> to a
		/// compatible one-dimensional System.Array, starting at the specified
		/// array index.
		/// </summary>
		/// <param name="array">The one-dimensional System.Array that is the destination
		/// of the elements copied from <see cref="PropertyDefinitionCollection"/>. The System.Array
		/// must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins</param>
		public void CopyTo(PropertyDefinition[] array, int index)
		{
			props.CopyTo(array, index);
		}

		/// <summary>
		/// Returns a new <see cref="PropertyDefinitionCollection"/> Enumerator.
		/// </summary>
		/// <returns>An <see cref="PropertyDefinitionCollection"/> that can be used to
		/// iterate through the collection.</returns>
		public IEnumerator GetEnumerator()
		{
			// Adding or removing items while enumerating makes the enumerator throw
			// InvalidOperationException.
			return props.GetEnumerator();
		}

		/// <summary>
		/// Searches for the specified PropertyDefinition and
		/// returns the zero-based index of the first occurrence within the
		/// entire <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		/// <param name="value">The <see cref="PropertyDefinition"/> object to locate in the
		/// <see cref="PropertyDefinitionCollection"/>.</param>
		/// <returns>The zero-based index of the first occurrence of value
		/// within the entire <see cref="PropertyDefinitionCollection"/>, if found;
		/// otherwise, -1.</returns>
		public int IndexOf(PropertyDefinition value)
		{
			return props.IndexOf(value);
		}
		/// <summary>
		/// Gets the position of a specified item.
		/// </summary>
		/// <param name="name">The name of the item to locate position.</param>
		/// <returns>The index if found; otherwise -1.</returns>
		public int IndexOf(string name)
		{
			// Returns the first match only. Example: names A, B, A give IndexOf("A") = 0, so the
			// second A cannot be reached by name.
			int count = 0;
			foreach(PropertyDefinition def in props)
				if(def.Name == name)
					return count;
				else
					count++;
			return -1;
		}

		/// <summary>
		/// Inserts an element into the <see cref="PropertyDefinitionCollection"/>
		/// at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value
		/// should be inserted.</param>
		/// <param name="value">The PropertyDefinition to insert.</param>
		public void Insert(int index, PropertyDefinition value)
		{
			props.Insert(index, value);
		}

		/// <summary>
		/// Removes the item represented by the specified 
		/// <see cref="PropertyDefinition"/> from the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		public void Remove(PropertyDefinition obj)
		{
			props.Remove(obj);
		}
		/// <summary>
		/// Removes the item with the specified name from the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		/// <param name="name">The name of the item to remove.</param>
		public void Remove(string name)
		{
			// Removes only the first definition with that name; an unknown name is ignored.
			int index = IndexOf(name);
			if(index >= 0)
				RemoveAt(index);
		}

		/// <summary>
		/// Removes the item with the specified index from the <see cref="PropertyDefinitionCollection"/>.
		/// </summary>
		public void RemoveAt(int index)
		{
			props.RemoveAt(index);
		}

		/// <summary>
		/// Copies the entries in the <see cref="PropertyDefinitionCollection"/> to a new array.
		/// </summary>
		/// <returns>A new PropertyDefinition array containg the <see cref="PropertyDefinitionCollection"/> entries.</returns>
		public PropertyDefinition[] ToArray()
		{
			// Typed copy into a new array; later changes to the collection do not affect it.
			return (PropertyDefinition[])props.ToArray(typeof(PropertyDefinition));
		}

		#region Explicit IList Implementation
		void ICollection.CopyTo(Array array, int index)
		{
			// A target array that is not a PropertyDefinition[], such as an object[], throws
			// InvalidCastException.
			this.CopyTo((PropertyDefinition[])array, index);
		}
		int IList.Add(object value)
		{ 
			return Add((PropertyDefinition)value);
		}
		bool IList.Contains(object obj)
		{ 
			return Contains((PropertyDefinition)obj);
		}
		object IList.this[int index]
		{ 
			get{ return this[index];}
			set{ this[index] = (PropertyDefinition)value;}
		}
		int IList.IndexOf(object obj)
		{ 
			return IndexOf((PropertyDefinition)obj);
		}
		void IList.Insert(int index,object value)
		{ 
			Insert(index, (PropertyDefinition)value);
		}
		void IList.Remove(object value)
		{
			// The cast selects the PropertyDefinition overload, so a string value throws
			// InvalidCastException instead of removing by name.
			Remove((PropertyDefinition)value);
		}
		#endregion
	}
	#endregion

	#region PropertyDefinitionDescriptor
	/// <summary>
	/// Describes a dynamic property.
	/// </summary>
	public class PropertyDefinitionDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// The descriptor stores no value; every read and write goes through owner.
		/// </summary>
		private PropertyContainer owner;
		private PropertyDefinition item;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinitionDescriptor"/> class.
		/// </summary>
		/// <param name="item">The <see cref="PropertyDefinition"/> object to use.</param>
		/// <param name="container">The owner of the property.</param>
		/// <param name="name">The name of the item.</param>
		/// <param name="attribs">An array of attributes.</param>
		public PropertyDefinitionDescriptor(PropertyDefinition item, 
			PropertyContainer container, string name, Attribute[] attribs) : 
			base(name, attribs) 
		{
			// The descriptor's name and attributes come from the arguments, not from item.Name or
			// item.Attributes.
			this.owner = container;
			this.item = item;
		}
		#endregion

		/// <summary>
		/// Gets the owner container of the descriptor.
		/// </summary>
		public PropertyContainer Container
		{
			get { return owner;}
		}

		/// <summary>
		/// Gets the <see cref="PropertyDefinition"/> object used.
		/// </summary>
		public PropertyDefinition Item
		{
			get { return item;}
		}

		/// <summary>
		/// Gets the type of the owner of the <see cref="PropertyDefinition"/> object.
		/// </summary>
		public override Type ComponentType
		{
			// Returns the runtime type of the PropertyDefinition instance, not the type of owner.
			get{ return item.GetType(); }
		}
		/// <summary>
		/// Returns true if the property is read-only, false otherwise.
		/// </summary>
		public override bool IsReadOnly
		{
			// Read-only only when the descriptor's attributes include ReadOnlyAttribute.Yes;
			// without it, the grid allows editing.
			get{ return this.Attributes.Matches(ReadOnlyAttribute.Yes); }
		}
		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		public override Type PropertyType
		{
			// Resolved on every call. Type.GetType returns null, not an exception, when the name
			// cannot be resolved.
			get{ return Type.GetType(item.TypeName); }
		}

		/// <summary>
		/// Returns whether resetting an object changes its value.
		/// </summary>
		/// <param name="component">The component to test for reset capability.</param>
		/// <returns>True if resetting the component changes its value;
		/// otherwise, false.</returns>
		public override bool CanResetValue(object component)
		{
			// A null default disables reset entirely.
			if(item.DefaultValue == null)
				return false;
			// Reset is offered only when the current value differs from the default. Example: with
			// default 5, a current value of 5 gives false, while 7 or null gives true.
			return !object.Equals(GetValue(component), item.DefaultValue); 
		}

		/// <summary>
		/// Gets the current value of the property on a component.
		/// </summary>
		/// <param name="component">The component with the property for which to retrieve the value.</param>
		/// <returns>The value of a property for a given component.</returns>
		public override object GetValue(object component)
		{
			// Value starts as null and is returned as the owner leaves it. The component argument
			// is not consulted, so every component reads through the same owner.
			PropertyDefinitionEventArgs e = new PropertyDefinitionEventArgs(item, null);
			owner.OnGetValue(e);
			return e.Value;
		}

		/// <summary>
		/// When overridden in a derived class, resets the value for this property
		/// of the component to the default value.
		/// </summary>
		/// <param name="component">The component with the property value that
		/// is to be reset to the default value.</param>
		public override void ResetValue(object component)
		{
			// Goes through SetValue, so the owner sees a reset as an ordinary write.
			SetValue(component, item.DefaultValue); 
		}

		/// <summary>
		/// Sets the value of the component to a different value.
		/// </summary>
		/// <param name="component">The component with the property value that is to be set.</param>
		/// <param name="value">The new value.</param>
		public override void SetValue(object component, object value)
		{
			PropertyDefinitionEventArgs e = new PropertyDefinitionEventArgs(item, value);
			// Only the owner is told of the change; this method raises no other event.
			owner.OnSetValue(e);
		}

		/// <summary>
		/// Returns whether the value of the given object should be serialized.
		/// </summary>
		/// <param name="component">The component to test for serialization.</param>
		/// <returns>True if the property should be persisted; otherwise, false.</returns>
		public override bool ShouldSerializeValue(object component)
		{
			object val = GetValue(component);
			// Both null counts as the default, so nothing is persisted. Example: default null with
			// value "x" serializes; default 3 with value 3 does not.
			if(item.DefaultValue == null && val == null)
				return false;
			return !object.Equals(val, item.DefaultValue); 
		}
	}
	#endregion

	#region PropertyDefinitionEventArgs
	/// <summary>
	/// Contains data for a ValueChanged event.
	/// </summary>
	public class PropertyDefinitionEventArgs : EventArgs
	{
		private PropertyDefinition definition;
		private object val;

		#region Ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyDefinitionEventArgs"/> class.
		/// </summary>
		/// <param name="property">The <see cref="PropertyDefinition"/> object.</param>
		/// <param name="val">The value of the item.</param>
		public PropertyDefinitionEventArgs (PropertyDefinition property, object val) 
		{
			this.definition = property;
			this.val = val;
		}
		#endregion

		/// <summary>
		/// Gets the associated property definition for the descriptor.
		/// </summary>
		public PropertyDefinition Property
		{
			get { return definition; } 
		}
		/// <summary>
		/// Gets or sets the value of the item.
		/// </summary>
		public object Value
		{
			get { return val; }
			// Settable because the same object carries data both ways: SetValue supplies the
			// value, while for GetValue the owner fills it in.
			set { val = value; }
		}
	}
	#endregion
}
