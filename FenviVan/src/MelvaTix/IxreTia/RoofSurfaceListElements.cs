/*
 * Turns a collection of roof shapes into per-storey lists of roof and dormer records, where each
 * roof surface carries its component, living and outside areas, its openings and four 64×64
 * thumbnails. GetRoofSurfaceList walks each roof and its dormer children, CreateValueSurRoof turns
 * each one into a ValueSurRoof, and the records are grouped by storey name. For each non-verge
 * roof polygon, GetInnerSurface and GetOuterSurface project the polygon into plan, clip it against
 * the storey outline with Poly2Clipper, and lift the pieces back onto the roof plane, tagging
 * clipped openings with an index. CalcArea and GetHoleArea sum those pieces, and the
 * CalcReplacedOutline overloads set the colour tags handed to RoofSurfaceListData.DrawIt. Most
 * failures are logged and become empty lists, zero areas or null records instead of escaping to
 * the caller.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements.Roof;

using CyMath = Brivelin.CyMath;
using SD = System.Drawing;
using SDI = System.Drawing.Imaging;
using SDT = System.Drawing.Text;
using SDP = System.Drawing.Printing;
using SW = System.Windows;
using SWF = System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.IxreTia {
    /// <summary>
    /// Groups roof and dormer surface values by storey. Each call builds a fresh story list, so
    /// repeated calls on one instance do not append roofs a second time.
    /// </summary>
    public class RoofSurfaceListElements {
        #region Private Member
        /// <summary>
        /// Source roofs. GetRoofSurfaceList enumerates them as BaseRoofShape, so an element of any
        /// other type makes that loop's cast throw, and the call returns an empty list.
        /// </summary>
        Brivelin.CyCore.Collections.BaseObjectCollList    m_aroofCollection;
        #endregion
        #region Construction
        /// <summary>
        /// Stores the collection reference as given. Nothing is read from it until
        /// GetRoofSurfaceList runs.
        /// </summary>
        public RoofSurfaceListElements( BaseObjectCollList roofCollection ) {
            m_aroofCollection = roofCollection;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Works in three passes: it flattens roofs and their dormers into one list, collects
        /// distinct storey names in order of first appearance, then attaches each roof record to
        /// the storey whose name equals its story text. Any exception is logged and an empty list
        /// returned, so a caller cannot tell a failure from a collection with no roofs.
        /// </summary>
        public List<ValueSurStory> GetRoofSurfaceList() {
            try {
                List<ValueSurStory> stories = new List<ValueSurStory>();
                #region Build the Collection of Roofs
                // Each roof record is followed by its dormers' records. An entry is null when
                // CreateValueSurRoof failed for that element, and both later passes skip such
                // entries.
                ArrayList rooflist = new ArrayList();
                int roofCounter = 0;
                foreach( BaseRoofShape roof in m_aroofCollection ) {
                    rooflist.Add( CreateValueSurRoof( roof, roofCounter ) );
                    // Dormer numbering restarts at zero for every roof, so each roof's first
                    // dormer is passed counter 0 and gets label number 1.
                    BaseObjectCollList dormers = roof.FindChildren( typeof( BaseDormerShape ), true );
                    int dormerCounter = 0;
                    foreach( BaseDormerShape dormer in dormers ) {
                        rooflist.Add( CreateValueSurRoof( dormer, dormerCounter ) );
                        dormerCounter++;
                    }
                    roofCounter++;
                }
                #endregion
                #region Build the Collection of Stories
                // Deduplicates by story text. For roofs on storeys A, B, A the result holds two
                // stories, A then B, in that order.
                foreach( ValueSurRoof roof in rooflist ) {
                    if( null == roof ) continue;
                    ValueSurStory vss = new ValueSurStory( roof.story );
                    // FiledinStoryCollection is a linear scan, so this pass compares each roof
                    // against every story collected so far.
                    if( !FiledinStoryCollection( stories, vss.name ) ) {
                        stories.Add( vss );
                    }
                }
                #endregion
                #region Assing Roofs to Stories
                // Each story scans the whole flattened list, so roofs keep their flattened order
                // within a story. Story names are unique after the previous pass, so a roof record
                // lands in at most one story.
                foreach( ValueSurStory story in stories ) {
                    foreach( ValueSurRoof roof in rooflist ) {
                        if( null != roof && story.name == roof.story ) {
                            story.roofs.Add( roof );
                        }
                    }
                }
                #endregion

                return stories;
            }
            catch( Exception e ) {
                // Only the stack trace is logged, not the exception message.
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return new List<ValueSurStory>();
            }
        }
        /// <summary>
        /// Linear search with string ==, which compares values ordinally. Returns on the first
        /// match, or false for an empty list.
        /// </summary>
        private bool FiledinStoryCollection( List<ValueSurStory> stories, string storyname ) {
            foreach( ValueSurStory story in stories ) {
                if( story.name == storyname ) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Builds one roof record: a label from the counter, the parent storey's title, then one
        /// ValueSurCommon per non-verge polygon with areas, thumbnails and openings. Returns null
        /// on any exception, so one failing roof drops out of the result instead of aborting the
        /// whole list.
        /// </summary>
        private ValueSurRoof CreateValueSurRoof( AECRoofElement roof, int counter ) {
            try {
                BaseDormerShape dormer = roof as BaseDormerShape;
                String rooftxt = "";
                if( null != dormer ) {
                    // counter is zero-based, so counter 2 produces label number 3.
                    rooftxt = ResourceHelper.GetString( "strDormer" ) + " " + (counter + 1).ToString();
                }
                else {
                    rooftxt = ResourceHelper.GetString( "strRoof" ) + " " + (counter + 1).ToString();
                }
                // Plan outline of the roof's storey. All living/outside splits below are made
                // against it.
                CyMath.Collections.Poly2List parentOutline = roof.ParentStory.GetOutlineContours();
                ValueSurRoof valroof =
                    new ValueSurRoof( rooftxt, roof.ParentStory.DialogTitle );
                // The claddingArea case returns a single-entry ArrayList holding all roof
                // polygons, which is why index [0] is used below.
                ArrayList areaCladding = ReplacedSurfaceList( roof, parentOutline, eFinishRoofSurfaceTyp.claddingArea );
                int roofSurfaceCount = 0;
                int polygonIndex = -1;
                // polygonIndex indexes the living and outside lists. Those lists hold one
                // entry per roof polygon, verges included, so it advances on every polygon,
                // while roofSurfaceCount only numbers non-verge surfaces.
                foreach( CyRoofSurface claddingArea in (Poly3List)areaCladding[0] ) { // only one
                    polygonIndex++;
                    // With polygons [verge, A, verge, B], A is read at polygonIndex 1 and labelled
                    // surface 1, and B is read at polygonIndex 3 and labelled surface 2.
                    if( claddingArea.Crease.IsVerge )
                        continue;
                    // Both lists are rebuilt from roof.GetRoofPolygons() on each non-verge pass.
                    // polygonIndex lines up with them only while every call returns the polygons
                    // in the same order.
                    ArrayList areaLiving = ReplacedSurfaceList( roof, parentOutline, eFinishRoofSurfaceTyp.livingArea );
                    ArrayList areaOutside = ReplacedSurfaceList( roof, parentOutline, eFinishRoofSurfaceTyp.outsideArea );
                    String roofSurfacetxt = "";
                    if( null != dormer ) {
                        roofSurfacetxt = ResourceHelper.GetString( "strDormerSurface" ) + " " + (roofSurfaceCount + 1).ToString();
                    }
                    else {
                        roofSurfacetxt = ResourceHelper.GetString( "strRoofSurface" ) + " " + (roofSurfaceCount + 1).ToString();
                    }
                    ValueSurCommon valroofSurface = new ValueSurCommon( roofSurfacetxt );
                    // The component area is the full polygon's area. The inner and outer values
                    // are sums over the clipped pieces, and a null entry (a failed clip) counts as
                    // 0.
                    valroofSurface.valCompArea = claddingArea.Area;
                    valroofSurface.valInnrArea = CalcArea( (Poly3List)areaLiving[polygonIndex] );
                    valroofSurface.valOutrArea = CalcArea( (Poly3List)areaOutside[polygonIndex] );
                    valroofSurface.parent = rooftxt;
                    #region Roof Main Image
                    // The overview thumbnail shows all cladding polygons in light grey with grey
                    // outlines, with the current surface appended after them.
                    Poly2List roofsMainView = CalcReplacedOutline( GetCladdingOutline( (Poly3List)areaCladding[0] ), SD.Color.LightGray, SD.Color.Gray );
                    Poly2 selectedRoof = new Poly2( claddingArea );
                    // Sets the same first-point tag that CalcReplacedOutline sets from its fill
                    // argument. Points[1] is left untagged.
                    selectedRoof.Points[0].Tag = SD.Color.Red;
                    roofsMainView.Add( selectedRoof );
                    SD.Bitmap Image = RoofSurfaceListData.DrawIt( roofsMainView, SD.Color.Transparent, 64, 64 );
                    valroofSurface.BitmapMainView( Image );
                    #endregion
                    #region Roof Component Area Image
                    Poly2List Currentarea = new Poly2List();
                    Currentarea.Add( new Poly2( claddingArea ) );
                    // Unlike the other thumbnails, Red is passed as DrawIt's second argument here
                    // instead of Transparent.
                    SD.Bitmap CurrentareaImage = RoofSurfaceListData.DrawIt( Currentarea, SD.Color.Red, 64, 64 );
                    valroofSurface.BitmapCompArea( CurrentareaImage );
                    #endregion
                    #region Roof Outside Area Image
                    // A null entry yields null here, and CalcReplacedOutline maps null to an empty
                    // list, so the thumbnails are still drawn.
                    Poly2List INNER_areaLiving = GetCladdingOutline( (Poly3List)areaLiving[polygonIndex] );
                    Poly2List INNER_areaOutside = GetCladdingOutline( (Poly3List)areaOutside[polygonIndex] );
                    // This image, stored through BitmapOutrArea, draws the living part white with
                    // a dark grey outline and the outside part light sky blue. The next image
                    // swaps the roles and uses chartreuse for the living part.
                    Poly2List inarea = CalcReplacedOutline( INNER_areaLiving, SD.Color.White, SD.Color.DarkGray );
                    inarea.AddRange( CalcReplacedOutline( INNER_areaOutside, SD.Color.LightSkyBlue ) );
                    SD.Bitmap OuterAreaImage = RoofSurfaceListData.DrawIt( inarea, SD.Color.Transparent, 64, 64 );
                    valroofSurface.BitmapOutrArea( OuterAreaImage );
                    #endregion
                    #region Roof Inside Area Image
                    Poly2List ouarea = CalcReplacedOutline( INNER_areaOutside, SD.Color.White, SD.Color.DarkGray );
                    ouarea.AddRange( CalcReplacedOutline( INNER_areaLiving, SD.Color.Chartreuse ) );
                    SD.Bitmap InnerAreaImage = RoofSurfaceListData.DrawIt( ouarea, SD.Color.Transparent, 64, 64 );
                    valroofSurface.BitmapInnrArea( InnerAreaImage );
                    #endregion

                    // hole_count restarts for each surface, matching the per-surface holecount
                    // tags written by GetInnerSurface and GetOuterSurface.
                    if( null != claddingArea.Holes ) {
                        Int32 hole_count = 0;
                        foreach( CyRoofSurface hole in claddingArea.Holes ) {
                            String dholetxt = "";
                            dholetxt = ResourceHelper.GetString( "strRoofOpening" ) + " " + (hole_count + 1).ToString();
                            ValueSurHole valdRoofHole = new ValueSurHole( dholetxt );
                            valdRoofHole.valCompArea = hole.Area;
                            // GetHoleArea sums every clipped piece whose first-point tag equals
                            // hole_count, so an opening split into several pieces adds up all of
                            // them.
                            valdRoofHole.valInnrArea = GetHoleArea( (Poly3List)areaLiving[polygonIndex], hole_count );
                            valdRoofHole.valOutrArea = GetHoleArea( (Poly3List)areaOutside[polygonIndex], hole_count );
                            valdRoofHole.parent = roofSurfacetxt;
                            #region Hole Main Image
                            Poly2List localHoleOutline = new CyMath.Collections.Poly2List();
                            localHoleOutline.Add( new Poly2( hole ) );
                            // Rebuilt for each opening with the current surface in light coral
                            // instead of red, so red is used only for the opening.
                            roofsMainView = CalcReplacedOutline( GetCladdingOutline( (Poly3List)areaCladding[0] ), SD.Color.LightGray, SD.Color.Gray );
                            selectedRoof = new Poly2( claddingArea );
                            selectedRoof.Points[0].Tag = SD.Color.LightCoral;
                            roofsMainView.Add( selectedRoof );
                            // A new list built from roofsMainView, to which the opening's outline
                            // is added.
                            CyMath.Collections.Poly2List mainHoleWithMain = new CyMath.Collections.Poly2List( roofsMainView );
                            mainHoleWithMain.AddRange( CalcReplacedOutline( localHoleOutline, SD.Color.Red ) );
                            SD.Bitmap holeImage = RoofSurfaceListData.DrawIt( mainHoleWithMain, SD.Color.Transparent, 64, 64 );
                            valdRoofHole.BitmapMainView( holeImage );
                            #endregion
                            #region Hole Component Area Image
                            CyMath.Collections.Poly2List holeComp = new CyMath.Collections.Poly2List();
                            // Currentarea holds only the current surface, drawn light grey behind
                            // the red opening.
                            holeComp.AddRange( CalcReplacedOutline( Currentarea, SD.Color.LightGray ) );
                            holeComp.AddRange( CalcReplacedOutline( localHoleOutline, SD.Color.Red ) );
                            SD.Bitmap holeCompImage = RoofSurfaceListData.DrawIt( holeComp, SD.Color.Transparent, 64, 64 );
                            valdRoofHole.BitmapCompArea( holeCompImage );
                            #endregion
                            #region Hole Outside Area Image
                            // Drawn only when the surface has an outside part. Otherwise
                            // BitmapOutrArea is never called for this opening.
                            if( null != INNER_areaOutside && INNER_areaOutside.Count > 0 ) {
                                // Intersecting the opening with the outside pieces keeps the part
                                // of the opening that lies outside the storey outline in plan.
                                CyMath.Collections.Poly2List newholepolygone = Poly2Clipper.Clip( Poly2Clipper.OperationType.Intersection, new Poly2Ex( localHoleOutline ), INNER_areaOutside );
                                CyMath.Collections.Poly2List holeOutArea = new CyMath.Collections.Poly2List( CalcReplacedOutline( INNER_areaOutside, SD.Color.White, SD.Color.DarkGray ) );
                                holeOutArea.AddRange( CalcReplacedOutline( newholepolygone, SD.Color.Red ) );
                                holeImage = RoofSurfaceListData.DrawIt( holeOutArea, SD.Color.Transparent, 64, 64 );
                                valdRoofHole.BitmapOutrArea( holeImage );
                            }
                            #endregion
                            #region Hole Inside Area Image
                            // Same as the outside image, but the opening is clipped against the
                            // living pieces. The image is skipped when there are none.
                            if( null != INNER_areaLiving && INNER_areaLiving.Count > 0 ) {
                                CyMath.Collections.Poly2List newholepolygone = Poly2Clipper.Clip( Poly2Clipper.OperationType.Intersection, new Poly2Ex( localHoleOutline ), INNER_areaLiving );
                                CyMath.Collections.Poly2List holeInrArea = new CyMath.Collections.Poly2List( CalcReplacedOutline( INNER_areaLiving, SD.Color.White, SD.Color.DarkGray ) );
                                holeInrArea.AddRange( CalcReplacedOutline( newholepolygone, SD.Color.Red ) );
                                holeImage = RoofSurfaceListData.DrawIt( holeInrArea, SD.Color.Transparent, 64, 64 );
                                valdRoofHole.BitmapInnrArea( holeImage );
                            }
                            #endregion

                            // Setting parent to roofSurfacetxt ties the opening to its surface
                            // record by label.
                            valroofSurface.holes.Add( valdRoofHole );
                            hole_count++;
                        }
                    }
                    valroof.surfaces.Add( valroofSurface );
                    roofSurfaceCount++;
                }
                return valroof;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return null;
            }
        }
        /// <summary>
        /// Sums Area over every polygon in the list. A null list gives 0, and an exception is
        /// logged and also gives 0.
        /// </summary>
        private double CalcArea( Poly3List areaList ) {
            try{
                if( null == areaList ) return 0.0;
                Double areaValue = 0.0;
                foreach( Poly3 area in areaList ) {
                    areaValue += area.Area;
                }
                return areaValue;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return 0.0;
            }
        }
        /// <summary>
        /// Sums the areas of all hole pieces whose first-point tag matches holeTag, across every
        /// piece in the list. For example, opening 1 clipped into pieces of 0.4 and 0.6, both
        /// tagged 1, gives 1.0.
        /// </summary>
        private double GetHoleArea( Poly3List areaList, int holeTag ) {
            try {
                if( null == areaList ) return 0.0;
                Double areaValue = 0.0;
                foreach( CyRoofSurface area in areaList ) {
                    if( null != area.Holes ) {
                        foreach( CyRoofSurface hole in area.Holes ) {
                            // Tags hold boxed ints, so they are compared as strings. A piece with
                            // a null Tag throws here, and the whole sum is logged and returned as
                            // 0.
                            if( hole[0].Tag.ToString() == holeTag.ToString() )
                                areaValue += hole.Area;
                        }
                    }
                }
                return areaValue;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return 0.0;
            }
        }
        /// <summary>
        /// Null passes through unchanged. Callers feed the result to CalcReplacedOutline, which
        /// turns null into an empty list.
        /// </summary>
        private CyMath.Collections.Poly2List GetCladdingOutline( Poly3List cladding ) {
            if( null == cladding ) return null;
            CyMath.Collections.Poly2List l = new CyMath.Collections.Poly2List();
            foreach( Poly3 p3 in cladding ) {
                l.Add( new Poly2(p3) );
            }
            return l;
        }
        /// <summary>
        /// Passing Black means the three-argument overload leaves Points[1] untagged. Passing Black
        /// there explicitly has the same effect.
        /// </summary>
        private CyMath.Collections.Poly2List CalcReplacedOutline( CyMath.Collections.Poly2List area, SD.Color fillColor ) {
            return CalcReplacedOutline( area, fillColor, SD.Color.Black );
        }
        /// <summary>
        /// Tags each polygon's first point with the fill colour and, unless the outline colour is
        /// Black, its second point with the outline colour. Null input gives an empty list, and an
        /// exception is logged and gives null.
        /// </summary>
        private CyMath.Collections.Poly2List CalcReplacedOutline( CyMath.Collections.Poly2List area, SD.Color fillColor, SD.Color outlineColor ) {
            try{
                if( null == area ) return new CyMath.Collections.Poly2List();
                // The tags are set on the polygons reached through this new list built from area.
                CyMath.Collections.Poly2List copyArea = new CyMath.Collections.Poly2List( area );
                foreach( Poly2 a in copyArea ) {
                    a.Points[0].Tag = fillColor;
                    if( outlineColor != SD.Color.Black )
                        a.Points[1].Tag = outlineColor;
                }
                return copyArea;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return null;
            }
        }
        /// <summary>
        /// Results are indexed by position in GetRoofPolygons. The cladding case has one entry, and
        /// the living and outside cases have one entry per polygon, verges included. An unknown
        /// type or an exception gives null, which makes CreateValueSurRoof's index lookup throw and
        /// drops that roof.
        /// </summary>
        private ArrayList ReplacedSurfaceList( AECRoofElement roof, CyMath.Collections.Poly2List parentoutline, eFinishRoofSurfaceTyp varRoofTyp ) {
            try {
                ArrayList infolist = new ArrayList();
                Poly3List allRoofSurfaces = roof.GetRoofPolygons();
                switch( varRoofTyp ) {
                    case eFinishRoofSurfaceTyp.claddingArea:
                        infolist.Add( allRoofSurfaces );
                        return infolist;
                    case eFinishRoofSurfaceTyp.livingArea:
                        foreach( CyRoofSurface cyRootSurface in allRoofSurfaces ) {
                            Poly3List visuinfo = GetInnerSurface( parentoutline, cyRootSurface );
                            // Removes pieces with fewer than three points, so area sums and
                            // thumbnails only see real polygons.
                            ClearReplacedSurfaceList( visuinfo );
                            infolist.Add( visuinfo );
                        }
                        return infolist;
                    case eFinishRoofSurfaceTyp.outsideArea:
                        foreach( CyRoofSurface cyRootSurface in allRoofSurfaces ) {
                            Poly3List visuinfo = GetOuterSurface( parentoutline, cyRootSurface );
                            ClearReplacedSurfaceList( visuinfo );
                            infolist.Add( visuinfo );
                        }
                        return infolist;

                }
                return null;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return null;
            }
        }
        /// <summary>
        /// Collects the degenerate entries first and removes them afterwards, so the list is not
        /// changed during its own enumeration.
        /// </summary>
        private void ClearReplacedSurfaceList( Poly3List list ) {
            if( null == list )return;
            Poly3List killList = new Poly3List();
            foreach( Poly3 surface in list ) {
                if( surface.PointCount < 3 )
                    killList.Add( surface );
            }
            foreach( Poly3 kill in killList ) {
                list.Remove( kill );
            }
        }
        /// <summary>
        /// Returns the part of the surface lying outside the storey outline in plan, lifted back
        /// onto the surface's plane, with clipped openings attached as tagged holes. There is one
        /// CyRoofSurface per clip piece, and null is returned on exception.
        /// </summary>
        private Poly3List GetOuterSurface( CyMath.Collections.Poly2List parentoutline, CyRoofSurface claddingarea ) {
            try {
                CyMath.Collections.Poly3List result = new CyMath.Collections.Poly3List();

                // Plane pi passes through the crease matrix origin, with the matrix-transformed
                // local Z axis as its normal, left unnormalised.
                CyMath.Matrix34 mat = claddingarea.Crease.ComputeMatrix();
                CyMath.PlanePN pi = new CyMath.PlanePN( mat.Origin, mat.MultNormalNotNormalize( new CyMath.Vector3( 0.0, 0.0, 1.0 ) ) );

                // Drops z to get the surface's plan polygon.
                CyMath.Geo2D.Poly2 claddingarea2D = CalcReplacedOutline( claddingarea );
                CyMath.Collections.Poly2List cutList = GetReplacedSurfaceList(
                    eFinishRoofSurfaceTyp.outsideArea, claddingarea2D, parentoutline );
                foreach( CyMath.Geo2D.Poly2 cutoffcurve in cutList ) {
                    CyRoofSurface clippedPoly = new CyRoofSurface();
                    // Each plan point is mapped back onto plane pi, so the piece lies in the roof
                    // surface again.
                    foreach( CyMath.Vector2 v2 in cutoffcurve.Points ) {
                        ((CyMath.Geo3D.Poly3)clippedPoly).Points.Add( CyMath.Vector3.PiercingVertialWidthPlane( new CyMath.Vector3( v2 ), pi.Point, pi.Normal ) );
                    }

                    if( null != claddingarea.Holes ) {
                        CyMath.Collections.Poly2List calcedHoles = new CyMath.Collections.Poly2List();
                        foreach( CyRoofSurface hole in claddingarea.Holes ) {
                            // Openings are projected to plan, and any with two or fewer points are
                            // skipped, so holecount counts only the openings that are kept.
                            CyMath.Geo2D.Poly2 h = CalcReplacedOutline( hole );
                            if( null != h && h.Points.Count > 2 ) {
                                calcedHoles.Add( h );
                            }
                        }
                        Int32 holecount = 0;
                        foreach( Poly2 sham in calcedHoles ) {
                            // Intersecting the piece with the opening keeps only the part of that
                            // opening that lies inside this piece.
                            CyMath.Collections.Poly2List bababooey = Poly2Clipper.Clip( Poly2Clipper.OperationType.Intersection, cutoffcurve, sham );
                            if( null != bababooey ) {
                                // Each result polygon of the clip becomes its own hole. All pieces
                                // of one opening carry the same index.
                                foreach( Poly2 newshamc in bababooey ) {
                                    CyRoofSurface nuevos = new CyRoofSurface();
                                    foreach( CyMath.Vector2 v2 in newshamc.Points ) {
                                        ((CyMath.Geo3D.Poly3)nuevos).Points.Add( CyMath.Vector3.PiercingVertialWidthPlane( new CyMath.Vector3( v2 ), pi.Point, pi.Normal ) );
                                    }
                                    ((CyMath.Geo3D.Poly3)nuevos)[0].Tag = holecount;
                                    clippedPoly.AddHole( nuevos );
                                }
                                holecount++;
                            }
                            else {
                                // holecount advances in both branches, so the index stays tied to
                                // the opening's position. For openings 0, 1 and 2 where 1 gives no
                                // result, the pieces of opening 2 are still tagged 2.
                                holecount++;
                            }
                        }
                    }
                    result.Add( clippedPoly );
                }
                return result;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return null;
            }
        }
        /// <summary>
        /// Same steps as GetOuterSurface but with the livingArea split (intersection with the
        /// storey outline). Both must tag openings the same way, because GetHoleArea matches those
        /// tags against one shared hole_count.
        /// </summary>
        private Poly3List GetInnerSurface( CyMath.Collections.Poly2List parentoutline, CyRoofSurface claddingarea ) {
            try {
                CyMath.Collections.Poly3List result = new CyMath.Collections.Poly3List();


                CyMath.Matrix34 mat = claddingarea.Crease.ComputeMatrix();
                CyMath.PlanePN pi = new CyMath.PlanePN( mat.Origin, mat.MultNormalNotNormalize( new CyMath.Vector3( 0.0, 0.0, 1.0 ) ) );
                
                CyMath.Geo2D.Poly2 claddingarea2D = CalcReplacedOutline( claddingarea );
                CyMath.Collections.Poly2List cutList = GetReplacedSurfaceList(
                    eFinishRoofSurfaceTyp.livingArea, claddingarea2D, parentoutline );
                foreach( CyMath.Geo2D.Poly2 cutoffcurve in cutList ) {
                    CyRoofSurface clippedPoly = new CyRoofSurface();
                    foreach( CyMath.Vector2 v2 in cutoffcurve.Points ) {
                        ((CyMath.Geo3D.Poly3)clippedPoly).Points.Add( CyMath.Vector3.PiercingVertialWidthPlane( new CyMath.Vector3( v2 ), pi.Point, pi.Normal ) );
                    }

                    if( null != claddingarea.Holes ) {
                        CyMath.Collections.Poly2List calcedHoles = new CyMath.Collections.Poly2List();
                        foreach( CyRoofSurface hole in claddingarea.Holes ) {
                            CyMath.Geo2D.Poly2 h = CalcReplacedOutline( hole );
                            if( null != h && h.Points.Count > 2 ) {
                                calcedHoles.Add( h );
                            }
                        }
                        Int32 holecount = 0;
                        foreach( Poly2 sham in calcedHoles ) {
                            CyMath.Collections.Poly2List bababooey = Poly2Clipper.Clip( Poly2Clipper.OperationType.Intersection, cutoffcurve, sham );
                            if( null != bababooey ) {
                                foreach( Poly2 newshamc in bababooey ) {
                                    CyRoofSurface nuevos = new CyRoofSurface();
                                    foreach( CyMath.Vector2 v2 in newshamc.Points ) {
                                        ((CyMath.Geo3D.Poly3)nuevos).Points.Add( CyMath.Vector3.PiercingVertialWidthPlane( new CyMath.Vector3( v2 ), pi.Point, pi.Normal ) );
                                    }
                                    ((CyMath.Geo3D.Poly3)nuevos)[0].Tag = holecount;
                                    clippedPoly.AddHole( nuevos );
                                }
                                holecount++;
                            }
                            else {
                                holecount++;
                            }
                        }
                    }
                    result.Add( clippedPoly );
                }
                return result;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return null;
            }
        }
        /// <summary>
        /// Projects to plan by dropping z. It never returns null, and the point count is kept.
        /// </summary>
        private Poly2 CalcReplacedOutline( Poly3 cladding ) {
            Poly2 result = new Poly2();
            foreach( CyMath.Vector3 p3 in cladding.Points ) {
                result.Points.Add( new CyMath.Vector2( p3.x, p3.y ) );
            }
            return result;
        }
        /// <summary>
        /// Splits a plan polygon against the storey outline: livingArea keeps the intersection and
        /// outsideArea keeps the Minus result. A plan rectangle from x 0 to 10, against an outline
        /// from x 0 to 6 over the same depth, gives a living piece from 0 to 6 and an outside piece
        /// from 6 to 10.
        /// </summary>
        private Poly2List GetReplacedSurfaceList( eFinishRoofSurfaceTyp typ, Poly2 claddingarea, Poly2List parentoutline ) {
            CyMath.Collections.Poly2List result = new CyMath.Collections.Poly2List();
            // Returns early only when both arguments are null. If just one is null, the
            // dereference below throws, is logged, and the empty result is returned.
            if( null == claddingarea && null == parentoutline ) return result;

            try {

                switch( typ ) {
                    case eFinishRoofSurfaceTyp.livingArea:
                        // An empty polygon or an empty outline skips clipping and leaves the
                        // result empty.
                        if( claddingarea.PointCount > 0 && parentoutline.Count > 0 ) {
                            CyMath.Collections.Poly2List bababooey = Poly2Clipper.Clip( Poly2Clipper.OperationType.Intersection, new Poly2Ex( claddingarea ), parentoutline );
                            if( null != bababooey )
                                result.AddRange( bababooey );
                        }
                        break;
                    case eFinishRoofSurfaceTyp.outsideArea:
                        if( claddingarea.PointCount > 0 && parentoutline.Count > 0 ) {
                            CyMath.Collections.Poly2List bababooey = Poly2Clipper.Clip( Poly2Clipper.OperationType.Minus, new Poly2Ex( claddingarea ), parentoutline );
                            if( null != bababooey )
                                result.AddRange( bababooey );
                        }
                        break;
                }
                return result;
            }
            catch( Exception e ) {
                Logging.Log( null, e.StackTrace, LoggingType.Error );
                return result;
            }
        }
        #endregion
    }
}
