/*
 * Holds the multi-copy settings that UpdateTransformations turns into copy positions: count, first
 * step and its growth, level step, z-rotation step, plane, direction and user overrides. Values
 * load from and save to a configuration category through ReadDefaults and WriteDefaults.
 * ApplyPermissions then moves plane and direction to values the permission flags allow. The copy
 * constructor, Clone and CopyValuesFrom all go through the private CopyPropertiesTo, so every copy
 * path transfers the same fields.
 */
using System;
using Brivelin.CyMath;	//	Geo3D, Vector3, Pos3D
using PlaneType = Brivelin.CyMath.Util.PlaneType;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Tools.MultiCopy
{
	#region ToolMultiCopyOptions
	/// <summary>
	/// Defines underlying value storage for ToolMultiCopyOptionsControl
	/// <para>
	///		Options are transferred between the Tool and the Control.
	///		We want to transfer a copy of values
	///		so that changes aren't committed until the user makes a choice.
	/// </para>
	/// </summary>
	public class ToolMultiCopyOptions : ICloneable, ICopyable<ToolMultiCopyOptions>, ICyDialogDefaultsProvider
	{
		//	Permissions
		public const MultiCopyPermissionFlags PermissionsDefault = MultiCopyPermissionFlags.PlaneXY
		                                                           | MultiCopyPermissionFlags.PlaneXZ
		                                                           | MultiCopyPermissionFlags.PlaneYZ
		                                                           | MultiCopyPermissionFlags.Direction0
		                                                           | MultiCopyPermissionFlags.Direction90
		                                                           | MultiCopyPermissionFlags.Direction180
		                                                           | MultiCopyPermissionFlags.Direction270
		                                                           | MultiCopyPermissionFlags.DirectionAngle
		                                                           | MultiCopyPermissionFlags.DirectionIncreaseAngle;

		/// <summary>
		/// Only PermissionsAll includes PlaneSelf; under PermissionsDefault, ApplyPermissions never
		/// keeps the Self plane.
		/// </summary>
		public const MultiCopyPermissionFlags PermissionsAll = MultiCopyPermissionFlags.PlaneXY
		                                                       | MultiCopyPermissionFlags.PlaneXZ
		                                                       | MultiCopyPermissionFlags.PlaneYZ
		                                                       | MultiCopyPermissionFlags.PlaneSelf
		                                                       | MultiCopyPermissionFlags.Direction0
		                                                       | MultiCopyPermissionFlags.Direction90
		                                                       | MultiCopyPermissionFlags.Direction180
		                                                       | MultiCopyPermissionFlags.Direction270
		                                                       | MultiCopyPermissionFlags.DirectionAngle
		                                                       | MultiCopyPermissionFlags.DirectionIncreaseAngle;

		/// <summary>
		/// Starts at PermissionsDefault; ReadDefaults leaves it unchanged, while CopyPropertiesTo
		/// copies it.
		/// </summary>
		private MultiCopyPermissionFlags permissions = PermissionsDefault;

		//	Options
		private int numberOfCopies;
		/// <summary>
		/// distance is the first step length; UpdateTransformations adds increaseDistance for each
		/// later copy.
		/// </summary>
		private double distance;
		private bool useClearance;
		private double increaseDistance;
		/// <summary>
		/// increaseLevel is added once per copy, perpendicular to the plane, so copy i is offset by
		/// (i+1) times it.
		/// </summary>
		private double increaseLevel;
		private double increaseRotateZ;
		private PlaneType plane;
		private MultiCopyDirectionType direction;
		/// <summary>
		/// userAngle is used only when direction is none of the four fixed directions; see Angle.
		/// </summary>
		private double userAngle;
		private double increaseAngle;

		private Plane userPlane;
		/// <summary>
		/// userNormal and userDimensions are null by default; when set, UpdateTransformations turns
		/// the row by the normal's angle and uses the dimensions in place of the measured object
		/// size.
		/// </summary>
		private Vector3 userNormal;
		private Vector3 userDimensions;

		#region Constructor, Cloner, Copier
		/// <summary>
		///		Constructor
		/// </summary>
		public ToolMultiCopyOptions()
		{
			numberOfCopies = 1;
			distance = 1.0;
			useClearance = false;
			increaseDistance = 0.0;
			increaseLevel = 0.0;
			increaseRotateZ = 0.0;
			// plane starts as the enum's zero value, while ReadDefaults falls back to XY.
			plane = 0;
			userPlane = null;
			userNormal = null;
			userDimensions = null;
			direction = MultiCopyDirectionType.Direction0;
			userAngle = 0.0;
			increaseAngle = 0.0;
		}

		/// <summary>
		///		Public cloner
		/// </summary>
		public virtual object Clone()
		{
			return new ToolMultiCopyOptions(this);
		}

		/// <summary>
		///		Clone
		/// </summary>
		/// <param name="srcProfile"></param>
		/// <exception cref="BaseArgumentNullException" />
		public ToolMultiCopyOptions(ToolMultiCopyOptions srcProfile)
		{
			//	Check input
			if (srcProfile == null)
				throw new BaseArgumentNullException("srcProfile");

			// CopyPropertiesTo assigns every option field, so the new instance matches the source.
			srcProfile.CopyPropertiesTo(this);
		}
		#endregion
		
		#region Properties
		public MultiCopyPermissionFlags Permissions
		{
			get { return permissions; }
			set { permissions = value; }
		}
		
		public int NumberOfCopies
		{
			get { return numberOfCopies; }
			set { numberOfCopies = value; }
		}

		public double Distance
		{
			get { return distance; }
			set { distance = value; }
		}

		public bool UseClearance
		{
			get { return useClearance; }
			set { useClearance = value; }
		}

		public double IncreaseDistance
		{
			get { return increaseDistance; }
			set { increaseDistance = value; }
		}

		public double IncreaseLevel
		{
			get { return increaseLevel; }
			set { increaseLevel = value; }
		}

		public double IncreaseRotateZ
		{
			get { return increaseRotateZ; }
			set { increaseRotateZ = value; }
		}

		public PlaneType Plane
		{
			get { return plane; }
			set { plane = value; }
		}

		public Plane UserPlane
		{
			get { return userPlane; }
			set { userPlane = value; }
		}

		public Vector3 UserNormal
		{
			get { return userNormal; }
			set { userNormal = value; }
		}

		public Vector3 UserDimensions
		{
			get { return userDimensions; }
			set { userDimensions = value; }
		}

		public MultiCopyDirectionType Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		/// <summary>
		/// Fixed directions map to 0, π/2, π and 3π/2 radians; any other direction value returns
		/// userAngle. UpdateTransformations compares the result against π/2 and 3π/2 to choose
		/// which extent clearance adds.
		/// </summary>
		public double Angle
		{
			get
			{
				switch (direction)
				{
					case MultiCopyDirectionType.Direction0:
						return 0.0;
						
					case MultiCopyDirectionType.Direction90:
						return Math.PI / 2.0;
						
					case MultiCopyDirectionType.Direction180:
						return Math.PI;
						
					case MultiCopyDirectionType.Direction270:
						return Math.PI * 1.5;
						
					default:
						return this.userAngle;
				}
			}
		}

		public double UserAngle
		{
			get { return userAngle; }
			set { userAngle = value; }
		}

		public double IncreaseAngle
		{
			get { return increaseAngle; }
			set { increaseAngle = value; }
		}
		#endregion
		
		#region ICopyable implementation
		public virtual void CopyValuesTo(ToolMultiCopyOptions destination)
		{
			//	Check input
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			// Copying onto itself does nothing; CopyValuesTo hands off to the destination's
			// CopyValuesFrom, which uses CopyPropertiesTo.
			if (ReferenceEquals(destination, this))
				return;

			destination.CopyValuesFrom(this);
		}

		public virtual void CopyValuesFrom(ToolMultiCopyOptions source)
		{
			//	Check input
			if (ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");

			if (ReferenceEquals(source, this))
				return;
			
			source.CopyPropertiesTo(this);
		}
		#endregion

		#region ICyDialogDefaultsProvider Implementation
		public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			// Without a category no field changes and false is returned, so the constructor values
			// stay.
			if (category == null)
				return false;			//	no category provided, but may still be okay
	
			// Each key falls back to the constructor's value when missing, except plane, which
			// falls back to XY; permissions and the user plane, normal and dimensions are neither
			// read here nor written below.
			numberOfCopies = category.GetValue<int>("numberOfCopies", 1);
			distance = category.GetValue<double>("distance", 1.0);
			useClearance = category.GetValue<bool>("useClearance", false);
			increaseDistance = category.GetValue<double>("increaseDistance", 0.0);
			increaseLevel = category.GetValue<double>("increaseLevel", 0.0);
			increaseRotateZ = category.GetValue<double>("increaseRotateZ", 0.0);
			// Plane and direction are stored as ints and cast back.
			plane = (PlaneType) category.GetValue<int>("plane", (int) PlaneType.XY);
			direction = (MultiCopyDirectionType) category.GetValue<int>("direction", (int) MultiCopyDirectionType.Direction0);
			userAngle = category.GetValue<double>("userAngle", 0.0);
			increaseAngle = category.GetValue<double>("increaseAngle", 0.0);

			return true;
		}

		public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;			//	no category provided, but may still be okay
	
			// Writes the same keys ReadDefaults reads; the result of PersistChanges is returned.
			category.SetValue("numberOfCopies", numberOfCopies);
			category.SetValue("distance", distance);
			category.SetValue("useClearance", useClearance);
			category.SetValue("increaseDistance", increaseDistance);
			category.SetValue("increaseLevel", increaseLevel);
			category.SetValue("increaseRotateZ", increaseRotateZ);
			category.SetValue("plane", (int) plane);
			category.SetValue("direction", (int) direction);
			category.SetValue("userAngle", userAngle);
			category.SetValue("increaseAngle", increaseAngle);
			
			//	commit changes
			return category.Configuration.PersistChanges();
		}
		#endregion
		
		#region Public methods
		public void ApplyPermissions()
		{
			//	Direction
			bool test = true;
			int iTest = 0;
			// Tries the current direction, then each following enum value, wrapping to Direction0
			// past the last defined one, until a permitted direction is found; after ten tries it
			// stops on the last value tried. Example: Direction90 without its flag becomes
			// Direction180 if that flag is set.
			while (test && iTest < 10)
			{
				iTest++;
				
				switch (direction)
				{
					case MultiCopyDirectionType.Direction0:
						test = !(permissions.AllFlagsSet(MultiCopyPermissionFlags.Direction0));
						break;

					case MultiCopyDirectionType.Direction90:
						test = !(permissions.AllFlagsSet(MultiCopyPermissionFlags.Direction90));
						break;
						
					case MultiCopyDirectionType.Direction180:
						test = !(permissions.AllFlagsSet(MultiCopyPermissionFlags.Direction180));
						break;

					case MultiCopyDirectionType.Direction270:
						test = !(permissions.AllFlagsSet(MultiCopyPermissionFlags.Direction270));
						break;
						
					default:
						// Every direction other than the four fixed ones needs DirectionAngle.
						test = !(permissions.AllFlagsSet(MultiCopyPermissionFlags.DirectionAngle));
						break;
				}

				if (test)
				{
					direction = (MultiCopyDirectionType) direction + 1;
					if (!Enum.IsDefined(typeof (MultiCopyDirectionType), (MultiCopyDirectionType) direction))
					{
						direction = MultiCopyDirectionType.Direction0;
					}
				}
			}
			
			//	Plane
			test = true;
			iTest = 0;
			// Same search for the plane, wrapping to XY; a plane value not listed in the switch is
			// checked against the PlaneXY flag.
			while (test && iTest < 10)
			{
				iTest++;

				switch (plane)
				{
					case PlaneType.XZ:
						test = !( permissions.AllFlagsSet(MultiCopyPermissionFlags.PlaneXZ) );
						break;

					case PlaneType.YZ:
						test = !( permissions.AllFlagsSet(MultiCopyPermissionFlags.PlaneYZ) );
						break;

					case PlaneType.Self:
						test = !( permissions.AllFlagsSet(MultiCopyPermissionFlags.PlaneSelf) );
						break;

					case PlaneType.XY:
					default:
						test = !( permissions.AllFlagsSet(MultiCopyPermissionFlags.PlaneXY) );
						break;
				}

				if (test)
				{
					plane = (PlaneType) plane + 1;
					if (!Enum.IsDefined(typeof (PlaneType), (PlaneType) plane))
					{
						plane = PlaneType.XY;
					}
				}
			}
			
			//	Increase angle
			if (!permissions.AllFlagsSet(MultiCopyPermissionFlags.DirectionIncreaseAngle))
			{
				// Without DirectionIncreaseAngle the row cannot fan out: every copy keeps the
				// first copy's direction.
				increaseAngle = 0.0;
			}
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// Value fields are assigned directly. For the three reference fields, a null source clears
		/// the destination; otherwise a new object is built from the source when the destination
		/// has none, or the destination's existing object takes the source's values.
		/// </summary>
		private void CopyPropertiesTo(ToolMultiCopyOptions destination)
		{
			destination.permissions = this.permissions;
			
			destination.numberOfCopies = this.numberOfCopies;
			destination.distance = this.distance;
			destination.useClearance = this.useClearance;
			destination.increaseDistance = this.increaseDistance;

			destination.plane = this.plane;
			//	 Copy/clone UserPlane
			if (this.userPlane == null)
				destination.userPlane = null;
			else
				if (destination.UserPlane == null)
					destination.UserPlane = new Plane(this.userPlane);		//	clone
				else
					destination.UserPlane.CopyValuesFrom(this.userPlane);
			//	 Copy/clone UserNormal
			if (this.userNormal == null)
				destination.userNormal = null;
			else
				if (destination.UserNormal == null)
					destination.UserNormal = new Vector3(this.userNormal);	//	clone
				else
					destination.UserNormal.CopyValuesFrom(this.userNormal);
			//	 Copy/clone UserDimensions
			if (this.userDimensions == null)
				destination.userDimensions = null;
			else
				if (destination.UserDimensions == null)
					destination.UserDimensions = new Vector3(this.userDimensions);	//	clone
				else
					destination.UserDimensions.CopyValuesFrom(this.userDimensions);

			destination.increaseLevel = this.increaseLevel;
			destination.increaseRotateZ = this.increaseRotateZ;

			destination.direction = this.direction;
			destination.userAngle = this.userAngle;
			destination.increaseAngle = this.increaseAngle;
		}
		#endregion
	}
	#endregion
}
