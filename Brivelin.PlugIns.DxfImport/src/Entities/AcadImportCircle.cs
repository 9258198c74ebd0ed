/*
 * Holds one circle read from a TeighaX entity as a 3D Circle3, together with its line styling, and
 * turns it into a flat drawable polygon. Each of the three constructors sets both fields. Clone,
 * CopyValuesTo and GetObjectData keep both fields in step with the base AcadImportEntity.
 * AddBounds widens a BBox2 owned by the caller, Translate moves the circle, and CreateV2DObject
 * discretizes the circle into a V2DPolygon that gets this instance's LineProperties.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// GetObjectData writes the state under the keys "circle" and "LineProps", and the protected
	/// constructor reads it back by the same names, so the two must change together.
	/// </summary>
	[Serializable]
	public class AcadImportCircle : AcadImportEntity, IDisposable
	{
		readonly Circle3 _circle;
		/// <summary>
		/// Dispose(true) releases this and sets it to null, so after that LineProps returns null.
		/// </summary>
		LineProperties _lineProps;
		bool _disposed;
		
		public AcadImportCircle(IAcadEntity entity, Vector3 center, double radius, Vector3 normal)
			: base(entity)
		{
			this._circle = new Circle3(center, radius, normal);
			this._lineProps = new LineProperties();
		}
		
		public AcadImportCircle(AcadImportCircle source)
			: base(source)
		{
			// Clones both the geometry and the line properties, so the copy can be changed without
			// touching the source.
			this._circle = (Circle3)source._circle.Clone();
			this._lineProps = (LineProperties)source._lineProps.Clone();
		}
		
		protected AcadImportCircle(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this._circle = (Circle3)info.GetValue("circle", typeof(Circle3));
			this._lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}

		#region AbstractPoly Member Functions
		
		public override object Clone()
		{
			return new AcadImportCircle(this);
		}

		/// <summary>
		/// The release runs once per instance, because a second call finds _disposed set. Passing
		/// false skips the managed LineProperties release but still marks the object disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!this._disposed)
			{
				if (disposing)
				{
					// Dispose managed resources.
					if (this._lineProps != null)
					{
						this._lineProps.Dispose();
						this._lineProps = null;
					}
				}
			}
			this._disposed = true;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Keep the data (private members) read-only by defining a Serialization constructor for a serializable class
		/// http://www.codeproject.com/KB/dotnet/TestingSerialization.aspx
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("circle", this._circle);
			info.AddValue("LineProps", this._lineProps);
		}

		public override void CopyValuesTo(AcadImportEntity destEntity)
		{
			#region check parameters
			if (object.ReferenceEquals(destEntity, null))
			{
				throw new BaseArgumentNullException("destEntity");
			}
			if (object.ReferenceEquals(destEntity, this))
			{
				return;
			}
			AcadImportCircle dest = destEntity as AcadImportCircle;
			if (dest == null)
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportCircle'!");
			}
			#endregion check parameters

			base.CopyValuesTo(destEntity);
			// Calls CopyValuesFrom on the destination's own Circle3 and LineProperties instead of
			// assigning new objects, which is how the readonly _circle gets its values.
			dest._circle.CopyValuesFrom(this._circle);
			dest._lineProps.CopyValuesFrom(this._lineProps);
		}

		#endregion
		
		#region Przeciazanie metod klasy AcadImportEntity

		public override V2DObject CreateV2DObject()
		{
			// The 3D circle becomes a Poly3, and new Poly2(...) builds the 2D form from it. The
			// resulting polygon has FillProperties.Empty and is renderable, interactive and
			// copyable.
			Poly3 polyCircle = _circle.Discretize();
			return new V2DPolygon(new Poly2(polyCircle), FillProperties.Empty, this._lineProps,
								  V2DObjectBehaviorFlags.Renderable | V2DObjectBehaviorFlags.Interactive | V2DObjectBehaviorFlags.Copyable);
		}

		public override void AddBounds(BBox2 boundingBox)
		{
			// Uses the axis-aligned square center ± radius in x and y and ignores z and the
			// normal. Every point of the circle lies within radius of the center, so this square
			// encloses the circle's xy projection. Example: center (10, 5) with radius 2 gives p1
			// (8, 3) and p2 (12, 7).
			Vector3 p1 = new Vector3(this._circle.Center);
			p1.x -= this._circle.Radius;
			p1.y -= this._circle.Radius;
			Vector3 p2 = new Vector3(this._circle.Center);
			p2.x += this._circle.Radius;
			p2.y += this._circle.Radius;
			// The box only grows. Each side moves outward when the square passes it and is
			// otherwise left alone.
			if (p1.x < boundingBox.min.x)
			{
				boundingBox.min.x = p1.x;
			}
			if (p1.y < boundingBox.min.y)
			{
				boundingBox.min.y = p1.y;
			}
			if (p2.x > boundingBox.max.x)
			{
				boundingBox.max.x = p2.x;
			}
			if (p2.y > boundingBox.max.y)
			{
				boundingBox.max.y = p2.y;
			}
		}

		public override void Translate(Vector2 translation)
		{
			// The 2D offset is turned into a Vector3 for Circle3.Translate.
			this._circle.Translate(new Vector3(translation));
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Returns the same LineProperties instance that CreateV2DObject passes to the polygon, or
		/// null once the object is disposed.
		/// </summary>
		public LineProperties LineProps
		{
			get { return this._lineProps; }
		}
		
		#endregion Properties
	}
}
