/*
 * Describes chimney quantity views, with one constructor for contact or surface area and one for
 * volume, each passing the base a different second argument (0, 1 or 2) and a matching label. The
 * chosen area type is the only extra state. The copy constructor copies it, GetObjectData writes
 * it under "AreaType" and the deserialization constructor reads it back, and Params exposes it for
 * area views. Every creation path refills the transparent and invisible type lists.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using MelvaTix = FenviVan.MelvaTix.Elements;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	[Serializable]
	public class ChimneyVisibility : QuantitiesVisibility {
		#region Public methods and properties
		/// <summary>
		/// Contact maps to 0 and every other area type to 1 in the base call; only Contact and
		/// Surface set a label and flags, so any other value keeps what the base set.
		/// </summary>
		public ChimneyVisibility(BaseChimney.AreaType areaType) : 
			base(typeof(BaseChimney), areaType == BaseChimney.AreaType.Contact ? 0 : 1, 0, QuantitiesType.Area) {
			this.areaType = areaType;
			if (areaType == BaseChimney.AreaType.Contact) {
				this.subTypeName = ResourceHelper.GetString("strContactArea");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			else if (areaType == BaseChimney.AreaType.Surface) {
				this.subTypeName = ResourceHelper.GetString("strSurfaceArea");
				this.drawingFlags = DrawingFlags.DrawInSections | DrawingFlags.DrawIn3DViews;
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// The volume view leaves areaType at its default value, which GetObjectData still writes.
		/// </summary>
		public ChimneyVisibility() : 
			base(typeof(BaseChimney), 2, 0, QuantitiesType.Volume) {
			this.subTypeName = ResourceHelper.GetString("strVolume");
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}
		
		
		public ChimneyVisibility(ChimneyVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			this.areaType = source.areaType;
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// The key must match the one GetObjectData writes, or GetValue throws during
		/// deserialization.
		/// </summary>
		protected ChimneyVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			this.areaType = (BaseChimney.AreaType) info.GetValue("AreaType", typeof(BaseChimney.AreaType));
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// Returns the area type only for area views, and null for volume.
		/// </summary>
		public override object[] Params { 
			get {
				if (this.QuantitiesType == QuantitiesType.Area) {
					return new object[] { areaType };
				}
				return null;
			}
		}
		#endregion Public methods and properties


		#region Non-public methods and attributes
		#region Non-public methods

		/// <summary>
		/// Creates a copy of this visibility.
		/// </summary>
		public override object Clone() {
			return new ChimneyVisibility(this);
		}


		/// <summary>
		/// Serializes this object.
		/// </summary>
		/// <param name="info">An instance of SerializationInfo</param>
		/// <param name="context">An instance of StreamingContext</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// The base data is written first, and the area type is then added under the key the
			// deserialization constructor reads back.
			base.GetObjectData(info, context);
			info.AddValue("AreaType", areaType);
		}
		

		private void AddToBeTransparentObjects() {
			this.objectsToBeTransparent.Add(typeof(BaseFloor));
			this.objectsToBeTransparent.Add(typeof(BaseWall));
			this.objectsToBeTransparent.Add(typeof(BaseCeiling));
			this.objectsToBeTransparent.Add(typeof(BaseRoof));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseRoofShape));
			this.objectsToBeTransparent.Add(typeof(BaseDormer));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseDormerShape));
		}


		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BaseChimney));
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		#endregion Non-public methods

		#region Private class data
		private BaseChimney.AreaType areaType;
		#endregion Private class data
		#endregion Non-public methods and attributes
	}
}
