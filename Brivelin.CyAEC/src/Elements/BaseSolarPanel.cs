using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CySolid;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A solar panel laid on a roof surface: a box of its width (along the eaves), height (up the
	/// slope) and depth, lying on the roof's top (or its surface) at its depth offset.
	/// </summary>
	[Serializable]
	public class BaseSolarPanel : BaseRoofPanel
	{
		/// <param name="wall">Unused: a panel stands on a roof crease, not in a wall.</param>
		/// <param name="placement">Unused: the tool places the panel by its transformation.</param>
		public BaseSolarPanel(Document doc, BaseWall wall, Transform3D placement, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, insertionPoint, properties, cloneProperties)
		{
		}

		public BaseSolarPanel(BaseSolarPanel source)
			: base(source)
		{
		}

		protected BaseSolarPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseSolarPanelProperties SolarPanelProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSolarPanelProperties)) as BaseSolarPanelProperties; }
		}

		/// <summary>
		/// The extents of the panel's model file, or null.
		/// </summary>
		public Vector3 ObjectSize
		{
			get
			{
				BaseSolarPanelProperties props = SolarPanelProps;
				if (props == null)
					return null;
				return props.ObjectSize ?? ModelSize(props.ObjectFile);
			}
		}

		/// <summary>
		/// The thickness of what the panel lies on above the roof surface: the roof's cladding,
		/// when the panel lies on the roof's top.
		/// </summary>
		public double ParentDepthOffset
		{
			get
			{
				AECRoofElement roof = Parent as AECRoofElement;
				if (roof == null && ParentRoofCrease != null)
					roof = ParentRoofCrease.ParentRoofElement;
				if (roof == null || roof.RoofProps == null || roof.RoofProps.CladdingProps == null)
					return 0.0;
				return roof.RoofProps.CladdingProps.CladdingThickness;
			}
		}

		/// <summary>
		/// The space key puts the click point on the panel's middle or one of its corners.
		/// </summary>
		public void AddToggleOffsets(Vector3List toggleOffsets)
		{
			double w = Width / 2.0;
			double h = Height / 2.0;
			toggleOffsets.Add(new Vector3());
			toggleOffsets.Add(new Vector3(-w, 0.0, -h));
			toggleOffsets.Add(new Vector3(w, 0.0, -h));
			toggleOffsets.Add(new Vector3(w, 0.0, h));
			toggleOffsets.Add(new Vector3(-w, 0.0, h));
		}

		/// <summary>
		/// The panel's body: a box of width, depth and height around its origin, laid into the
		/// roof surface and lifted off it by the depth offset (and the roof's cladding when the
		/// panel lies on the roof's top).
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			BaseSolarPanelProperties props = SolarPanelProps;
			if (props == null || Util.NearZero(Width) || Util.NearZero(Height) || Util.NearZero(props.Depth))
				return;
			double offset = props.DepthOffset;
			if (props.PositionType == BaseRoofPanelProperties.RoofPanelPositionType.ParentRoof)
				offset += ParentDepthOffset;
			Solid box = new Solid();
			box.Box(new Vector3(Width, props.Depth, Height));
			// Its own frame: x along the eaves, -y off the surface, z up the slope.
			box.Transform(Matrix4.Translation(-Width / 2.0, -props.Depth - offset, -Height / 2.0));
			box.Transform(RefNormalRotationMatrix);
			box.Transform(Matrix4.Translation(transformation.Matrix.Origin));
			solids.Add(box);
		}

		public override object Clone()
		{
			BaseSolarPanel clone = new BaseSolarPanel(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseSolarPanel(this);
		}
	}
}
