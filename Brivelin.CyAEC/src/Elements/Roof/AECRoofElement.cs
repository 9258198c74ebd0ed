using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Base of the roof elements: they hold the roof computed by the roof kernel (CyRoof) from
	/// their roof properties and give its surfaces to the views and the timber parts.
	/// </summary>
	[Serializable]
	public abstract partial class AECRoofElement : AECElement
	{
		/// <summary>
		/// The computed roof; null until the surfaces are built, and not stored (it is computed
		/// again after loading).
		/// </summary>
		[NonSerialized]
		protected CyRoofStyle roof;
		[NonSerialized]
		private BStory parentStory;

		protected AECRoofElement(Document doc)
			: base(doc)
		{
			// A new roof has an empty kernel roof (no sections) until it is computed.
			roof = new CyRoofStyle();
		}

		protected AECRoofElement(AECRoofElement source)
			: base(source)
		{
			parentStory = source.parentStory;
			// The copy gets a kernel roof of its own, filled when the copy is computed.
			roof = new CyRoofStyle();
		}

		protected AECRoofElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The properties the roof is computed from.
		/// </summary>
		public abstract RoofStyleBaseProperties RoofProps { get; }

		/// <summary>
		/// The computed roof, or null.
		/// </summary>
		public CyRoofStyle Roof
		{
			get { return roof; }
		}

		/// <summary>
		/// The story the roof stands on: the one given when it was made, else the story of its
		/// foil.
		/// </summary>
		public new BStory ParentStory
		{
			get { return parentStory ?? base.ParentStory; }
			set { parentStory = value; }
		}

		/// <summary>
		/// The level the roof heights are measured from: the level of its story.
		/// </summary>
		public double GetLevelZ()
		{
			BStory story = ParentStory;
			return story != null ? story.Level : 0.0;
		}

		/// <summary>
		/// Builds the roof surfaces from the properties. With recompute false a roof computed
		/// before is kept. False when the kernel refuses the roof (the surfaces of an earlier
		/// computation are then kept).
		/// </summary>
		public virtual bool RebuildSurfaces(bool recompute)
		{
			RoofStyleBaseProperties props = RoofProps;
			if (props == null || props.RoofSections.Count == 0)
				return false;
			if (roof != null && !recompute)
				return true;
			CyRoofStyle style = props.CreateRoofStyle();
			style.BaseObjectReference = this;
			if (!style.ComputeRoof())
				return false;
			roof = style;
			return true;
		}

		/// <summary>
		/// The roof surfaces over the story level (the kernel's surfaces themselves, not copies);
		/// empty before the roof is computed.
		/// </summary>
		public Poly3List GetRoofPolygons()
		{
			if (roof == null)
				return new Poly3List();
			return roof.GetRoofPolygons();
		}

		/// <summary>
		/// Adds the polygon to the faces a solid is built from, as a plain copy of its points; a
		/// polygon of fewer than three points makes no face.
		/// </summary>
		public static void AddFacePoly(Poly3List faces, Poly3 polygon)
		{
			if (polygon == null || polygon.Points.Count < 3)
				return;
			Poly3 face = new Poly3();
			foreach (Vector3 p in polygon.Points)
				face.Points.Add(new Vector3(p));
			face.Closed = true;
			faces.Add(face);
		}
	}
}
