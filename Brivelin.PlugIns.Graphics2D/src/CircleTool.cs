/*
 * Collects clicked points for a circle and, once enough are held, builds a BaseCircle lying in the
 * plane of the current 2D view and inserts it into the document. TransferPoint passes each point
 * to the base class and, when Count reaches NumberOfPoints, runs CircleCalc and clears Points and
 * Count for the next circle. Every circle is styled with propsCircle, which the constructor finds
 * among the registered base properties or else creates.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.Graphics2D
{
	public class CircleTool : ToolCircle
	{
		/// <summary>
		/// Style for each created circle; never null once the constructor returns.
		/// </summary>
		readonly Filled2DProperties	propsCircle;

		#region CONSTRUCTOR
		public CircleTool( Document doc, BFoil foil, string undoText, Cursor cursor,
			ExclusiveMode exclusiveMode, int nPoints, CircleType circleType, bool bDiameter )
			:	base(doc, foil, undoText, cursor, exclusiveMode, nPoints, circleType, bDiameter)
		{
			// properties
			restrictToWorkingPlane = false;
			// Null if nothing is registered for BaseCircle at index 0 or the entry is not
			// Filled2DProperties.
			propsCircle = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(
				typeof(BaseCircle), 0) as Filled2DProperties;
			if (propsCircle == null)
			{	// create
				// Fallback with a filled interior and border.
				propsCircle = new Filled2DProperties(
					typeof(BaseCircle), 0, Filled2DType.CircleFilledBorder );
			}

			if (cursor == null)
			{
				CreateDefaultCursor();
			}
		}
		#endregion

		#region Methods
		void CircleCalc()
		{
			UpdateAllViews( ViewUpdateReason.FreezeReset );
			ViewMan2D vm = currentViewMap.ViewMan as ViewMan2D;
			// In a view that is not 2D nothing is inserted, but TransferPoint still clears the
			// points.
			if (vm == null)
			{
				return;
			}
			switch(Type)
			{
				case CircleType.Center:
				{
					// Point 0 is the center and point 1 lies on the circle, e.g. (1,1,0) and
					// (4,5,0) give radius 5.
					double radius = Points[0].GetDistanceTo(Points[1]);
					Circle3 c = new Circle3( Points[0], radius, vm.Transform.ZAxis );
					BaseCircle drawCircle = new BaseCircle( document,
						vm.PrefersViewSpecific, c, propsCircle, true );

					// View-specific circles go exclusively into the start view map; all others go
					// onto the foil.
					if (drawCircle.IsViewSpecific)
						document.InsertExclusively( drawCircle, startViewMap, undoText );
					else
						document.Insert( drawCircle, foil, undoText );
				}
				break;
				case CircleType.Diameter:
				{
					// Points 0 and 1 are diameter ends, e.g. (0,0,0) and (6,0,0) give center
					// (3,0,0) and radius 3.
					Vector3 center = Points[0].MidPoint(Points[1]);
					double rad = center.GetDistanceTo(Points[1]);
					Circle3 c = new Circle3( center, rad, vm.Transform.ZAxis );
					BaseCircle drawCircle = new BaseCircle( document,
						vm.PrefersViewSpecific, c, propsCircle, true );

					if (drawCircle.IsViewSpecific)
						document.InsertExclusively( drawCircle, startViewMap, undoText );
					else
						document.Insert( drawCircle, foil, undoText );
				}
				break;
				case CircleType.ThreePoints:
				{
					// Works in view-manager 2D coordinates so the center is found in the view
					// plane, then maps it back to world coordinates.
					Vector2 xyP0 = new Vector2( vm.WCtoViewManC(Points[0]) );
					Vector2 xyP1 = new Vector2( vm.WCtoViewManC(Points[1]) );
					Vector2 xyP2 = new Vector2( vm.WCtoViewManC(Points[2]) );
					Vector2 xyCenter = GetCenterFromThreePoints( xyP0, xyP1, xyP2 );
					// A null center means no circle is inserted for these three points.
					if (xyCenter != null)
					{
						double r = xyCenter.GetDistanceTo( xyP0 );
						Vector3 center = vm.ViewManCtoWC( xyCenter );
						Circle3 c = new Circle3( center, r, vm.Transform.ZAxis );
						BaseCircle drawCircle = new BaseCircle( document,
							vm.PrefersViewSpecific, c, propsCircle, true );

						if (drawCircle.IsViewSpecific)
							document.InsertExclusively( drawCircle, startViewMap, undoText );
						else
							document.Insert( drawCircle, foil, undoText );
					}
				}
				break;
			}
		}
		#endregion

		#region Transfer
		protected override Result TransferPoint( Vector3 point )
		{
			base.TransferPoint(point);

			// Once the required count is reached the circle is built, and the points are then
			// discarded regardless of whether one was inserted.
			if (Count >= NumberOfPoints)
			{
				CircleCalc();
				Points.Clear();
				Count = 0;
			}

			return Result.Continue;
		}
		#endregion

		/// <summary>
		/// A new list per call containing only propsCircle.
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get
			{
				BasePropertiesCollList list = new BasePropertiesCollList();
				list.Add( propsCircle );
				return list;
			}
		}

		public Filled2DProperties Props
		{
			get
			{
				return propsCircle;
			}
		}
	}
}
