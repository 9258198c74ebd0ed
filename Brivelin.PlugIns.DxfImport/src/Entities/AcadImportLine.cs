/*
 * Holds a single imported line segment as two 3D endpoints plus line styling, and turns it into a
 * drawable V2DLine. Only the x and y coordinates feed drawing and bounds. The z coordinate is
 * cloned, serialized and copied but never read here. The constructors and CopyValuesTo keep the
 * endpoints and LineProperties in step with the base AcadImportEntity, AddBounds widens a BBox2
 * owned by the caller, and CreateV2DObject skips segments too short to draw.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using TeighaX;

namespace Brivelin.PlugIns.DxfImport.Entities
{
	/// <summary>
	/// GetObjectData writes the state under the keys "p1", "p2" and "LineProps", and the protected
	/// constructor must read the same names.
	/// </summary>
	[Serializable]
	public class AcadImportLine : AcadImportEntity, IDisposable
	{
		/// <summary>
		/// The endpoints are readonly, so CopyValuesTo and Translate change them through method
		/// calls on the points instead of assigning new ones.
		/// </summary>
		readonly Vector3 _startPoint;
		readonly Vector3 _endPoint;
		LineProperties _lineProps;
        bool _disposed;

        #region Constructors & Destructor

        public AcadImportLine(IAcadEntity entity, Vector3 startPoint, Vector3 endPoint)
			: base(entity)
		{
			this._startPoint = startPoint;
			this._endPoint = endPoint;
			this._lineProps = new LineProperties();
		}

		public AcadImportLine(AcadImportLine source)
			: base(source)
		{
			// Each endpoint and the line properties are cloned, so editing the copy leaves the
			// source alone.
			this._startPoint = (Vector3)source._startPoint.Clone();
			this._endPoint = (Vector3)source._endPoint.Clone();
			this._lineProps = (LineProperties)source._lineProps.Clone();
		}

		protected AcadImportLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this._startPoint = (Vector3)info.GetValue("p1", typeof(Vector3));
			this._endPoint = (Vector3)info.GetValue("p2", typeof(Vector3));
			this._lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}

        #endregion
        
        #region AbstractPoly Member Functions
        
        public override object Clone()
		{
			return new AcadImportLine(this);
		}

		/// <summary>
		/// The release runs once, because later calls see _disposed set. With disposing false, the
		/// LineProperties are kept but the object still counts as disposed.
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
			info.AddValue("p1", this._startPoint);
			info.AddValue("p2", this._endPoint);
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
			AcadImportLine dest = destEntity as AcadImportLine;
			if (dest == null)
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportLine'!");
			}
			#endregion check parameters

			base.CopyValuesTo(destEntity);
			// Calls CopyValuesFrom on the destination's existing points and LineProperties instead
			// of assigning new ones.
			dest._startPoint.CopyValuesFrom(this._startPoint);
			dest._endPoint.CopyValuesFrom(this._endPoint);
			dest._lineProps.CopyValuesFrom(this._lineProps);
		}

		#endregion
		
		#region Przeciazanie metod klasy AcadImportEntity

		public override V2DObject CreateV2DObject()
		{
			// Drops z, so the segment is measured and drawn in the xy plane.
			Line2 line = new Line2(this._startPoint.x, this._startPoint.y, this._endPoint.x, this._endPoint.y);
			// Segments shorter than 1e-05 in xy produce no object. Example: (0,0,0) to (0,0,5) has
			// xy length 0 and returns null even though it is 5 long in 3D, while (0,0) to
			// (0.00002,0) is kept.
			if (line.Length < 1e-05){
				return null;
			}
			// Passes the same LineProperties instance that LineProps returns.
			return new V2DLine(line, this._lineProps,
							   V2DObjectBehaviorFlags.Renderable | V2DObjectBehaviorFlags.Interactive | V2DObjectBehaviorFlags.Copyable);
		}

		public override void AddBounds(BBox2 boundingBox)
		{
			// Tests each endpoint against each side of the box, so the box only grows until it
			// covers both points. Example: a box with min (0,0) and max (10,10), given endpoints
			// (-2,4) and (12,15), ends with min (-2,0) and max (12,15).
			if (this._startPoint.x < boundingBox.min.x)
			{
				boundingBox.min.x = this._startPoint.x;
			}
			if (this._startPoint.y < boundingBox.min.y)
			{
				boundingBox.min.y = this._startPoint.y;
			}
			if (this._endPoint.x < boundingBox.min.x)
			{
				boundingBox.min.x = this._endPoint.x;
			}
			if (this._endPoint.y < boundingBox.min.y)
			{
				boundingBox.min.y = this._endPoint.y;
			}
			if (this._startPoint.x > boundingBox.max.x)
			{
				boundingBox.max.x = this._startPoint.x;
			}
			if (this._startPoint.y > boundingBox.max.y)
			{
				boundingBox.max.y = this._startPoint.y;
			}
			if (this._endPoint.x > boundingBox.max.x)
			{
				boundingBox.max.x = this._endPoint.x;
			}
			if (this._endPoint.y > boundingBox.max.y)
			{
				boundingBox.max.y = this._endPoint.y;
			}
		}

		public override void Translate(Vector2 translation)
		{
			// Passes 0.0 for z, so only x and y shift and z keeps its value.
			this._startPoint.Translate(translation.x, translation.y, 0.0);
			this._endPoint.Translate(translation.x, translation.y, 0.0);
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Returns the styling used by CreateV2DObject, or null after Dispose(true).
		/// </summary>
		public LineProperties LineProps
		{
			get { return this._lineProps; }
		}
		
		#endregion Properties
	}
}
