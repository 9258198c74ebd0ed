/*
 * Imports roofs and walls from an XML file the user picks and builds matching model elements in
 * the document, on the story belonging to the given foil. OpenAndCreate loads the file, and
 * Parse(XmlDocument) looks for an element named "root". Parse(XmlNode) then sends each "roof"
 * element down the chain roof, section, crease, surface, point, and sends each "walls" element to
 * the wall parser. Roofs end up in RoofObject. Walls from every "walls" element, at root or roof
 * level, pile up in WallList. Each parsing level catches its own exceptions, logs the stack trace
 * and returns null, so a broken element is dropped by its caller instead of ending the import.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Layer;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Common
{
    public class XMLRoofImport
    {
        /// <summary>
        /// Result of the last successful Parse: either a single roof shape or a merge group holding
        /// several. It stays null until a root element yields at least one roof.
        /// </summary>
        AECElement _cCreatedObject;
        /// <summary>
        /// Walls gathered from all "walls" elements, in document order. Nothing clears this list,
        /// so running several imports on one instance appends to it.
        /// </summary>
        List<BaseWall> _liWalls = new List<BaseWall>();
        Document _cDocument;
        BFoil _cFoil;
        /// <summary>
        /// Default roof shape properties looked up in the constructor; Parse_Roof gives each new
        /// roof shape a Clone of them.
        /// </summary>
        RoofShapeProperties _oRoofProperties;
        Section _oRoofSection;
        /// <summary>
        /// Default crease whose values seed every crease built by Parse_Crease. It is null when the
        /// default is not a Crease, and new creases then keep their own initial values.
        /// </summary>
        Crease _oCrease;

        /// <summary>
        /// Fetches the roof defaults for type id 0 from the global property store, or creates fresh
        /// ones if none exist. It then takes their default section and crease. Any exception is
        /// swallowed here, which leaves the later fields unset.
        /// </summary>
        public XMLRoofImport(Document document, BFoil foil)
        {
            _cDocument = document;
            _cFoil = foil;

            try
            {
                _oRoofProperties = (RoofShapeProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseRoofShape), 0);
                if (_oRoofProperties == null)
                {
                    _oRoofProperties = new RoofShapeProperties();
                }

                _oRoofSection = _oRoofProperties.DefaultSection;

                _oCrease = _oRoofProperties.DefaultCrease as Crease;

                // Runs last, on the default section, after both it and the default crease have
                // been fetched.
                _oRoofSection.CalcCreases();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the named attribute of the reader's current node, or an empty string if the
        /// lookup throws. XmlTextReader.GetAttribute itself returns null for an absent attribute,
        /// so callers can receive either null or "".
        /// </summary>
        string GetAttribute(XmlTextReader xmltr, string strAttribName)
        {
            try
            {
                return xmltr.GetAttribute(strAttribName);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Scans the top-level nodes for an element named "root" and stops at the first one that
        /// yields at least one roof, returning true. Two or more roofs are wrapped in a merge group
        /// on the foil's story; exactly one is stored directly. A root that yields no roofs, or
        /// fails, lets the scan go on, and the method then returns false. Walls read along the way
        /// stay in _liWalls even in that case.
        /// </summary>
        bool Parse(XmlDocument doc)
        {
            try
            {
                if (doc.HasChildNodes)
                {
                    foreach (XmlNode xmlnode in doc.ChildNodes)
                    {
                        if (xmlnode.NodeType == XmlNodeType.Element && xmlnode.Name == "root")
                        {
                            List<BaseRoofShape> roofList = Parse(xmlnode);
                            if (roofList != null)
                            {
                                if (roofList.Count > 1)
                                {
                                    BStory story = AECManager.GetStoryFromFoil(_cDocument, _cFoil);

                                    // The group is created before any shape is added, and every
                                    // parsed roof becomes its child, in document order.
                                    BaseRoofMergeGroup roofGroup = new BaseRoofMergeGroup(_cDocument, story);
                                    foreach (AECElement shape in roofList)
                                    {
                                        roofGroup.AddChildElement(shape, false);
                                    }
                                    _cCreatedObject = roofGroup;
                                    return true;

                                }
                                else if (roofList.Count > 0)
                                {
                                    _cCreatedObject = roofList[0];
                                    return true;
                                }
                            }
                        }
                    }
                }

                return false;
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message.
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Walks the children of a root element. "roof" elements become shapes, and any that fail
        /// are skipped. "walls" elements add their walls to _liWalls. It returns an empty list if
        /// there are no roofs, and null only on an exception, in which case walls already added
        /// remain in _liWalls.
        /// </summary>
        List<BaseRoofShape> Parse(XmlNode buildingData)
        {
            try
            {
                List<BaseRoofShape> roofList = new List<BaseRoofShape>();

                foreach (XmlNode xmlnode in buildingData.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element &&
                        xmlnode.Name == "roof")
                    {
                        BaseRoofShape roof = Parse_Roof(xmlnode);
                        if (roof != null)
                        {
                            roofList.Add(roof);
                        }
                    }
                    else if (xmlnode.Name == "walls")
                    {
                        List<BaseWall> wallList = Parse_WallList(xmlnode);
                        if (wallList != null && wallList.Count > 0)
                        {
                            _liWalls.AddRange(wallList);
                        }
                    }
                }

                return roofList;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Builds one roof shape. Every section that parses successfully contributes one corner of
        /// the outline, taken from the section element's own x and y attributes. Sections that fail
        /// contribute no corner, so corners and sections stay index-aligned. Once all children are
        /// read, each section's reference edge is set to run from its corner to the next corner,
        /// and the last edge wraps back to the first corner. A malformed number throws and drops
        /// the whole roof.
        /// </summary>
        BaseRoofShape Parse_Roof(XmlNode roof)
        {
            try
            {
                Trace.WriteLine("Roof");
                BStory story = AECManager.GetStoryFromFoil(_cDocument, _cFoil);

                // Each roof gets its own clone of the defaults held in _oRoofProperties.
                RoofShapeProperties props = ((CyDialogData)_oRoofProperties).Clone() as RoofShapeProperties;
                BaseRoofShape shape = new BaseRoofShape(_cDocument, story, props);
                if (shape == null)
                {
                    Trace.WriteLine("ERROR : BaseRoofShape is null!");
                    return null;
                }

                List<BaseRoofSection> sectionList = new List<BaseRoofSection>();
                Poly3 polygon = new Poly3();

                foreach (XmlNode xmlnode in roof.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element)
                    {
                        if (xmlnode.Name == "section")
                        {
                            BaseRoofSection section = Parse_Section(xmlnode);
                            if (section != null)
                            {
                                // z stays 0 because sections carry no height for their corner.
                                // Missing x or y also default to 0. Numbers are parsed with the
                                // invariant culture, so "2.5" reads as two and a half on any
                                // system locale.
                                double x = 0, y = 0, z = 0;
                                XmlNode attributeX = xmlnode.Attributes.GetNamedItem("x");
                                if (attributeX != null)
                                {
                                    x = Double.Parse(attributeX.Value, CultureInfo.InvariantCulture);
                                }
                                XmlNode attributeY = xmlnode.Attributes.GetNamedItem("y");
                                if (attributeY != null)
                                {
                                    y = Double.Parse(attributeY.Value, CultureInfo.InvariantCulture);
                                }

                                // The corner is added only after Parse_Section succeeded, which
                                // keeps corners and sections index-aligned.
                                polygon.Points.Add(new Vector3(x, y, z));

                                sectionList.Add(section);
                            }
                        }
                        else if (xmlnode.Name == "walls")
                        {
                            List<BaseWall> wallList = Parse_WallList(xmlnode);
                            if (wallList != null && wallList.Count > 0)
                            {
                                _liWalls.AddRange(wallList);
                            }
                        }
                    }
                }

                // Example: corners (0,0), (10,0) and (10,8) give the edges (0,0)-(10,0),
                // (10,0)-(10,8) and (10,8)-(0,0). A roof with a single section gets an edge from
                // its corner back to itself.
                for (int i = 0; i < sectionList.Count; i++)
                {
                    if (i + 1 < sectionList.Count)
                    {
                        sectionList[i].SectionProperties.Data.ReferenceEdge.p1 = polygon.Points[i];
                        sectionList[i].SectionProperties.Data.ReferenceEdge.p2 = polygon.Points[i + 1];
                    }
                    else
                    {
                        sectionList[i].SectionProperties.Data.ReferenceEdge.p1 = polygon.Points[i];
                        sectionList[i].SectionProperties.Data.ReferenceEdge.p2 = polygon.Points[0];
                    }
                    shape.AddChildElement(sectionList[i], false);
                }

                // Runs only after every section has been attached, so the copy into the roof shape
                // structure covers the full set.
                shape.ShapeProps.ClearBuffer();
                shape.CopySectionPropertiesToTheRoofShapeStructure(shape.ShapeProps);

                return shape;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Turns each "wall" child into a wall and skips those that fail. It returns an empty list
        /// when there are none, and null only on an exception.
        /// </summary>
        List<BaseWall> Parse_WallList(XmlNode wallList)
        {
            try
            {
                Trace.WriteLine("WallCollection >>");
                List<BaseWall> walls = new List<BaseWall>();

                foreach (XmlNode xmlnode in wallList.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element &&
                        xmlnode.Name == "wall")
                    {
                        BaseWall wall = Parse_Wall(xmlnode);
                        if (wall != null)
                        {
                            walls.Add(wall);
                        }
                    }
                }
                Trace.WriteLine("<< WallCollection");

                return walls;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Reads one wall: endpoints from x1, y1, x2 and y2 (each 0 if missing), an optional width,
        /// and integer codes for orientation and walltype. A missing story, or a number that will
        /// not parse, ends up as a logged error and a null result.
        /// </summary>
        BaseWall Parse_Wall(XmlNode wall)
        {
            try
            {
                Trace.WriteLine("BaseWall");

                Vector2 p1 = new Vector2(), p2 = new Vector2();
                eWallOrientation orientation = eWallOrientation.left;
                WallType wallType = WallType.Standard;
                double width = 0.0;

                XmlNode attributeX1 = wall.Attributes.GetNamedItem("x1");
                if (attributeX1 != null)
                {
                    p1.x = Double.Parse(attributeX1.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeY1 = wall.Attributes.GetNamedItem("y1");
                if (attributeY1 != null)
                {
                    p1.y = Double.Parse(attributeY1.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeX2 = wall.Attributes.GetNamedItem("x2");
                if (attributeX2 != null)
                {
                    p2.x = Double.Parse(attributeX2.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeY2 = wall.Attributes.GetNamedItem("y2");
                if (attributeY2 != null)
                {
                    p2.y = Double.Parse(attributeY2.Value, CultureInfo.InvariantCulture);
                }

                XmlNode attributeWidth = wall.Attributes.GetNamedItem("width");
                if (attributeWidth != null)
                {
                    width = Double.Parse(attributeWidth.Value, CultureInfo.InvariantCulture);
                }

                XmlNode attributeOrientation = wall.Attributes.GetNamedItem("orientation");
                if (attributeOrientation != null)
                {
                    // Casting an int to an enum accepts any value. A value other than left or
                    // right therefore leaves the line unshifted below.
                    orientation = (eWallOrientation)int.Parse(attributeOrientation.Value);
                }

                XmlNode attributeWallType = wall.Attributes.GetNamedItem("walltype");
                if (attributeWallType != null)
                {
                    wallType = (WallType)int.Parse(attributeWallType.Value);
                }

                BStory story = AECManager.GetStoryFromFoil(_cDocument, _cFoil);

                if (story == null)
                {
                    // Thrown inside the try, so the caller only sees a null wall and a logged
                    // error.
                    throw new BaseNullReferenceException("No current story available!");
                }

                // Properties for this wall type come from the global store. If the store has none,
                // a wall set and a layout set are added to the list that the wall is later built
                // with.
                BasePropertiesCollList wallProps = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseWall), (int)wallType);
                if (wallProps.Count == 0)
                {
                    wallProps.Add(new BaseWallProperties(typeof(BaseWall), (int)wallType, false));
                    wallProps.Add(new BaseLayoutProperties(typeof(BaseWall), (int)wallType, false));
                }

                BaseWallProperties walProps = wallProps.GetTypedObject(typeof(BaseWallProperties)) as BaseWallProperties;
                BaseLayoutProperties layProps = wallProps.GetTypedObject(typeof(BaseLayoutProperties)) as BaseLayoutProperties;

                // If the list still lacks wall properties, a new object is made and filled from
                // the configuration category that GlobalConfig names for it.
                if (walProps == null)
                {
                    walProps = new BaseWallProperties(typeof(BaseWall), (int)wallType, true);

                    CyDialogDefaultsEventArgs walleda = new CyDialogDefaultsEventArgs();
                    walleda.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Band, walProps)];

                    walProps.ReadDefaults(walleda);
                }
                // A wall without materials gets the default ones before visual materials are
                // created.
                if (walProps.Materials.Count == 0)
                {
                    walProps.CreateDefaultMaterials();
                }
                walProps.Materials.InstantiateVisuMaterials(true);

                // Layout properties fall back the same way as the wall properties above.
                if (layProps == null)
                {
                    layProps = new BaseLayoutProperties(typeof(BaseWall), (int)wallType, true);

                    CyDialogDefaultsEventArgs layoutProps = new CyDialogDefaultsEventArgs();
                    layoutProps.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.Band, layProps)];

                    layProps.ReadDefaults(layoutProps);
                }
                layProps.Materials.InstantiateVisuMaterials(true);

                // Shifts the given line by half the wall thickness (the given width, else the
                // default), so that the XML coordinates describe one face of the wall rather than
                // its axis. Left and right shift to opposite sides. Any other orientation keeps
                // the line unchanged.
                double offset = (width > 0.0 ? width : walProps.Thickness) * 0.5;
                // Example: width 0.3 with orientation left gives an offset of 0.15, and the line
                // is moved by -0.15. With no width and a default thickness of 0.24, the offset is
                // 0.12.
                Line2 line = new Line2(p1, p2);
                if (orientation == eWallOrientation.left)
                {
                    line = line.CreateParallel(-offset);
                }
                else if (orientation == eWallOrientation.right)
                {
                    line = line.CreateParallel(+offset);
                }

                // The wall's endpoints are those of the shifted line, not the raw coordinates from
                // the XML.
                BaseWall curWall = new BaseWall(_cDocument, story,
                                                                new Vector3(line.p1), new Vector3(line.p2),
                                                                0.0, 0.0, wallProps);
                // The wall's own copy of the build-up takes the given width; the defaults stay.
                if (width > 0.0)
                {
                    // The layout is adjusted first, then the thickness change is reported, and the
                    // geometry is rebuilt last so that it reflects both.
                    curWall.LayoutProps.AdjustLayout(width);
                    curWall.WallProps.OnThicknessChanged(width);
                    curWall.BuildPrimalGeometry();
                }

                return curWall;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Builds a section with an empty reference edge, which Parse_Roof fills in afterwards.
        /// Creases are parsed against the section's own data. A crease that fails throws, which
        /// turns the whole section into null, and Parse_Roof then skips it along with its corner.
        /// </summary>
        BaseRoofSection Parse_Section(XmlNode section)
        {
            try
            {
                Trace.WriteLine("RoofSection");
                RoofSectionProperties props = new RoofSectionProperties(typeof(BaseRoofSection), new Line3(), 0);
                BaseRoofSection roofSection = new BaseRoofSection(_cDocument, props);

                // The first crease that parses becomes the reference for the support height below.
                // Later creases do not change it.
                Crease refCalcedSection = null;
                foreach (XmlNode xmlnode in section.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element
                        && xmlnode.Name == "crease")
                    {
                        BaseRoofCrease crease = Parse_Crease(xmlnode, roofSection.SectionProperties.Data);
                        if (crease != null)
                        {
                            if (refCalcedSection == null)
                            {
                                refCalcedSection = crease.CreaseProperties.Data;
                            }

                            roofSection.AddChildElement(crease, false);
                        }
                        else
                        {
                            throw new Exception("wrong crease");
                        }
                    }
                }

                // Parse_Crease always sets EavesHeightFix, so for its creases the inner check
                // passes whenever the first crease is not a verge. The inferior purlin's support
                // height is then derived from that crease.
                if (refCalcedSection != null && !refCalcedSection.IsVerge)
                {
                    Section sectionData = roofSection.SectionProperties.Data;

                    if (refCalcedSection.EavesHeightFix)
                    {
                        sectionData.InferiorPurlin.SuppHeight = refCalcedSection.GetSuppHeight(sectionData.InferiorPurlin);
                    }
                }

                return roofSection;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Reads overhang, pitch and height, each 0 if missing. It starts from the default crease's
        /// values, overrides them with these, and attaches the crease's surfaces. Surfaces that
        /// fail are skipped; a number that will not parse makes the method return null.
        /// </summary>
        BaseRoofCrease Parse_Crease(XmlNode crease, Section section)
        {
            try
            {
                Trace.WriteLine("RoofCrease");

                double overhang = 0, pitch = 0, height = 0;
                XmlNode attributeOverhang = crease.Attributes.GetNamedItem("overhang");
                if (attributeOverhang != null)
                {
                    overhang = Double.Parse(attributeOverhang.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributePitch = crease.Attributes.GetNamedItem("pitch");
                if (attributePitch != null)
                {
                    pitch = Double.Parse(attributePitch.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeHeight = crease.Attributes.GetNamedItem("height");
                if (attributeHeight != null)
                {
                    height = Double.Parse(attributeHeight.Value, CultureInfo.InvariantCulture);
                }

                Crease newCrease = new Crease(section);
                if (_oCrease != null)
                {
                    newCrease.CopyValuesFrom(_oCrease);
                }
                RoofCreaseProperties props = new RoofCreaseProperties(typeof(BaseRoofCrease), newCrease, 0);
                // From here on, the values are written to the crease held by the properties
                // object, whichever instance that is.
                newCrease = props.Data;
                newCrease.Overhang = overhang;
                // Pitch is given in degrees and stored in radians: for example, 30 becomes 30 × π
                // / 180 ≈ 0.5236.
                newCrease.Pitch = pitch * Math.PI / 180;
                newCrease.Height = height;
                // The eaves height is derived from the given height, and the fix flag is set so
                // that Parse_Section uses it for the purlin support height.
                newCrease.EavesHeight = newCrease.GetEavesHeight(height);
                newCrease.EavesHeightFix = true;

                BaseRoofCrease roofCrease = new BaseRoofCrease(_cDocument, props);

                foreach (XmlNode xmlnode in crease.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element
                        && xmlnode.Name == "surface")
                    {
                        BaseRoofSurface surface = Parse_Surface(xmlnode);
                        if (surface != null)
                        {
                            roofCrease.AddChildElement(surface, false);
                        }
                    }
                }

                return roofCrease;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Collects the "point" children, in document order, as the edges of one roof surface. It
        /// then wraps that surface in a surface element with fresh properties for type id 0.
        /// </summary>
        BaseRoofSurface Parse_Surface(XmlNode surface)
        {
            try
            {
                Trace.WriteLine("RoofSurface");
                RoofSurfaceProperties props = new RoofSurfaceProperties(typeof(BaseRoofSurface), 0);

                CyRoofSurface roofSurface = new CyRoofSurface();

                foreach (XmlNode xmlnode in surface.ChildNodes)
                {
                    if (xmlnode.NodeType == XmlNodeType.Element
                        && xmlnode.Name == "point")
                    {
                        // The surface is passed in so that each edge's info refers to the surface
                        // that owns it.
                        CyRoofEdge edge = Parse_SurfaceEdge(xmlnode, roofSurface);
                        if ((Vector3)edge != (Vector3)null)
                        {
                            roofSurface.Add(edge);
                        }
                    }
                }

                BaseRoofSurface roofPoly = new BaseRoofSurface(_cDocument, props, roofSurface);

                if (roofPoly == null)
                {
                    Trace.WriteLine("ERROR : BaseRoofSurface is null!");
                    return null;
                }

                return roofPoly;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Reads one surface point: x, y and z (each 0 if missing) and an integer "type" code that
        /// is stored as the eaves type in the edge info. A malformed number is logged and gives
        /// null.
        /// </summary>
        CyRoofEdge Parse_SurfaceEdge(XmlNode pointData, CyRoofSurface surface)
        {
            try
            {
                Trace.WriteLine("RoofSurfaceEdge");

                double x = 0, y = 0, z = 0;
                int eavesType = 0;
                XmlNode attributeX = pointData.Attributes.GetNamedItem("x");
                if (attributeX != null)
                {
                    x = Double.Parse(attributeX.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeY = pointData.Attributes.GetNamedItem("y");
                if (attributeY != null)
                {
                    y = Double.Parse(attributeY.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeZ = pointData.Attributes.GetNamedItem("z");
                if (attributeZ != null)
                {
                    z = Double.Parse(attributeZ.Value, CultureInfo.InvariantCulture);
                }
                XmlNode attributeType = pointData.Attributes.GetNamedItem("type");
                if (attributeType != null)
                {
                    eavesType = int.Parse(attributeType.Value);
                }

                return new CyRoofEdge(x, y, z, new CyRoofEdgeInfo(surface, eavesType));
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Lets the user pick a file, then loads and parses it. Cancelling returns false and leaves
        /// the current results untouched. Errors while loading are shown in a message box. Errors
        /// inside parsing are only logged, and Parse then simply returns false.
        /// </summary>
        public bool OpenAndCreate()
        {
            try
            {
                OpenFileDialog fileDlg = new OpenFileDialog();

                fileDlg.Filter = "XML Datei (*.xml)|*.xml|All files (*.*)|*.*";
                fileDlg.RestoreDirectory = true;

                if (fileDlg.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading.
                doc.XmlResolver = null;
                doc.Load(fileDlg.FileName);
                return Parse(doc);

            }
            catch (Exception e)
            {
                MessageBox.Show("Fehler: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Null until a successful import. A later successful import on the same instance replaces
        /// it.
        /// </summary>
        public AECElement RoofObject
        {
            get
            {
                return _cCreatedObject;
            }
        }

        /// <summary>
        /// Returns the instance's own list, so changes the caller makes to it show up in later
        /// reads as well.
        /// </summary>
        public List<BaseWall> WallList
        {
            get
            {
                return _liWalls;
            }
        }
    }
}
