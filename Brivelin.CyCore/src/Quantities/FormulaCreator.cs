/*
 * Static entry point that turns polygons, polylines and solids into result objects with their
 * formula already built. Every Create method constructs the result and then calls its
 * CreateFormula with the Settings of one shared FC instance, created once with the class.
 * DissectionSettings comes from the same instance. Area and volume requests that fail their checks
 * return null instead of a result.
 */
using Brivelin.CyCore.PlugIn;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

namespace Brivelin.CyCore.Quantities
{
  public sealed class FormulaCreator
  {
    /// <summary>
    /// Private so the class is used only through its static members.
    /// </summary>
    FormulaCreator()
    {
    }
    
    public static FormulaCreatorSettings Settings
    {
      get { return FormulaCreator.s_FC.Settings; }
    }

    public static DissectionSettings DissectionSettings
    {
      get { return FormulaCreator.s_FC.DissectionSettings; }
    }
    
    // static functions
    public static AreaResult CreateAreaResult(Poly3Ex polygon)
    {
      // check polygon for consistency
      if (Util.NearZero(polygon.Contours[0].Area) || !polygon.Contours[0].IsValid)
        return null ;
      
      // Only reached when the first contour has non-zero area and is valid; other contours are not
      // checked.
      AreaResult result = new AreaResult(polygon, true) ;

      // create formula
      result.CreateFormula(FormulaCreator.s_FC.Settings);
      
      return result;
    }

    public static AreaResult CreateAreaResult(Poly3ExList polygons)
    {
      AreaResult result ;
      // One polygon failing the first-contour check makes the whole list return null. An empty
      // list passes and gives a result with area 0 and an empty formula.
      foreach (Poly3Ex p in polygons)
      {
        // check polygon for consistency
        if (Util.NearZero(p.Contours[0].Area) || !p.Contours[0].IsValid)
          return null ;
      }
      
      result = new AreaResult(polygons, true) ;
      
      // create formula
      result.CreateFormula(FormulaCreator.s_FC.Settings);
      
      return result;
    }

    public static LengthResult CreateLengthResult(Poly3 polygon)
    {
      // Length results are built without any check.
      LengthResult result = new LengthResult(polygon);

      // create formula
      result.CreateFormula(FormulaCreator.s_FC.Settings);
      
      return result;
    }
    
    public static LengthResult CreateLengthResult(Poly3List polygons)
    {
      LengthResult result = new LengthResult(polygons);

      // create formula
      result.CreateFormula(FormulaCreator.s_FC.Settings);

      return result;
    }
    
    public static VolumeResult CreateVolumeResult(Solid solid)
    {
      if (solid == null || solid.IsEmpty)
        return null ;
      
      VolumeResult result = new VolumeResult(solid, true);

      // create formula
      result.CreateFormula(FormulaCreator.s_FC.Settings);
      
      return result;
    }

    #region private

    static readonly FC s_FC = new FC();
    sealed class FC
    {
      public FormulaCreatorSettings Settings
      {
	      get { return this.m_Settings; }
      }
      public DissectionSettings DissectionSettings
      {
	      get { return this.m_DissectionSettings; }
      }
      
      readonly FormulaCreatorSettings m_Settings = new FormulaCreatorSettings();
      readonly DissectionSettings m_DissectionSettings = new DissectionSettings();
    }
    #endregion
  }
}
