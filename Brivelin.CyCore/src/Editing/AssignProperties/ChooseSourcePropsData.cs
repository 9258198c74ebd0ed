/*
 * Builds the wizard data for choosing which properties to assign: a root node whose children are
 * the source object's assignable properties, followed by one node per fellow object that holds
 * that object's own properties. Properties are found by reflection through
 * AssignablePropertyAttribute, and those of object type are expanded recursively into nested
 * nodes. AddWizardPages hands this instance to a new ChooseSourcePropsPage, and copies or
 * CopyValuesTo rebuild the whole node tree.
 */
namespace Brivelin.CyCore.Editing.AssignProperties
{
	using System;
	using System.Reflection;
	using System.Windows.Forms;

	using Brivelin.CyGUI.Base;
	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Attributes;

	public class ChooseSourcePropsData : CyDialogData, ICyWizardPageProvider
	{
		#region Private Data Members
		private IBaseObject sourceObject;
		private CyDialogFellowObjectList fellowObjects;
		private AssignablePropertyInfo propertyInfo;
		#endregion

		#region Public ChooseSourcePropsData(sourceObject, fellowObjects)
		public ChooseSourcePropsData(IBaseObject sourceObject, CyDialogFellowObjectList fellowObjects)
		{
			// The root carries no PropertyInfo; its description comes from the resource string
			// strAllProps.
			this.propertyInfo = new AssignablePropertyInfo(null, null, ResourceHelper.GetString("strAllProps"), AssignablePropertyType.Object);
			this.sourceObject = sourceObject;
			if (this.sourceObject != null)
			{
				Type type = this.sourceObject.GetType();
				CollectAssignableProperties(type, this.propertyInfo);
			}
			
			this.fellowObjects = fellowObjects;
			if (fellowObjects != null)
			{
				// The loop index becomes FellowObjectIndex, so it is the position in
				// fellowObjects; for example, a fellow at position 2 keeps index 2 even when the
				// entry at position 1 was skipped as not a BaseObject.
				for (int index = 0; index < fellowObjects.Count; ++index)
				{
					BaseObject obj = fellowObjects[index] as BaseObject;
					if (obj != null)
					{
						AssignablePropertyInfo fellowinfo = new AssignablePropertyInfo(this.propertyInfo, fellowObjects[index], index, AssignablePropertyType.Object);
						this.propertyInfo.Children.Add(fellowinfo);
						Type type = obj.GetType();
						CollectAssignableProperties(type, fellowinfo);
					}
				}
			}
		}
		#endregion

		#region Public ChooseSourcePropsData(source)
		public ChooseSourcePropsData(ChooseSourcePropsData source)
			: base(source)
		{
			this.sourceObject = source.sourceObject;
			// The tree is copied node by node, so changing Chosen on the copy does not change the
			// source's flags.
			this.propertyInfo = new AssignablePropertyInfo(source.propertyInfo);
		}
		#endregion

		#region ICyWizardPageProvider Members
		public bool AddWizardPages(CyWizardPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			ChooseSourcePropsPage page = new ChooseSourcePropsPage();
			page.SetDataReference(this);
			args.WizardDialog.AddWizardPage(page);
			return true;
		}
		#endregion

		#region Public Properties
		public IBaseObject SourceObject
		{
			get
			{
				return this.sourceObject;
			}
		}
		public AssignablePropertyInfo PropertyInfo
		{
			get 
			{
				return this.propertyInfo;
			}
		}
		#endregion

		#region Public Methods
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying an instance onto itself changes nothing.
			if (Object.ReferenceEquals(destination, this))
			{
				return;
			}

			ChooseSourcePropsData target = destination as ChooseSourcePropsData;
			if(target == null)
			{
				throw new BaseArgumentException("Parameter has not type 'ChooseSourcePropsData'.", "destination");
			}
			target.sourceObject = this.sourceObject;
			target.propertyInfo = new AssignablePropertyInfo(this.propertyInfo);
		}
		/// <summary>
		/// Creates an identical copy of this instance.
		/// </summary>
		/// <returns>The new copy.</returns>		
		public override object Clone()
		{
			return new ChooseSourcePropsData(this);
		} 
		#endregion

		#region Private Static Methods
		private static void CollectAssignableProperties(Type type, AssignablePropertyInfo propInfo)
		{
			foreach (PropertyInfo pInfo in type.GetProperties())
			{
				// GetCustomAttributes(true) includes inherited attributes, and each
				// AssignablePropertyAttribute found adds its own child node.
				foreach (Attribute att in pInfo.GetCustomAttributes(true))
				{
					AssignablePropertyAttribute ca = att as AssignablePropertyAttribute;
					if (ca != null)
					{
						AssignablePropertyInfo info = new AssignablePropertyInfo(propInfo, pInfo, ca.Description, ca.PropertyType);
						// A control type that fails to construct is logged and leaves the node
						// without an options control, instead of stopping the scan.
						if (ca.OptionsControlType != null)
						{
							try
							{
								info.OptionsControl = Activator.CreateInstance(ca.OptionsControlType) as UserControl;
							}
							catch (Exception ex)
							{
								Logging.Log((object)null, "CollectAssignableProperties", ex.Message, LoggingType.Error);
								info.OptionsControl = null;
							}
						}
						propInfo.Children.Add(info);
						// Object-typed properties are expanded from the declared property type, so
						// their nested properties become grandchildren of propInfo.
						if (ca.PropertyType == AssignablePropertyType.Object)
						{
							CollectAssignableProperties(pInfo.PropertyType, info);
						}
					}
				}
			}
		}
		#endregion
	}
}
