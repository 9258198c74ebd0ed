/*
 * Registers a surface plug-in with the host. The constructor fills a shared image list. Initialize
 * builds a tool category whose selection tool carries rectangle, polygon and plane sub-tools,
 * registers BaseSurface as a base object type and adds it to the subtraction element categories.
 * Clicking a sub-tool pushes the matching drawing tools onto the view's document tool stack.
 * CreateSurface takes the polygons, reference Guids and plane of a finished tool, builds a
 * BaseSurface, shows its dialog and inserts it on OK. BuildSurfacePoly, RotateToLowestPoint and
 * ApplyContourBorders turn one drawn polygon into a clockwise outline, cutting holes and shifting
 * edges by the borders held in a SurfaceContour. ResourceHelper supplies the strings, bitmaps and
 * Guids used throughout.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

using Brivelin.CyAEC;
using Brivelin.CyGUI;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using static Brivelin.CyMath.Util;
using Brivelin.PlugIns.SurfaceEditor.Tools;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CySolid;



using System.Collections.Generic;

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Brivelin.CyGUI;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyCore;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.SurfaceEditor
{
    // Represents a class that is used to load resources from a particular assembly.
    // Use it for every resouce that is also used in other parts of CyBASE

    public sealed class ResourceHelper
    {
        
        public ResourceHelper() { }
        // Declare a static field that contains the resource manager that is used to load the resources.
        private static ResourceManager _strings;

        private static ResourceManager _images;

        private static ResourceManager _guids;

        /// <summary>
        /// All three managers read resources embedded in this plug-in's own assembly. The static
        /// constructor runs once before any member is first used, so every lookup below can assume
        /// the managers exist.
        /// </summary>
        static ResourceHelper()
        {
            _strings = new ResourceManager("Brivelin.PlugIns.SurfaceEditor.Resources.Strings",
                typeof(ResourceHelper).Assembly);
            _images = new ResourceManager("Brivelin.PlugIns.SurfaceEditor.Resources.Images",
                typeof(ResourceHelper).Assembly);
            _guids = new ResourceManager("Brivelin.PlugIns.SurfaceEditor.Resources.Guids",
                typeof(ResourceHelper).Assembly);
        }

        // Loads the Icon specified by name from the embedded images
        public static Bitmap LoadBitmap(string name)
        {
            // The loaded resource is cast to Image and copied into a new Bitmap before the using
            // block disposes it, so the caller owns an independent bitmap. A name with no entry
            // gives null from GetObject, and building the Bitmap from it throws.
            using (System.Drawing.Image image = (System.Drawing.Image)_images.GetObject(name))
            {
                return new Bitmap(image);
            }
        }

        // Get the resource string specified by name
        public static string GetString(string name)
        {
            // ResourceManager.GetString uses the current UI culture and returns null when no entry
            // has that name.
            return _strings.GetString(name);
        }

        // Get the resource Guid specified by guidName
        public static Guid GetGuid(string guidName)
        {
            // The string resource is parsed as a Guid. A missing name gives null and the Guid
            // constructor throws ArgumentNullException, while text that is not a Guid throws
            // FormatException. Each call looks the value up again, so repeated calls for one name
            // yield equal Guids.
            return new Guid(_guids.GetString(guidName));
        }
    }
    

    /// <summary>
    /// Holds the border settings for one contour of a surface: four edge offsets, flags for uniform
    /// border, inner contour, inversion and creation, plus a reference Guid. Serialization goes by
    /// hand through ISerializable, so the keys written in GetObjectData must match those read by
    /// the deserializing constructor.
    /// </summary>
    [Serializable]
    public class SurfaceContour: ICloneable, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// A new contour is marked for creation and tied to refGuid. All borders start at 0 and the
        /// other flags at false, so BuildSurfacePoly skips ApplyContourBorders for it until a
        /// border is set.
        /// </summary>
        public SurfaceContour(Guid refGuid)
        {
            _create = true;
            _refGuid = refGuid;
        }

        /// <summary>
        /// Copies every field, and all of them are doubles, bools or a Guid, so Clone yields an
        /// object that shares no state with source.
        /// </summary>
        public SurfaceContour(SurfaceContour source)
        {
            _create = source._create;
            _leftBorder = source._leftBorder;
            _rightBorder = source._rightBorder;
            _upperBorder = source._upperBorder;
            _lowerBorder = source._lowerBorder;
            _refGuid = source._refGuid;
            _uniformBorder = source._uniformBorder;
            _innerContour = source._innerContour;
            _inverted = source._inverted;
        }

        public SurfaceContour(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            _leftBorder = info.GetDouble("LeftBorder");
            _rightBorder = info.GetDouble("RightBorder");
            _upperBorder = info.GetDouble("UpperBorder");
            _lowerBorder = info.GetDouble("LowerBorder");
            // SerializationInfo throws for an absent entry, so a stream without IsUniformBorder
            // deserializes with the flag false. The other keys have no such fallback and must be
            // present.
            try
            {
                _uniformBorder = info.GetBoolean("IsUniformBorder");
            }
            catch (Exception)
            {
                _uniformBorder = false;
            }
            _innerContour = info.GetBoolean("InnerContour");
            _inverted = info.GetBoolean("Inverted");
            _create = info.GetBoolean("Create");
            _refGuid = (Guid)info.GetValue("RefGuid", typeof(Guid));
        }

        public object Clone()
        {
            return new SurfaceContour(this);
        }

        /// <summary>
        /// Writes the same nine keys the deserializing constructor reads; a renamed key must change
        /// on both sides or existing streams stop loading.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("LeftBorder", _leftBorder);
            info.AddValue("RightBorder", _rightBorder);
            info.AddValue("UpperBorder", _upperBorder);
            info.AddValue("LowerBorder", _lowerBorder);
            info.AddValue("Create", _create);
            info.AddValue("RefGuid", _refGuid);
            info.AddValue("InnerContour", _innerContour);
            info.AddValue("Inverted", _inverted);
            info.AddValue("IsUniformBorder", _uniformBorder);
        }

        public double LeftBorder
        {
            get { return _leftBorder; }
            set { _leftBorder = value; }
        }

        public double RightBorder
        {
            get { return _rightBorder; }
            set { _rightBorder = value; }
        }
        public double UpperBorder
        {
            get { return _upperBorder; }
            set { _upperBorder = value; }
        }

        public double LowerBorder
        {
            get { return _lowerBorder; }
            set { _lowerBorder = value; }
        }

        public bool Inverted
        {
            get { return _inverted; }
            set { _inverted = value; }
        }

        public bool Create
        {
            get { return _create; }
            set { _create = value; }
        }

        public Guid RefGuid
        {
            get { return _refGuid; }
            set { _refGuid = value; }
        }

        public bool IsUniformBorder
        {
            get { return _uniformBorder; }
            set { _uniformBorder = value; }
        }

        public bool InnerContour
        {
            get { return _innerContour; }
            set { _innerContour = value; }
        }

        private double _leftBorder;
        private double _rightBorder;
        private double _upperBorder;
        private double _lowerBorder;
        private bool _uniformBorder;
        private Guid _refGuid;
        private bool _create;
        private bool _innerContour;
        private bool _inverted;
    }

    /// <summary>
    /// This is the plug-in entry object the host creates and initializes. Its image list and image
    /// index fields are static, so every instance shares them.
    /// </summary>
    public class SurfaceEditor : IPlugIn
    {
        // Index in ImageList, welche die Bilder speichert
        private static int _imageIndexPlugIn;
        private static int _baseObjectImage;
        private static int _imageSelectRectangle;
        private static int _imageSelectPolygon;
        private static int _imageSelectPlane;

        // Image-List welche alle Bilder des PlugIns speichert
        private static readonly ImageList _imageList = new ImageList();

        #region PlugIn constants

        // PlugIn-Name
       
        readonly string _strPlugInName = ResourceHelper.GetString("strPlugInName");
     
        // PlugIn-Beschreibung
        readonly string _strPlugInDescription = ResourceHelper.GetString("strPlugInDescription");

        // PlugIn-Autor
        readonly string _strPlugInAuthor = ResourceHelper.GetString("strPlugInAuthor");


        //PLugIN-Version
        readonly string _strPlugInVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        #endregion

        /// <summary>
        /// Clearing the list before adding keeps the indices fixed at 0 to 4, in the order below:
        /// plug-in 0, selection tool 1, rectangle 2, polygon 3, plane 4. This holds even when the
        /// constructor runs more than once. Magenta pixels in each bitmap become transparent.
        /// </summary>
        public SurfaceEditor()
        {
            _imageList.TransparentColor = System.Drawing.Color.Magenta;
            _imageList.Images.Clear();
            _imageIndexPlugIn = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgSurfaceEditor"), _imageList.TransparentColor);
            _imageSelectRectangle = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgSelectionTool"), _imageList.TransparentColor);
            _baseObjectImage = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgSelectAreaHow1"), _imageList.TransparentColor);
            _imageSelectPolygon = _imageList.Images.Add(ResourceHelper.LoadBitmap("imgSelectAreaHow2"), _imageList.TransparentColor);
            _imageSelectPlane= _imageList.Images.Add(ResourceHelper.LoadBitmap("imgSelectAreaHow3"), _imageList.TransparentColor);

        }

        /// <summary>
        /// Initialize the PlugIn. Here we register the categories and add our tools to the BaseObjects.
        /// </summary>
        /// <param name="plugInHost"></param>
        public void Initialize(IPlugInHost plugInHost)
        {
            // The category and every tool are identified by Guids from the Guids resource. The
            // click handlers compare against the same SelectionTool entry, so these resource names
            // must stay in step.
            CategoryToolsData categoryToolsData = new CategoryToolsData(ResourceHelper.GetGuid("ObjSurfaceEditor"));
            categoryToolsData.CategoryPlugIn = this;
            categoryToolsData.CategoryAndToolsImageList = _imageList;
            categoryToolsData.CategoryImageIndex = _imageIndexPlugIn;
            categoryToolsData.CategoryName = ResourceHelper.GetString("strCategoryName");
            categoryToolsData.CategoryToolTipText = categoryToolsData.CategoryName;
            categoryToolsData.DocumentRelated = false;

            // Add tools to category
            categoryToolsData.CategoryTools = new ToolsDataList();

            // <--SURFACE-->
            ToolsData surfaceRectangleToolsData = new ToolsData(ResourceHelper.GetGuid("SelectionTool"));
            surfaceRectangleToolsData.ToolName = ResourceHelper.GetString("strSelectionTool");
            surfaceRectangleToolsData.ToolType = ToolsData.TypeOfTool.Sub;
            surfaceRectangleToolsData.ToolImageIndex = _imageSelectRectangle;
            surfaceRectangleToolsData.ToolTipText = surfaceRectangleToolsData.ToolName;
            // The selection tool starts with an empty sub-tool list that the three drawing modes
            // below are added to, and it is attached to BaseSurface objects.
            surfaceRectangleToolsData.SubOrHowTools = new ToolsDataList();
            surfaceRectangleToolsData.AttachToBaseObjectType(typeof(BaseSurface), 0);
            // Füge der Kategorie das Tool hinzu.
            categoryToolsData.CategoryTools.Add(surfaceRectangleToolsData);

            ToolsData rectangleToolsData = new ToolsData(ResourceHelper.GetGuid("RectangleTool"));
            rectangleToolsData.ToolName = ResourceHelper.GetString("strRectangle");
            rectangleToolsData.ToolType = ToolsData.TypeOfTool.Sub;
            rectangleToolsData.ToolImageIndex = _baseObjectImage;
            rectangleToolsData.ToolTipText = surfaceRectangleToolsData.ToolName;
            // The rectangle, polygon and plane entries differ only in Guid, name, image index and
            // click handler. Each is added under the selection tool rather than directly to the
            // category.
            rectangleToolsData.ToolClickHandler += new ToolClickEventHandler(Tool_RectangleClick);
            surfaceRectangleToolsData.SubOrHowTools.Add(rectangleToolsData);

            ToolsData polygonToolsData = new ToolsData(ResourceHelper.GetGuid("PolygonTool"));
            polygonToolsData.ToolName = ResourceHelper.GetString("strPolygon");
            polygonToolsData.ToolType = ToolsData.TypeOfTool.Sub;
            polygonToolsData.ToolImageIndex = _imageSelectPolygon;
            polygonToolsData.ToolTipText = surfaceRectangleToolsData.ToolName;
            polygonToolsData.ToolClickHandler += new ToolClickEventHandler(Tool_PolygonClick);
            surfaceRectangleToolsData.SubOrHowTools.Add(polygonToolsData);
            
            ToolsData planeToolsData = new ToolsData(ResourceHelper.GetGuid("PlaneTool"));
            planeToolsData.ToolName = ResourceHelper.GetString("strPlane"); ;
            planeToolsData.ToolType = ToolsData.TypeOfTool.Sub;
            planeToolsData.ToolImageIndex = _imageSelectPlane;
            planeToolsData.ToolTipText = surfaceRectangleToolsData.ToolName;
            planeToolsData.ToolClickHandler += new ToolClickEventHandler(Tool_PlaneClick);
            surfaceRectangleToolsData.SubOrHowTools.Add(planeToolsData);
           
            // The category is handed to the host only after all tools are attached to it.
            plugInHost.CategoryAddTools(categoryToolsData);

            // Register our BaseObject in CyBASE
            string categoryName = ResourceHelper.GetString("strCategoryName");
            Type objectType = typeof(BaseSurface);
            string isString = ResourceHelper.GetString("strSurfaces");


            plugInHost.RegisterBaseObjectType(categoryName, objectType,
            isString, true);

            plugInHost.RegisterBasePropertiesObject(new SurfaceProperties());
            
            // The same type and text registered with the host are added to the subtraction element
            // category of that name. An existing category is reused, and one is created only when
            // FindCategoryByName returns null.
            BaseObjectCategory category =
            AECManager.SubtractionElements.FindCategoryByName(categoryName, false);
            if (category == null)
            {
                category = new BaseObjectCategory(categoryName);
                AECManager.SubtractionElements.AddCategory(category);
            }
            category.BaseObjectTypes.Add(objectType, isString);

           // Add tool to config
            Brivelin.CyCore.Application.RegisterOptionsControlTool(typeof(ToolSurfacePolygon), ResourceHelper.GetString("strSurfaceToolDescription"));
            

            // Registers this plug-in as a configuration category; Dispose below has nothing to
            // release.
            plugInHost.RegisterConfigCategory(this);            

        }

        public void Dispose()
        {
        }


        public string Description
        {
            get
            {
                return _strPlugInDescription;
            }
        }
        public string Author
        {
            get
            {
                return _strPlugInAuthor;
            }
        }
        public string Name
        {
            get
            {
                return _strPlugInName;
            }
        }
        /// <summary>
        /// The version comes from the executing assembly's version number, not from the resources.
        /// </summary>
        public string Version
        {
            get
            {
                return _strPlugInVersion;
            }
        }

        // Methode welche aufgerufen wird, wenn auf das Tool geklickt wird
        static void Tool_RectangleClick(IView e, Guid guidToolsData)
        {
            // Acts only when the Guid passed in equals the SelectionTool resource Guid and the
            // view is a graphic view with a document; any other call does nothing.
            if (guidToolsData == ResourceHelper.GetGuid("SelectionTool"))
            {
                if (e != null && e.IsGraphicView && e.Document != null)
                {
                    Tool tool = new ToolSurfaceRectangle(e.Document, e.ActiveFoil, 
                        ResourceHelper.GetString("strCreateRegtangle"), null);
                    // The rectangle tool is pushed first and the plane-and-element chooser second,
                    // both on the active foil and both with true as the second argument.
                    e.Document.ToolStack.Push(tool, true);
                    Tool tool2 = new ToolChoosePlaneAndElement(e.Document, e.ActiveFoil,
                        ResourceHelper.GetString("strCreateRegtangle"));
                    e.Document.ToolStack.Push(tool2, true);
                }
            }
        }

        static void Tool_PolygonClick(IView e, Guid guidToolsData)
        {
            if (guidToolsData == ResourceHelper.GetGuid("SelectionTool"))
            {
                if (e != null && e.IsGraphicView && e.Document != null)
                {
                    // Polygon mode uses Global exclusive mode and the PolyLine type. As in
                    // Tool_RectangleClick, the chooser is pushed after the drawing tool.
                    Tool tool = new ToolSurfacePolygon(e.Document, e.ActiveFoil, ResourceHelper.GetString("strPolygon"), null,
                               Tool.ExclusiveMode.Global, ToolPolygon.PolyType.PolyLine);
                    e.Document.ToolStack.Push(tool, true);
                    Tool tool2 = new ToolChoosePlaneAndElement(e.Document, e.ActiveFoil,
                        ResourceHelper.GetString("strPolygon"));
                    e.Document.ToolStack.Push(tool2, true);
                }
            }
        }

        static void Tool_PlaneClick(IView e, Guid guidToolsData)
        {
            // Unlike the other two handlers, this one makes no Guid check. Any call with a graphic
            // view and a document pushes only a ToolSurfacePlane, with no separate chooser.
            if (e != null && e.IsGraphicView && e.Document != null)
            {
                Tool tool = new ToolSurfacePlane(e.Document, e.ActiveFoil,
                    ResourceHelper.GetString("strPlane"));
                e.Document.ToolStack.Push(tool, true);
            }
        }

        // Method to create an instance of our BaseObject and insert it
        internal static void CreateSurface(Tool tool, Poly3ExList polyExList, List<Guid> refGuids, Plane plane)
        {
            // DisableAllViewMans reports whether view managers were switched off. The finally
            // block re-enables them only in that case, so they are restored even when building or
            // inserting the surface throws.
            bool restoreViewManState = tool.Document.DisableAllViewMans(ViewManEnableToggleFlags.OnlyBaseObjectsViewMans);
            try
            {
                SurfaceProperties sP;
                // A tool without properties falls back to default SurfaceProperties. Otherwise the
                // first entry is cast, and a different type throws and ends in the catch block.
                if (tool.Properties.Count == 0)
                {
                    sP = new SurfaceProperties();
                }
                else sP =(SurfaceProperties)tool.Properties[0];
                BaseSurface surface = new BaseSurface(tool.Document, polyExList, sP, refGuids, plane);
                // The surface is inserted only when its dialog returns OK, into the application's
                // active document on the tool's foil. Any other result discards it.
                if (surface.ShowDialog() == DialogResult.OK)
                {
                    Brivelin.CyCore.Application.ActiveDocument.Insert(surface, tool.Foil, ResourceHelper.GetString("strInsertSurface"));
                }
            }
            catch (Exception ee)
            {
                // Exceptions are logged and not rethrown, so callers get no sign of failure.
                Logging.Log(null, ee);
            }
            finally
            {
                if (restoreViewManState)
                {
                    tool.Document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Returns the outline for polygon i of the first list in pList, projected to the XY plane.
        /// When i is 0, polygons from lists 1 and up are cut out of it first.
        /// </summary>
        internal static Poly3 BuildSurfacePoly(SurfaceContour s, Poly3ExList pList, int i)
        {
            
            Poly3 p3 = new Poly3();
            pList[0][i].CopyValuesTo(p3);
            Poly2 p = new Poly2();
            // z is dropped here and the result is built from this 2D data, so the original heights
            // are not carried into the returned polygon.
            foreach (Vector3 v3 in p3.Points)
            {
                p.Points.Add(new Vector2(v3.x, v3.y));
            }
            Poly2List tempList;
            // contour starts as a copy of p, so clipping and border shifts leave p as the
            // unaltered drawn outline.
            Poly2 contour = new Poly2(p);
            // first clip all holes of the surface above the element out
            // only if i == 0, because otherwise it would lead to a bug when there
            // are more than 1 holes
            if (i == 0)
            {
                for (int q = 1; q < pList.Count; q++)
                {
                    // Only the first polygon of each further list is cut, and only the first piece
                    // of each clip result is kept, so an outline split in two by a hole keeps one
                    // part.
                    Poly3 cutPoly3 = new Poly3(pList[q][0]);
                    Poly2 cutPoly = new Poly2();
                    foreach (Vector3 cutVertex in cutPoly3.Points)
                    {
                        cutPoly.Points.Add(new Vector2(cutVertex.x, cutVertex.y));
                    }
                    tempList = Poly2Clipper.Clip(Poly2Clipper.OperationType.AndNot, contour, cutPoly);
                    contour = tempList[0];
                }
               
            }
            
            contour.Closed = true;
            // The outline is rotated to start at its lowest left point and then set
            // counterclockwise, so its edges reach ApplyContourBorders in counterclockwise order.
            contour = RotateToLowestPoint(contour);
            contour.Winding = WindingRule.counterClockwise;
            contour.RemoveUnnecessaryPoints();

            // output starts as the drawn outline p and is replaced only when contour keeps more
            // than two points. A degenerate contour therefore makes the result the drawn polygon.
            Poly2List output = new Poly2List();
            output.Add(p);
            // With all four borders at 0, no edge is shifted.
            if (s.LeftBorder != 0 || s.RightBorder != 0 || s.LowerBorder != 0 || s.UpperBorder != 0)
            {
                ApplyContourBorders(contour, s);
            }
            if (contour.Points.Count > 2)
            {
                output = Poly2Clipper.Clip(Poly2Clipper.OperationType.AndNot, contour, p);
                // Nothing of the bordered outline lies outside the drawn one (no or inner borders):
                // the bordered outline is the surface.
                if (output.Count == 0)
                    output.Add(contour);
            }
            if (contour.Points.Count > 2)
            {
                // Intersects contour with the first piece of output. For example, with no borders
                // and no holes, contour equals p, so AndNot yields nothing, output becomes
                // [contour], and this And returns contour itself: the drawn outline.
                output = Poly2Clipper.Clip(Poly2Clipper.OperationType.And, contour, output[0]);
            }
            
            Poly3 p3borders;
            // The fallback to p covers a null clip result.
            if (output == null)
            {
                p3borders = new Poly3(new Poly3(p));
            }
            else
            {
                p3borders = new Poly3(new Poly3(output[0]));
            }
            p3borders.RemoveUnnecessaryPoints();
            // An outline with three or more points is returned clockwise, reversing a
            // counterclockwise one. A shorter outline is returned as it is.
            if (p3borders.Points.Count > 2)
            {
                if (p3borders.Winding == WindingRule.counterClockwise)
                    p3borders.Revert();
            }

            return p3borders;
        }

        // turns the polygon clockwise behind the first point from left bot
        // to right top
        internal static Poly2 RotateToLowestPoint(Poly2 p)
        {
            // Setting the winding on p changes the caller's polygon too. The returned polygon is a
            // new Poly2 whose winding is not set here; BuildSurfacePoly sets it afterwards.
            p.Winding = WindingRule.clockwise;
            // The (9999, 9999) start applies only to a polygon with no points.
            Vector2 firstPoint = p.Points.Count > 0 ? p.Points[0] : new Vector2(9999, 9999);
            int i;
            // The strict comparison keeps the first point with the smallest x when several share
            // it.
            for (i = 0; i < p.Points.Count; i++)
            {
                if (p.Points[i].x < firstPoint.x)
                {
                    firstPoint = p.Points[i];
                }
            }
            int q;
            // Comparing at four decimals, this moves to a point with the same x and a lower y. For
            // example, (2,0),(0,3),(0,1),(5,5) after the winding is set: the first loop picks
            // (0,3), this one (0,1). The index is 2, and the result is (0,1),(5,5),(2,0),(0,3).
            for (q = 0; q < p.Points.Count; q++)
            {
                if (Brivelin.CyMath.Util.Round(p.Points[q].y, 4) < Brivelin.CyMath.Util.Round(firstPoint.y, 4))
                {
                    if (Brivelin.CyMath.Util.Round(p.Points[q].x, 4) == Brivelin.CyMath.Util.Round(firstPoint.x, 4))
                    {
                        firstPoint = p.Points[q];
                    }
                }
            }

            // IndexOf finds the first point equal to the chosen one. Points from there to the end
            // come first, then those before it, so the cyclic order is kept.
            int index = p.Points.IndexOf(firstPoint);
            Poly2 changed = new Poly2();
            for (int u = index; u < p.Points.Count; u++)
            {
                changed.Points.Add(p.Points[u]);
            }
            for (int b = 0; b < index; b++)
            {
                changed.Points.Add(p.Points[b]);
            }
            changed.Closed = true;

            return changed;
        }

        /// <summary>
        /// Shifts the edges of p in place by distances chosen from each edge's direction; a polygon
        /// without edges is left as it is.
        /// </summary>
        internal static void ApplyContourBorders(Poly2 p, SurfaceContour s)
        {
            if (p.EdgeCount < 1)
            {
                return;
            }

            Line2 line = new Line2();
            // Every edge gets its distance before any edge moves, so moving one edge cannot change
            // how another is classified.
            double[] moveValues = new double[p.EdgeCount];
            for (int i = 0; i < p.EdgeCount; i++)
            {
                p.GetEdge(i, line);
                //Moves the left line if the line runs mainly upwards:
                //difference(y) is positive and greater than the absolute difference(x)
                if (((line.p2.x - line.p1.x) < 0 && (line.p2.y - line.p1.y) > 0 && (line.p2.y - line.p1.y) > Math.Abs(line.p2.x - line.p1.x))
                    || (((line.p2.x - line.p1.x) >= 0) && (line.p2.y - line.p1.y) > 0 && (line.p2.y - line.p1.y) > (line.p2.x - line.p1.x)))
                {
                    // Inverted swaps left with right and upper with lower, and InnerContour
                    // negates the distance. For example, an edge from (0,0) to (1,3) has dx 1 and
                    // dy 3, matches the second clause above and takes LeftBorder, or -LeftBorder
                    // for an inner contour.
                    if (!s.Inverted)
                    {
                        moveValues[i] = s.InnerContour ? -s.LeftBorder : s.LeftBorder;
                    }
                    else
                    {
                        moveValues[i] = s.InnerContour ? -s.RightBorder : s.RightBorder;
                    }                    
                }
                //Moves the upper line if the line runs mainly to the right:
                //difference(x) is positive and greater than the absolute difference(y)
                else if (((line.p2.x - line.p1.x) > 0 && (line.p2.y - line.p1.y) > 0 && (line.p2.x - line.p1.x) > (line.p2.y - line.p1.y))
                    || ((line.p2.x - line.p1.x) > 0 && ((line.p2.y - line.p1.y) <= 0) && ((line.p2.x - line.p1.x) > Math.Abs(line.p2.y - line.p1.y))))
                {
                    if (!s.Inverted)
                    {
                        moveValues[i] = s.InnerContour ? -s.UpperBorder : s.UpperBorder;
                    }
                    else
                    {
                        moveValues[i] = s.InnerContour ? -s.LowerBorder : s.LowerBorder;
                    }
                }
                //Moves the right line if the line runs mainly downwards:
                //difference(y) is negative and its absolute value is greater than the absolute difference(x)
                else if (((line.p2.x - line.p1.x) > 0 && (line.p2.y - line.p1.y) < 0 && (line.p2.x - line.p1.x) < Math.Abs(line.p2.y - line.p1.y))
                    || ((line.p2.x - line.p1.x) <= 0 && (line.p2.y - line.p1.y) < 0 && (Math.Abs(line.p2.x - line.p1.x) < Math.Abs(line.p2.y - line.p1.y))))
                {
                    if (!s.Inverted)
                    {
                        moveValues[i] = s.InnerContour ? -s.RightBorder : s.RightBorder;
                    }
                    else
                    {
                        moveValues[i] = s.InnerContour ? -s.LeftBorder : s.LeftBorder;
                    }
                }
                else
                {
                    // Leftward edges land here, as do ties and zero-length edges. For example,
                    // (0,0) to (2,2) has dx equal to dy, fails every strict test above and takes
                    // LowerBorder.
                    if (!s.Inverted)
                    {
                        moveValues[i] = s.InnerContour ? -s.LowerBorder : s.LowerBorder;
                    }
                    else
                    {
                        moveValues[i] = s.InnerContour ? -s.UpperBorder : s.UpperBorder;
                    }
                }
               
            }
            // MoveEdgesParallelEx receives one distance per edge, in edge order. p is changed in
            // place, which is how BuildSurfacePoly's contour gets its borders.
            p.MoveEdgesParallelEx(moveValues);
            
        }
    }
}
