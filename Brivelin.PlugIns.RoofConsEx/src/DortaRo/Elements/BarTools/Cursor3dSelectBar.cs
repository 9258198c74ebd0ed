/*
 * Draws a selection cursor for bar elements in two ways: as outline polylines handed to the base
 * class for a 2D view, and as filled faces and coloured lines under one group node for a 3D scene.
 * Callers fill the shared theObjects list through the Add methods with bar elements, holders,
 * carriers, triangle lists, lines, rays and points, and choose what is drawn through the
 * cursorFlags property. Draw and Draw3D walk that list on every call, pick entries by their
 * runtime type and rebuild all geometry from nothing, so the list and the flags are the only state
 * that carries over between calls. Each box is drawn from a copy of one unit box, stretched and
 * placed with the matrix and sizes that GetBoxParameter returns, and the arrow triangles built
 * once in the constructor are placed the same way.
 */
using System;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using DortaRo.Common.Tools;
using FenviVan.MelvaTix.Elements;
using DortaRo.Elements.BarTools;
using Brivelin.PrilaZo;
using Brivelin.CySolid;
using BarHelpers;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// Bildet einen 3d wireframe Cursor ab. Zeichnet Kasten, Achsen, Ebenen oder Knoten
    /// je nachdem welcher Modus aktiviert wurde
    /// </summary>
    public class Cursor3dSelectBar : Cursor
    {
        /// <summary>
        /// Unit Box des lokalen Koordinatensystems
        /// </summary>
        private Brivelin.CySolid.Solid theUnitBox = new Brivelin.CySolid.Solid();

        /// <summary>
        /// Prüfobjekte für den Cursor
        /// </summary>
        public System.Collections.ArrayList theObjects = new System.Collections.ArrayList();

        /// <summary>
        /// Pfeil am Kasten
        /// </summary>
        private Brivelin.CyMath.Collections.Triangle3List theSelectArrowGeo;

        /// <summary>
        /// Counterpart of the arrow triangles above, used when GetBoxParameter leaves its flag
        /// false: the bases lie on the plane x = -1 and the tips at x = 0.
        /// </summary>
        private Brivelin.CyMath.Collections.Triangle3List theSelectArrowSelectGeo;

        /// <summary>
        /// In 3D this node gets the filled faces of plain IBarNcBaseElement boxes and of the boxes
        /// around system axes; its material is red at 0.75 transparency.
        /// </summary>
        private Brivelin.CyVisu.Public.IGeometryNode theNodeBox;
        /// <summary>
        /// In 3D this node gets both kinds of arrow triangles and all plane triangles from
        /// DrawPlane3D and the boxPlane step.
        /// </summary>
        private Brivelin.CyVisu.Public.IGeometryNode theNodeArrow;
        /// <summary>
        /// This node only ever receives the surface-under-cursor triangles.
        /// </summary>
        private Brivelin.CyVisu.Public.IGeometryNode theNodePlane;
        /// <summary>
        /// This node receives the box faces of BarElementHolder entries in 3D, not arrow geometry;
        /// it is blue at 0.75 transparency.
        /// </summary>
        private Brivelin.CyVisu.Public.IGeometryNode theNodeArrowSelect;
        /// <summary>
        /// This node receives the box faces of BarElementCarrier entries in 3D; it is white at 0.75
        /// transparency.
        /// </summary>
        private Brivelin.CyVisu.Public.IGeometryNode theNodeLine;

        /// <summary>
        /// The flags start at boxed, so a new cursor draws element boxes and, in 2D, any Line3
        /// entries until cursorFlags is set.
        /// </summary>
        private Cursor3dSelectBarFlags theFlag = Cursor3dSelectBarFlags.boxed;

        /// <summary>
        /// Builds the group node and its five child geometry nodes once. Draw3D only clears and
        /// refills them, so their parents and materials last for the cursor's whole lifetime.
        /// </summary>
        public Cursor3dSelectBar(Brivelin.CyCore.Tools.Tool tool) : base(tool) 
        {
            this.visuObject = Brivelin.CyVisu.Public.SceneManager.CreateGroupNode();
            visuObject.LockDispose = true;

            this.theNodeBox = Brivelin.CyVisu.Public.SceneManager.CreateGeometryNode();
            this.theNodeArrow = Brivelin.CyVisu.Public.SceneManager.CreateGeometryNode();
            this.theNodeArrowSelect = Brivelin.CyVisu.Public.SceneManager.CreateGeometryNode();
            this.theNodeLine = Brivelin.CyVisu.Public.SceneManager.CreateGeometryNode();
            this.theNodePlane = Brivelin.CyVisu.Public.SceneManager.CreateGeometryNode();

            this.theNodeBox.Parent = this.visuObject;
            this.theNodeArrow.Parent = this.visuObject;
            this.theNodePlane.Parent = this.visuObject;
            this.theNodeArrowSelect.Parent = this.visuObject;
            this.theNodeLine.Parent = this.visuObject;

            theNodeBox.Material = SceneManager.CreateBaseMaterial();
            theNodeArrow.Material = SceneManager.CreateBaseMaterial();
            theNodeArrowSelect.Material = SceneManager.CreateBaseMaterial();
            theNodeLine.Material = SceneManager.CreateBaseMaterial();

            theNodeBox.Material.BaseColor = new Color4(1.0, 0.0, 0.0);
            theNodeBox.Material.Transparency = 0.75;

            theNodeArrow.Material.BaseColor = new Color4(0.0, 0.0, 1.0);

            theNodeArrowSelect.Material.BaseColor = new Color4(0.0, 0.0, 1.0);
            theNodeArrowSelect.Material.Transparency = 0.75;

            theNodeLine.Material.BaseColor = new Color4(1.0, 1.0, 1.0);
            theNodeLine.Material.Transparency = 0.75;

            theNodePlane.Material.BaseColor = new Color4(0.0, 1.0, 0.0);
            theNodePlane.Material.Transparency = 0.0;

            // This is the box of edge length 1 that every draw method clones and stretches per
            // element; the TheUnitBox setter can replace it.
            theUnitBox.Box(new Vector3(1.0, 1.0, 1.0));

            // The arrow triangles depend on no element, so they are built once here and only
            // transformed while drawing.
            Create2DArrowTriangles();
        }

        /// <summary>
        /// Each list holds four flat triangles, one lying in each of the planes z = 1, y = 0, z = 0
        /// and y = 1. Together they form the four sides of a pyramid-shaped arrow along local x.
        /// </summary>
        private void Create2DArrowTriangles()
        {
            theSelectArrowGeo = new Triangle3List();
            theSelectArrowSelectGeo = new Triangle3List();

            // In this set every base edge lies at x = 1 and every tip at x = 0. For example, (0,
            // 0.5, 1) is the tip centred on the z = 1 side, so this arrow points toward x = 0.
            theSelectArrowGeo.Add(new Triangle3(new Vector3(0, 0.5, 1), new Vector3(1, 0, 1), new Vector3(1, 1, 1)));
            theSelectArrowGeo.Add(new Triangle3(new Vector3(0, 0, 0.5), new Vector3(1, 0, 0), new Vector3(1, 0, 1)));
            theSelectArrowGeo.Add(new Triangle3(new Vector3(0, 0.5, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0)));
            theSelectArrowGeo.Add(new Triangle3(new Vector3(0, 1, 0.5), new Vector3(1, 1, 1), new Vector3(1, 1, 0)));


            // This set mirrors the one above, shifted one unit back: the bases lie at x = -1 and
            // the tips at x = 0, so this arrow points toward positive x and ends at x = 0.
            theSelectArrowSelectGeo.Add(new Triangle3(new Vector3(-1, 1, 1), new Vector3(-1, 0, 1), new Vector3(0, 0.5, 1)));
            theSelectArrowSelectGeo.Add(new Triangle3(new Vector3(-1, 0, 1), new Vector3(-1, 0, 0), new Vector3(0, 0, 0.5)));
            theSelectArrowSelectGeo.Add(new Triangle3(new Vector3(-1, 0, 0), new Vector3(-1, 1, 0), new Vector3(0, 0.5, 0)));
            theSelectArrowSelectGeo.Add(new Triangle3(new Vector3(-1, 1, 0), new Vector3(-1, 1, 1), new Vector3(0, 1, 0.5)));
        }

        /// <summary>
        /// Zeichne das bisher angegebene 3d Objekt im Graphic Device Context in einem 2D ViewMap Kontext.
        /// </summary>
        /// <param name="graphics">Graphic Device Context</param>
        /// <param name="viewMap">2D ViewMap Kontext</param>
        /// <param name="point">Vector3 = der Punkt an dem gezeichnet werden soll</param>
        public override void Draw(System.Drawing.Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
            // Lines from the previous call are dropped, so each Draw shows only what theObjects
            // holds now.
            this.Lines3DClear();
            // Nothing is collected unless the tool is a CadToolNestable; base.Draw still runs, but
            // the line list was just cleared.
            CadToolNestable _cadtool = Tool as CadToolNestable;

            if (_cadtool != null)
            {
                this.lineWidth = 1;

                    // With boxed set, both checks pass in this order: first the element boxes with
                    // their arrows and plane triangles, then the raw Line3 entries.
                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxed))
                        DrawSelectedBox();

                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxed))
                        DrawBoxes2D();

                    // DrawPlane2D sets no lineColor of its own, unlike the other helpers here.
                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.plane))
                        DrawPlane2D();

                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.systemAxis))
                        DrawSystemAxis();

                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.systemNodes))
                        DrawNodes();
            }

            // The base class draws the collected Lines3D and receives a newly created Vector3
            // rather than point.
            base.Draw(graphics, viewMap, new Vector3());
        }

        /// <summary>
        /// Every entry is cast to Triangle3List; entries of other types become null and
        /// DrawTriangleList2D ignores them.
        /// </summary>
        private void DrawPlane2D()
        {
            try
            {
                Triangle3List _triList;

                foreach (object obj in this.theObjects)
                {
                    _triList = obj as Triangle3List;
                    DrawTriangleList2D(_triList);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so one bad entry does not stop cursor drawing;
                // lines added before the failure stay in the list.
                Logging.Log(this, "DrawPlane2D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Each triangle that passes the filter becomes a three-point Poly3 outline; a null list
        /// draws nothing.
        /// </summary>
        private void DrawTriangleList2D(Triangle3List triList)
        {
            try
            {
                if (triList != null)
                {
                    Vector3 _compareVect;
                    Poly3 _poly3;
                    foreach (Triangle3 _tri in triList)
                    {
                        _compareVect = new Vector3(0, 0, 0);

                        // Using Vector3's != operator, a triangle is kept only when p1 and p2 both
                        // differ from a new zero vector and p2 differs from p3. p3 is not tested
                        // against zero.
                        if (_tri.p1 != _compareVect && _tri.p2 != _compareVect && _tri.p2 != _tri.p3)
                        {
                            _poly3 = new Poly3();
                            _poly3.Points.Add(_tri.p1);
                            _poly3.Points.Add(_tri.p2);
                            _poly3.Points.Add(_tri.p3);
                            this.Lines3DAddPoly(_poly3);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawTriangleList2D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// For each RayXYZ whose Tag is an IBarNcBaseElement, outlines a box laid along the ray and
        /// adds the ray as a line. Rays with any other Tag get only the line.
        /// </summary>
        private void DrawSystemAxis()
        {
            Poly3ExList _solidPoly = null;
            this.lineColor = Color.Blue;

            foreach (object obj in this.theObjects)
            {
                RayXYZ _ray = obj as RayXYZ;

                if (_ray != null)
                {
                    IBarNcBaseElement _iBar = _ray.Tag as IBarNcBaseElement;

                    if (_iBar != null)
                    {
                        // The unit box faces are fetched on the first tagged ray and reused for
                        // all later rays in the same call.
                        if (_solidPoly == null)
                        {
                            Solid _solid = theUnitBox.Clone() as Solid;
                            _solidPoly = _solid.FacesPolys();
                        }

                        bool _iFlag = false;
                        Matrix34 _boxMatrix = null;
                        Vector3 _boxParameters = null;

                        // This returns from the whole method, not just this ray, so the current
                        // ray's line and all later entries are not drawn on this call.
                        if (!_iBar.GetBoxParameter(out _boxMatrix, out _boxParameters, _iBar.Bough.Tag as Vector3, ref _iFlag))
                            return;

                        // The box length is replaced by the ray's direction length, and the box is
                        // shifted along local x by minus the value GetLambdaPlumb returns for the
                        // ray and the box origin. For example, a length of 3 with lambda 0.5 gives
                        // an x scale of 3 and an x shift of -0.5.
                        double lambda = RayXYZ.GetLambdaPlumb(_ray, _boxMatrix.Origin);
                        _boxParameters.x = _ray.Dir.Length;

                        // Scaling, then a shift, then the element's box matrix; y and z are
                        // shifted by half their sizes, so a 0.1 by 0.2 section gives shifts of
                        // -0.05 and -0.1.
                        Matrix34 _scaleTransMat = Matrix34.Scaling(_boxParameters.x, _boxParameters.y, _boxParameters.z)
                            * Matrix34.Translation(-lambda, -0.5 * _boxParameters.y, -0.5 * _boxParameters.z)
                            * _boxMatrix;

                        foreach (Poly3Ex _polyEx in _solidPoly)
                        {
                            foreach (Poly3 _poly in _polyEx.Contours)
                            {
                                Poly3 _poly3 = new Poly3();

                                foreach (Vector3 _point in _poly.Points)
                                {
                                    _poly3.Points.Add(_scaleTransMat.MultPoint(_point));
                                }

                                this.Lines3DAddPoly(_poly3);
                            }
                        }
                    }

                    // This line is added for every RayXYZ, whether or not it carries a bar tag.
                    this.Lines3DAddLine(new Line3(_ray.Org, _ray.End));
                }
            }
        }

        /// <summary>
        /// Marks each Vector3 entry with a four-corner polygon that is 0.1 long in x and slanted
        /// through y and z. For example, point (1, 2, 3) gives the corners (0.95, 1.95, 2.95),
        /// (1.05, 1.95, 2.95), (1.05, 2.05, 3.05) and (0.95, 2.05, 3.05).
        /// </summary>
        private void DrawNodes()
        {
            double _node = 0.05;
            this.lineColor = Color.Red;

            foreach (object obj in this.theObjects)
            {
                Vector3 _vect = obj as Vector3;

                if (_vect != null)
                {
                    Poly3 _poly = new Poly3();
                    _poly.Points.Add(new Vector3(_vect.x - _node, _vect.y - _node, _vect.z - _node));
                    _poly.Points.Add(new Vector3(_vect.x + _node, _vect.y - _node, _vect.z - _node));
                    _poly.Points.Add(new Vector3(_vect.x + _node, _vect.y + _node, _vect.z + _node));
                    _poly.Points.Add(new Vector3(_vect.x - _node, _vect.y + _node, _vect.z + _node));

                    this.Lines3DAddPoly(_poly);
                }
            }
        }

        private void DrawBoxes2D()
        {
            // Each Line3 entry is added unchanged; entries of every other type are skipped.
            this.lineColor = Color.Red;

            foreach (object obj in this.theObjects)
            {
                Line3 _line = obj as Line3;

                if (_line != null)
                {
                    this.Lines3DAddLine(_line);
                }
            }
        }

        /// <summary>
        /// Outlines one element's box in 2D from the shared unit box faces, then adds its arrow
        /// when boxArrow is set and its plane triangles when boxPlane is set. solidPoly must hold
        /// untransformed unit box faces, because each point is transformed anew here.
        /// </summary>
        private void DrawBasicElement(IBarNcBaseElement iBar, Poly3ExList solidPoly, bool isTargetBar)
        {
            bool _iFlag = false;
            Matrix34 _boxMatrix = null;
            Vector3 _boxParameters = null;

            // When GetBoxParameter fails, nothing at all is drawn for this element. _iFlag starts
            // false on every call here, whereas DrawBars3D keeps it across elements.
            if (!iBar.GetBoxParameter(out _boxMatrix, out _boxParameters, iBar.Bough.Tag as Vector3, ref _iFlag))
                return;

            // Unlike the axis case, the box keeps the returned length and is not shifted in x; y
            // and z are shifted by half their sizes, so y = 0.1 gives -0.05.
            Matrix34 _scaleTransMat = Matrix34.Scaling(_boxParameters.x, _boxParameters.y, _boxParameters.z)
                * Matrix34.Translation(0.0, -0.5 * _boxParameters.y, -0.5 * _boxParameters.z)
                * _boxMatrix;

            if (isTargetBar == true)
            {
                foreach (Poly3Ex _polyEx in solidPoly)
                {
                    foreach (Poly3 _poly in _polyEx.Contours)
                    {
                        Poly3 _poly3 = new Poly3();

                        foreach (Vector3 _point in _poly.Points)
                        {
                            _poly3.Points.Add(_scaleTransMat.MultPoint(_point));
                        }

                        this.Lines3DAddPoly(_poly3);
                    }
                }
            }
            else
            {
                foreach (Poly3Ex _polyEx in solidPoly)
                {
                    foreach (Poly3 _poly in _polyEx.Contours)
                    {
                        Poly3 _poly3 = new Poly3();

                        foreach (Vector3 _point in _poly.Points)
                        {
                            _poly3.Points.Add(_scaleTransMat.MultPoint(_point));
                        }

                        this.Lines3DAddPoly(_poly3);
                    }
                }
            }

            // The _iFlag value from GetBoxParameter chooses both the arrow set and where the arrow
            // sits along the box.
            if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxArrow))
            {
                double _arrowThickness = 0.01;
                Vector3 _arrowScalVect = null;
                Triangle3 _arrowScalTri = null;
                Poly3 _arrowPoly = null;

                if (_iFlag == true)
                {
                    // The arrow is 0.25 long in x, and its y and z extents are the section plus
                    // 0.01, which makes it slightly larger than the box section.
                    _arrowScalVect = new Vector3(_boxParameters.x, _boxParameters.y + _arrowThickness, _boxParameters.z + _arrowThickness);
                    // z gets an extra shift of -0.5 * (0.02 + 0.01) = -0.015 beyond the half-size
                    // shift; for example, z = 0.2 becomes 0.21, and the total shift is -0.105 -
                    // 0.015 = -0.12.
                    _scaleTransMat = Matrix34.Scaling(0.25, _arrowScalVect.y, _arrowScalVect.z)
                        * Matrix34.Translation(0.0, -0.5 * _arrowScalVect.y, (-0.5 * _arrowScalVect.z) - (0.5 * (0.02 + _arrowThickness)))
                        * _boxMatrix;

                    foreach (Triangle3 _tri in theSelectArrowGeo)
                    {
                        _arrowScalTri = new Triangle3(_scaleTransMat.MultPoint(_tri.p1), _scaleTransMat.MultPoint(_tri.p2), _scaleTransMat.MultPoint(_tri.p3));
                        _arrowPoly = new Poly3();
                        _arrowPoly.Points.Add(_arrowScalTri.p1);
                        _arrowPoly.Points.Add(_arrowScalTri.p2);
                        _arrowPoly.Points.Add(_arrowScalTri.p3);
                        this.Lines3DAddPoly(_arrowPoly);
                    }
                }
                else
                {
                    _arrowScalVect = new Vector3(_boxParameters.x, _boxParameters.y + _arrowThickness, _boxParameters.z + _arrowThickness);
                    // Here the reversed arrow set is used and shifted to x = length - 0.02; for
                    // example, a length of 2 gives an x shift of 1.98.
                    _scaleTransMat = Matrix34.Scaling(0.25, _arrowScalVect.y, _arrowScalVect.z)
                        * Matrix34.Translation(_boxParameters.x - 0.02, -0.5 * _arrowScalVect.y, -0.5 * _arrowScalVect.z)
                        * _boxMatrix;

                    foreach (Triangle3 _tri in theSelectArrowSelectGeo)
                    {
                        _arrowScalTri = new Triangle3(_scaleTransMat.MultPoint(_tri.p1), _scaleTransMat.MultPoint(_tri.p2), _scaleTransMat.MultPoint(_tri.p3));
                        _arrowPoly = new Poly3();
                        _arrowPoly.Points.Add(_arrowScalTri.p1);
                        _arrowPoly.Points.Add(_arrowScalTri.p2);
                        _arrowPoly.Points.Add(_arrowScalTri.p3);
                        this.Lines3DAddPoly(_arrowPoly);
                    }
                }
            }

            {
                // When boxPlane is set, the triangles are reached through a chain: Bough.Tag as
                // Vector3, that vector's Tag as PlanePN, then the plane point's Tag as
                // Triangle3List. Any missing link skips the step quietly.
                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxPlane))
                {
                    Vector3 _vectPoint = iBar.Bough.Tag as Vector3;

                    if (_vectPoint != null)
                    {
                        PlanePN _planePN = _vectPoint.Tag as PlanePN;

                        if (_planePN != null)
                        {
                            Triangle3List _tri = _planePN.Point.Tag as Triangle3List;
                            DrawTriangleList2D(_tri);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Zeichnet den Cursor im 3D ViewMap Kontext neu.
        /// </summary>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            // Only a ViewMap3D is served; without one, or without the group node, the call does
            // nothing.
            ViewMap3D _viewMap3D = viewMap as ViewMap3D;

            if (_viewMap3D == null)
                return;

            if (this.visuObject == null)
                return;

            // The line list and all five nodes are cleared first, so the geometry is rebuilt on
            // each call and never piles up.
            visuObject.Lines3D.Clear();
            theNodeBox.ClearGeometry();
            theNodeArrow.ClearGeometry();
            theNodeArrowSelect.ClearGeometry();
            theNodeLine.ClearGeometry();
            theNodePlane.ClearGeometry();

            CadToolNestable _cadTool = Tool as CadToolNestable;

            if (_cadTool != null)
            {
                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxed))
                    DrawBars3D(_cadTool);

                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.line))
                    DrawLine();

                // Plane triangles are always filled when plane is set; vertex markers are added
                // only while the tool reports IsCursor.
                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.plane))
                {
                    DrawPlane3D();

                    if (_cadTool.IsCursor)
                        DrawTrianglePointsNodes();
                }

                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.systemAxis))
                    DrawSystemAxis3D();

                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.systemNodes))
                    DrawSystemNodes();

                // The surface under the cursor is drawn only where the tool reports no existing
                // plane at point.
                if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.surfaceUnderCursor) && !_cadTool.IsPlaneExsisting(point))
                    DrawSurfaceUnderCursor3D(_cadTool, point);
            }

            // The group node is added on every call that passes the first two checks, even when
            // nothing was drawn because the tool is not a CadToolNestable.
            _viewMap3D.AddVisuObject(this.visuObject);
        }

        /// <summary>
        /// Fills theNodePlane with the triangles from Cursor3dUniversal.SurfaceUnderCursor; the
        /// second AddVertex argument is simply the point's x and y. A null result adds nothing.
        /// </summary>
        private void DrawSurfaceUnderCursor3D(CadToolNestable cadTool, Vector3 point)
        {
            try
            {
                Triangle3List _triList = Cursor3dUniversal.SurfaceUnderCursor(cadTool, point);

                if (_triList == null)
                    return;

                foreach (Triangle3 _tri in _triList)
                {
                    theNodePlane.AddVertex(_tri.p1, new Vector2(_tri.p1.x, _tri.p1.y));
                    theNodePlane.AddVertex(_tri.p2, new Vector2(_tri.p2.x, _tri.p2.y));
                    theNodePlane.AddVertex(_tri.p3, new Vector2(_tri.p3.x, _tri.p3.y));
                    theNodePlane.AddFace();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawSurfaceUnderCursor3D", ex, LoggingType.Error);
                // On failure, the faces already added are removed, so no partial surface is shown.
                theNodePlane.ClearGeometry();
            }
        }

        /// <summary>
        /// This is the 3D counterpart of DrawSystemAxis: the box of each tagged ray becomes filled
        /// faces in theNodeBox plus white edge lines, and every ray gets its own line.
        /// </summary>
        private void DrawSystemAxis3D()
        {
            try
            {
                Poly3ExList _solidPoly = null;
                Triangle3List _poly3DTriangleList = null;
                this.lineColor = Color.Blue;

                foreach (object obj in this.theObjects)
                {
                    RayXYZ _ray = obj as RayXYZ;

                    if (_ray != null)
                    {
                        IBarNcBaseElement _iBar = _ray.Tag as IBarNcBaseElement;

                        if (_iBar != null)
                        {
                            // The unit box is tessellated on the first tagged ray, and the
                            // triangles are reused for every later ray in this call.
                            if (_solidPoly == null)
                            {
                                Solid _solid = theUnitBox.Clone() as Solid;
                                _solidPoly = _solid.FacesPolys();
                                _poly3DTriangleList = new Triangle3List();

                                foreach (Poly3Ex _poly3Ex in _solidPoly)
                                {
                                    Triangle3List _triList = Tesselator.Tesselate(_poly3Ex);

                                    if (_triList != null)
                                        _poly3DTriangleList.AddRange(_triList);
                                }
                            }

                            bool _iFlag = false;
                            Matrix34 _boxMatrix = null;
                            Vector3 _boxParameters = null;

                            // As in 2D, a failure here ends the whole method, leaving this ray's
                            // line and all later entries undrawn on this call.
                            if (!_iBar.GetBoxParameter(out _boxMatrix, out _boxParameters, _iBar.Bough.Tag as Vector3, ref _iFlag))
                                return;


                            // The placement is the same as in 2D: the length comes from the ray
                            // direction, and the x shift is minus lambda.
                            double lambda = RayXYZ.GetLambdaPlumb(_ray, _boxMatrix.Origin);
                            _boxParameters.x = _ray.Dir.Length;
                            Matrix34 _scale = Matrix34.Scaling(_boxParameters.x, _boxParameters.y, _boxParameters.z)
                                * Matrix34.Translation(-lambda, -0.5 * _boxParameters.y, -0.5 * _boxParameters.z)
                                * _boxMatrix;

                            foreach (Triangle3 _tri in _poly3DTriangleList)
                            {
                                Triangle3 _scaltri = new Triangle3(_scale.MultPoint(_tri.p1), _scale.MultPoint(_tri.p2), _scale.MultPoint(_tri.p3));

                                theNodeBox.AddVertex(_scaltri.p1, new Vector2(_scaltri.p1.x, _scaltri.p1.y));
                                theNodeBox.AddVertex(_scaltri.p2, new Vector2(_scaltri.p2.x, _scaltri.p2.y));
                                theNodeBox.AddVertex(_scaltri.p3, new Vector2(_scaltri.p3.x, _scaltri.p3.y));
                                theNodeBox.AddFace();
                            }
                            Color4 _color = new Color4(1.0, 1.0, 1.0);

                            foreach (Poly3Ex _polyEx in _solidPoly)
                            {
                                foreach (Poly3 _poly in _polyEx.Contours)
                                {
                                    // Each contour gives Count - 1 segments between consecutive
                                    // points; a contour with fewer than two points gives none.
                                    for (int i=0; i < _poly.Points.Count - 1; i++)
                                    {
                                        ColoredLine3 _line = new ColoredLine3();
                                        _line.Line.p1.CopyValuesFrom(_scale.MultPoint(_poly.Points[i]));
                                        _line.Line.p2.CopyValuesFrom(_scale.MultPoint(_poly.Points[i + 1]));
                                        _line.Color = _color;
                                        _line.Endless = false;
                                        _line.ParentNode = visuObject;
                                        visuObject.Lines3D.Add(_line);
                                    }
                                }
                            }
                        }

                        // The ray line is added for every RayXYZ, including those whose Tag is not
                        // a bar element.
                        ColoredLine3 _rayLine = new ColoredLine3();
                        _rayLine.Color = new Color4(255, 0, 0);
                        _rayLine.Line.p1.CopyValuesFrom(_ray.Org);
                        _rayLine.Line.p2.CopyValuesFrom(_ray.End);
                        _rayLine.Endless = false;
                        _rayLine.ParentNode = visuObject;
                        visuObject.Lines3D.Add(_rayLine);
                    }
                }
            }
            catch (Exception ex)
            {
                // An error is logged, and the faces and lines added before it stay in place.
                Logging.Log(this, "DrawSystemAxis3D", ex, LoggingType.Error);
            }
        }

        /// <summary>
        /// Only the first Vector3 entry gets a marker; the break ignores any later ones.
        /// </summary>
        private void DrawSystemNodes()
        {
            Vector3 _vectPoint;

            foreach (object obj in this.theObjects)
            {
                _vectPoint = obj as Vector3;

                if (_vectPoint != (Vector3)null)
                {
                    DrawDotNode(_vectPoint, new Color4(1.0, 0.0, 0.0));
                    break;
                }
            }
        }

        /// <summary>
        /// Only the first Line3 entry is shown. Its end points get markers only when the cross flag
        /// is set.
        /// </summary>
        private void DrawLine()
        {
            Line3 _line;
            ColoredLine3 _visuLine;

            foreach (object obj in this.theObjects)
            {
                _line = obj as Line3;

                if (_line != null)
                {
                    _visuLine = new ColoredLine3();
                    _visuLine.Color = new Color4(255, 0, 0);
                    _visuLine.Line.p1.CopyValuesFrom(_line.p1);
                    _visuLine.Line.p2.CopyValuesFrom(_line.p2);
                    _visuLine.Endless = false;
                    _visuLine.ParentNode = visuObject;
                    visuObject.Lines3D.Add(_visuLine);

                    if (!FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.cross))
                        break;

                    DrawDotNode(_line.p1, new Color4(1.0, 0.0, 0.0));
                    DrawDotNode(_line.p2, new Color4(1.0, 0.0, 0.0));
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each bar-like entry as filled box faces plus black edges, picking the node by
        /// entry type, then adds arrows and plane triangles according to the flags. Entries of any
        /// other type are skipped.
        /// </summary>
        private void DrawBars3D(CadToolNestable cadTool)
        {
            try
            {
                // The unit box is cloned and tessellated once per call, and every element reuses
                // the result.
                Solid _solid = theUnitBox.Clone() as Solid;
                Poly3ExList _solidPoly = _solid.FacesPolys();
                Triangle3List _poly3DTriangleList = new Triangle3List();
                Triangle3List _List3Tri;

                foreach (Poly3Ex _poly3Ex in _solidPoly)
                {
                    _List3Tri = Tesselator.Tesselate(_poly3Ex);

                    if (_List3Tri != null)
                        _poly3DTriangleList.AddRange(_List3Tri);
                }

                Matrix34 _boxMatrix = null;
                Vector3 _boxParameters = null;
                // _iflag lives outside the loop and is passed by ref, so each GetBoxParameter call
                // starts from the value the previous element left.
                bool _iflag = false;

                foreach (object obj in this.theObjects)
                {
                    // Plain elements and holders get a 0.02 margin on every size; carriers get
                    // none.
                    double _scaleVal = 0.02;
                    IBarNcBaseElement _iBar = null;
                    BarElementHolder _barHolder = null;
                    BarElementCarrier _barCarrier = null;

                    if (obj is IBarNcBaseElement)
                    {
                        _iBar = obj as IBarNcBaseElement;
                    }
                    else if (obj is BarElementHolder)
                    {
                        _barHolder = obj as BarElementHolder;

                        if (_barHolder != null)
                        {
                            _iBar = _barHolder.Element;
                        }
                    }
                    else if (obj is BarElementCarrier)
                    {
                        _barCarrier = obj as BarElementCarrier;

                        if (_barCarrier != null)
                        {
                            _iBar = _barCarrier.Element;
                            _scaleVal = 0.0;
                        }
                    }
                    else
                    {
                        continue;
                    }

                    // Null elements are skipped before GetBoxParameter runs, and so are elements
                    // whose parameters cannot be obtained.
                    if (_iBar == null || !_iBar.GetBoxParameter(out _boxMatrix, out _boxParameters, _iBar.Bough.Tag as Vector3, ref _iflag))
                        continue;

                    // Each size grows by the margin; for example, (2.0, 0.1, 0.2) becomes (2.02,
                    // 0.12, 0.22).
                    _boxParameters.x += _scaleVal;
                    _boxParameters.y += _scaleVal;
                    _boxParameters.z += _scaleVal;

                    // The x shift is half the margin, -0.01 for 0.02, and y and z shift by half
                    // their grown sizes, which is -0.06 and -0.11 in the example above.
                    Matrix34 _scaleTransMat = Matrix34.Scaling(_boxParameters.x, _boxParameters.y, _boxParameters.z) 
                        * Matrix34.Translation(-0.5 * _scaleVal, -0.5 * _boxParameters.y, -0.5 * _boxParameters.z) 
                        * _boxMatrix;

                    // The node is chosen by entry type: holders go to theNodeArrowSelect, carriers
                    // to theNodeLine and plain elements to theNodeBox, so each kind takes that
                    // node's colour.
                    if (_barHolder != null)
                    {
                        foreach (Triangle3 _tri in _poly3DTriangleList)
                        {
                            Triangle3 _scaltri = new Triangle3(_scaleTransMat.MultPoint(_tri.p1), _scaleTransMat.MultPoint(_tri.p2), _scaleTransMat.MultPoint(_tri.p3));

                            theNodeArrowSelect.AddVertex(_scaltri.p1, new Vector2(_scaltri.p1.x, _scaltri.p1.y));
                            theNodeArrowSelect.AddVertex(_scaltri.p2, new Vector2(_scaltri.p2.x, _scaltri.p2.y));
                            theNodeArrowSelect.AddVertex(_scaltri.p3, new Vector2(_scaltri.p3.x, _scaltri.p3.y));
                            theNodeArrowSelect.AddFace();
                        }
                    }
                    else if (_barCarrier != null)
                    {
                        foreach (Triangle3 _tri in _poly3DTriangleList)
                        {
                            Triangle3 _scaltri = new Triangle3(_scaleTransMat.MultPoint(_tri.p1), _scaleTransMat.MultPoint(_tri.p2), _scaleTransMat.MultPoint(_tri.p3));

                            theNodeLine.AddVertex(_scaltri.p1, new Vector2(_scaltri.p1.x, _scaltri.p1.y));
                            theNodeLine.AddVertex(_scaltri.p2, new Vector2(_scaltri.p2.x, _scaltri.p2.y));
                            theNodeLine.AddVertex(_scaltri.p3, new Vector2(_scaltri.p3.x, _scaltri.p3.y));
                            theNodeLine.AddFace();
                        }
                    }
                    else
                    {
                        foreach (Triangle3 _tri in _poly3DTriangleList)
                        {
                            Triangle3 _scaltri = new Triangle3(_scaleTransMat.MultPoint(_tri.p1), _scaleTransMat.MultPoint(_tri.p2), _scaleTransMat.MultPoint(_tri.p3));

                            theNodeBox.AddVertex(_scaltri.p1, new Vector2(_scaltri.p1.x, _scaltri.p1.y));
                            theNodeBox.AddVertex(_scaltri.p2, new Vector2(_scaltri.p2.x, _scaltri.p2.y));
                            theNodeBox.AddVertex(_scaltri.p3, new Vector2(_scaltri.p3.x, _scaltri.p3.y));
                            theNodeBox.AddFace();
                        }
                    }

                    // Edges are black for all three entry types and go into the group node's
                    // Lines3D.
                    Color4 _color = new Color4(Color.Black);

                    foreach (Poly3Ex _polyEx in _solidPoly)
                    {
                        foreach (Poly3 _poly in _polyEx.Contours)
                        {
                            for (int i = 0; i < _poly.Points.Count - 1; i++)
                            {
                                ColoredLine3 _line = new ColoredLine3();
                                _line.Line.p1.CopyValuesFrom(_scaleTransMat.MultPoint(_poly.Points[i]));
                                _line.Line.p2.CopyValuesFrom(_scaleTransMat.MultPoint(_poly.Points[i + 1]));
                                _line.Color = _color;
                                _line.Endless = false;
                                _line.ParentNode = visuObject;
                                visuObject.Lines3D.Add(_line);
                            }
                        }
                    }

                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxArrow))
                    {
                        double _arrowThickness = 0.01;
                        Vector3 _arrowScalVect = null;
                        Triangle3 _arrowScalTri = null;

                        // The arrow choice matches the 2D one, and both arrow sets go to
                        // theNodeArrow.
                        if (_iflag == true)
                        {
                            _arrowScalVect = new Vector3(_boxParameters.x, _boxParameters.y + _arrowThickness, _boxParameters.z + _arrowThickness);
                            _scaleTransMat = Matrix34.Scaling(0.25, _arrowScalVect.y, _arrowScalVect.z) 
                                * Matrix34.Translation(0.0, -0.5 * _arrowScalVect.y, -0.5 * _arrowScalVect.z) 
                                * _boxMatrix;

                            foreach (Triangle3 tri in theSelectArrowGeo)
                            {
                                _arrowScalTri = new Triangle3(_scaleTransMat.MultPoint(tri.p1), _scaleTransMat.MultPoint(tri.p2), _scaleTransMat.MultPoint(tri.p3));

                                theNodeArrow.AddVertex(_arrowScalTri.p1, new Vector2(_arrowScalTri.p1.x, _arrowScalTri.p1.y));
                                theNodeArrow.AddVertex(_arrowScalTri.p2, new Vector2(_arrowScalTri.p2.x, _arrowScalTri.p2.y));
                                theNodeArrow.AddVertex(_arrowScalTri.p3, new Vector2(_arrowScalTri.p3.x, _arrowScalTri.p3.y));
                                theNodeArrow.AddFace();
                            }
                        }
                        else
                        {
                            _arrowScalVect = new Vector3(_boxParameters.x, _boxParameters.y + _arrowThickness, _boxParameters.z + _arrowThickness);
                            // The shift is the grown length minus the margin, e.g. 2.02 - 0.02 =
                            // 2.0 for a holder; for a carrier the margin is 0, so the shift is the
                            // full length.
                            _scaleTransMat = Matrix34.Scaling(0.25, _arrowScalVect.y, _arrowScalVect.z)
                                * Matrix34.Translation(_boxParameters.x - _scaleVal, -0.5 * _arrowScalVect.y, -0.5 * _arrowScalVect.z)
                                * _boxMatrix;

                            foreach (Triangle3 tri in theSelectArrowSelectGeo)
                            {
                                _arrowScalTri = new Triangle3(_scaleTransMat.MultPoint(tri.p1), _scaleTransMat.MultPoint(tri.p2), _scaleTransMat.MultPoint(tri.p3));

                                theNodeArrow.AddVertex(_arrowScalTri.p1, new Vector2(_arrowScalTri.p1.x, _arrowScalTri.p1.y));
                                theNodeArrow.AddVertex(_arrowScalTri.p2, new Vector2(_arrowScalTri.p2.x, _arrowScalTri.p2.y));
                                theNodeArrow.AddVertex(_arrowScalTri.p3, new Vector2(_arrowScalTri.p3.x, _arrowScalTri.p3.y));
                                theNodeArrow.AddFace();
                            }
                        }
                    }

                    // The same Bough.Tag, PlanePN, Point.Tag chain as in 2D is used, and the
                    // triangles go to theNodeArrow through DrawTriangleList3D.
                    if (FlagSet.AnyFlagsSet(this.theFlag, Cursor3dSelectBarFlags.boxPlane))
                    {
                        Vector3 _vectPoint = _iBar.Bough.Tag as Vector3;

                        if (_vectPoint != null)
                        {
                            PlanePN _planePN = _vectPoint.Tag as PlanePN;

                            if (_planePN != null)
                            {
                                Triangle3List _tri = _planePN.Point.Tag as Triangle3List;
                                DrawTriangleList3D(_tri);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop, so the remaining entries go undrawn while the faces
                // already added stay.
                Logging.Log(this, "DrawBars3D", ex, LoggingType.Error);
            }
        }


        /// <summary>
        /// Zeichnet die selektierten Quader, Elemente oder Paneele als Linien im 2D Kontext.
        /// </summary>
        private void DrawSelectedBox()
        {
            // Resolves each entry to an element the same way DrawBars3D does, but adds no margin;
            // it tells DrawBasicElement whether the entry came from a holder.
            this.lineColor = Color.Red;
            Solid _solid = theUnitBox.Clone() as Solid;
            Poly3ExList _solidPoly = _solid.FacesPolys();

            foreach (object obj in this.theObjects)
            {
                IBarNcBaseElement _iBar = null;
                BarElementHolder _barHolder = null;
                BarElementCarrier _barCarrier = null;

                if (obj is IBarNcBaseElement)
                {
                    _iBar = obj as IBarNcBaseElement;
                }
                else if (obj is BarElementHolder)
                {
                    _barHolder = obj as BarElementHolder;

                    if (_barHolder != null)
                    {
                        _iBar = _barHolder.Element;
                    }
                }
                else if (obj is BarElementCarrier)
                {
                    _barCarrier = obj as BarElementCarrier;

                    if (_barCarrier != null)
                    {
                        _iBar = _barCarrier.Element;
                    }
                }

                // Entries of unmatched types, or holders and carriers without an element, leave
                // _iBar null and are skipped.
                if (_iBar != null)
                {
                    DrawBasicElement(_iBar, _solidPoly, (_barHolder != null) ? true : false);
                }
            }
        }

        private void DrawPlane3D()
        {
            try
            {
                Triangle3List _triList;

                // Every entry is cast to Triangle3List, and DrawTriangleList3D ignores the null
                // results.
                foreach (object obj in this.theObjects)
                {
                    _triList = obj as Triangle3List;
                    DrawTriangleList3D(_triList);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawPlane3D", ex, LoggingType.Error);
                // Clearing theNodeArrow here also drops the arrows and plane triangles that
                // DrawBars3D put there earlier in the same Draw3D call.
                theNodeArrow.ClearGeometry();
            }
        }

        /// <summary>
        /// Fills the triangles into theNodeArrow; a null list adds nothing.
        /// </summary>
        private void DrawTriangleList3D(Triangle3List triList)
        {
            try
            {
                if (triList != null)
                {
                    Vector3 _compareVect;
                    Triangle3 _triTemp;
                    Vector3 _pointTemp;

                    foreach (Triangle3 _tri in triList)
                    {
                        _compareVect = new Vector3(0, 0, 0);

                        // The same filter as in 2D applies: p1 and p2 must differ from the zero
                        // vector, and p2 must differ from p3.
                        if (_tri.p1 != _compareVect && _tri.p2 != _compareVect && _tri.p2 != _tri.p3)
                        {
                            theNodeArrow.AddVertex(_tri.p1, new Vector2(_tri.p1.x, _tri.p1.y));
                            theNodeArrow.AddVertex(_tri.p2, new Vector2(_tri.p2.x, _tri.p2.y));
                            theNodeArrow.AddVertex(_tri.p3, new Vector2(_tri.p3.x, _tri.p3.y));
                            theNodeArrow.AddFace();
                            // Each triangle is added a second time with p1 and p3 swapped, which
                            // reverses the vertex order so the face exists in both windings.
                            _triTemp = _tri.Clone() as Triangle3;
                            _pointTemp = _triTemp.p1;
                            _triTemp.p1 = _triTemp.p3;
                            _triTemp.p3 = _pointTemp;

                            theNodeArrow.AddVertex(_triTemp.p1, new Vector2(_triTemp.p1.x, _triTemp.p1.y));
                            theNodeArrow.AddVertex(_triTemp.p2, new Vector2(_triTemp.p2.x, _triTemp.p2.y));
                            theNodeArrow.AddVertex(_triTemp.p3, new Vector2(_triTemp.p3.x, _triTemp.p3.y));
                            theNodeArrow.AddFace();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, "DrawTriangleList3D", ex, LoggingType.Error);
                // On failure, all of theNodeArrow is cleared, including the arrow geometry added
                // before this call.
                theNodeArrow.ClearGeometry();
            }
        }

        private void DrawDotNode(Vector3 vect3, Color4 color)
        {
            if (vect3 == (Vector3)null)
                return;

            ColoredLine3 _visuLine = new ColoredLine3();
            _visuLine.Color = color;
            _visuLine.Line.p1.CopyValuesFrom(vect3);
            _visuLine.Line.p1.x -= 0.1;
            _visuLine.Line.p2.CopyValuesFrom(vect3);
            _visuLine.Line.p2.x += 0.1;
            _visuLine.Endless = false;
            _visuLine.ParentNode = visuObject;
            visuObject.Lines3D.Add(_visuLine);

            _visuLine = new ColoredLine3();
            _visuLine.Color = color;
            _visuLine.Line.p1.CopyValuesFrom(vect3);
            _visuLine.Line.p1.y -= 0.1;
            _visuLine.Line.p2.CopyValuesFrom(vect3);
            _visuLine.Line.p2.y += 0.1;
            _visuLine.Endless = false;
            _visuLine.ParentNode = visuObject;
            visuObject.Lines3D.Add(_visuLine);

            _visuLine = new ColoredLine3();
            _visuLine.Color = color;
            _visuLine.Line.p1.CopyValuesFrom(vect3);
            _visuLine.Line.p1.z -= 0.1;
            _visuLine.Line.p2.CopyValuesFrom(vect3);
            _visuLine.Line.p2.z += 0.1;
            _visuLine.Endless = false;
            _visuLine.ParentNode = visuObject;
            visuObject.Lines3D.Add(_visuLine);
        }

        /// <summary>
        /// Puts a marker on each vertex of triangles whose Tag is null, skipping vertices that
        /// equal the zero vector; triangles with a Tag are passed over.
        /// </summary>
        private void DrawTrianglePointsNodes()
        {
            object obj;
            Triangle3List _triList;

            foreach (object obj_loopvar in this.theObjects)
            {
                obj = obj_loopvar;
                _triList = obj as Triangle3List;

                if (_triList != null)
                {
                    Vector3 _compareVect;

                    foreach (Triangle3 _tri in _triList)
                    {
                        if (_tri.Tag == null)
                        {
                            _compareVect = new Vector3(0, 0, 0);

                            if (_tri.p1 != _compareVect)
                                DrawDotNode(_tri.p1, new Color4(1.0, 0.0, 0.0));

                            if (_tri.p2 != _compareVect)
                                DrawDotNode(_tri.p2, new Color4(1.0, 0.0, 0.0));

                            if (_tri.p3 != _compareVect)
                                DrawDotNode(_tri.p3, new Color4(1.0, 0.0, 0.0));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Alle zu prüfenden Objekte aus der Collection löschen
        /// </summary>
        public void ClearObjects()
        {
            this.theObjects.Clear();
        }

        /// <summary>
        /// Removes every entry whose runtime type is the given type, derives from it or implements
        /// it, so an interface type matches all implementers.
        /// </summary>
        private void ClearUnknownObjects(Type type)
        {
            System.Collections.ArrayList _removeList = new System.Collections.ArrayList();
            Type _objType;

            // Matches are gathered first because removing from an ArrayList while enumerating it
            // throws an InvalidOperationException.
            foreach (object obj in theObjects)
            {
                // Every entry must be non-null here, since GetType is called on each.
                _objType = obj.GetType();

                if (type.IsAssignableFrom(_objType))
                    _removeList.Add(obj);
            }

            foreach (object _obj in _removeList)
            {
                // Duplicates are all removed, because each copy was collected and each Remove
                // takes out one occurrence.
                theObjects.Remove(_obj);
            }
        }

        /// <summary>
        /// Alle Targetbars entfernen
        /// </summary>
        public void ClearTargetBars()
        {
            // Removes only the BarElementHolder entries and their subtypes; plain elements and
            // carriers stay.
            ClearUnknownObjects(typeof(BarElementHolder));
        }

        /// <summary>
        /// Alle IBarElement Objekte werden entfernt
        /// </summary>
        public void ClearBars()
        {
            ClearUnknownObjects(typeof(IBarNcBaseElement));
        }

        /// <summary>
        /// Alle Ebenen werden entfernt
        /// </summary>
        public void ClearPlanes()
        {
            ClearUnknownObjects(typeof(Triangle3List));
        }

        /// <summary>
        /// Alle Plane PointNormals werden entfernt
        /// </summary>
        public void ClearPlanePNs()
        {
            ClearUnknownObjects(typeof(PlanePN));
        }

        /// <summary>
        /// Alle Linien werden entfernt
        /// </summary>
        public void ClearLines()
        {
            ClearUnknownObjects(typeof(Line3));
        }

        /// <summary>
        /// Alle SystemNodes werden entfernt
        /// </summary>
        public void ClearSystemNodes()
        {
            // Removes the Vector3 entries that DrawNodes and DrawSystemNodes use as points.
            ClearUnknownObjects(typeof(Vector3));
        }

        /// <summary>
        /// IBarNc Element wird der Box Liste hinzugefügt
        /// </summary>
        /// <param name="Bar">IBarNc Element</param>
        public void AddBar(IBarNcBaseElement Bar)
        {
            // There is no duplicate check, so an element added twice is drawn twice.
            this.theObjects.Add(Bar);
        }

        internal void AddTargetBar(BarElementHolder targetBar)
        {
            // Holders are drawn in 3D through theNodeArrowSelect and with the target flag in 2D.
            this.theObjects.Add(targetBar);
        }

        /// <summary>
        /// Triangle3 Ebenen Liste zur internen Liste hinzufügen
        /// </summary>
        /// <param name="triList">Triangle3 Ebenen Liste</param>
        public void AddPlane(Triangle3List triList)
        {
            // A null list is stored as well and is ignored when drawing.
            this.theObjects.Add(triList);
        }

        /// <summary>
        /// Linie der internen Liste hinzufügen
        /// </summary>
        /// <param name="line">Linie</param>
        public void AddLine(Line3 line)
        {
            this.theObjects.Add(line);
        }

        /// <summary>
        /// Einstellen welche Flags für den Wireframecursor aktiviert sind aka. übereinstimmen
        /// </summary>
        public Cursor3dSelectBarFlags cursorFlags
        {
            get { return this.theFlag; }
            // A new value takes effect on the next Draw or Draw3D; setting it redraws nothing.
            set { this.theFlag = value; }
        }

        /// <summary>
        /// Setter für die Cubik Box
        /// </summary>
        public Solid TheUnitBox
        {
            // The solid set here is cloned before its faces are read, so it serves as the template
            // for every box; its faces are scaled by each element's sizes.
            set { this.theUnitBox = value; }
        }
    }
}
