/*
 * Pairs a guide kind with the point-input tool that actually builds it. Each constructor picks the
 * kind (rectangle, circle, ellipse or arc) and creates the matching guide input tool with the
 * number of clicks that shape needs. It also records the 2D view manager of the start viewmap, and
 * the properties expose these three values. This tool sets no cursor itself; the circle and
 * ellipse input tools create their own.
 */
using System;

using Brivelin.CyCore.Guides;
using Brivelin.CyCore.Tools;

using Brivelin.CyVisu;

namespace Brivelin.CyCore.Guides
{
	public class GuideElementTool : Tool
	{
		// Parameters
		readonly private GuideType guideType;
		readonly private Tool inputTool;
		readonly private ToolCircle.CircleType circleType;
		readonly private ToolEllipse.EllipseType ellipseType;
		readonly private ToolArc.ArcType arcType;
		/// <summary>
		/// Null when the start viewmap's view manager is not a ViewMan2D.
		/// </summary>
		readonly private ViewMan2D startViewMan;

		// -------------
		// Initilization
		// -------------

        // --------------
        // 2 points rects
        // --------------

        public GuideElementTool(Document doc, BFoil foil, String undoText) : base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive)
		{
			// Without a shape argument, the tool builds a rectangle guide from two corner points.
			guideType = GuideType.Rectangle;
			startViewMan = StartViewMap.ViewMan as ViewMan2D;
			inputTool = new GuideRectTool(doc, foil, undoText, 2, ToolRectangle.RectType.TwoPoints);

			cursor = null;
		}

		// ------------
		// Guide circle
		// ------------

		public GuideElementTool(Document doc, BFoil foil, String undoText, GuideType GuideType, ToolCircle.CircleType cType)
			: base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive)
		{
			guideType = GuideType;
			startViewMan = StartViewMap.ViewMan as ViewMan2D;

			// A mismatched guide type is overridden: the result is always a circle, and then it
			// uses two-point diameter input whatever cType was.
			if (guideType != GuideType.Circle)
			{
				guideType = GuideType.Circle;

				circleType = ToolCircle.CircleType.TwoPointsDiameter;
			}
			else
			{
				circleType = cType;
			}

			// Three-point circles need three clicks; every other circle type needs two.
			if (circleType == ToolCircle.CircleType.ThreePoints)
			{
				inputTool = new GuideCircleTool(doc, foil, undoText, 3, circleType, false);
			}
			else
			{
				inputTool = new GuideCircleTool(doc, foil, undoText, 2, circleType, false);
			}

			cursor = null;

		}

		// --------------
		// Guide ellipses
		// --------------

		public GuideElementTool(Document doc, BFoil foil, String undoText, GuideType GuideType, ToolEllipse.EllipseType eType) : base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive)
		{
			guideType = GuideType;
            startViewMan = StartViewMap.ViewMan as ViewMan2D;

            // As with circles, a wrong guide type becomes Ellipse with two-point diameter input.
            if (guideType != GuideType.Ellipse)
			{
				guideType = GuideType.Ellipse;

				ellipseType = ToolEllipse.EllipseType.TwoPointsDiameter;
			}
			else
			{
				ellipseType = eType;
			}

			// Only the three-point ellipse needs three clicks; all other ellipse types take two.
			inputTool = new GuideEllipseTool(doc, foil, undoText, ellipseType == ToolEllipse.EllipseType.ThreePoints ? 3 : 2, ellipseType, false);

			cursor = null;
		}

		// ----------
		// Guide arcs
		// ----------

		public GuideElementTool(Document doc, BFoil foil, String undoText, GuideType GuideType, ToolArc.ArcType aType, bool ac) : base(doc, foil, undoText, null, Tool.ExclusiveMode.Exclusive)
		{
			guideType = GuideType;
            startViewMan = StartViewMap.ViewMan as ViewMan2D;

            // A wrong guide type becomes Arc with three-point input.
            if (guideType != GuideType.Arc)
			{
				guideType = GuideType.Arc;

				arcType = ToolArc.ArcType.ThreePoints;
			}
			else
			{
				arcType = aType;
			}

			// Every arc type is entered with three points; ac is passed on unchanged.
			inputTool = new GuideArcTool(doc, foil, undoText, 3, arcType, ac);

			cursor = null;

		}

		// ----------------------
		// Property access
		// ----------------------

		public GuideType Type
		{ get { return guideType; } }

		public Tool InputTool
		{ get { return inputTool; } }

		public ViewMan2D StartViewMan
		{ get { return startViewMan; } }
	}
}
