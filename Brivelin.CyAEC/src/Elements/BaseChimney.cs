using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Chimney;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A chimney standing at a point: a rectangular block of its properties' width and depth,
	/// turned by its rotation, with its flues (square shafts side by side along the width) and an
	/// optional ventilation shaft running through it.
	/// </summary>
	[Serializable]
	public partial class BaseChimney : AECElement, IReshapeable
	{
		public BaseChimney(Document doc, Vector3 position, System.Collections.IEnumerable properties)
			: base(doc)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			foreach (BaseProperties props in properties)
				objectProps.Add((BaseProperties)props.Clone());
			if (ChimneyProps == null)
				throw new BaseArgumentException("The properties hold no BaseChimneyProperties.");
			if (!FluesFit)
				throw new BaseArgumentException("The flues do not fit in the chimney.");
			AddBaseMaterial();
			transformation.MoveTo(position ?? Vector3.zeroVector);
			ConstructSolidGeometry();
		}

		public BaseChimney(BaseChimney source)
			: base(source)
		{
		}

		protected BaseChimney(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseChimneyProperties ChimneyProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseChimneyProperties)) as BaseChimneyProperties; }
		}

		/// <summary>
		/// True when the flues and the ventilation shaft leave a wall around each of them.
		/// </summary>
		public bool FluesFit
		{
			get
			{
				BaseChimneyProperties p = ChimneyProps;
				double shafts = p.FluesCount * p.FlueDimension + (p.WithVentilation ? p.VentilationWidth : 0.0);
				int count = p.FluesCount + (p.WithVentilation ? 1 : 0);
				return p.FlueDimension < p.Depth && shafts < p.Width && (p.Width - shafts) / (count + 1) > 0.0;
			}
		}

		/// <summary>
		/// The outline of the block and of the shafts in the plan: the block first, then the shafts.
		/// </summary>
		public Poly2List Sections
		{
			get
			{
				BaseChimneyProperties p = ChimneyProps;
				Poly2List sections = new Poly2List();
				sections.Add(Rectangle(-p.Width / 2.0, -p.Depth / 2.0, p.Width / 2.0, p.Depth / 2.0, true));
				if (!FluesFit)
					return sections;
				int count = p.FluesCount + (p.WithVentilation ? 1 : 0);
				double shafts = p.FluesCount * p.FlueDimension + (p.WithVentilation ? p.VentilationWidth : 0.0);
				double gap = (p.Width - shafts) / (count + 1);
				double x = -p.Width / 2.0 + gap;
				for (int i = 0; i < p.FluesCount; i++)
				{
					sections.Add(Rectangle(x, -p.FlueDimension / 2.0, x + p.FlueDimension, p.FlueDimension / 2.0, false));
					x += p.FlueDimension + gap;
				}
				if (p.WithVentilation)
					sections.Add(Rectangle(x, -p.FlueDimension / 2.0, x + p.VentilationWidth, p.FlueDimension / 2.0, false));
				return sections;
			}
		}

		/// <summary>
		/// The building tools move a chimney by its position; it has no hooks of its own.
		/// </summary>
		public bool IsModifiableBy(ReshapeModifications modification)
		{
			return modification == ReshapeModifications.Resize;
		}

		public IGeo3D GeometricData
		{
			get { return new Vector3(transformation.Matrix.Origin); }
		}

		public Plane ReshapePlane
		{
			get { return new Plane(Vector3.unitZ, transformation.Matrix.Origin); }
		}

		/// <summary>
		/// Moved to the new position (Document.ReshapeObject with its old and new one) and built
		/// there anew.
		/// </summary>
		public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
		{
			base.Reshape(reshapeData, createUndoEntry);
			ReshapeByPosition(reshapeData);
		}

		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			Solid solid = new Solid();
			solid.PolyBoxWithHoles(Sections, transformation.Matrix.Origin.z, ChimneyProps.Height);
			solids.Add(solid);
		}

		/// <summary>
		/// Builds the chimney anew from its changed properties.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		private Poly2 Rectangle(double x1, double y1, double x2, double y2, bool clockwise)
		{
			Vector3 origin = transformation.Matrix.Origin;
			double a = ChimneyProps.Rotation;
			double c = Math.Cos(a);
			double s = Math.Sin(a);
			double[,] corners = clockwise
				? new double[,] { { x1, y2 }, { x2, y2 }, { x2, y1 }, { x1, y1 } }
				: new double[,] { { x1, y1 }, { x2, y1 }, { x2, y2 }, { x1, y2 } };
			Vector2List points = new Vector2List();
			for (int i = 0; i < 4; i++)
			{
				double x = corners[i, 0];
				double y = corners[i, 1];
				points.Add(new Vector2(origin.x + x * c - y * s, origin.y + x * s + y * c));
			}
			return new Poly2(points, true);
		}

		public override object Clone()
		{
			BaseChimney clone = new BaseChimney(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseChimney(this);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}

		/// <summary>
		/// Takes the chimney's height from the roofs over it when its height is given above the
		/// ridge: it rises RidgeHeight above their highest point. With a fixed height, or no roof
		/// over it, the height stays.
		/// </summary>
		public void AssignWithRoof()
		{
			if (ChimneyProps.FixedHeight || objectDocument == null)
				return;
			BEnvironment environment = AECManager.GetEnvironment(objectDocument);
			if (environment == null)
				return;
			Vector3 origin = transformation.Matrix.Origin;
			Vector2 position = new Vector2(origin);
			double ridge = double.MinValue;
			foreach (BBuilding building in environment.Buildings)
			{
				foreach (BStory story in building.Stories)
				{
					foreach (IBaseObject foil in story.Foils.BaseObjectList)
					{
						BGroup group = foil as BGroup;
						if (group == null)
							continue;
						foreach (IBaseObject obj in group.BaseObjectList)
						{
							AECRoofElement roof = obj as AECRoofElement;
							if (roof == null)
								continue;
							foreach (Poly3 poly in roof.GetRoofPolygons())
							{
								if (!new Poly2(poly).IsPointInside(position))
									continue;
								foreach (Vector3 point in poly.Points)
									ridge = Math.Max(ridge, point.z);
							}
						}
					}
				}
			}
			if (ridge == double.MinValue)
				return;
			ChimneyProps.Height = ridge + ChimneyProps.RidgeHeight - origin.z;
			ConstructSolidGeometry();
		}

		public double Width
		{
			get { return ChimneyProps.Width; }
		}

		public double Depth
		{
			get { return ChimneyProps.Depth; }
		}

		/// <summary>
		/// The chimney's block without its shafts: the solid the roof parts it pierces are cut by.
		/// </summary>
		public Solid ClippingSolid
		{
			get
			{
				Poly2List block = new Poly2List();
				block.Add(Sections[0]);
				Solid solid = new Solid();
				solid.PolyBoxWithHoles(block, transformation.Matrix.Origin.z, ChimneyProps.Height);
				return solid;
			}
		}
	}
}
