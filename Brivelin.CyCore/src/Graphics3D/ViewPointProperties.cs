/*
 * Holds the editable name of a view point for the dialog framework and supplies the page that
 * edits it. AddDialogPages binds a new ViewPointPropertiesPage to this instance and adds it under
 * the given parent node or at the top of the container. Clone and CopyValuesTo carry the name
 * across to another instance, while the defaults handlers return false without reading or writing
 * anything.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Summary description for ViewPointProperties.
	/// </summary>
	[Serializable]
	public class ViewPointProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider, ISerializable
	{
		#region Members
		private BaseObjectCollList viewPointCollection = new BaseObjectCollList();
		public ViewPointProperties() : base(typeof(BViewPoint), 0)
		{
		}

		/// <summary>
		/// Copies the name on top of whatever base(source) copies; a null source raises
		/// BaseArgumentNullException.
		/// </summary>
		public ViewPointProperties(ViewPointProperties source): base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			
			this.ObjectName = source.ObjectName;
		}
		
		protected ViewPointProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			// Only the name is transferred, and only to another ViewPointProperties; any other
			// destination is left unchanged.
			if (destination is ViewPointProperties)
			{
				(destination as ViewPointProperties).ObjectName = this.objectName;
			}
		}
		
		public override object Clone()
		{
			return new ViewPointProperties(this);
		}
		#endregion
	
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			ViewPointPropertiesPage page = new ViewPointPropertiesPage();
			page.SetDataReference(this);
			page.ListImage = ResourceHelper.LoadBitmap("imgViewPoint32");
			// With a parent node the page becomes its child, otherwise it becomes a top-level page
			// of the container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(page);
			}
			else
			{
				args.PageContainer.PageNodes.Add(page);
			}
			return true;
		}

		/// <summary>
		/// Function to handle the "Read Defaults" function of the container of the page.
		/// </summary>
		/// <method></method>
		/// <CreatedManually/>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}

		/// <summary>
		/// Function to handle the "Write Defaults" function of the container of the page.
		/// </summary>
		/// <method></method>
		/// <CreatedManually/>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			return false;
		}
	}
}
