/*
 * Builds the host-side description of a 2D drawing plug-in and the static handlers that run when
 * its tools are clicked. The constructor reads the display strings, and Initialize then does the
 * rest in order. It fills the shared image list, builds a category of creation tools, each with
 * its own sub tools, and registers one properties object per base object type. It also subscribes
 * to the property-page event, registers two tools for the options dialog, and adds five edit tools
 * to the modification toolbar with type filters and two shortcuts. Each click handler checks for a
 * graphic view with a document, then pushes tools onto that document's tool stack; edit handlers
 * may first push an object chooser.
 */
using System;
using System.Reflection;
using System.Text;

using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyPlugIn;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Registers the 2D drawing category, its creation tools, property objects, edit toolbar tools
	/// and shortcuts with the host when Initialize is called. All icon indexes are static, so every
	/// instance shares one image list.
	/// </summary>
	public class Graphics2D : IPlugIn
	{
		/// <summary>Primitive PlugIn for simple two dimensional Graphics</summary>
		public Graphics2D()
		{
			// The name, description and author are read once from the plug-in resources into
			// readonly fields, and the Name, Description and Author properties return them
			// unchanged.
			name_ = ResourceHelper.GetString("PlugInName");
			desc_ = ResourceHelper.GetString("PlugInDescription");
			author_ = ResourceHelper.GetString("PlugInAuthor");
			// The version comes from the assembly metadata rather than the resources, so it tracks
			// the built assembly.
			version_ = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		#region IPlugIn Members

		/// <summary>Initialize the PlugIn with the PlugIn host</summary>
		/// <param name="plugInHost">the PlugIn host</param>
		public void Initialize(IPlugInHost plugInHost)
		{
			// The image list must be filled before any ToolImageIndex or CategoryImageIndex is
			// assigned below, since those fields are zero until this call sets them.
			initializeImageList();

			//----------------------------------
			// Add Category and the main tools
			// to the MenuTree ( PlugInHost )
			//----------------------------------

            CategoryToolsData graph2DCategory = new CategoryToolsData(ResourceHelper.GetGuid("Graphics2D"));			// the Graphics2D category
			// CategoryPlugIn points the category back at this instance, so the host can tell which
			// plug-in supplied it.
			graph2DCategory.CategoryPlugIn = this;
			// The category and all its tools share the static Graph2dTools list, so every
			// ToolImageIndex set below must be an index into that same list.
			graph2DCategory.CategoryAndToolsImageList = Graph2dTools;
			// Because initializeImageList clears the list and adds the category bitmap first,
			// I_Graphics2D is 0 here.
			graph2DCategory.CategoryImageIndex = I_Graphics2D;
			// The category name comes from resources; as with every tool below, the tooltip then
			// reuses that same string.
			graph2DCategory.CategoryName = ResourceHelper.GetString("CategoryName");
			graph2DCategory.CategoryToolTipText = graph2DCategory.CategoryName;
			// The tools list is created here, before the first Add call on it further down.
			graph2DCategory.CategoryTools = new ToolsDataList();

			// Add Point tools
			ToolsData pointTools = new ToolsData(ResourceHelper.GetGuid("Point1"));	// Point tool
			// Each parent tool gets a name, an icon, an empty SubOrHowTools list and no click
			// handler; only the sub tools below carry a ToolClickHandler.
			pointTools.ToolName = ResourceHelper.GetString("Point1");
			// Parent tools and sub tools are all marked StartNewTool.
			pointTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			pointTools.ToolImageIndex = I_Point1;
			pointTools.ToolTipText = pointTools.ToolName;
			// The sub tool list must exist before the sub tool is added to it a few lines below.
			pointTools.SubOrHowTools = new ToolsDataList();
			// The parent is added to the category before its sub tools are filled in; the category
			// keeps a reference to the same object, so sub tools added later still appear under
			// it.
			graph2DCategory.CategoryTools.Add(pointTools);

				// Each sub tool gets its own resource key, used both for its Guid and for its
				// name.
				ToolsData point2dHow1 = new ToolsData(ResourceHelper.GetGuid("PointHow1"));	// Point Way1 tool
				point2dHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				point2dHow1.ToolName = ResourceHelper.GetString("PointHow1");
				point2dHow1.ToolTipText = point2dHow1.ToolName;
				point2dHow1.ToolImageIndex = I_PointHow1;
				// Clicking this sub tool runs onToolClickPoint2dHow1, which pushes a PointTool
				// onto the view's document.
				point2dHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickPoint2dHow1);
				// The attachment is made on the parent tool, so all point creation ways apply to
				// BasePoint objects.
				pointTools.AttachToBaseObjectType(typeof(BasePoint),0);
				// With this line the point group ends up with exactly one way of creating a point.
				pointTools.SubOrHowTools.Add(point2dHow1);

			// Add Point2DProperties, for editable properties
			Point2DProperties point2D = new Point2DProperties(typeof(BasePoint),0);
			// The properties object is registered with the host; the 0 matches the 0 passed to
			// AttachToBaseObjectType for BasePoint.
			plugInHost.RegisterBasePropertiesObject(point2D);

			// Add Line tools
			ToolsData lineTools = new ToolsData(ResourceHelper.GetGuid("Line1"));		// Line tool
			// The line group follows the same pattern as the point group, except that the
			// attachment to BaseLine is made before the sub tools are built.
			lineTools.ToolName = ResourceHelper.GetString("Line1");
			lineTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			lineTools.ToolImageIndex = I_Line1;
			lineTools.ToolTipText = lineTools.ToolName;
			lineTools.SubOrHowTools = new ToolsDataList();
            // BaseLine is attached with the same 0 that Line2DProperties is constructed with
            // further down.
            lineTools.AttachToBaseObjectType(typeof(BaseLine), 0);
            graph2DCategory.CategoryTools.Add(lineTools);

				// The first line way opens the plain LineTool.
				ToolsData lineHow1 = new ToolsData(ResourceHelper.GetGuid("LineHow1"));	// Line Way1 tool
				lineHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				lineHow1.ToolName = ResourceHelper.GetString("LineHow1");
				lineHow1.ToolTipText = lineHow1.ToolName;
				lineHow1.ToolImageIndex = I_LineHow1;
				// onToolClickLineHow1 checks the view and then pushes a LineTool.
				lineHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickLineHow1);
				lineTools.SubOrHowTools.Add(lineHow1);

				// The second line way uses onToolClickLineHow2, which pushes a LineToolParallel
				// instead.
				ToolsData lineHow2 = new ToolsData(ResourceHelper.GetGuid("LineHow2"));	// Line Way2 tool
				lineHow2.ToolType = ToolsData.TypeOfTool.StartNewTool;
				lineHow2.ToolName = ResourceHelper.GetString("LineHow2");
				lineHow2.ToolTipText = lineHow2.ToolName;
				lineHow2.ToolImageIndex = I_LineHow2;
				lineHow2.ToolClickHandler = new ToolClickEventHandler(onToolClickLineHow2);
				// The line group then has two sub tools, in this order.
				lineTools.SubOrHowTools.Add(lineHow2);

			// Add Line2DProperties, for editable properties
			Line2DProperties line2D = new Line2DProperties(typeof(BaseLine),0);
			// Line2DProperties is registered for BaseLine, so onAddingControlPages later gives it
			// the line page.
			plugInHost.RegisterBasePropertiesObject(line2D);

			// Add Circle tools
			ToolsData circleTools = new ToolsData(ResourceHelper.GetGuid("Circle1"));	// Circle tool
			// Circle, rectangle, ellipse, arc, polygon and image groups repeat the line group's
			// layout, each attached to its own base type.
			circleTools.ToolName = ResourceHelper.GetString("Circle1");
			circleTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			circleTools.ToolImageIndex = I_Circle1;
			circleTools.ToolTipText = circleTools.ToolName;
			circleTools.SubOrHowTools = new ToolsDataList();
			circleTools.AttachToBaseObjectType(typeof(BaseCircle),0);
			graph2DCategory.CategoryTools.Add(circleTools);

				// The first circle way is the radius and midpoint form.
				ToolsData circleHow1 = new ToolsData(ResourceHelper.GetGuid("CircleHow1"));	// Circle Way1 tool
				circleHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				circleHow1.ToolName = ResourceHelper.GetString("CircleHow1");
				circleHow1.ToolTipText = circleHow1.ToolName;
				circleHow1.ToolImageIndex = I_CircleHow1;
				// onToolClickCircleHow1 builds a CircleTool of type RadMid.
				circleHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickCircleHow1);
				circleTools.SubOrHowTools.Add(circleHow1);

				// The variable circleHow1 is reused here. The assignment makes a new ToolsData and
				// leaves the one already added in the list untouched.
				circleHow1 = new ToolsData(ResourceHelper.GetGuid("CircleHow2"));			// Circle Way2 tool
				circleHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				circleHow1.ToolName = ResourceHelper.GetString("CircleHow2");
				circleHow1.ToolTipText = circleHow1.ToolName;
				circleHow1.ToolImageIndex = I_CircleHow2;
				// The second way maps to the Rad2p circle type.
				circleHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickCircleHow2);
				circleTools.SubOrHowTools.Add(circleHow1);

				circleHow1 = new ToolsData(ResourceHelper.GetGuid("CircleHow3"));			// Circle Way3 tool
				circleHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				circleHow1.ToolName = ResourceHelper.GetString("CircleHow3");
				circleHow1.ToolTipText = circleHow1.ToolName;
				circleHow1.ToolImageIndex = I_CircleHow3;
				// The third way maps to D3p, the only circle way that asks for three points.
				circleHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickCircleHow3);
				circleTools.SubOrHowTools.Add(circleHow1);

			// Add Filled2DProperties, for editable properties
			Filled2DProperties circle2D = new Filled2DProperties(typeof(BaseCircle), 0, Filled2DType.Circle);
			// A single Filled2DProperties class serves circles, rectangles, ellipses, arcs and
			// polygons; the Filled2DType argument tells which shape each instance is for.
			plugInHost.RegisterBasePropertiesObject(circle2D);


			// Add Rectangle tools
			ToolsData rectangleTools = new ToolsData(ResourceHelper.GetGuid("Rect1"));	// Rectangle tool
			// The rectangle group is attached to BaseRect and has two ways.
			rectangleTools.ToolName = ResourceHelper.GetString("Rect1");
			rectangleTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			rectangleTools.ToolImageIndex = I_Rect1;
			rectangleTools.ToolTipText = rectangleTools.ToolName;
			rectangleTools.SubOrHowTools = new ToolsDataList();
			rectangleTools.AttachToBaseObjectType(typeof(BaseRect),0);
			graph2DCategory.CategoryTools.Add(rectangleTools);

				ToolsData rectangleHow1 = new ToolsData(ResourceHelper.GetGuid("RectHow1"));	// Rectangle Way 1 tool
				rectangleHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				rectangleHow1.ToolName = ResourceHelper.GetString("RectHow1");
				rectangleHow1.ToolTipText = rectangleHow1.ToolName;
				rectangleHow1.ToolImageIndex = I_RectHow1;
				// The first way pushes a two-point RectTool of type Normal.
				rectangleHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickRectangleHow1);
				rectangleTools.SubOrHowTools.Add(rectangleHow1);

				// As with the circles, the variable is reused for the second rectangle way.
				rectangleHow1 = new ToolsData(ResourceHelper.GetGuid("RectHow2"));			// Rectangle Way 2 tool
				rectangleHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				rectangleHow1.ToolName = ResourceHelper.GetString("RectHow2");
				rectangleHow1.ToolTipText = rectangleHow1.ToolName;
				rectangleHow1.ToolImageIndex = I_RectHow2;
				// The second way pushes the three-point Fixed rectangle.
				rectangleHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickRectangleHow2);
				rectangleTools.SubOrHowTools.Add(rectangleHow1);

			// Add Filled2DProperties, for editable properties
			Filled2DProperties rectangleProperties2D = new Filled2DProperties(typeof(BaseRect), 0, Filled2DType.Rectangle);
			// The rectangle properties object has the Rectangle filled type.
			plugInHost.RegisterBasePropertiesObject(rectangleProperties2D);


			// Add Ellipse tools
			ToolsData ellipseTools = new ToolsData(ResourceHelper.GetGuid("Ellipse1"));  // Ellipse tool
			// The ellipse group is attached to BaseEllipse and has three ways.
			ellipseTools.ToolName = ResourceHelper.GetString("Ellipse1");
			ellipseTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			ellipseTools.ToolImageIndex = I_Ellipse1;
			ellipseTools.ToolTipText = ellipseTools.ToolName;
			ellipseTools.SubOrHowTools = new ToolsDataList();
			ellipseTools.AttachToBaseObjectType(typeof(BaseEllipse),0);
			graph2DCategory.CategoryTools.Add(ellipseTools);

				ToolsData ellipseHow1 = new ToolsData(ResourceHelper.GetGuid("EllipseHow1"));	// Ellipse Way1 tool
				ellipseHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				ellipseHow1.ToolName = ResourceHelper.GetString("EllipseHow1");
				ellipseHow1.ToolTipText = ellipseHow1.ToolName;
				ellipseHow1.ToolImageIndex = I_EllipseHow1;
				// The first way uses the A1A2 ellipse type with two points.
				ellipseHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickEllipseHow1);
				ellipseTools.SubOrHowTools.Add(ellipseHow1);

				ellipseHow1 = new ToolsData(ResourceHelper.GetGuid("EllipseHow2"));			// Ellipse Way2 tool
				ellipseHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				ellipseHow1.ToolName = ResourceHelper.GetString("EllipseHow2");
				ellipseHow1.ToolTipText = ellipseHow1.ToolName;
				ellipseHow1.ToolImageIndex = I_EllipseHow2;
				// The second way uses MidPointDistance, also with two points.
				ellipseHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickEllipseHow2);
				ellipseTools.SubOrHowTools.Add(ellipseHow1);

				ellipseHow1 = new ToolsData(ResourceHelper.GetGuid("EllipseHow3"));			// Ellipse Way3 tool
				ellipseHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				ellipseHow1.ToolName = ResourceHelper.GetString("EllipseHow3");
				ellipseHow1.ToolTipText = ellipseHow1.ToolName;
				ellipseHow1.ToolImageIndex = I_EllipseHow3;
				// The third way uses MidPointThreePoints with three points.
				ellipseHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickEllipseHow3);
				ellipseTools.SubOrHowTools.Add(ellipseHow1);

			// Add Filled2DProperties, for editable properties
			Filled2DProperties ellipse2D = new Filled2DProperties(typeof(BaseEllipse), 0, Filled2DType.Ellipse);
			// The ellipse properties object has the Ellipse filled type.
			plugInHost.RegisterBasePropertiesObject(ellipse2D);


			// Add Arc tools
			ToolsData arcTools = new ToolsData(ResourceHelper.GetGuid("Arc1"));  // Arc tool
			// The arc group is attached to BaseArc.
			arcTools.ToolName = ResourceHelper.GetString("Arc1");
			arcTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			arcTools.ToolImageIndex = I_Arc1;
			arcTools.ToolTipText = arcTools.ToolName;
			arcTools.SubOrHowTools = new ToolsDataList();
			arcTools.AttachToBaseObjectType(typeof(BaseArc),0);
			graph2DCategory.CategoryTools.Add(arcTools);

				ToolsData arcHow1 = new ToolsData(ResourceHelper.GetGuid("ArcHow1"));	// WayArc1 tool
				arcHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				arcHow1.ToolName = ResourceHelper.GetString("ArcHow1");
				arcHow1.ToolTipText = arcHow1.ToolName;
				arcHow1.ToolImageIndex = I_ArcHow1;
				// All three arc ways pass 3 input points. They differ only in ArcType: ThreePoints
				// here, then ThreePointsAngle, then MidPointAngle.
				arcHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickArcHow1);
				arcTools.SubOrHowTools.Add(arcHow1);

				arcHow1 = new ToolsData(ResourceHelper.GetGuid("ArcHow2"));			// WayArc2 tool
				arcHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				arcHow1.ToolName = ResourceHelper.GetString("ArcHow2");
				arcHow1.ToolTipText = arcHow1.ToolName;
				arcHow1.ToolImageIndex = I_ArcHow2;
				arcHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickArcHow2);
				// The second arc way pushes the ThreePointsAngle arc.
				arcTools.SubOrHowTools.Add(arcHow1);

				arcHow1 = new ToolsData(ResourceHelper.GetGuid("ArcHow3"));			// WayArc3 tool
				arcHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				arcHow1.ToolName = ResourceHelper.GetString("ArcHow3");
				arcHow1.ToolTipText = arcHow1.ToolName;
				arcHow1.ToolImageIndex = I_ArcHow3;
				arcHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickArcHow3);
				// The third arc way pushes the MidPointAngle arc.
				arcTools.SubOrHowTools.Add(arcHow1);

			// Add Filled2DProperties, for editable properties
			Filled2DProperties arc2D = new Filled2DProperties(typeof(BaseArc), 0, Filled2DType.Arc);
			// The arc properties object has the Arc filled type.
			plugInHost.RegisterBasePropertiesObject(arc2D);


			// Add Polygon tools
			ToolsData polygonTools = new ToolsData(ResourceHelper.GetGuid("Polygon1"));	// Polygon tool
			// The polygon group is attached to BasePoly.
			polygonTools.ToolName = ResourceHelper.GetString("Polygon1");
			polygonTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			polygonTools.ToolImageIndex = I_Polygon1;
			polygonTools.ToolTipText = polygonTools.ToolName;
			polygonTools.SubOrHowTools = new ToolsDataList();
			polygonTools.AttachToBaseObjectType(typeof(BasePoly),0);
			graph2DCategory.CategoryTools.Add(polygonTools);

				ToolsData polygonHow1 = new ToolsData(ResourceHelper.GetGuid("PolygonHow1"));	// Polygon Way1 tool
				polygonHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				polygonHow1.ToolName = ResourceHelper.GetString("PolygonHow1");
				polygonHow1.ToolTipText = polygonHow1.ToolName;
				polygonHow1.ToolImageIndex = I_PolygonHow1;
				// The resource keys and handler names do not line up one-to-one. PolygonHow1 runs
				// the closed-area handler, PolygonHow2 runs onToolClickPolyHow1 (plain polygon),
				// and PolygonHow3 runs the parallel handler.
				polygonHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickPolyClosedHow1);
				polygonTools.SubOrHowTools.Add(polygonHow1);

				polygonHow1 = new ToolsData(ResourceHelper.GetGuid("PolygonHow2"));			// Polygon Way2 tool
				polygonHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				polygonHow1.ToolName = ResourceHelper.GetString("PolygonHow2");
				polygonHow1.ToolTipText = polygonHow1.ToolName;
				polygonHow1.ToolImageIndex = I_PolygonHow2;
				// This way creates a PolyTool of type Polygon.
				polygonHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickPolyHow1);
				polygonTools.SubOrHowTools.Add(polygonHow1);

				polygonHow1 = new ToolsData(ResourceHelper.GetGuid("PolygonHow3"));			// Polygon way3 tool
				polygonHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				polygonHow1.ToolName = ResourceHelper.GetString("PolygonHow3");
				polygonHow1.ToolTipText = polygonHow1.ToolName;
				polygonHow1.ToolImageIndex = I_PolygonHow3;
				// This way pushes PolyToolParallel, which takes no name string.
				polygonHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickPolyParallelHow1);
				polygonTools.SubOrHowTools.Add(polygonHow1);

				// Add Filled2DProperties, for editable properties
				Filled2DProperties polygon2D = new Filled2DProperties(typeof(BasePoly), 0, Filled2DType.Polygon);
				// The polygon properties object has the Polygon filled type.
				plugInHost.RegisterBasePropertiesObject(polygon2D);


			// Add Image tools
			ToolsData imageTools = new ToolsData(ResourceHelper.GetGuid("Image1"));		// Image tool
			// The image group is attached to BaseImage; both of its ways ask for a file before
			// they push a tool.
			imageTools.ToolName = ResourceHelper.GetString("Image1");
			imageTools.ToolType = ToolsData.TypeOfTool.StartNewTool;
			imageTools.ToolImageIndex = I_Image1;
			imageTools.ToolTipText = imageTools.ToolName;
			imageTools.SubOrHowTools = new ToolsDataList();
			imageTools.AttachToBaseObjectType(typeof(BaseImage),0);
			graph2DCategory.CategoryTools.Add(imageTools);

				ToolsData imageHow1 = new ToolsData(ResourceHelper.GetGuid("ImageHow1"));	// Image Way1 tool
				imageHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				imageHow1.ToolName = ResourceHelper.GetString("ImageHow1");
				imageHow1.ToolTipText = imageHow1.ToolName;
				imageHow1.ToolImageIndex = I_ImageHow1;
				// The first image way corresponds to the two-point Normal rectangle.
				imageHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickImageHow1);
				imageTools.SubOrHowTools.Add(imageHow1);

				imageHow1 = new ToolsData(ResourceHelper.GetGuid("ImageHow2")); 			// Image Way2 tool
				imageHow1.ToolType = ToolsData.TypeOfTool.StartNewTool;
				imageHow1.ToolName = ResourceHelper.GetString("ImageHow2");
				imageHow1.ToolTipText = imageHow1.ToolName;
				imageHow1.ToolImageIndex = I_ImageHow2;
				// The second image way corresponds to the three-point Fixed rectangle.
				imageHow1.ToolClickHandler = new ToolClickEventHandler(onToolClickImageHow2);
				imageTools.SubOrHowTools.Add(imageHow1);

			// Add Image2DProperties, for editable properties
			Image2DProperties image2D = new Image2DProperties(typeof(BaseImage), 0, Filled2DType.Rectangle);
			// Image2DProperties is built with the Rectangle filled type. onAddingControlPages
			// tests for Image2DProperties before Filled2DProperties, so an image properties object
			// gets the image page.
			plugInHost.RegisterBasePropertiesObject(image2D);

			// Register the category
			plugInHost.CategoryAddTools(graph2DCategory);

			// Visual PropertyConnection
			BaseProperties.AddingDialogPages += new AddDialogPagesEventHandler(onAddingControlPages);

			//------------------------------------------------
			// Add tools to the Options Dialog ToolPropertyPage
			//------------------------------------------------
			Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(LineTool), ResourceHelper.GetString("strToolLineDescription"));
            Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(PolyTool), ResourceHelper.GetString("strToolPolyDescription"));

			//----------------------------------
			// Add edit tools into edit tool bar
			//----------------------------------
			string toolBarCategory = ResourceHelper.GetString("strEditTools");

			//----------------------------------
			// create tools: parallel copy
			//----------------------------------
            EditToolsData copyParallelToolData = new EditToolsData(ResourceHelper.GetGuid("ToolCopyParallel"));
            // Like the creation tools, edit tools are marked StartNewTool.
            copyParallelToolData.ToolType = ToolsData.TypeOfTool.StartNewTool;
			copyParallelToolData.ToolName = ResourceHelper.GetString("strToolCopyParallel");
			copyParallelToolData.ToolTipText = copyParallelToolData.ToolName;
			copyParallelToolData.ToolImageIndex = I_CopyParallel;
            // Clicking copy parallel runs onToolClickCopyParallel, which may push a chooser before
            // the copy tool runs.
            copyParallelToolData.ToolClickHandler = new ToolClickEventHandler(onToolClickCopyParallel);
            // Each toolbar tool is passed along with the category icon index and the shared image
            // list, so the host can draw both icons from Graph2dTools.
            plugInHost.ModificationToolbarAddTool(toolBarCategory, I_Graphics2D, Graph2dTools, copyParallelToolData);

			//----------------------------------
			// create tools: trim objects
			//----------------------------------
			EditToolsData trimLinesToolData = new EditToolsData(ResourceHelper.GetGuid("ToolTrimLines"));
			// The trim tool data is built the same way as copy parallel.
			trimLinesToolData.ToolType = ToolsData.TypeOfTool.StartNewTool;
			trimLinesToolData.ToolName = ResourceHelper.GetString("strToolTrimLines");
			trimLinesToolData.ToolTipText = trimLinesToolData.ToolName;
			trimLinesToolData.ToolImageIndex = I_TrimLines;
			// Trimming is offered only in 2D views. Copy parallel, split and contour have no such
			// restriction.
			trimLinesToolData.SupportView2DOnly = true;
            // onToolClickTrimLines also accepts a preselection that comes from the registered
            // shortcut.
            trimLinesToolData.ToolClickHandler = new ToolClickEventHandler(onToolClickTrimLines);
            plugInHost.ModificationToolbarAddTool(toolBarCategory, I_Graphics2D, Graph2dTools, trimLinesToolData);

			//----------------------------------
			// create tools: trim two objects
			//----------------------------------
			EditToolsData trimTwoLinesToolData = new EditToolsData(ResourceHelper.GetGuid("ToolTrimTwoLines"));
			// The trim-two tool is also restricted to 2D views.
			trimTwoLinesToolData.ToolType = ToolsData.TypeOfTool.StartNewTool;
			trimTwoLinesToolData.ToolName = ResourceHelper.GetString("strToolTrimTwoLines");
			trimTwoLinesToolData.ToolTipText = trimTwoLinesToolData.ToolName;
			trimTwoLinesToolData.ToolImageIndex = I_TrimTwoLines;
			trimTwoLinesToolData.SupportView2DOnly = true;
            // onToolClickTrimTwoLines handles the context menu and the shortcut the same way as
            // the single trim does.
            trimTwoLinesToolData.ToolClickHandler = new ToolClickEventHandler(onToolClickTrimTwoLines);
            plugInHost.ModificationToolbarAddTool(toolBarCategory, I_Graphics2D, Graph2dTools, trimTwoLinesToolData);

			//----------------------------------
			// create tools: split objects
			//----------------------------------
			EditToolsData splitlinesToolData = new EditToolsData(ResourceHelper.GetGuid("ToolSplitLines"));
			// The split tool has no 2D-only flag and, further down, no shortcut.
			splitlinesToolData.ToolType = ToolsData.TypeOfTool.StartNewTool;
			splitlinesToolData.ToolName = ResourceHelper.GetString("strToolSplitLines");
			splitlinesToolData.ToolTipText = splitlinesToolData.ToolName;
			splitlinesToolData.ToolImageIndex = I_SplitLines;
            // onToolClickSplitLines takes a preselected object only from the edit context menu.
            splitlinesToolData.ToolClickHandler = new ToolClickEventHandler(onToolClickSplitLines);
            plugInHost.ModificationToolbarAddTool(toolBarCategory, I_Graphics2D, Graph2dTools, splitlinesToolData);

			//----------------------------------
			// create tools: contour
			//----------------------------------
			EditToolsData createContourToolData = new EditToolsData(ResourceHelper.GetGuid("ToolCreateContour"));
			// The contour tool completes at once when an object is preselected; otherwise it waits
			// for a chooser.
			createContourToolData.ToolType = ToolsData.TypeOfTool.StartNewTool;
			createContourToolData.ToolName = ResourceHelper.GetString("strToolCreateContour");
			createContourToolData.ToolTipText = createContourToolData.ToolName;
			createContourToolData.ToolImageIndex = I_CreateContour;
            createContourToolData.ToolClickHandler = new ToolClickEventHandler(onToolClickCreateContour);
            // This is the fifth and last tool on the modification toolbar.
            plugInHost.ModificationToolbarAddTool(toolBarCategory, I_Graphics2D, Graph2dTools, createContourToolData);


            //---------------------------------------------------------------------
            //  type filters and registration of the edit tools

            foreach (Type addType in Editing.ToolCopyParallel.SupportedObjectTypes)
            {
                // Each edit tool's toolbar filter is filled from its own SupportedObjectTypes. The
                // same list also limits the chooser in its click handler, so the types offered and
                // the types that can be picked match.
                copyParallelToolData.TypeFilter.IncludeTypes.Add(addType);
            }
            // Registration follows the filter fill, so the tool data is registered with its type
            // list complete.
            Brivelin.CyCore.Application.RegisterEditToolsData(copyParallelToolData);

            // The trim filter is filled from ToolTrimLines.SupportedObjectTypes.
            foreach (Type addType in Editing.ToolTrimLines.SupportedObjectTypes)
            {
                trimLinesToolData.TypeFilter.IncludeTypes.Add(addType);
            }
            // The single trim is registered before its shortcut is added.
            Brivelin.CyCore.Application.RegisterEditToolsData(trimLinesToolData);

            //  shortcut
            ViewMapGeo.RegisteredShortcuts.Add(Keys.T, trimLinesToolData);


            // The trim-two filter is filled from ToolTrimTwoLines.SupportedObjectTypes.
            foreach (Type addType in Editing.ToolTrimTwoLines.SupportedObjectTypes)
            {
                trimTwoLinesToolData.TypeFilter.IncludeTypes.Add(addType);
            }
            // Next comes the Z shortcut, the second and last shortcut added here.
            Brivelin.CyCore.Application.RegisterEditToolsData(trimTwoLinesToolData);
            //  shortcut
            ViewMapGeo.RegisteredShortcuts.Add(Keys.Z, trimTwoLinesToolData);

            // The split filter is filled from ToolSplitLines.SupportedObjectTypes.
            foreach (Type addType in Editing.ToolSplitLines.SupportedObjectTypes)
            {
                splitlinesToolData.TypeFilter.IncludeTypes.Add(addType);
            }
            // No shortcut is added for split lines.
            Brivelin.CyCore.Application.RegisterEditToolsData(splitlinesToolData);

            // The contour filter is filled from ToolCreateContour.SupportedObjectTypes.
            foreach (Type addType in Editing.ToolCreateContour.SupportedObjectTypes)
            {
                createContourToolData.TypeFilter.IncludeTypes.Add(addType);
            }
            // No shortcut is added for the contour tool either.
            Brivelin.CyCore.Application.RegisterEditToolsData(createContourToolData);
            //---------------------------------------------------------------------

		}

		/// <summary>Dispose the PlugIn</summary>
		public void Dispose()
		{
		}

		/// <summary>PlugIn Description</summary>
		public string Description
		{
			get
			{
				// Set once in the constructor from the PlugInDescription resource.
				return desc_;
			}
		}

		/// <summary>PlugIn Author</summary>
		public string Author
		{
			get
			{
				// Set once in the constructor from the PlugInAuthor resource.
				return author_;
			}
		}

		/// <summary>PlugIn Name</summary>
		public string Name
		{
			get
			{
				// Set once in the constructor from the PlugInName resource.
				return name_;
			}
		}

		/// <summary>PlugIn Version</summary>
		public string Version
		{
			get
			{
				// Holds the executing assembly's version number as a string.
				return version_;
			}
		}
		#endregion

		//-------------
		// EVENTS
		//-------------
		static void onToolClickPoint2dHow1(IView view, Guid editToolContextMenuID)
		{
			// Every creation handler does nothing unless it gets a graphic view that has a
			// document.
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// The point tool receives the document, the view's active foil and a localized
				// name.
				Tool tool = new PointTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoint"));
				// Pushing with true starts the tool as the active one on the document's tool
				// stack.
				view.Document.ToolStack.Push(tool, true);
			}
		}

		/// <summary>
		/// Each creation handler ignores editToolContextMenuID; only the edit tool handlers look at
		/// it.
		/// </summary>
		static void onToolClickLineHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have document
			{
				// LineTool is built with just the document and the active foil.
				Tool tool = new LineTool(view.Document, view.ActiveFoil);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickLineHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have document
			{
				// LineToolParallel takes the same two arguments as LineTool.
				Tool tool = new LineToolParallel(view.Document, view.ActiveFoil);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickCircleHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must has a document
			{
				// The number after ExclusiveMode is the count of input points: 2 for the radius
				// and midpoint forms, 3 for the three-point circle.
				Tool tool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 2, Brivelin.CyCore.Tools.ToolCircle.CircleType.RadMid,false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickCircleHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must has a document
			{
				// Rad2p uses the same two input points as RadMid; only the circle type differs.
				Tool tool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 2, Brivelin.CyCore.Tools.ToolCircle.CircleType.Rad2p,false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickCircleHow3(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// D3p is the only circle way built with three input points.
				Tool tool = new CircleTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strCircle"), null, Tool.ExclusiveMode.None, 3, Brivelin.CyCore.Tools.ToolCircle.CircleType.D3p,false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickRectangleHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// The normal rectangle asks for two points.
				Tool tool = new RectTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strRect"), 2, ToolRectangle.RectType.Normal);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickRectangleHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// The fixed rectangle takes three points, the normal one takes two.
				Tool tool = new RectTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strRect"), 3,ToolRectangle.RectType.Fixed);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickEllipseHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// A1A2 ellipse with two input points.
				Tool tool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.A1A2, false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickEllipseHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// MidPointDistance ellipse, also with two input points.
				Tool tool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 2, ToolEllipse.EllipseType.MidPointDistance, false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickEllipseHow3(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// MidPointThreePoints needs a third point, so the count is 3.
				Tool tool = new EllipseTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strEllipse"), null, Tool.ExclusiveMode.None, 3, ToolEllipse.EllipseType.MidPointThreePoints, false);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickArcHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// Three-point arc.
				Tool tool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.ThreePoints);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickArcHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// ThreePointsAngle arc, also with three input points.
				Tool tool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.ThreePointsAngle);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickArcHow3(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// MidPointAngle arc, still with three input points.
				Tool tool = new ArcTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strArc"), null, Tool.ExclusiveMode.None, 3, ToolArc.ArcType.MidPointAngle);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickPolyClosedHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// ClosedArea polygon; this handler is wired to the PolygonHow1 resource.
				Tool tool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"),ToolPolygon.PolyType.ClosedArea);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickPolyHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// Plain Polygon type; this handler is wired to PolygonHow2.
				Tool tool = new PolyTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strPoly"),ToolPolygon.PolyType.Polygon);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickPolyParallelHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// Parallel polygon; this handler is wired to PolygonHow3.
				Tool tool = new PolyToolParallel(view.Document, view.ActiveFoil);
				view.Document.ToolStack.Push(tool, true);
			}
		}

		static void onToolClickImageHow1(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// Running tools are aborted before the file dialog opens. If the user cancels the
				// dialog, no image tool is pushed and the previous tools stay aborted.
				view.Document.ToolStack.AbortAllTools();
				// Two points and Normal, matching the first rectangle way.
				ImageTool tool = new ImageTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strImage"), 2, ToolRectangle.RectType.Normal);
				// The tool is pushed only when a file name was obtained.
				if (tool.GetFileName())
				{
					// The push happens only after the file name was obtained, so the tool starts
					// with its file already known.
					view.Document.ToolStack.Push(tool, true);
				}
			}
		}

		static void onToolClickImageHow2(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null))
			{
				// Same sequence as the first image tool: abort, ask for a file, then push only on
				// success.
				view.Document.ToolStack.AbortAllTools();
				// Three points and Fixed, matching the second rectangle way.
				ImageTool tool = new ImageTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strImage"), 3, ToolRectangle.RectType.Fixed);
				if (tool.GetFileName())
				{
					// The push is skipped when GetFileName returns false, as in the first image
					// handler.
					view.Document.ToolStack.Push(tool, true);
				}
			}
		}

		/// <summary>Property pages are registered for the 2D property objects</summary>
		/// <param name="sender">the properties object the pages are added for</param>
		static void onAddingControlPages(object sender, AddDialogPagesEventArgs e)
		{
			// register 2d point properties
			if (sender is Point2DProperties)
			{
				// A new page object is created each time the event is raised for a point
				// properties object.
				Point2DPropertyPage point2DPage = new Point2DPropertyPage();
				// The page is bound to the sender through CyDialogData; the as cast yields null if
				// the sender is not of that type.
				point2DPage.SetDataReference(sender as CyDialogData);
				// Each page gets a 16-pixel image for the tree and a 32-pixel image for the list,
				// loaded by resource name.
				point2DPage.TreeImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage16");
				point2DPage.ListImage = ResourceHelper.LoadBitmap("imgPoint2DPropertyPage32");
				(e.ParentPageNode != null ? e.ParentPageNode.PageNodes : e.PageContainer.PageNodes).Add(point2DPage);
				// Each branch returns, so each properties object gets exactly one page, the first
				// matching type in this order.
				return;
			}

			// register 2d line properties
			if (sender is Line2DProperties)
			{
                // Line properties get the line page, with the same tree and list image pattern.
                Line2DPropertyPage line2DPage = new Line2DPropertyPage();
				line2DPage.SetDataReference(sender as CyDialogData);
				line2DPage.TreeImage = ResourceHelper.LoadBitmap("imgLine2DPropertyPage16");
				line2DPage.ListImage = ResourceHelper.LoadBitmap("imgLine2DPropertyPage32");
				(e.ParentPageNode != null ? e.ParentPageNode.PageNodes : e.PageContainer.PageNodes).Add(line2DPage);
				// Line properties stop here and never reach the filled or symbol checks.
				return;
			}

			// register 2D image Properties
			if (sender is Image2DProperties)
			{
				// Image2DProperties is tested before Filled2DProperties, so an image properties
				// object stops here even if it is also a filled one.
				Image2DPropertyPage  image2DPage = new Image2DPropertyPage();
                image2DPage.SetDataReference(sender as CyDialogData);
                image2DPage.TreeImage = ResourceHelper.LoadBitmap("imgImage2DPropertyPage16");
                image2DPage.ListImage = ResourceHelper.LoadBitmap("imgImage2DPropertyPage32");
                (e.ParentPageNode != null ? e.ParentPageNode.PageNodes : e.PageContainer.PageNodes).Add(image2DPage);
                // Image properties stop here with the image page.
                return;
			}


			// register 2D filled Properties
			if (sender is Filled2DProperties)
			{
				// Circle, rectangle, ellipse, arc and polygon properties all reach this branch and
				// share one page type.
				Filled2DPropertyPage filled2DPage = new Filled2DPropertyPage();
                filled2DPage.SetDataReference(sender as CyDialogData);
                filled2DPage.TreeImage = ResourceHelper.LoadBitmap("imgFill2DPropertyPage16");
                filled2DPage.ListImage = ResourceHelper.LoadBitmap("imgFill2DPropertyPage32");
                (e.ParentPageNode != null ? e.ParentPageNode.PageNodes : e.PageContainer.PageNodes).Add(filled2DPage);
                // Filled properties stop here; a sender of any type not tested for here falls
                // through and gets no page.
                return;
			}

			// register symbol Properties
			if (sender is SymbolProperties)
			{
				// Initialize registers no SymbolProperties object itself; this branch answers any
				// SymbolProperties sender that raises the static event.
				SymbolPropertiesPage symbolPropertiesPage = new SymbolPropertiesPage();
				symbolPropertiesPage.SetDataReference(sender as CyDialogData);
				symbolPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgSymbolPropertiesPage16");
				symbolPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgSymbolPropertiesPage32");
				(e.ParentPageNode != null ? e.ParentPageNode.PageNodes : e.PageContainer.PageNodes).Add(symbolPropertiesPage);
				// This is the last check, so a sender that is none of these types leaves the page
				// tree unchanged.
				return;
			}
		}

		/// <summary>
		/// editToolContextMenuID tells where the click came from; here only the edit context menu
		/// counts.
		/// </summary>
		static void onToolClickCopyParallel(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have a document
			{
                // A null here means the user still has to pick the object.
                BaseObject objectToCopy = null;
                // A preselected object is taken only when the click came from the edit context
                // menu and exactly one object is selected. With zero or several selected, the user
                // must choose one.
                if (editToolContextMenuID == CyCore.ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // The as cast leaves objectToCopy null if the selected item is not a
                    // BaseObject, and then the chooser path below is taken.
                    objectToCopy = view.Document.SelectedObjects[0] as BaseObject;
                }

                // The copy tool is built with the preselected object, or with null, and is pushed
                // before any chooser.
                Editing.ToolCopyParallel toolCopy = new Brivelin.PlugIns.Graphics2D.Editing.ToolCopyParallel(view.Document, view.ActiveFoil,objectToCopy);
                // Unlike the trim, split and contour handlers, this push always passes false,
                // whether or not an object was preselected.
                view.Document.ToolStack.Push(toolCopy, false);

				// With no single preselected object, a chooser restricted to the supported types
				// is pushed above the copy tool, so the user picks the object before the copy tool
				// runs.
				if (objectToCopy == null)
				{
					// choose object to copy
					ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil,string.Empty);

					// The chooser accepts only the types copy parallel supports.
					foreach (Type addType in Editing.ToolCopyParallel.SupportedObjectTypes)
					{
						chooseTool.DetectionArgs.IncludeTypes.Add(addType);
					}
					// The chooser is pushed last, so it lies above the copy tool on the stack.
					view.Document.ToolStack.Push(chooseTool,true);
				}
			}
		}

        /// <summary>
        /// Preselection here is accepted from two sources: the edit context menu and the registered
        /// shortcut.
        /// </summary>
        static void onToolClickTrimLines(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have a document
			{
                // objectToTrim stays null unless exactly one object is selected and the click came
                // from one of the two accepted sources.
                BaseObject objectToTrim = null;
                // Example: a single selected object with the context menu ID gives objectToTrim
                // that object; the same selection reached from a toolbar click leaves it null.
                if (editToolContextMenuID == CyCore.ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    objectToTrim = view.Document.SelectedObjects[0] as BaseObject;
                }
                else if (editToolContextMenuID == CyCore.ViewMapGeo.RegisteredShortcutMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // The shortcut branch takes the same single selected object as the context
                    // menu branch.
                    objectToTrim = view.Document.SelectedObjects[0] as BaseObject;
                }

                // The trim tool is built with the target object, or with null when it will be
                // chosen later.
                Editing.ToolTrimLines toolTrim = new Brivelin.PlugIns.Graphics2D.Editing.ToolTrimLines(view.Document, view.ActiveFoil,objectToTrim);
                // The second argument is true only when a target object is already known. Without
                // one, a chooser tool is pushed on top next and picks the object first.
                view.Document.ToolStack.Push(toolTrim,objectToTrim != null);

                // The chooser is needed only when no target came from the selection.
                if (objectToTrim == null)
				{
					// choose object to trim
					ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);

					// The chooser's detection is limited to the types ToolTrimLines supports.
					foreach (Type addType in Editing.ToolTrimLines.SupportedObjectTypes)
					{
						chooseTool.DetectionArgs.IncludeTypes.Add(addType);
					}
					// The chooser goes on top with true, above a trim tool that was pushed with
					// false.
					view.Document.ToolStack.Push(chooseTool,true);
				}
			}
		}

        /// <summary>
        /// Same logic as onToolClickTrimLines, for the tool bound to the Z shortcut.
        /// </summary>
        static void onToolClickTrimTwoLines(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have a document
			{
                // objectToTrim stays null unless exactly one object is selected and the source is
                // one of the two accepted IDs.
                BaseObject objectToTrim = null;
                if (editToolContextMenuID == CyCore.ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // Preselection from the edit context menu.
                    objectToTrim = view.Document.SelectedObjects[0] as BaseObject;
                }
                else  if (editToolContextMenuID == CyCore.ViewMapGeo.RegisteredShortcutMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // Preselection from the registered shortcut.
                    objectToTrim = view.Document.SelectedObjects[0] as BaseObject;
                }

                // The trim-two tool is built with the target object, or with null.
                Editing.ToolTrimTwoLines toolTrim = new Brivelin.PlugIns.Graphics2D.Editing.ToolTrimTwoLines(view.Document, view.ActiveFoil,objectToTrim);
                // As in the single trim, the push flag is true only when a target is already
                // known.
                view.Document.ToolStack.Push(toolTrim, objectToTrim != null);

                // No target, so a chooser is pushed next.
                if (objectToTrim == null)
				{
					// choose object to trim
					ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);

					// The chooser is limited to the types ToolTrimTwoLines supports.
					foreach (Type addType in Editing.ToolTrimTwoLines.SupportedObjectTypes)
					{
						chooseTool.DetectionArgs.IncludeTypes.Add(addType);
					}
					// The chooser lies above the trim-two tool.
					view.Document.ToolStack.Push(chooseTool,true);
				}
			}
		}

        /// <summary>
        /// Split accepts a preselection only from the edit context menu; shortcut IDs are not
        /// checked here.
        /// </summary>
        static void onToolClickSplitLines(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have a document
			{

                // objectToSplit stays null unless the context menu sent the click with exactly one
                // object selected.
                BaseObject objectToSplit = null;
                if (editToolContextMenuID == CyCore.ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    // The as cast yields null when the selected item is not a BaseObject, and then
                    // the chooser path is taken.
                    objectToSplit = view.Document.SelectedObjects[0] as BaseObject;
                }

                // The split tool is built with the target object, or with null.
                Editing.ToolSplitLines toolSplit = new Brivelin.PlugIns.Graphics2D.Editing.ToolSplitLines(view.Document, view.ActiveFoil,objectToSplit);
                // The push flag follows whether a target exists, as in the trim handlers.
                view.Document.ToolStack.Push(toolSplit, objectToSplit != null);

                // Without a target, the user picks one through the chooser.
                if (objectToSplit == null)
				{
					// choose object to split
					ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);

					// The chooser is limited to the types ToolSplitLines supports.
					foreach (Type addType in Editing.ToolSplitLines.SupportedObjectTypes)
					{
						chooseTool.DetectionArgs.IncludeTypes.Add(addType);
					}
					// The chooser lies above the split tool.
					view.Document.ToolStack.Push(chooseTool,true);
				}
			}
		}

        /// <summary>
        /// Contour takes a preselection only from the edit context menu and, when it has one,
        /// finishes without further input.
        /// </summary>
        static void onToolClickCreateContour(IView view, Guid editToolContextMenuID)
		{
			if ((view != null) && view.IsGraphicView && (view.Document != null)) // ...must have a document
			{
                // objectToProcess stays null unless exactly one object is selected and the click
                // came from the context menu.
                BaseObject objectToProcess = null;
                if (editToolContextMenuID == CyCore.ViewMapGeo.EditToolContextMenuID && view.Document.SelectedObjects.Count == 1)
                {
                    objectToProcess = view.Document.SelectedObjects[0] as BaseObject;
                }

                // The contour tool is built with the target object, or with null.
                Editing.ToolCreateContour toolContour = new Brivelin.PlugIns.Graphics2D.Editing.ToolCreateContour(view.Document, view.ActiveFoil,objectToProcess);
                // The tool must be on the stack before CreateContour and Pop run in the else
                // branch, since Pop removes it again.
                view.Document.ToolStack.Push(toolContour, objectToProcess != null);

                // No target, so the contour tool waits under a chooser.
                if (objectToProcess == null)
				{
					// choose object to process
					ToolChooseObject chooseTool = new ToolChooseObject(view.Document, view.ActiveFoil, string.Empty);

					// The chooser is limited to the types ToolCreateContour supports.
					foreach (Type addType in Editing.ToolCreateContour.SupportedObjectTypes)
					{
						chooseTool.DetectionArgs.IncludeTypes.Add(addType);
					}
					// The chooser lies above the contour tool.
					view.Document.ToolStack.Push(chooseTool,true);
				}
				else
				{
					// only write the contour
					toolContour.CreateContour();
                    // The contour has already been written by CreateContours, so the tool is
                    // popped at once with Go instead of waiting for user input.
                    view.Document.ToolStack.Pop(Tool.Result.Go);
				}
			}
		}

		/// <summary>Initialize all necessary icons</summary>
		static void initializeImageList()
		{
			// Magenta pixels in the bitmaps are drawn transparent.
			Graph2dTools.TransparentColor = Color.Magenta;
			// Clearing first makes the indexes start at zero again if this runs more than once.
			// Indexes follow insertion order, so reordering these lines changes which icon every
			// tool shows.
			Graph2dTools.Images.Clear();

			// initialize the category image
			I_Graphics2D = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Graphics2D.bmp"),Graph2dTools.TransparentColor);

            // Point
            I_Point1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Point1.bmp"), Graph2dTools.TransparentColor);
            // After the Clear above, Add returns consecutive indexes from 0. The category is 0,
            // Point1 is 1, PointHow1 is 2, Line1 is 3, and the last icon, CreateContour, is 32,
            // for 33 images in all.
            I_PointHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("PointHow1.bmp"), Graph2dTools.TransparentColor);

            // Line
            I_Line1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Line1.bmp"),Graph2dTools.TransparentColor);
            // Line icons take indexes 4 and 5.
            I_LineHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("LineHow1.bmp"),Graph2dTools.TransparentColor);
            I_LineHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("LineHow2.bmp"), Graph2dTools.TransparentColor);

			// Arc
			I_Arc1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Arc1.bmp"),Graph2dTools.TransparentColor);
			// Arc icons come before circle icons here, though the category lists circles first;
			// each tool uses its stored index, so the load order does not have to follow the menu
			// order.
			I_ArcHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("ArcHow1.bmp"),Graph2dTools.TransparentColor);
			I_ArcHow2  = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("ArcHow2.bmp"),Graph2dTools.TransparentColor);
			I_ArcHow3 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("ArcHow3.bmp"),Graph2dTools.TransparentColor);

			// Circle
			I_Circle1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Circle1.bmp"), Graph2dTools.TransparentColor);
			// Circle icons take indexes 11 to 13, after Circle1 at 10.
			I_CircleHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("CircleHow1.bmp"), Graph2dTools.TransparentColor);
			I_CircleHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("CircleHow2.bmp"), Graph2dTools.TransparentColor);
			I_CircleHow3 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("CircleHow3.bmp"), Graph2dTools.TransparentColor);

			// Polygon
			I_Polygon1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Polygon1.bmp"), Graph2dTools.TransparentColor);
			// Polygon way icons take indexes 15 to 17.
			I_PolygonHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("PolygonHow1.bmp"), Graph2dTools.TransparentColor);
			I_PolygonHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("PolygonHow2.bmp"), Graph2dTools.TransparentColor);
			I_PolygonHow3 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("PolygonHow3.bmp"), Graph2dTools.TransparentColor);

			// Rectangle
			I_Rect1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Rect1.bmp"),Graph2dTools.TransparentColor);
			// Rectangle way icons take indexes 19 and 20.
			I_RectHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("RectHow1.bmp"),Graph2dTools.TransparentColor);
			I_RectHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("RectHow2.bmp"),Graph2dTools.TransparentColor);

			// Ellipse
			I_Ellipse1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Ellipse1.bmp"), Graph2dTools.TransparentColor);
			// Ellipse way icons take indexes 22 to 24.
			I_EllipseHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("EllipseHow1.bmp"), Graph2dTools.TransparentColor);
			I_EllipseHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("EllipseHow2.bmp"), Graph2dTools.TransparentColor);
			I_EllipseHow3 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("EllipseHow3.bmp"), Graph2dTools.TransparentColor);

			// Image
			I_Image1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("Image1.bmp"),Graph2dTools.TransparentColor);
			// Image way icons take indexes 26 and 27.
			I_ImageHow1 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("ImageHow1.bmp"),Graph2dTools.TransparentColor);
			I_ImageHow2 = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("ImageHow2.bmp"),Graph2dTools.TransparentColor);

			// ToolBar Tools
			I_CopyParallel = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("imgToolCopyParallel"),Graph2dTools.TransparentColor);
			I_TrimLines = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimLines"),Graph2dTools.TransparentColor);
			I_TrimTwoLines = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("imgToolTrimTwoLines"),Graph2dTools.TransparentColor);
			I_SplitLines = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("imgToolSplitLines"), Graph2dTools.TransparentColor);
			// CreateContour is the last image added, so any new icon appended after it gets index
			// 33.
			I_CreateContour = Graph2dTools.Images.Add(ResourceHelper.LoadBitmap("imgToolCreateContour"), Graph2dTools.TransparentColor);
		}

		//-----------------
		// FIELDS
		//-----------------
		/// <summary>Image list for the referenced icons</summary>
		static readonly ImageList Graph2dTools = new ImageList();

		/// <summary>Category icon for 2D PlugIn</summary>
		static int I_Graphics2D;

        /// <summary>Way 1 to create points</summary>
        static int I_Point1, I_PointHow1;

		/// <summary>Way 1 and 2 to create lines</summary>
		static int I_Line1, I_LineHow1, I_LineHow2;

		/// <summary>Way 1, 2 and 3 to create Arcs</summary>
		static int I_Arc1, I_ArcHow1, I_ArcHow2, I_ArcHow3;

		/// <summary>Way 1, 2, and 3 to create Circles</summary>
		static int I_Circle1, I_CircleHow1, I_CircleHow2, I_CircleHow3;

		/// <summary>Ways 1, 2 and 3 to create Polys, Polygons, ParallelPoly</summary>
		static int I_Polygon1, I_PolygonHow1, I_PolygonHow2, I_PolygonHow3;

		/// <summary>Way 1 and 2 to create rectangles</summary>
		static int I_Rect1,I_RectHow1, I_RectHow2;

		/// <summary>Way 1,2 and 3 to create ellipse</summary>
		static int I_Ellipse1, I_EllipseHow1, I_EllipseHow2, I_EllipseHow3;

		/// <summary>Way 1 and 2 to create images</summary>
		static int I_Image1, I_ImageHow1, I_ImageHow2;

		/// <summary>Icons for modification toolbar</summary>
		static int I_CopyParallel, I_TrimLines, I_TrimTwoLines, I_SplitLines, I_CreateContour;

		/// <summary>
		/// The four display strings are readonly and set only in the constructor; they are the only
		/// per-instance state, since the icons and handlers are all static.
		/// </summary>
		readonly string name_;
		readonly string desc_;
		readonly string author_;
		readonly string version_;
	}
}
