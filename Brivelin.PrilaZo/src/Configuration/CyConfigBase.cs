using System;

namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Common base of the configuration items: a named item in the tree CyConfig - CyConfigCategory -
	/// CyConfigOption that tracks whether it has been changed since the last save.
	/// </summary>
	public class CyConfigBase : ICyConfigBaseServices
	{
		private string itemName;
		private CyConfigBase parent;
		private bool hasChanges;

		public event CyConfigBaseEventHandler Changed;

		public CyConfigBase(string itemName)
		{
			this.itemName = itemName;
		}

		public string ItemName
		{
			get { return itemName; }
			set
			{
				if (itemName != value)
				{
					itemName = value;
					OnChanged(this, new CyConfigBaseEventArgs(this, CyConfigBaseAction.Changed));
				}
			}
		}

		public CyConfigBase Parent
		{
			get { return parent; }
			internal set { parent = value; }
		}

		public virtual CyConfigBaseType BaseType
		{
			get { return CyConfigBaseType.CyConfigBase; }
		}

		/// <summary>
		/// The configuration this item belongs to, or null while it is not part of one.
		/// </summary>
		public CyConfig Configuration
		{
			get
			{
				CyConfigBase item = this;
				while (item != null && !(item is CyConfig))
				{
					item = item.parent;
				}
				return (CyConfig)item;
			}
		}

		public bool HasChanges
		{
			get { return hasChanges; }
			set { hasChanges = value; }
		}

		public virtual void AcceptChanges()
		{
			hasChanges = false;
		}

		/// <summary>
		/// Marks this item changed, raises Changed and passes the change up to the parent items.
		/// </summary>
		public void OnChanged(object sender, CyConfigBaseEventArgs e)
		{
			hasChanges = true;
			if (Changed != null)
			{
				Changed(sender, e);
			}
			if (parent != null)
			{
				parent.OnChanged(sender, e);
			}
		}

		public void ResetChanged()
		{
			hasChanges = false;
		}

		public override string ToString()
		{
			return itemName;
		}
	}
}
