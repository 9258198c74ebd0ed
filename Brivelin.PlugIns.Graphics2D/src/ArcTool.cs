/*
 * Collects clicked points for an arc and, once enough are held, builds a BaseArc in the plane of
 * the current 2D view and inserts it into the document. TransferPoint hands each point to the base
 * class, and when Count reaches NumberOfPoints it calls ArcCalc, then empties Points and resets
 * Count so the next arc starts fresh. ArcCalc picks the geometry from Type and styles every arc
 * with propsArc, which Properties and Props also expose.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Graphics2D
{
	public class ArcTool : ToolArc
	{
		/// <summary>
		/// Style applied to each arc this tool creates; set once in the constructor and never null
		/// afterwards.
		/// </summary>
		readonly Filled2DProperties propsArc;

		#region CONSTRUCTOR
		public ArcTool( Document doc, BFoil foil, string undoText, Cursor cursor,
			ExclusiveMode exclusiveMode, int nPoints, ArcType arcType )
			:	base(doc, foil, undoText, cursor, exclusiveMode, nPoints, arcType, true)
		{
			// properties
			restrictToWorkingPlane = false;
			// The 'as' cast yields null both when nothing is registered for BaseArc at index 0 and
			// when the registered entry is not Filled2DProperties.
			propsArc = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(
				typeof(BaseArc), 0) as Filled2DProperties;
			if (propsArc == null)
			{	// create
				// Fallback so propsArc is never null, using PolyLine as the fill type.
				propsArc = new Filled2DProperties(
					typeof(BaseArc), 0, Filled2DType.PolyLine );
			}

			// A supplied cursor is handed to the base constructor; only when none is given does
			// the tool build its default one.
			if (cursor == null)
			{
				CreateDefaultCursor();
			}
		}
		#endregion

		void ArcCalc()
		{
			UpdateAllViews( ViewUpdateReason.FreezeReset );
			ViewMan2D vm = currentViewMap.ViewMan as ViewMan2D;
			// Outside a 2D view nothing is inserted, yet TransferPoint still discards the
			// collected points.
			if (vm == null)
			{
				return;
			}
			Matrix4 m = vm.Transform;
			// The view's Z axis becomes the arc normal, so the arc lies in the view plane.
			Vector3 zAxis = m.ZAxis;
			bool prefersViewSpecific = vm.PrefersViewSpecific;
			switch(Type)
			{
				case ArcType.ThreePointCenter:
				{
					// Points 0 and 1 are the ends of a diameter, e.g. (0,0,0) and (4,0,0) give
					// center (2,0,0) and radius 2; point 2 is the second bound passed to Arc3.
					Vector3 center = Points[0].MidPoint(Points[1]);
					double rad = center.GetDistanceTo(Points[1]);
					Arc3 arc = new Arc3( center, rad, rad, Points[1], Points[2], zAxis );
					BaseArc drawArc = new BaseArc( document, prefersViewSpecific,
						arc, propsArc, true );

					// View-specific arcs go exclusively into the view map where drawing started;
					// all others go onto the tool's foil, both under undoText.
					if (drawArc.IsViewSpecific)
						document.InsertExclusively( drawArc, startViewMap, undoText );
					else
						document.Insert( drawArc, foil, undoText );
				}
				break;
				case ArcType.TwoPointCenter:
				{
					// Point 0 is the center and point 1 sets the radius, e.g. center (0,0,0) and
					// (3,0,0) give radius 3.
					double rad = Points[0].GetDistanceTo(Points[1]);
					Arc3 arc = new Arc3( Points[0], rad, rad, Points[1], Points[2], zAxis );
					BaseArc drawArc = new BaseArc( document, prefersViewSpecific, arc, propsArc, true );

					if (drawArc.IsViewSpecific)
						document.InsertExclusively( drawArc, startViewMap, undoText );
					else
						document.Insert( drawArc, foil, undoText );
				}
				break;
				case ArcType.ThreePoint:
				{
					// Projects into view-manager 2D coordinates, so the circle through the three
					// points is solved in the view plane.
					Vector2 point2D0 = new Vector2( vm.WCtoViewManC(Points[0]) );
					Vector2 point2D1 = new Vector2( vm.WCtoViewManC(Points[1]) );
					Vector2 point2D2 = new Vector2( vm.WCtoViewManC(Points[2]) );
					// Which side of the chord from point 0 to point 1 the third point lies on
					// decides the order in which p0 and p1 go to Arc3.
					bool leftSide = point2D2.OnLeftSide( point2D0, point2D1 );

					Vector2 center2D = Brivelin.CyCore.Tools.ToolCircle.
						GetCenterFromThreePoints( point2D0, point2D1, point2D2 );
					// When no center can be found for the three points, no arc is inserted.
					if (center2D != null)
					{
						double r = center2D.GetDistanceTo( point2D0 );
						double r2 = center2D.GetDistanceTo( point2D1 );

						Vector3 center = vm.ViewManCtoWC( center2D );
						Vector3 p0 = vm.ViewManCtoWC( point2D0 );
						Vector3 p1 = vm.ViewManCtoWC( point2D1 );
						Arc3 arc = leftSide
							? new Arc3( center, r, r2, p1, p0, zAxis )
							: new Arc3( center, r, r2, p0, p1, zAxis );

						BaseArc drawArc = new BaseArc( document, prefersViewSpecific, arc, propsArc, true );
						if (drawArc.IsViewSpecific)
							document.InsertExclusively( drawArc, startViewMap, undoText );
						else
							document.Insert( drawArc, foil, undoText );
					}
				}
				break;
				default:
					break;
			}
		}

		#region Transfer
		/// <summary>
		/// Forwards the point to the base class, which is expected to store it and advance Count.
		/// </summary>
		protected override Result TransferPoint( Vector3 point )
		{
			base.TransferPoint(point);

			if (Count >= NumberOfPoints)
			{
				ArcCalc();
				Points.Clear();
				Count = 0;
			}

			// Always Continue, so the tool stays active for the next arc.
			return Result.Continue;
		}
		#endregion

		/// <summary>
		/// Builds a new list on each call, holding only propsArc.
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add( propsArc );
				return list;
			}
		}

		public Filled2DProperties Props
		{
			get
			{
				return propsArc;
			}
		}
	}
}
