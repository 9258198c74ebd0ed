/*
 * Describes floor quantity views for volume, floor area or outline. It chooses a localized label
 * and, for area and outline, sets top-view and 3D drawing flags. Every constructor refills the
 * list of types drawn transparent and the list of types hidden, so copies and deserialized
 * instances get the same sets.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	[Serializable]
	public class FloorVisibility : QuantitiesVisibility {
		#region Public methods and properties
		/// <summary>
		/// Any type other than Volume or Area is treated as an outline; area and outline share the
		/// same drawing flags and differ only in label.
		/// </summary>
		public FloorVisibility(QuantitiesType type) : 
			base(typeof(BaseFloor), 1, 0, type) {
			if (type == QuantitiesType.Volume) {
				this.subTypeName = ResourceHelper.GetString("strVolume");
			}
			else if (type == QuantitiesType.Area) {
				this.subTypeName = ResourceHelper.GetString("strFloorArea");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			else {
				this.subTypeName = ResourceHelper.GetString("strOutline");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}

		/// <summary>
		/// Throws BaseArgumentNullException for a null source; this class adds no fields, so only
		/// the type lists need rebuilding.
		/// </summary>
		public FloorVisibility(FloorVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}

		protected FloorVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// Area yields a one-element array holding null; volume and outline yield null.
		/// </summary>
		public override object[] Params { 
			get {
				if (this.QuantitiesType == QuantitiesType.Area) {
					return new object[1];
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
			return new FloorVisibility(this);
		}
		

		private void AddToBeTransparentObjects() {
			this.objectsToBeTransparent.Add(typeof(BaseSupport));
			this.objectsToBeTransparent.Add(typeof(BaseWall));
			this.objectsToBeTransparent.Add(typeof(BaseChimney));
			this.objectsToBeTransparent.Add(typeof(BaseRoof));
			this.objectsToBeTransparent.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape));
			this.objectsToBeTransparent.Add(typeof(BaseDormer));
			this.objectsToBeTransparent.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape));
		}


		/// <summary>
		/// Ceilings, floors and BMeshObject are hidden, while supports, walls, chimneys and roof
		/// parts are made transparent by the method above.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BaseFloor));
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		#endregion Non-public methods
		#endregion Non-public methods and attributes
	}
}
