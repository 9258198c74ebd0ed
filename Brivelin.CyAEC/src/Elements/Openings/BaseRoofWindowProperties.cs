using System;
using Brivelin.CyCore;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Size, object file and height of a roof window, and the reveals cut into the roof around it
	/// (per side: square to the roof or at an angle).
	/// </summary>
	[Serializable]
	public class BaseRoofWindowProperties : BaseWindowProperties, ICyDialogPageProvider
	{
		/// <summary>
		/// Which height places the window on its roof surface: its sill (parapet) height, its
		/// clearance height (the top edge) or neither (the clicked point).
		/// </summary>
		public enum HeightPositionType
		{
			eNone,
			eParapetHeight,
			eClearanceHeight
		}

		/// <summary>
		/// The sides of the window's reveal: the outer (top) side, the bottom and the two flanks.
		/// </summary>
		public enum RevealSide
		{
			eOutside,
			eBottom,
			eLeft,
			eRight
		}

		/// <summary>
		/// How a reveal is cut: square to the roof surface or at the reveal's angle.
		/// </summary>
		public enum RevealType
		{
			eRectangular,
			eAngleCutting
		}

		private HeightPositionType heightPosition = HeightPositionType.eNone;
		private double clearanceHeight = 2.0;
		private int[] revealTypes = new int[4];
		private double[] revealAngles = new double[4];
		private bool revealTopHorizontal;
		private bool revealBottomVertical;

		public BaseRoofWindowProperties()
			: base(typeof(BaseRoofWindow), 0, 0.78, 1.18, 0.9)
		{
		}

		public BaseRoofWindowProperties(BaseRoofWindowProperties source)
			: base(source)
		{
			source.CopyRoofWindowValuesTo(this);
		}

		protected BaseRoofWindowProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			heightPosition = (HeightPositionType)info.GetInt32("HeightPosition");
			clearanceHeight = info.GetDouble("ClearanceHeight");
			revealTypes = (int[])info.GetValue("RevealTypes", typeof(int[]));
			revealAngles = (double[])info.GetValue("RevealAngles", typeof(double[]));
			revealTopHorizontal = info.GetBoolean("RevealTopHorizontal");
			revealBottomVertical = info.GetBoolean("RevealBottomVertical");
		}

		public HeightPositionType HeightPosition
		{
			get { return heightPosition; }
			set { heightPosition = value; }
		}

		/// <summary>
		/// Height of the window's top edge above the story's level.
		/// </summary>
		public double ClearanceHeight
		{
			get { return clearanceHeight; }
			set { clearanceHeight = value; }
		}

		/// <summary>
		/// The reveal type (<see cref="RevealType"/>) of each side, indexed by <see cref="RevealSide"/>.
		/// </summary>
		public int[] RevealTypes
		{
			get { return revealTypes; }
		}

		/// <summary>
		/// The reveal angle of each side, indexed by <see cref="RevealSide"/>.
		/// </summary>
		public double[] RevealAngles
		{
			get { return revealAngles; }
		}

		/// <summary>
		/// True when the outer (top) reveal is always cut horizontally.
		/// </summary>
		public bool RevealTopHorizontal
		{
			get { return revealTopHorizontal; }
			set { revealTopHorizontal = value; }
		}

		/// <summary>
		/// True when the bottom reveal is always cut vertically.
		/// </summary>
		public bool RevealBottomVertical
		{
			get { return revealBottomVertical; }
			set { revealBottomVertical = value; }
		}

		private void CopyRoofWindowValuesTo(BaseRoofWindowProperties dest)
		{
			dest.heightPosition = heightPosition;
			dest.clearanceHeight = clearanceHeight;
			dest.revealTypes = (int[])revealTypes.Clone();
			dest.revealAngles = (double[])revealAngles.Clone();
			dest.revealTopHorizontal = revealTopHorizontal;
			dest.revealBottomVertical = revealBottomVertical;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseRoofWindowProperties props = destination as BaseRoofWindowProperties;
			if (props != null)
				CopyRoofWindowValuesTo(props);
		}

		public override object Clone()
		{
			return new BaseRoofWindowProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("HeightPosition", (int)heightPosition);
			info.AddValue("ClearanceHeight", clearanceHeight);
			info.AddValue("RevealTypes", revealTypes);
			info.AddValue("RevealAngles", revealAngles);
			info.AddValue("RevealTopHorizontal", revealTopHorizontal);
			info.AddValue("RevealBottomVertical", revealBottomVertical);
		}
	}
}
