using System;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Drawing;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Graphics2D;

namespace Brivelin.CyCore.V2D
{
	#region Class V2DImage

	/// <summary>
	/// Provides a V2D image object.
	/// </summary>
	//##ModelId=3CAC6FB80290
	[Serializable]
	public class V2DImage : V2DPolygon, IDisposable
	{
		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		/// <exception cref="BaseArgumentNullException">
		/// Thrown when <paramref name="info"/> is <see langword="null"/>.
		/// </exception>
		//##ModelId=3CAC890D0331
		protected V2DImage(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			CIInitDrawings();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="V2DImage"/> class.
		/// </summary>
		/// <param name="poly">The polygon.</param>
		/// <param name="fillProperties">The fill properties.</param>
		/// <param name="lineProperties">The line properties.</param>
		/// <param name="behaviorFlags">The initial behavior flags.</param>
		/// <exception cref="BaseArgumentNullException">
		/// Thrown when <paramref name="poly"/>, <paramref name="fillProperties"/> or 
		/// <paramref name="lineProperties"/> is <see langword="null"/>.
		/// </exception>
		//##ModelId=3CACBA9A033E
		public V2DImage(Poly2 poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags) : base(poly, fillProperties, lineProperties, behaviorFlags)
		{
			CIInitDrawings();
			CITips(fillProperties.FillColor);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="V2DImage"/> class.
		/// </summary>
		/// <param name="poly">The polygon.</param>
		/// <param name="fillProperties">The fill properties.</param>
		/// <param name="lineProperties">The line properties.</param>
		/// <param name="behaviorFlags">The initial behavior flags.</param>
		/// <exception cref="BaseArgumentNullException">
		/// Thrown when <paramref name="poly"/>, <paramref name="fillProperties"/> or 
		/// <paramref name="lineProperties"/> is <see langword="null"/>.
		/// </exception>
		//##ModelId=3CB150E80269
		public V2DImage(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags) : base(poly, fillProperties, lineProperties, behaviorFlags)
		{
			CIInitDrawings();
			CITips(fillProperties.FillColor);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="V2DImage"/> class.
		/// </summary>
		/// <param name="poly">The polygon.</param>
		/// <param name="fillProperties">The fill properties.</param>
		/// <param name="lineProperties">The line properties.</param>
		/// <param name="behaviorFlags">The initial behavior flags.</param>
		/// <param name="priority">The rendering priority</param>
		/// <exception cref="BaseArgumentNullException">
		/// Thrown when <paramref name="poly"/>, <paramref name="fillProperties"/> or 
		/// <paramref name="lineProperties"/> is <see langword="null"/>.
		/// </exception>
		//##ModelId=3B8DCD900380
		public V2DImage(Poly2Ex poly, FillProperties fillProperties, LineProperties lineProperties, V2DObjectBehaviorFlags behaviorFlags, int priority) : base(poly, fillProperties, lineProperties, behaviorFlags, priority)
		{
			CIInitDrawings();
			CITips(fillProperties.FillColor);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="V2DImage"/> class.
		/// </summary>
		/// <param name="source">The instance from which to copy.</param>
		/// <exception cref="BaseArgumentNullException">
		/// Thrown when <paramref name="source"/> is <see langword="null"/>.
		/// </exception>
		//##ModelId=3CAC89670367
		public V2DImage(V2DImage source) : base(source)
		{
			_angle2 = source._angle2;
		}

		//##ModelId=3CACF0BB021F
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed == false)
			{
				if (disposing == true)
				{
					// Only the brush is released here. Clones share no brush, because the copy
					// constructor does not create one.
					if (_brush != null)
						_brush.Dispose();
				}
				_disposed = true;
			}
		}

		//##ModelId=3CACF0BB01C2
		public void Dispose()
		{
			Dispose(true);
		}

		//##ModelId=3CAD072701C1
		public override BaseObject CreateBaseObject(ViewMan2D viewMan2D)
		{
			if (viewMan2D == null)
				throw new BaseArgumentNullException("viewMan2D");
			if (viewMan2D.ViewManDoc == null)
				throw new BaseNullReferenceException("viewMan2D.ViewManDoc");

			// A image object is built only from a first contour with at least four points. Its
			// first four corners are converted to world coordinates in order.
			if (poly == null ||
				poly.Contours == null ||
				poly.Contours[0] == null)
			{
				return null;
			}
			Vector2List list = poly.Contours[0].Points;
			if (list == null || list.Count < 4)
				return null;

			Image2DProperties image2DProperties = new Image2DProperties(typeof(BaseImage), 0, Filled2DType.Poly);
			image2DProperties.FillProps.CopyValuesFrom(fillProperties);
			image2DProperties.LineProps.CopyValuesFrom(lineProperties);

			return new BaseImage(viewMan2D.ViewManDoc, true, viewMan2D.ViewManCtoWC(list[0]), viewMan2D.ViewManCtoWC(list[1]), viewMan2D.ViewManCtoWC(list[2]), viewMan2D.ViewManCtoWC(list[3]), image2DProperties, false);
		}

		/// <summary>
		/// Creates a copy of the current instance.
		/// </summary>
		/// <returns>A copy of the current instance.</returns>
		//##ModelId=3CAD07D50278
		public override object Clone()
		{
			return new V2DImage(this);
		}

		//##ModelId=3CAD0D5A030A
		protected override void Draw(ViewMap2D viewMap, Graphics graphics, Color fillColor, Color lineColor)
		{
			// While viewMap.SkipsSlowContent is set, nothing is drawn, including the outline.
			if (viewMap.SkipsSlowContent)
				return ;
			// The brush may be missing, for example after deserialization, because the
			// serialization constructor does not create it. In that case it is built lazily from
			// the fill color given here.
			if (_brush == null)
				CITips(fillColor);
			if (_brush != null)
			{
				GraphicsPath graphicsPath = new GraphicsPath();
				Poly2 polyFillOut = poly.Contours[0];
				Point[] screenPts = null;
				if (polyFillOut.PointCount > 2)
				{
					screenPts = new Point[polyFillOut.PointCount];
					for (int i=0; i<polyFillOut.PointCount; ++i)
						screenPts[i] = viewMap.ViewManCtoDC(polyFillOut.Points[i]);
					graphicsPath.AddPolygon(screenPts);
				}
				// A texture brush is stretched over the polygon. The edge from corner 1 to corner
				// 2 sets the image width, and the edge from corner 0 to corner 1 sets its height.
				// The image is then rotated by _angle2 and moved to corner 0. The order of the
				// steps matters: scale first, then rotate, then translate.
				TextureBrush tb = _brush as TextureBrush;
				if (tb != null && screenPts != null)
				{
					// This needs at least three screen points, which are set only when the first
					// contour has more than two points.
					LinePix lp0 = new LinePix(screenPts[0], screenPts[1]);
					LinePix lp1 = new LinePix(screenPts[1], screenPts[2]);
					int l0 = lp0.Length;
					int l1 = lp1.Length;
					Matrix transform = new Matrix();
					// Max(1, ...) keeps the scale above zero when two corners map to the same
					// pixel. For example, a 100 pixel edge over a 50 pixel high image gives scaleY
					// = 2.
					float scaleY = (float)Util.Max(1, l0)/(float)tb.Image.Height;
					float scaleX = (float)Util.Max(1, l1)/(float)tb.Image.Width;
					transform.Scale(scaleX, scaleY, MatrixOrder.Append);
					transform.Rotate(_angle2, MatrixOrder.Append);
					transform.Translate(screenPts[0].X, screenPts[0].Y, MatrixOrder.Append);
					tb.Transform = transform;
					transform.Dispose();
				}
				graphics.FillPath(_brush, graphicsPath);
				graphicsPath.Dispose();
			}

			Pen pen = viewMap.CreateScaledPen( lineProperties, graphics, lineColor );
			if (pen != null)
			{
				using (pen)
				{
					// Every contour is outlined, not only the first one that is filled.
					foreach (Poly2 polyStrokeOut in poly.Contours)
					{
						Point[] screenPts = new Point[polyStrokeOut.PointCount];
						for (int i=0; i<polyStrokeOut.PointCount; ++i)
							screenPts[i] = viewMap.ViewManCtoDC(polyStrokeOut.Points[i]);
						graphics.DrawPolygon(pen, screenPts);
					}
				}
			}
		}

		//##ModelId=3CB0DF550203
		private void CIInitDrawings()
		{
			Vector2 delta = poly.Contours[0].Points[1] - poly.Contours[0].Points[0];
			// The angle of the first edge is turned by 90 degrees and negated to give GDI+
			// degrees. For example, an edge pointing straight up (pi/2) gives -180.
			_angle2 = (float)(-Util.RadiansToDegrees(delta.Angle + Math.PI / 2.0));
		}

		//##ModelId=3CB10019012F
		private void CITips(Color fillColor)
		{
			_brush = fillProperties.CreateBrush(Rectangle.Empty, fillColor);
		}

		//##ModelId=3CB4E89B0203
		private float _angle2;

		//##ModelId=3CB4E9ED02BD
		private bool _disposed = false;

		//##ModelId=3CB661A70360
		private Brush _brush;
	}

	#endregion
}
