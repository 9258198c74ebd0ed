/*
 * Describes how ceilings are shown when their volume or area quantity is displayed. It picks a
 * localized sub-type label, sets drawing flags for area, and lists the element types to draw
 * transparent or to hide. Every constructor, including the copy, clone and deserialization paths,
 * refills both type lists, so each instance ends with the same sets.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using MelvaTix = FenviVan.MelvaTix.Elements;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	[Serializable]
	public class CeilingVisibility : QuantitiesVisibility {
		#region Public methods and properties

		#region Creation/Destruction
		/// <summary>
		/// Any type other than Volume is handled as an area and gets the top-view and 3D drawing
		/// flags; Volume keeps the flags the base set.
		/// </summary>
		public CeilingVisibility(QuantitiesType type) : base(typeof(BaseCeiling), 1, 0, type) {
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
		
		public CeilingVisibility(CeilingVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}
		
		protected CeilingVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}

		/// <summary>
		/// Creates a copy of this visibility.
		/// </summary>
		public override object Clone() {
			return new CeilingVisibility(this);
		}
		#endregion Creation/Destruction

		#region Properties
		/// <summary>
		/// For Area this returns a one-element array whose element is null; for every other type it
		/// returns null.
		/// </summary>
		public override object[] Params { 
			get {
				if (this.QuantitiesType == QuantitiesType.Area) {
					return new object[1];
				}
				return null;
			}
		}
		#endregion Properties
		#endregion Public methods and properties


		#region Non-public methods and attributes
		#region Non-public methods
		private void AddToBeTransparentObjects() {
			this.objectsToBeTransparent.Add(typeof(BaseSupport));
			this.objectsToBeTransparent.Add(typeof(BaseWall));
			this.objectsToBeTransparent.Add(typeof(BaseChimney));
			this.objectsToBeTransparent.Add(typeof(BaseRoof));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseRoofShape));
			this.objectsToBeTransparent.Add(typeof(BaseDormer));
			this.objectsToBeTransparent.Add(typeof(MelvaTix.Roof.BaseDormerShape));
		}


		/// <summary>
		/// Ceilings and floors are hidden rather than made transparent, along with BMeshObject.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BaseFloor));
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
		}
		#endregion Non-public methods
		#endregion Non-public methods and attributes
	}
}
