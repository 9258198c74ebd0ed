using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// The cornice at the eaves of a crease: its kind, its height (the rafter height and the board),
	/// the width of its boards and the angle of its cut unless it is right-angled.
	/// </summary>
	[Serializable]
	public class PrincipalCorniceProperties : ICloneable, ISerializable
	{
		#region Members

		private ePrincipalCorniceType typ = ePrincipalCorniceType.NoDetail;
		private double height = 0.21;
		private double boardWidth = 0.03;
		private double angle;
		private bool rightAngled = true;

		#endregion

		#region Constructors

		public PrincipalCorniceProperties()
		{
		}

		public PrincipalCorniceProperties(PrincipalCorniceProperties source)
		{
			CopyValuesFrom(source);
		}

		protected PrincipalCorniceProperties(SerializationInfo info, StreamingContext context)
		{
			typ = (ePrincipalCorniceType)info.GetInt32("Typ");
			height = info.GetDouble("Height");
			boardWidth = info.GetDouble("BoardWidth");
			angle = info.GetDouble("Angle");
			rightAngled = info.GetBoolean("RightAngled");
		}

		#endregion

		#region Properties

		public ePrincipalCorniceType Typ
		{
			get { return typ; }
			set { typ = value; }
		}

		public double Height
		{
			get { return height; }
			set { height = value; }
		}

		public double BoardWidth
		{
			get { return boardWidth; }
			set { boardWidth = value; }
		}

		/// <summary>
		/// Angle of the cut, in degrees, when the cornice is not right-angled.
		/// </summary>
		public double Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public bool RightAngled
		{
			get { return rightAngled; }
			set { rightAngled = value; }
		}

		#endregion

		#region Methods

		public void CopyValuesFrom(PrincipalCorniceProperties source)
		{
			typ = source.typ;
			height = source.height;
			boardWidth = source.boardWidth;
			angle = source.angle;
			rightAngled = source.rightAngled;
		}

		public object Clone()
		{
			return new PrincipalCorniceProperties(this);
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Typ", (int)typ);
			info.AddValue("Height", height);
			info.AddValue("BoardWidth", boardWidth);
			info.AddValue("Angle", angle);
			info.AddValue("RightAngled", rightAngled);
		}

		#endregion
	}
}
