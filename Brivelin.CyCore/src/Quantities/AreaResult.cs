/*
 * Keeps the polygons of an area quantity together with an overall factor and, when asked, their
 * dissection into rectangles, trapezoids and triangles. Area is computed straight from the
 * polygons, weighting each by the ContributionFactor of an AreaPolyInfo in its Tag, and the total
 * by the overall factor. Dissect turns each polygon into one DissectionResult3, copies the
 * polygon's Tag onto it and lets DissectInternal tag every piece with its own formula text.
 * CreateFormula, called after construction, walks those dissection results to build one formula
 * string from the symbols in FormulaCreatorSettings.
 */
using System;
using System.Text;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Quantities
{
  /// <summary>
  /// Encapsualtes the result of an area quantity function for further reference.
  /// </summary>
  public class AreaResult
  {
    #region constructors
    
    /// <summary>
    /// Creates a new instance of the AreaResult type.
    /// </summary>
    public AreaResult
    (
      Poly3Ex polygon,
      bool dissect)
      : this(polygon, dissect, 1.0)
    {
    }
    
    /// <summary>
    /// Creates a new instance of the AreaResult type.
    /// </summary>
    public AreaResult
    (
      Poly3Ex polygon,
      bool dissect,
      double overallFactor)
    {
      // Capacity one, because this constructor always holds exactly one polygon, a clone of the
      // argument; a null polygon throws here.
      this.m_Polygons = new Poly3ExList(1) ;
      this.m_Polygons.Add(polygon.Clone() as Poly3Ex);
      this.m_OverallFactor = overallFactor ;

      if (dissect)
      {
        // The argument itself, not the clone, is dissected, so the dissection result carries the
        // argument's Tag.
        DissectionResult3 polys = AreaResult.Dissect(polygon);
        this.m_DissectionResult = new DissectionResult3List(1) ;
        this.m_DissectionResult.Add(polys) ;
      }
      else
        this.m_DissectionResult = null ;
    }
    
    /// <summary>
    /// Creates a new instance of the AreaResult type.
    /// </summary>
    public AreaResult
    (
      Poly3ExList polygons,
      bool dissect)
      : this(polygons, dissect, 1.0)
    {
    }

    /// <summary>
    /// Creates a new instance of the AreaResult type.
    /// </summary>
    public AreaResult
    (
      Poly3ExList polygons,
      bool dissect,
      double overallFactor)
    {
      // try to set first a copy of the given polygones
      if (polygons != null)
        this.m_Polygons = polygons.Copy() ;
      else
        this.m_Polygons = new Poly3ExList() ;
      // The default of 1.0 from the shorter constructors leaves areas unweighted; a value near
      // zero later makes the formula empty.
      this.m_OverallFactor = overallFactor ;
      
      if (dissect)
      {
        // One DissectionResult3 per polygon, in list order, so DissectionResult[i] belongs to
        // Polygons[i]. Without dissect the list stays null and CreateFormula must not be called.
        this.m_DissectionResult = new DissectionResult3List(this.m_Polygons.Count) ;
        DissectionResult3 result ;
        foreach (Poly3Ex poly in this.m_Polygons)
        {
          result = AreaResult.Dissect(poly) ;
          this.m_DissectionResult.Add(result) ;
        }
      }
      else
        this.m_DissectionResult = null ;
    }
    
    #endregion
    
    #region properties
    
    /// <summary>
    /// Gets a polygon list, containing all polygons used in the calculation.
    /// </summary>
    public Poly3ExList Polygons
    {
      get { return this.m_Polygons; }
    }
    
    /// <summary>
    /// Gets the area.
    /// </summary>
    public double Area
    {
    	// Recomputed on every read from the polygons; the dissection plays no part in it.
    	get { return this.InternalArea; }
    }

    /// <summary>
    /// Gets the formula.
    /// </summary>
    public string Formula
    {
      // Null until CreateFormula runs, and empty if it returned early.
      get { return this.m_Formula; }
    }

    /// <summary>
    /// Gets the overll contribution factor.
    /// </summary>
    public double OverallContributionFactor
    {
      get { return this.m_OverallFactor; }
    }

    /// <summary>
    /// Gets the dissection result by a polygon, or null if the polygon was not dissected.
    /// </summary>
    public DissectionResult3List DissectionResult
    {
      get { return this.m_DissectionResult; }
    }

    #endregion
    
    #region implementation

    /// <summary>
    /// Creates the formula.
    /// </summary>
    internal void CreateFormula(FormulaCreatorSettings settings)
    {
      // Reset first so that every early return below leaves an empty formula rather than a stale
      // one.
      this.m_Formula = string.Empty ;      

      // Cloned entries of GlobalConfig.Units at indices 1 and 2 format the lengths and the
      // triangle angle; if either does not clone to a Unit, the formula stays empty.
      Unit meterUnit = GlobalConfig.Units[1].Clone() as Unit;
      if (meterUnit == null)  
        return ;
      
      meterUnit.SetPresentationDescription(UnitPrecision.Metric) ;
      
      Unit squareMeterUnit = GlobalConfig.Units[2].Clone() as Unit;
      if (squareMeterUnit == null)  
        return ;

      squareMeterUnit.SetPresentationDescription(UnitPrecision.MetricPercent) ;
      
      StringBuilder builder = new StringBuilder();
      // An overall factor near zero contributes nothing, so no formula is written.
      if (Util.NearZero(this.m_OverallFactor))
        return ;
      
      // A factor other than 1 wraps everything in parentheses and is written with two decimals,
      // e.g. 0.5 gives 0.50, Multiply and an opening parenthesis; the closing one is added after
      // the loop.
      if (!Util.NearEqual(this.m_OverallFactor, 1.0))
        builder.AppendFormat("{0} {1} (", this.m_OverallFactor.ToString("f2"), settings.Multiply) ;
      
      // contribution factor
      AreaPolyInfo info ;

      DissectionResult3 dr ;
      bool hasPart = false ;
      // Needs m_DissectionResult from a constructor called with dissect true. Writes one summand
      // per polygon, in list order.
      for (int i = 0; i < this.m_DissectionResult.Count; ++i)
      {
        dr = this.m_DissectionResult[i] ;
        
        info = dr.Tag as AreaPolyInfo ;
        if (info != null)
        {
          // Polygons whose contribution factor is near zero are skipped entirely, including their
          // Add separator, because hasPart is only set for written parts.
          if (Util.NearZero(info.ContributionFactor))
            continue ;
        }

        // separation sign
        if (hasPart)
          builder.AppendFormat(" {0} ", settings.Add) ;
        hasPart = true ;

        if (info != null)
        {
          // A factor other than 1 opens a parenthesis that is closed after this polygon's pieces;
          // e.g. 0.75 writes 0.75, Multiply and an opening parenthesis.
          if (!Util.NearEqual(info.ContributionFactor, 1.0))
            builder.AppendFormat("{0} {1} (", info.ContributionFactor.ToString("f2"), settings.Multiply) ;
        }
        
        // caclulate area for rectangles
        if (dr.Rectangles != null && dr.Rectangles.Count > 0)
        {
          for (int k = 0; k < dr.Rectangles.Count; ++k)
          {
            builder.AppendFormat("{0} {1} {2}", meterUnit.FormatValue(dr.Rectangles[k].Width, false), settings.Multiply, meterUnit.FormatValue(dr.Rectangles[k].Height, false)) ;
            
            // Add follows a rectangle unless it is the last piece of this polygon, that is, when
            // no further rectangle, trapezoid or triangle comes.
            if (k < dr.Rectangles.Count - 1 || dr.Trapezoids.Count > 0 || dr.Triangles.Count > 0)
              builder.AppendFormat(" {0} ", settings.Add) ;
          }
        }

        // calculate area for trapezoids
        if (dr.Trapezoids != null && dr.Trapezoids.Count > 0)
        {
          Line3 edge1;
          Line3 edge2;
          double dist;
          for (int k = 0; k < dr.Trapezoids.Count; ++k)
          {
            edge1 = dr.Trapezoids[k].GetParallelEdge(true) ;
            edge2 = dr.Trapezoids[k].GetParallelEdge(false) ;
            
            // The height is the distance from the first parallel edge to the start point of the
            // second. E.g. edges 4 and 2 at distance 3 give Half Multiply (4 Add 2) Multiply 3,
            // which is 9.
            dist = edge1.GetDistanceTo(edge2.p1) ;
            
            builder.AppendFormat("{0} {1} ({2} {3} {4}) {1} {5}", settings.Half, settings.Multiply, 
                                                           meterUnit.FormatValue(edge1.Length, false), settings.Add, meterUnit.FormatValue(edge2.Length, false),
                                                           meterUnit.FormatValue(dist, false)) ;

            if (k < dr.Trapezoids.Count - 1 || dr.Triangles.Count > 0)
              builder.AppendFormat(" {0} ", settings.Add) ;
          }
        }

        // calculate area for triangles
        if (dr.Triangles != null && dr.Triangles.Count > 0)
        {
          int rightAngleIndex ;
          Vector3 v11, v12 ;
          double angle ; 
          
          for (int k = 0; k < dr.Triangles.Count; ++k)
          {
            rightAngleIndex = dr.Triangles[k].GetRightAnglePointIndex() ;
            
            // Index 0 takes the general form Half Multiply |p1p2| Multiply |p1p3| Multiply
            // Sin(angle), with the angle at p1 formatted through the second unit.
            if (rightAngleIndex == 0)
            {
              v11 = dr.Triangles[k].p2 - dr.Triangles[k].p1 ;
              v12 = dr.Triangles[k].p3 - dr.Triangles[k].p1 ;
              
              angle = v11.GetAngleTo(v12);
              
              builder.AppendFormat("{0} {1} {2} {1} {3} {1} {4}({5})",
                                    settings.Half, settings.Multiply, meterUnit.FormatValue(v11.Length, false), meterUnit.FormatValue(v12.Length, false), settings.Sin,
                                    squareMeterUnit.FormatValue(angle, false)) ;
            }
            else
            {
              Vector3 v1 ;
              Vector3 v2 ;
              
              // Indices 2 and 3 use the two sides meeting at p2 or p3; 1 and any other value use
              // those at p1. This gives Half Multiply a Multiply b, e.g. legs 3 and 4 give 6.
              switch (rightAngleIndex)
              {
                case 2 :
                  v1 = dr.Triangles[k].p1 - dr.Triangles[k].p2 ;
                  v2 = dr.Triangles[k].p3 - dr.Triangles[k].p2 ;
                  break ;
                case 3 :
                  v1 = dr.Triangles[k].p1 - dr.Triangles[k].p3 ;
                  v2 = dr.Triangles[k].p2 - dr.Triangles[k].p3 ;
                  break ;
                case 1 :
                default :
                  v1 = dr.Triangles[k].p2 - dr.Triangles[k].p1 ;
                  v2 = dr.Triangles[k].p3 - dr.Triangles[k].p1 ;
                  break ;
              }
              builder.AppendFormat("{0} {1} {2} {1} {3}",
                                    settings.Half, settings.Multiply, meterUnit.FormatValue(v1.Length, false), meterUnit.FormatValue(v2.Length, false)) ;
            }

            // Add only between triangles; the last piece of a polygon ends without one, and the
            // next polygon's separator is written above.
            if (k < dr.Triangles.Count - 1)
              builder.AppendFormat(" {0} ", settings.Add) ;
          }
        }
        
        // close contribution factor
        if (info != null)
          if (!Util.NearEqual(info.ContributionFactor, 1.0))
            builder.Append(")") ;
      }

      // close contribution factor
      if (!Util.NearEqual(this.m_OverallFactor, 1.0))
        builder.Append(")");

      // create string
      this.m_Formula = builder.ToString() ;
    }
    
    double InternalArea
    {
      get 
      { 
        // Example: areas 10 and 4, the second tagged with factor 0.5, and an overall factor of 2
        // give (10 + 0.5 × 4) × 2 = 24. Polygons without an AreaPolyInfo tag count fully.
        double result = 0;
        
        if (this.m_Polygons == null)
          return result ;

        AreaPolyInfo info ;
        foreach (Poly3Ex poly in this.m_Polygons)
        {
          info = poly.Tag as AreaPolyInfo ;
          if (info != null)
            result += info.ContributionFactor * poly.Area;
          else
            result += poly.Area ;
        }
        return result * this.m_OverallFactor ;
      }
    }

    static DissectionResult3 Dissect (Poly3Ex polygon)
    {
      // Leftover polygons of polygon.Dissect are tesselated. Rectangles found by ExtractRectangles
      // go to Rectangles and what tris then holds goes to Triangles; a polygon whose tesselation
      // is null adds nothing.
      DissectionResult3 res = polygon.Dissect();

      if (res.Polygons != null)
      {
        Triangle3List tris ;
        Rect3List rects ;
        foreach (Poly3 p in res.Polygons)
        {
          tris = Tesselator.Tesselate(p);
          if (tris == null)
            continue ;

          rects = tris.ExtractRectangles();
          if (rects != null && rects.Count > 0)
            res.Rectangles.AddRange(rects);

          if (tris.Count > 0)
            res.Triangles.AddRange(tris);	
        }
        // Cleared so the result holds only rectangles, trapezoids and triangles, the kinds that
        // CreateFormula and DissectInternal write.
        res.Polygons.Clear();
      }
	
      // Copying the Tag lets CreateFormula find the polygon's AreaPolyInfo on the dissection
      // result.
      res.Tag = polygon.Tag ;
    	AreaResult.DissectInternal(res);
    	
    	return res ;
    }
    
    static void DissectInternal(DissectionResult3 dr)
    {
      // Uses the shared FormulaCreator settings, not those passed to CreateFormula, and stores
      // per-piece text as AreaResultEntityInfo tags. If either unit does not clone to a Unit, no
      // piece is tagged.
      FormulaCreatorSettings s = FormulaCreator.Settings;

      // setup default units
      Unit meterUnit = GlobalConfig.Units[1].Clone() as Unit;
      if (meterUnit == null)
        return ;
      meterUnit.SetPresentationDescription(UnitPrecision.Metric) ;
      
      Unit squareMeterUnit = GlobalConfig.Units[2].Clone() as Unit;
      if (squareMeterUnit == null)
        return ;
      squareMeterUnit.SetPresentationDescription(UnitPrecision.MetricPercent) ;
      
      // caclulate area for rectangles
      if (dr.Rectangles != null && dr.Rectangles.Count > 0)
      {
        for (int i = 0; i < dr.Rectangles.Count; ++i)
          dr.Rectangles[i].Tag = new AreaResultEntityInfo(string.Format("{0} {1} {2}", meterUnit.FormatValue(dr.Rectangles[i].Width, false), s.Multiply, meterUnit.FormatValue(dr.Rectangles[i].Height, false))) ;
      }

      // calculate area for trapezoids
      if (dr.Trapezoids != null && dr.Trapezoids.Count > 0)
      {
        Line3 edge1;
        Line3 edge2;
        double dist ;
        for (int i = 0; i < dr.Trapezoids.Count; ++i)
        {
          edge1 = dr.Trapezoids[i].GetParallelEdge(true) ;
          edge2 = dr.Trapezoids[i].GetParallelEdge(false) ;
          
          dist = edge1.GetDistanceTo(edge2.p1) ;
          
          // Same terms as in CreateFormula but broken into lines, e.g. Half Multiply / (4 Add 2) /
          // Multiply 3, with Environment.NewLine at each slash.
          dr.Trapezoids[i].Tag = new AreaResultEntityInfo(string.Format("{0} {1}{6}({2} {3} {4}){6}{1} {5}", s.Half, s.Multiply, meterUnit.FormatValue(edge1.Length, false), s.Add, meterUnit.FormatValue(edge2.Length, false),
                                                                           meterUnit.FormatValue(dist, false), Environment.NewLine)) ;
        }
      }

      // calculate area for triangles
      if (dr.Triangles != null && dr.Triangles.Count > 0)
      {
        Vector3 v11, v12;
        int rightAngleIndex;
        double angle;
        for (int i = 0; i < dr.Triangles.Count; ++i)
        {
          rightAngleIndex = dr.Triangles[i].GetRightAnglePointIndex() ;
          
          if (rightAngleIndex == 0)
          {
            v11 = dr.Triangles[i].p2 - dr.Triangles[i].p1 ;
            v12 = dr.Triangles[i].p3 - dr.Triangles[i].p1 ;
            
            angle = v11.GetAngleTo(v12);
            
            // General triangle text on three lines: Half Multiply, then both side lengths from p1
            // joined by Multiply, then Multiply Sin(angle).
            dr.Triangles[i].Tag = new AreaResultEntityInfo(string.Format("{0} {1}{6}{2} {1} {3}{6}{1} {4}({5})", s.Half, s.Multiply,
                                                                                meterUnit.FormatValue(v11.Length, false), meterUnit.FormatValue(v12.Length, false),
                                                                                s.Sin, squareMeterUnit.FormatValue(angle, false), Environment.NewLine)) ;
          }
          else
          {
            Vector3 v1;
            Vector3 v2;
            switch (rightAngleIndex)
            {
              case 2:
                v1 = dr.Triangles[i].p1 - dr.Triangles[i].p2;
                v2 = dr.Triangles[i].p3 - dr.Triangles[i].p2;
                break;
              case 3:
                v1 = dr.Triangles[i].p1 - dr.Triangles[i].p3;
                v2 = dr.Triangles[i].p2 - dr.Triangles[i].p3;
                break;
              case 1:
              default:
                v1 = dr.Triangles[i].p2 - dr.Triangles[i].p1;
                v2 = dr.Triangles[i].p3 - dr.Triangles[i].p1;
                break;
            }
          	// Right triangle text on two lines: Half Multiply, then the two legs joined by
          	// Multiply; rectangles stay on one line.
          	dr.Triangles[i].Tag = new AreaResultEntityInfo(string.Format("{0} {1}{4}{2} {1} {3}", s.Half, s.Multiply, meterUnit.FormatValue(v1.Length, false), meterUnit.FormatValue(v2.Length, false), Environment.NewLine));
          }
        }
      }
    }

    #endregion
    
    // members
    readonly Poly3ExList m_Polygons ;
    /// <summary>
    /// The only field that changes after construction, written by CreateFormula.
    /// </summary>
    string m_Formula ;
    readonly DissectionResult3List m_DissectionResult ;
    readonly double m_OverallFactor ;
  }
}
