using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Support;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A support (column or pillar) standing at a point: a rectangular or elliptical section of
	/// its properties' width and depth, raised by its height.
	/// </summary>
	[Serializable]
	public partial class BaseSupport : AECElement, IReshapeable
	{
		/// <summary>Segments of an elliptical section.</summary>
		public const int EllipseSegments = 32;

		public BaseSupport(Document doc, Vector3 position, System.Collections.IEnumerable properties)
			: base(doc)
		{
			if (properties == null)
				throw new BaseArgumentNullException("properties");
			foreach (BaseProperties props in properties)
				objectProps.Add((BaseProperties)props.Clone());
			if (SupportProps == null)
				throw new BaseArgumentException("The properties hold no BaseSupportProperties.");
			AddBaseMaterial();
			transformation.MoveTo(position ?? Vector3.zeroVector);
			ConstructSolidGeometry();
		}

		/// <summary>
		/// A support with a copy of the properties.
		/// </summary>
		public BaseSupport(Document doc, Vector3 position, BaseSupportProperties properties)
			: this(doc, position, new BaseProperties[] { properties })
		{
		}

		public BaseSupport(BaseSupport source)
			: base(source)
		{
		}

		protected BaseSupport(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public BaseSupportProperties SupportProps
		{
			get { return objectProps.GetTypedObject(typeof(BaseSupportProperties)) as BaseSupportProperties; }
		}

		/// <summary>
		/// The support's section around its position.
		/// </summary>
		public Poly2 Section
		{
			get
			{
				BaseSupportProperties props = SupportProps;
				Vector3 origin = transformation.Matrix.Origin;
				double w = props.Width / 2.0;
				double d = props.Depth / 2.0;
				Vector2List points = new Vector2List();
				if (props.SupportType == SupportType.Rect)
				{
					points.Add(new Vector2(origin.x - w, origin.y + d));
					points.Add(new Vector2(origin.x + w, origin.y + d));
					points.Add(new Vector2(origin.x + w, origin.y - d));
					points.Add(new Vector2(origin.x - w, origin.y - d));
				}
				else
				{
					for (int i = 0; i < EllipseSegments; i++)
					{
						double a = -2.0 * Math.PI * i / EllipseSegments;
						points.Add(new Vector2(origin.x + w * Math.Cos(a), origin.y + d * Math.Sin(a)));
					}
				}
				return new Poly2(points, true);
			}
		}

		/// <summary>
		/// The building tools move a support by its position; it has no hooks of its own.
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
			Poly2List contours = new Poly2List();
			contours.Add(Section);
			Solid solid = new Solid();
			solid.PolyBoxWithHoles(contours, transformation.Matrix.Origin.z, SupportProps.Height);
			solids.Add(solid);
		}

		/// <summary>
		/// Builds the support anew from its changed properties.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			ConstructSolidGeometry();
		}

		public override object Clone()
		{
			BaseSupport clone = new BaseSupport(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseSupport(this);
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();
			ConstructSolidGeometry();
		}
	}
}
