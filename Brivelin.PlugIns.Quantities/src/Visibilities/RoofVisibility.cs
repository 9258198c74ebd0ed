/*
 * Describes roof quantity views, measured on roof shapes, for either an area type or a length
 * type. Length views pass the base an index placed after all area-type values, and area views pass
 * 1. The chosen enum name becomes the resource key for the label. Both enum fields are copied,
 * serialized under "AreaType" and "LengthType", and read back.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using MelvaTix = FenviVan.MelvaTix.Elements;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	[Serializable]
	public class RoofVisibility : QuantitiesVisibility {
		#region Public methods

		/// <summary>
		/// The index is the number of RoofAreaType values plus the length type's numeric value. For
		/// example, with four area values and a length value of 2 it is 6, so length indices follow
		/// the area range.
		/// </summary>
		public RoofVisibility(RoofLengthType lengthType) : 
			base(typeof(MelvaTix.Roof.BaseRoofShape),
			Enum.GetValues(typeof(RoofAreaType)).Length + (int) lengthType, 0, QuantitiesType.Length) {
			
			this.lengthType = lengthType;
				// Formatting an enum yields its name, so the label is read from the resource named
				// "str" followed by that name.
				this.subTypeName = ResourceHelper.GetString(string.Format("str{0}", lengthType));
			this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// The area type does not change the base arguments; it only picks the label, and
		/// lengthType keeps its default value.
		/// </summary>
		public RoofVisibility(RoofAreaType areaType) : 
			base(typeof(MelvaTix.Roof.BaseRoofShape), 1, 0, QuantitiesType.Area) {
			this.areaType = areaType;
			this.subTypeName = ResourceHelper.GetString(string.Format("str{0}", areaType));
			this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		public RoofVisibility(RoofVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			this.areaType = source.areaType;
			this.lengthType = source.lengthType;
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		protected RoofVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			this.areaType = (RoofAreaType) info.GetValue("AreaType", typeof(RoofAreaType));
			this.lengthType = (RoofLengthType) info.GetValue("LengthType", typeof(RoofLengthType));
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// Serializes this object.
		/// </summary>
		/// <param name="info">An instance of SerializationInfo</param>
		/// <param name="context">An instance of StreamingContext</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData (info, context);
			info.AddValue("AreaType", areaType);
			info.AddValue("LengthType", lengthType);
		}



		/// <summary>
		/// Area views get a one-element array holding null, and all other views get the stored
		/// length type, so the area type never appears here.
		/// </summary>
		public override object[] Params { 
			get {
				if (this.QuantitiesType == QuantitiesType.Area) {
					return new object[1];
				}
				else {
					return new object[] {
						lengthType
					};
				}
			}
		}
		#endregion Public methods


		#region Non-public methods and attributes
		#region Non-public methods

		/// <summary>
		/// Creates a copy of this visibility.
		/// </summary>
		public override object Clone() {
			return new RoofVisibility(this);
		}


		private void AddToBeTransparentObjects() {
			this.objectsToBeTransparent.Add(typeof(BaseRoof));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseRoofShape));
			this.objectsToBeTransparent.Add(typeof(BaseDormer));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseDormerShape));
		}


		/// <summary>
		/// Roofs and dormers are made transparent rather than hidden, while every other listed
		/// building element is hidden.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BaseSupport));
			this.objectsToBeInvisible.Add(typeof(BaseWall));
			this.objectsToBeInvisible.Add(typeof(BaseChimney));
			this.objectsToBeInvisible.Add(typeof(BaseFloor));
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		#endregion Non-public methods

		#region Private class data
		private RoofAreaType areaType;
		private RoofLengthType lengthType;
		#endregion Private class data
		#endregion Non-public methods and attributes
	}
}
