using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// How a room's area is counted: where it is bounded, the area type entry of the AEC tables
	/// it belongs to and the factor it contributes with (e.g. 0.5 for half).
	/// </summary>
	[Serializable]
	public class RoomAreaProperties : BaseProperties
	{
		/// <summary>
		/// Where the room's area ends: at the floor's outline, at the wall surfaces, at the wall
		/// axes, at walls, at partial walls or in open space.
		/// </summary>
		public enum BoundaryType
		{
			Bottom,
			WallSurface,
			WallAxis,
			Wall,
			PartialWall,
			Space
		}

		/// <summary>
		/// The room usages of the AEC tables (AECManager.AecTables); a new room is a usable area.
		/// </summary>
		public static readonly string[] AreaTypeEntries = { "Usable", "Support", "Traffic" };

		private BoundaryType bounds = BoundaryType.Bottom;
		private string areaTypeEntry = AreaTypeEntries[0];
		private double contributionFactor = 1.0;

		public RoomAreaProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		public RoomAreaProperties(RoomAreaProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected RoomAreaProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			bounds = (BoundaryType) info.GetValue("Bounds", typeof(BoundaryType));
			areaTypeEntry = info.GetString("AreaTypeEntry");
			contributionFactor = info.GetDouble("ContributionFactor");
		}

		public BoundaryType Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}

		public string AreaTypeEntry
		{
			get { return areaTypeEntry; }
			set { areaTypeEntry = value; }
		}

		public double ContributionFactor
		{
			get { return contributionFactor; }
			set { contributionFactor = value; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			RoomAreaProperties props = destination as RoomAreaProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'RoomAreaProperties'.");
			props.bounds = bounds;
			props.areaTypeEntry = areaTypeEntry;
			props.contributionFactor = contributionFactor;
		}

		public override object Clone()
		{
			return new RoomAreaProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Bounds", bounds);
			info.AddValue("AreaTypeEntry", areaTypeEntry);
			info.AddValue("ContributionFactor", contributionFactor);
		}
	}
}
