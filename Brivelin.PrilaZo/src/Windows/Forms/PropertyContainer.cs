/*
 * Presents a run-time list of property definitions to a property grid through
 * ICustomTypeDescriptor. GetProperties builds a fresh PropertyDefinitionDescriptor for each
 * definition, in collection order, and hands each one this container; attributes are derived from
 * the definition's fields. Most other descriptor members defer to TypeDescriptor, with
 * noCustomTypeDesc set so the lookup uses the class's own metadata.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// An object whose properties are defined at run time by its PropertyDefinitions; a property grid
	/// shows them, and reads and writes go through OnGetValue and OnSetValue.
	/// </summary>
	public class PropertyContainer : ICustomTypeDescriptor
	{
		/// <summary>
		/// Readonly holds only the reference; definitions can still be added or changed, and the
		/// next GetProperties call reflects them.
		/// </summary>
		private readonly PropertyDefinitionCollection properties = new PropertyDefinitionCollection();

		/// <summary>
		/// Occurs when a property value is read; handlers fill in e.Value.
		/// </summary>
		public event PropertyDefinitionEventHandler GetValue;

		/// <summary>
		/// Occurs when a property value is written.
		/// </summary>
		public event PropertyDefinitionEventHandler SetValue;

		public PropertyDefinitionCollection Properties
		{
			get { return properties; }
		}

		public virtual void OnGetValue(PropertyDefinitionEventArgs e)
		{
			// With no handlers, e is left as the caller built it, so a read returns whatever Value
			// it already held.
			if (GetValue != null)
			{
				GetValue(this, e);
			}
		}

		public virtual void OnSetValue(PropertyDefinitionEventArgs e)
		{
			if (SetValue != null)
			{
				SetValue(this, e);
			}
		}

		#region ICustomTypeDescriptor

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			// Passing true stops TypeDescriptor from calling back into this implementation, which
			// would recurse.
			return TypeDescriptor.GetAttributes(this, true);
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			// Null means the grid selects no property by default.
			return null;
		}

		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// Both overloads give the same descriptors; the attributes argument takes no part in
			// building them.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		/// <summary>
		/// One descriptor per definition, carrying its category, description, default value, editor
		/// and converter as attributes.
		/// </summary>
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			ArrayList descriptors = new ArrayList();
			foreach (PropertyDefinition definition in properties)
			{
				ArrayList attrs = new ArrayList();
				if (definition.Category != null)
				{
					attrs.Add(new CategoryAttribute(definition.Category));
				}
				if (definition.Description != null)
				{
					attrs.Add(new DescriptionAttribute(definition.Description));
				}
				// A null DefaultValue adds no attribute, so null itself cannot be declared the
				// default.
				if (definition.DefaultValue != null)
				{
					attrs.Add(new DefaultValueAttribute(definition.DefaultValue));
				}
				if (definition.EditorTypeName != null)
				{
					// The editor is named by type name and resolved by the component model when it
					// is needed.
					attrs.Add(new EditorAttribute(definition.EditorTypeName, typeof(UITypeEditor)));
				}
				if (definition.ConverterTypeName != null)
				{
					attrs.Add(new TypeConverterAttribute(definition.ConverterTypeName));
				}
				// Extra attributes follow the generated ones in the array.
				if (definition.Attributes != null)
				{
					attrs.AddRange(definition.Attributes);
				}
				// ToArray(typeof(Attribute)) yields a real Attribute[]; casting the untyped array
				// would throw.
				descriptors.Add(new PropertyDefinitionDescriptor(definition, this, definition.Name, (Attribute[])attrs.ToArray(typeof(Attribute))));
			}
			return new PropertyDescriptorCollection((PropertyDescriptor[])descriptors.ToArray(typeof(PropertyDescriptor)));
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor receives this container as its component.
			return this;
		}

		#endregion
	}
}
