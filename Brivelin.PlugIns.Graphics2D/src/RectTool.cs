using System;
using System.Windows.Forms;

using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Summary description for RectangleTool.
	/// </summary>
	public class RectTool : ToolRectangle
	{ 
		private readonly Filled2DProperties filledProps;

		public RectTool(Document doc, BFoil foil, string undoText, int nPoints, RectType rectType) : 
			base(doc, foil, undoText, null, ExclusiveMode.None, nPoints, rectType)
		{
			restrictToWorkingPlane = false;

			// Shared default properties are used when they are registered. Otherwise the tool
			// keeps its own rectangle properties.
			filledProps = (Filled2DProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRect), 0);

			if(filledProps == null)
				filledProps = new Filled2DProperties(typeof(BaseRect), 
																0, Filled2DType.Rectangle);

			CreateDefaultCursor(false);
		}

		#region virtual properties

		/// <summary>
		/// See <see cref="Tool.Properties"/>.
		/// </summary>
		public override BasePropertiesCollList Properties
		{
			get	
			{ 
				// A new list is built on every call. It holds the single properties object used
				// for new rectangles.
				BasePropertiesCollList props = new BasePropertiesCollList();
				props.Add(filledProps);
				return props; 
			}
		}
	
        #endregion //virtual properties

        #region overrides
        /// <summary>
        /// See <see cref="Tool.TransferPoint(Vector3)"/>.
        /// </summary>
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result result = base.TransferPoint(point);

            // After each finished rectangle the points are reset and Continue is returned. This
            // lets the tool keep drawing rectangles until it is deactivated.
            if (result == Tool.Result.End)
            {
                AddRect();
                Points.Clear();
                Count = 0;
            }
            return Result.Continue;
        }
        #endregion //overrides

        #region methods
        /// <summary>
		/// Creates the simulator <see cref="BaseRect"/> element.
		/// </summary>
		/// <param name="viewSpecific">Whether the element belongs to a single view.</param>
		/// <param name="p1">First corner.</param>
		/// <param name="p2">Second corner.</param>
		/// <param name="p3">Third corner.</param>
		/// <param name="p4">Fourth corner.</param>
		/// <param name="showUserMessage">Whether the user is told about a zero size.</param>
		protected virtual BaseRect CreateBaseRect(bool viewSpecific, Vector3 p1, Vector3 p2,
                                                  Vector3 p3, Vector3 p4, bool showUserMessage)
		{
			// The width runs from p1 to p2 and the height from p1 to p4. Callers must pass the
			// corners in perimeter order.
			double width = p1.GetDistanceTo(p2);
			double height = p1.GetDistanceTo(p4);

			// If width or height equals zero, inform the user and return
			if(Util.NearZero(width) || Util.NearZero(height))
			{
				if(showUserMessage)
				{
					MessageBox.Show(null, ResourceHelper.GetString("msgBoxZeroSize"),
							ResourceHelper.GetString("strUserValidationTitle"), MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
				}
				// A null return makes the caller insert nothing.
				return null;
			}

			return new BaseRect(document, viewSpecific, p1, p2, p3, p4,
											filledProps, true);
		}

		private void AddRect()
		{
			ViewMan2D viewMan2D = currentViewMap.ViewMan as ViewMan2D;
		
			if(viewMan2D == null)
				return;
			
			bool viewSpecific = viewMan2D.PrefersViewSpecific;

			switch(Type)
			{
				case RectType.Normal:
				{
					// The two picked points are opposite corners. The other two corners are built
					// in view coordinates so that the rectangle is axis-aligned in the view.
					Vector2 p1 = new Vector2(viewMan2D.WCtoViewManC(Points[0]));
					Vector2 p2 = new Vector2(viewMan2D.WCtoViewManC(Points[1]));
					Vector2 p3 = new Vector2(p1.x, p2.y); 
					Vector2 p4 = new Vector2(p2.x, p1.y); 
					
					// These are ordered around the perimeter: p1, then (p1.x, p2.y), p2, and
					// (p2.x, p1.y).
					Vector3 newP1 = viewMan2D.ViewManCtoWC(p1); 
					Vector3 newP2 = viewMan2D.ViewManCtoWC(p3); 
					Vector3 newP3 = viewMan2D.ViewManCtoWC(p2);
					Vector3 newP4 = viewMan2D.ViewManCtoWC(p4);
					
					BaseRect elem = CreateBaseRect(viewSpecific, newP1, newP2, newP3, newP4, true);

					if(elem == null)
						return;

					if((elem).IsViewSpecific)
						document.InsertExclusively(elem, currentViewMap, undoText);
					else
						document.Insert(elem, foil, undoText);

					break;
				}
				case RectType.Weak:
				{
					//Calculate the line which goes through the first two points
					Line3 line = new Line3(Points[0], Points[1]);

					//Calculate the perpendicular line for the third one
					Vector3 newPoint = line.PerpendicularPoint(Points[2]);

					// The perpendicular offset of the third point from the first edge gives both
					// the direction and the length of the second side.
					Vector3 vector = Points[2] - newPoint;

					//The points of the BaseRectangle have to be adjusted for
					//the new width
					Vector3 p1 = Points[0];
					Vector3 p2 = Points[0] + vector;
					Vector3 p3 = Points[1] + vector;
					Vector3 p4 = Points[1];

					BaseRect elem = CreateBaseRect(viewSpecific, p1, p2, p3, p4, true);

					if(elem == null)
						return;

					if((elem).IsViewSpecific)
						document.InsertExclusively(elem, startViewMap, undoText);
					else
						document.Insert(elem, foil, undoText);

					break;
				}
			}
		}
		#endregion //methods
	}
}
