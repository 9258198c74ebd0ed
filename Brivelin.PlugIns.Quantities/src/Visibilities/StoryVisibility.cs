/*
 * Describes story quantity views chosen by a sub-type index, where 0 is story volume and any other
 * index is story area; the index goes straight to the base along with 1. Chimneys are drawn
 * transparent, and walls, floors, ceilings, claddings, roofs and dormers are hidden. Every
 * constructor rebuilds these lists.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;


namespace Brivelin.PlugIns.Quantities.Visibilities {
	[Serializable]
	public class StoryVisibility : QuantitiesVisibility {
		#region Public methods and properties
		/// <summary>
		/// The index picks both the quantity type and the label. For example, 0 gives Volume with
		/// "strStoryVolume", while 1 or 5 give Area with "strStoryArea".
		/// </summary>
		public StoryVisibility(int subTypeIndex) : 
			base(typeof(BStory), subTypeIndex, 1, subTypeIndex == 0 ? QuantitiesType.Volume : QuantitiesType.Area) {
			if (subTypeIndex == 0) {
				// string.Format with no arguments returns the key unchanged.
				this.subTypeName = ResourceHelper.GetString(string.Format("strStoryVolume"));
			}
			else {
				this.subTypeName = ResourceHelper.GetString(string.Format("strStoryArea"));
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		public StoryVisibility(StoryVisibility source) : base(source) {
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		protected StoryVisibility(SerializationInfo info, StreamingContext context) : base(info, context) {
			AddToBeTransparentObjects();
			AddToBeInvisibleObjects();
		}


		/// <summary>
		/// Story views carry no parameters, so this is null for every sub-type.
		/// </summary>
		public override object[] Params { 
			get {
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
			return new StoryVisibility(this);
		}
		

		private void AddToBeTransparentObjects() {
			this.objectsToBeTransparent.Add(typeof(BaseChimney));
		}


		/// <summary>
		/// Internal claddings and roof surfaces appear in no other view's lists.
		/// </summary>
		private void AddToBeInvisibleObjects() {
			this.objectsToBeInvisible.Add(typeof(BMeshObject));
			this.objectsToBeInvisible.Add(typeof(BaseWall));
			this.objectsToBeInvisible.Add(typeof(BaseCeiling));
			this.objectsToBeInvisible.Add(typeof(BaseFloor));
			this.objectsToBeInvisible.Add(typeof(BaseInternalCladding));
			this.objectsToBeInvisible.Add(typeof(BaseRoof));
			this.objectsToBeInvisible.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape));
			this.objectsToBeInvisible.Add(typeof(BaseDormer));
			this.objectsToBeInvisible.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseDormerShape));
			this.objectsToBeInvisible.Add(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofSurface));
		}
		#endregion Non-public methods
		#endregion Non-public methods and attributes
	}
}
