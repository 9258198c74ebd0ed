/*
 * Describes solid construction quantity views for volume or area. It passes the base 1 for volume
 * and 0 otherwise, chooses a localized label, and sets top-view and 3D drawing flags for area. The
 * class is internal to the assembly. Each constructor refills the transparent and invisible type
 * lists, so copies and deserialized instances match.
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
	class SolidConstructionVisibility : QuantitiesVisibility {
		#region Public methods and properties
		/// <summary>
		/// Any type other than Volume takes the area branch, both for the base argument and for the
		/// label and flags.
		/// </summary>
		public SolidConstructionVisibility(QuantitiesType type) : 
			base(typeof(BaseSolidConstruction), type == QuantitiesType.Volume ? 1 : 0, 0, type) {
			if (type == QuantitiesType.Volume) {
				this.subTypeName = ResourceHelper.GetString("strVolume");
			}
			else {
				this.subTypeName = ResourceHelper.GetString("strArea");
				this.drawingFlags = DrawingFlags.DrawInTopViews | DrawingFlags.DrawIn3DViews;
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// No fields are added here, so after the null check only the type lists need rebuilding.
		/// </summary>
		public SolidConstructionVisibility(SolidConstructionVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		protected SolidConstructionVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// Area yields a one-element array holding null; every other type yields null.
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
			return new SolidConstructionVisibility(this);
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
		/// Ceilings and solid constructions are hidden along with BMeshObject, while walls,
		/// supports, chimneys and roof parts are drawn transparent instead.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BaseSolidConstruction));
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		#endregion Non-public methods
		#endregion Non-public methods and attributes
	}
}
