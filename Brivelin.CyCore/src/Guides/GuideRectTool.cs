/*
 * Creates rectangle guides from points picked in the view map where the first click happened.
 * TransferPoint gathers points through the base rectangle tool until NumberOfPoints is reached.
 * CreateGuide then inserts a BGuide spanning the start point and the second point, and the point
 * list is cleared for the next rectangle.
 */
#region Using directives
using System;

using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyGUI;

using Brivelin.CyMath;
#endregion

namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Tool creating rectangular guides.
	/// </summary>
	public class GuideRectTool : Tools.ToolRectangle
	{
		readonly GuideProperties  guideProperties;

		public GuideRectTool(Document doc, BFoil foil, string undoText, int nPoints, RectType rectType) : 
			base(doc, foil, undoText, null, ExclusiveMode.Exclusive, nPoints, rectType)
		{
			restrictToWorkingPlane = false;

			// Falls back to fresh properties when none are registered for BGuide.
			guideProperties = (GuideProperties)(Application.BaseProps.FindBaseProperties(typeof(BGuide), GuideSubTypes.DimType2D));

			//this should never happen
			if (guideProperties == null)
				guideProperties = new GuideProperties();

			EnsureVisibiliy(Application.ActiveView, typeof(BGuide));
			
			//we don't need a rubberline because the guide does not rotate on the screen
			CreateDefaultCursor(false);
		}

		#region Private methods
		private void CreateGuide()
		{
			UpdateAllViews(ViewUpdateReason.ClearCursor);
			// Only TwoPoints rectangles produce a guide; other types insert nothing. View-specific
			// guides go into the start view map only.
			switch (base.Type)
			{
				case RectType.TwoPoints:
				{
					ViewMan2D viewMan2D = startViewMap.ViewMan as ViewMan2D;
					bool viewSpecific = viewMan2D != null ? viewMan2D.PrefersViewSpecific : false;

					BGuide bGuide = new BGuide(document, viewSpecific, GuideType.Rectangle, guideProperties, StartPoint, Points[1]);
					
					if (bGuide.IsViewSpecific)
						document.InsertExclusively(bGuide, startViewMap, undoText);
					else
						document.Insert(bGuide, foil, undoText);

					break;
				}
			}
		}
		
		#endregion

		#region Tool overrides
		public override Tools.Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			// The first click uses the active view map and remembers it as the start view map.
			if (Count == 0)
			{
				startViewMap = Application.ActiveViewMap;
				return base.OnMouseDown(sender, e, startViewMap as IViewMapGeo);
			}

			return base.OnMouseDown(sender, e, viewMap);
		}

		/// <summary>
		/// <see cref="Tools.Tool.TransferPoint(Vector3)"/>
		/// </summary>
		protected override Tools.Tool.Result TransferPoint(Vector3 point)
		{
			// 1st point
			if (Count == 0)
			{
				startViewMap = Application.ActiveViewMap;
			}

			base.TransferPoint(point);

			// Once enough points exist the guide is created, and Count and Points are reset so the
			// tool is ready for the next rectangle.
			if (Count >= NumberOfPoints)
			{
				CreateGuide();
				Count = 0;
				Points.Clear();
			}

			return Result.GoOn;
		}
		#endregion
	}
}
