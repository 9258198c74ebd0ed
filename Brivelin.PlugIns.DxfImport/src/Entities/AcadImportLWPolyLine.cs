/*
 * Wraps a 2D polyline taken from an imported lightweight polyline entity, together with its line
 * styling, and converts it to a drawable polygon. The geometry stays a Poly2 throughout, so bounds
 * and translation delegate straight to it without the 3D-to-2D step that the circle and ellipse
 * entities take. Cloning, serialization and CopyValuesTo carry the polyline and the LineProperties
 * alongside the base AcadImportEntity state.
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
	/// GetObjectData writes the state under the keys "poly" and "LineProps", and the protected
	/// constructor reads it back by the same names.
	/// </summary>
	[Serializable]
	public class AcadImportLWPolyLine : AcadImportEntity, IDisposable
	{
		readonly Poly2 _poly;
		LineProperties _lineProps;
        bool _disposed;

        #region Constructors & Destructor

        /// <summary>
        /// Stores the given Poly2 as passed. The copy constructor clones instead.
        /// </summary>
        public AcadImportLWPolyLine(IAcadEntity entity, Poly2 poly)
			: base(entity)
		{
			this._poly = poly;
			this._lineProps = new LineProperties();
		}

		public AcadImportLWPolyLine(AcadImportLWPolyLine source)
			: base(source)
		{
			this._poly = (Poly2)source._poly.Clone();
			this._lineProps = (LineProperties)source._lineProps.Clone();
		}

		protected AcadImportLWPolyLine(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this._poly = (Poly2)info.GetValue("poly", typeof(Poly2));
			this._lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
		}

        #endregion
        
        #region AbstractPoly Member Functions
        
        public override object Clone()
		{
			return new AcadImportLWPolyLine(this);
		}

		/// <summary>
		/// The release runs once, because later calls see _disposed already set. After
		/// Dispose(true), LineProps returns null.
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
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("poly", this._poly);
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
			AcadImportLWPolyLine dest = destEntity as AcadImportLWPolyLine;
			if (dest == null)
			{
				throw new BaseArgumentException("Parameter 'destEntity' is not of type 'AcadImportLWPolyLine'!");
			}
			#endregion check parameters

			base.CopyValuesTo(destEntity);
			// Updates dest's readonly _poly through CopyValuesFrom instead of reassigning it.
			dest._poly.CopyValuesFrom(this._poly);
			dest._lineProps.CopyValuesFrom(this._lineProps);
		}

		#endregion

		#region Przeciazanie metod klasy AcadImportEntity

		public override V2DObject CreateV2DObject()
		{
			// Gives V2DPolygon a new Poly2 built from _poly, with FillProperties.Empty and this
			// entity's LineProperties. Unlike the line and ellipse entities, this method never
			// returns null.
			return new V2DPolygon(new Poly2(this._poly), FillProperties.Empty, this._lineProps,
								  V2DObjectBehaviorFlags.Renderable | V2DObjectBehaviorFlags.Interactive | V2DObjectBehaviorFlags.Copyable);
		}

		/// <summary>
		/// Merges the polyline's own box into the bounds the caller has gathered so far.
		/// </summary>
		public override void AddBounds(BBox2 boundingBox)
		{
			BBox2 bbox = this._poly.GetBBox();
			boundingBox.AddBounds(bbox);
		}

		public override void Translate(Vector2 translation)
		{
			// Shifts the stored polyline in x and y, which changes the results of later AddBounds
			// and CreateV2DObject calls.
			this._poly.Translate(translation);
		}

		#endregion

        #region Properties

        /// <summary>
        /// Returns the LineProperties passed to CreateV2DObject's polygon, or null after disposal.
        /// </summary>
        public LineProperties LineProps
        {
            get { return this._lineProps; }
        }
        
        #endregion Properties
    }
}
