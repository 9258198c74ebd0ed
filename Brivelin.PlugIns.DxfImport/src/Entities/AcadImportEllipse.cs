/*
 * Holds an imported ellipse either as a partial arc (Arc3) or as a closed Ellipse3, together with
 * its line styling, and turns it into a flat drawable polygon. The constructor picks one of the
 * two shapes from the source entity's start and end angles, and every later method branches on
 * which field is non-null. The copy constructor, the serialization pair and CopyValuesTo carry
 * both fields, so the choice survives copying. AddBounds and CreateV2DObject both discretize the
 * curve, and Translate moves whichever shape is present.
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
	[Serializable]
	public class AcadImportEllipse : AcadImportEntity, IDisposable
	{
		/// <summary>
		/// The main constructor sets exactly one of _arc and _ellipse and leaves the other null.
		/// </summary>
		Arc3 _arc;
		Ellipse3 _ellipse;
		LineProperties _lineProps;
		bool _disposed;

		public AcadImportEllipse(IAcadEntity entity, Vector3 center, double radiusX, double radiusY,
								Vector3 startPoint, Vector3 endPoint, Vector3 normal)
			: base(entity)
		{
			// Only an IAcadEllipse supplies angles. Any other entity, or a full sweep, falls
			// through to a closed Ellipse3, and startPoint and endPoint are then ignored.
			IAcadEllipse acadEllipse = entity as IAcadEllipse;
			if (acadEllipse != null && IsArc(acadEllipse.StartAngle, acadEllipse.EndAngle))
			{
				this._arc = new Arc3(center, radiusX, radiusY, startPoint, endPoint, normal);
				this._ellipse = null;
			}
			else
			{
				this._arc = null;
				this._ellipse = new Ellipse3(center, radiusX, radiusY, normal);
			}
			this._lineProps = new LineProperties();
		}
		
		public AcadImportEllipse(AcadImportEllipse source)
			: base(source)
		{
			// Each shape is cloned only when present, so the null one stays null in the copy.
			this._arc = source._arc != null ? (Arc3)source._arc.Clone() : null;
			this._ellipse = source._ellipse != null ? (Ellipse3)source._ellipse.Clone() : null;
			this._lineProps = (LineProperties)source._lineProps.Clone();
		}
		
		protected AcadImportEllipse(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// GetObjectData writes both keys, one of them holding null, so both reads find their
			// key.
			this._arc = (Arc3)info.GetValue("arc", typeof(Arc3));
			this._ellipse = (Ellipse3)info.GetValue("ellipse", typeof(Ellipse3));
			this._lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}

		
		#region AbstractPoly Member Functions
		
		/// <summary>
		/// An arc needs two angles that differ and a span other than a full turn, with both checks
		/// using Util.NearEqual tolerance. Example: 0 and π give a span of π, so the result is an
		/// arc. 0 and 2π span exactly 2π, and 1.0 and 1.0 are equal, so both of those give a closed
		/// ellipse.
		/// </summary>
		static bool IsArc(double startAngle, double endAngle)
		{
			return !Util.NearEqual(startAngle, endAngle) && !Util.NearEqual(endAngle - startAngle, Math.PI * 2.0);
		}

		public override object Clone()
		{
			return new AcadImportEllipse(this);
		}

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
			info.AddValue("arc", this._arc);
			info.AddValue("ellipse", this._ellipse);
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
			AcadImportEllipse dest = destEntity as AcadImportEllipse;
			if (dest == null)
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportEllipse'!");
			}
			#endregion check parameters

			base.CopyValuesTo(destEntity);
			// Copies the source's choice onto dest. It reuses dest's shape of the same kind
			// through CopyValuesFrom, clones when dest has none, and clears the other kind so dest
			// holds a single shape.
			if (this._arc != null)
			{
				if (dest._arc == null)
				{
					dest._arc = (Arc3)this._arc.Clone();
				}
				else
				{
					dest._arc.CopyValuesFrom(this._arc);
				}
				dest._ellipse = null;
			}
			if (this._ellipse != null)
			{
				dest._arc = null;
				if (dest._ellipse == null)
				{
					dest._ellipse = (Ellipse3)this._ellipse.Clone();
				}
				else
				{
					dest._ellipse.CopyValuesFrom(this._ellipse);
				}
			}
			// Copies the line styling into dest's existing LineProperties instead of replacing it.
			dest._lineProps.CopyValuesFrom(this._lineProps);
		}

		#endregion
		
		#region Przeciazanie metod klasy AcadImportEntity

		public override V2DObject CreateV2DObject()
		{
			Poly3 polyEllipse = null;
			if (this._ellipse != null)
			{
				polyEllipse = this._ellipse.Discretize();
			}
			else if (this._arc != null)
			{
				polyEllipse = this._arc.Discretize(false);
			}
			// Null comes back only when neither shape is set, so a caller may receive no V2DObject
			// here.
			if (polyEllipse == null)
			{
				return null;
			}
			return new V2DPolygon(new Poly2(polyEllipse), FillProperties.Empty, this._lineProps,
								  V2DObjectBehaviorFlags.Renderable | V2DObjectBehaviorFlags.Interactive | V2DObjectBehaviorFlags.Copyable);
		}

		/// <summary>
		/// The bounds come from the discretized curve's BBox3 rather than from the radii, so an arc
		/// adds only the extent of the part it covers. Each call repeats the discretization that
		/// CreateV2DObject also does.
		/// </summary>
		public override void AddBounds(BBox2 boundingBox)
		{
			Poly3 polyEllipse = null;
			if (this._ellipse != null)
			{
				polyEllipse = this._ellipse.Discretize();
			}
			else if (this._arc != null)
			{
				polyEllipse = this._arc.Discretize(false);
			}
			if (polyEllipse != null)
			{
				BBox3 bbox3 = polyEllipse.GetBBox();
				boundingBox.AddBounds(bbox3);
			}
		}

		/// <summary>
		/// The two checks run independently. When one field is null, only the shape that is present
		/// moves.
		/// </summary>
		public override void Translate(Vector2 translation)
		{
			if (this._ellipse != null)
			{
				this._ellipse.Translate(new Vector3(translation));
			}
			if (this._arc != null)
			{
				this._arc.Translate(new Vector3(translation));
			}
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// This is the same instance CreateV2DObject passes on, and it is null after Dispose(true).
		/// </summary>
		public LineProperties LineProps
		{
			get { return this._lineProps; }
		}

		#endregion Properties
	}
}
