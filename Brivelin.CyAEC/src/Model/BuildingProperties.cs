/*
 * Holds a building's name and base level as dialog data that can be copied, cloned, serialized and
 * edited on a dialog page. The base class handles the name and type data, while this class adds
 * the base level. The serialization constructor and GetObjectData round-trip that level under the
 * key "BaseLevel". CopyValuesTo writes the name and level into another BuildingProperties.
 * AddDialogPages binds a new BuildingPropertiesPage to this instance, so that page reads its
 * values from this object and writes them back to it.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Name and base level of a building.
	/// </summary>
	[Serializable]
	public class BuildingProperties : BaseProperties, ICyDialogPageProvider
	{
		private double baseLevel;

		public BuildingProperties()
			: base(typeof(BBuilding), 0)
		{
		}

		public BuildingProperties(BuildingProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			// The null check runs after base(source) has already received the argument.
			baseLevel = source.baseLevel;
		}

		protected BuildingProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The key must match the one written in GetObjectData, or deserialization throws for a
			// missing entry.
			baseLevel = info.GetDouble("BaseLevel");
		}

		/// <summary>
		/// The level of the building's lowest floor; its first story starts there.
		/// </summary>
		public double BaseLevel
		{
			get { return baseLevel; }
			set { baseLevel = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			// Copying onto itself is a no-op, so Clone-like self calls cost nothing.
			if (ReferenceEquals(destination, this))
				return;
			BuildingProperties props = destination as BuildingProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BuildingProperties'.");
			// Only the name and base level are copied; base.CopyValuesTo is not called, so any
			// other base data stays as the destination had it.
			props.objectName = objectName;
			props.baseLevel = baseLevel;
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			// The page is bound to this very instance, so confirming the dialog changes this
			// object rather than a copy.
			return ModelPages.AddPage(args, new BuildingPropertiesPage(), this);
		}

		public override object Clone()
		{
			return new BuildingProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("BaseLevel", baseLevel);
		}
	}
}
