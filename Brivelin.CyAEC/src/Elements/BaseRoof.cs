using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A roof over an outline of a story: a section on each edge of the outline, computed by the
	/// roof kernel into roof surfaces, which the plan shows in top view.
	/// </summary>
	[Serializable]
	public partial class BaseRoof : AECRoofElement
	{
		#region Constructors

		/// <summary>
		/// A roof on the story with a copy of the properties; with an outline each of its edges
		/// gets a section. Without properties the roof has none, and the caller adds them.
		/// </summary>
		public BaseRoof(Document doc, BStory story, Poly3 outline, RoofStyleProperties props)
			: base(doc)
		{
			ParentStory = story;
			if (props != null)
			{
				RoofStyleProperties roofProps = (RoofStyleProperties)props.Clone();
				objectProps.Add(roofProps);
				if (outline != null && outline.EdgeCount > 0)
					roofProps.CreateSections(outline);
			}
		}

		public BaseRoof(BaseRoof source)
			: base(source)
		{
		}

		/// <summary>
		/// A roof made from its properties alone (a copy, a preview), not yet in a document;
		/// with createVisuMats it gets visualization materials of its own.
		/// </summary>
		public BaseRoof(RoofStyleBaseProperties props, bool createVisuMats)
			: base((Document)null)
		{
			if (props != null)
				objectProps.Add(props);
			if (createVisuMats)
				CloneAndUpdateVisuMaterials();
		}

		protected BaseRoof(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties

		public override RoofStyleBaseProperties RoofProps
		{
			get
			{
				foreach (BaseProperties props in objectProps)
				{
					RoofStyleBaseProperties roofProps = props as RoofStyleBaseProperties;
					if (roofProps != null)
						return roofProps;
				}
				return null;
			}
		}

		#endregion

		#region Methods

		public override void ConstructSolidGeometry()
		{
			RebuildSurfaces(true);
		}

		/// <summary>
		/// Undo puts back the copy of the roof taken before the change (CloneUndo), whose kernel
		/// roof is left empty: it is finished as a roof read from a file is and rebuilt in the
		/// document as its dialog rebuilds it, so that the tools find its surfaces again and its
		/// parts are cut as before (finished alone, its dormers' rafters were laid anew uncut).
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			if (eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted && ReferenceEquals(eventArgs.Sender, this) && GetRoofPolygons().Count == 0)
			{
				OnDeserializationFinished();
				RebuildTreeInDocument();
			}
		}

		// Its sections' edges stand in world coordinates.
		protected override bool GrippedByItsCorner
		{
			get { return true; }
		}

		public override bool IsMutableBy(Modifications modification)
		{
			return false;
		}

		/// <summary>
		/// The roof surfaces, each outlined in plan.
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			if (viewMan == null)
				return;
			double level = GetLevelZ();
			foreach (Poly3 surface in GetRoofPolygons())
			{
				Poly3 world = new Poly3(surface);
				world.Translate(new Vector3(0.0, 0.0, level));
				Poly2 plan = viewMan.WCtoViewManC(world).Flatten(Util.AxisType.ZAxis);
				viewMan.InsertPoly2(this, plan, LineProperties.Default, FillProperties.Empty, V2DObjectBehaviorFlags.Visible);
			}
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		public override object CloneUndo()
		{
			return new BaseRoof(this);
		}

		public override object Clone()
		{
			BaseRoof clonedObject = new BaseRoof(this);
			clonedObject.objectGuid = Guid.NewGuid();
			return clonedObject;
		}

		/// <summary>
		/// The computed roof is not stored: it is computed again from the properties.
		/// </summary>
		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			RebuildSurfaces(true);
		}

		#endregion

		/// <summary>
		/// The dialog's preview shows the section being edited with the materials as they now
		/// stand: the roof's visualization materials are taken anew and its 3D shape is built
		/// again on the next draw.
		/// </summary>
		public void PreviewSetCurrentMaterial(int sectionIndex)
		{
			RoofSectionList sections = RoofProps == null ? null : RoofProps.RoofSections;
			if (sections == null || sectionIndex < 0 || sectionIndex >= sections.Count)
				return;
			CloneAndUpdateVisuMaterials();
			DisposeVisualizationObject(false);
		}

		#region Conversion of read roofs

		public delegate void OnConvertRoofEventHandler(object roof);

		/// <summary>
		/// Raised for each roof read from a document: the roof construction converts the plain
		/// roofs of older documents into its roof shapes once the document is loaded.
		/// </summary>
		public static event OnConvertRoofEventHandler OnConvertRoof;

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			if (OnConvertRoof != null)
				OnConvertRoof(this);
		}

		#endregion

		/// <summary>
		/// After its dialog a roof of a tree is built anew from what was edited (a roof shape from
		/// the copy its dialog worked on: RebuildTree takes it as the update data) and its parts
		/// go into the document in place of the old ones.
		/// </summary>
		public override void FinalizeUpdate(bool initializeResult)
		{
			if (IsTreeElement)
				RebuildTreeInDocument();
			base.FinalizeUpdate(initializeResult);
		}
	}
}
