using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// The building elements' display settings of one view: kept in the properties of the view's
	/// foil, copied to a plan sheet's viewport from the view it shows. The element families add
	/// the settings they draw by.
	/// </summary>
	[Serializable]
	public class ViewAECProperties : BaseProperties, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// Settings of the views of objects of the given type (e.g. a 2D view, a plan viewport).
		/// </summary>
		public ViewAECProperties(Type viewObjectType)
			: base(viewObjectType, 0)
		{
		}

		public ViewAECProperties(ViewAECProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected ViewAECProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Copies the settings into other view settings; any other destination throws.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null)
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			if (!(destination is ViewAECProperties))
				throw new BaseArgumentException("Parameter has not type 'ViewAECProperties'.", "destination");
			((ViewAECProperties) destination).objectName = objectName;
		}

		public override object Clone()
		{
			return new ViewAECProperties(this);
		}

		/// <summary>
		/// Reads the name of the settings; false without a category.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			Brivelin.PrilaZo.Configuration.CyConfigOption option = eventArgs.ConfigCategory.Options["Name"];
			objectName = option != null && option.Value != null ? (string) option.Value : string.Empty;
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			if (eventArgs == null || eventArgs.ConfigCategory == null)
				return false;
			eventArgs.ConfigCategory.Options["Name", true].Value = objectName;
			return true;
		}
	}
}
