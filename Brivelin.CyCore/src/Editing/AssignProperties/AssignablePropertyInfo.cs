/*
 * Holds one node of a tree of assignable items: either a reflected property with its description
 * and type, or a fellow object with its index, each with a chosen flag and an optional options
 * control. Nodes keep a link to their parent and a list of children, so the tree can be walked in
 * both directions. Cloning copies the whole subtree into new nodes whose parent links point at the
 * copies, while property info, fellow object and options control are shared with the source.
 */
namespace Brivelin.CyCore.Editing.AssignProperties
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Windows.Forms;

	using Brivelin.CyGUI.Base;
	using Brivelin.PrilaZo.Attributes;

	public class AssignablePropertyInfo : ICloneable
	{
		#region Private Data Members
		AssignablePropertyInfo parent;
		List<AssignablePropertyInfo> children;
		bool chosen;
		PropertyInfo propertyInfo;
		string description;
		AssignablePropertyType propertyType;
		BaseObject fellowObject;
		int fellowObjectIndex;
		UserControl optionsControl;
		#endregion

		#region Private AssignablePropertyInfo()
		/// <summary>
		/// Used only by CopyValuesFrom, which sets every field itself, including parent.
		/// </summary>
		private AssignablePropertyInfo()
		{
		}
		#endregion

		#region Public AssignablePropertyInfo(parent, propertyInfo, localizedDescription, propertyType)
		public AssignablePropertyInfo(AssignablePropertyInfo parent, PropertyInfo propertyInfo, string localizedDescription, AssignablePropertyType propertyType)
		{
			this.parent = parent;
			this.children = new List<AssignablePropertyInfo>();
			// New nodes start chosen.
			this.chosen = true;
			this.propertyInfo = propertyInfo;
			this.description = localizedDescription;
			this.propertyType = propertyType;
			this.fellowObject = null;
			this.fellowObjectIndex = -1;
			this.optionsControl = null;
		}
		#endregion

		#region Public AssignablePropertyInfo(parent, fellowObject, fellowObjectIndex, propertyType)
		public AssignablePropertyInfo(AssignablePropertyInfo parent, ICyDialogFellowObject fellowObject, int fellowObjectIndex, AssignablePropertyType propertyType)
		{
			this.parent = parent;
			this.children = new List<AssignablePropertyInfo>();
			this.chosen = true;
			this.propertyInfo = null;
			this.propertyType = propertyType;
			// A fellow object that is not a BaseObject is stored as null, and the description is
			// then left null too.
			this.fellowObject = fellowObject as BaseObject;
			this.fellowObjectIndex = fellowObjectIndex;
			if (this.fellowObject != null)
			{
				this.description = this.fellowObject.DialogTitle;
			}
			this.optionsControl = null;
		}
		#endregion

		#region Public AssignablePropertyInfo(source)
		public AssignablePropertyInfo(AssignablePropertyInfo source)
		{
			// The copy keeps the source's parent, but its children are rebuilt with parent links
			// pointing at the copy.
			this.parent = source.parent;
			CopyValuesFrom(source);
		}
		#endregion 

		#region ICloneable Members
		public object Clone()
		{
			return new AssignablePropertyInfo(this);
		}
		#endregion

		#region Public Properties
		public AssignablePropertyInfo Parent
		{
			get
			{
				return this.parent;
			}
		}
		public List<AssignablePropertyInfo> Children
		{
			get
			{
				return this.children;
			}
		}
		public bool Chosen
		{
			get
			{
				return this.chosen;
			}
			set
			{
				this.chosen = value;
			}
		}
		public PropertyInfo PropertyInfo
		{
			get
			{
				return this.propertyInfo;
			}
		}
		public string Description
		{
			get
			{
				return this.description;
			}
		}
		public AssignablePropertyType PropertyType
		{
			get
			{
				return this.propertyType;
			}
		}
		public BaseObject FellowObject
		{
			get
			{
				return this.fellowObject;
			}
		}
		public int FellowObjectIndex
		{
			get
			{
				return this.fellowObjectIndex;
			}
		}
		public UserControl OptionsControl
		{
			get
			{
				return this.optionsControl;
			}
			set
			{
				this.optionsControl = value;
			}
		}
		#endregion

		#region Private void CopyValuesFrom(source)
		private void CopyValuesFrom(AssignablePropertyInfo source)
		{
			this.chosen = source.chosen;
			this.propertyInfo = source.propertyInfo;
			this.description = source.description;
			this.propertyType = source.propertyType;

			// Each child is rebuilt recursively, so changing Chosen on a node of the copy leaves
			// the source tree's flags untouched.
			this.children = new List<AssignablePropertyInfo>(source.children.Count);
			AssignablePropertyInfo child;
			foreach (AssignablePropertyInfo sourceChild in source.children)
			{
				child = new AssignablePropertyInfo();
				child.parent = this;
				child.CopyValuesFrom(sourceChild);
				this.children.Add(child);
			}

			// These are reference assignments, so source and copy share the same fellow object and
			// options control.
			this.fellowObject = source.fellowObject;
			this.fellowObjectIndex = source.fellowObjectIndex;
			this.optionsControl = source.optionsControl;
		}
		#endregion
	}
}
