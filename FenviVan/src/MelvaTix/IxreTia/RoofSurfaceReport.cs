/*
 * Holds the roof-surface report data as a tree: a story holds roofs, a roof holds surfaces, and a
 * surface holds holes. ValueSurHole derives from ValueSurCommon, so holes carry the same three
 * area values and four bitmaps as surfaces. The bitmap methods act as both getter and setter.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using System.Drawing;

namespace FenviVan.MelvaTix.IxreTia
{
  /// <summary>
  /// для хранения схемы
  /// </summary>
  /// 
  public class ValueSurStory
  {
    public string name = String.Empty;
    public List<ValueSurRoof> roofs = new List<ValueSurRoof>();

    public ValueSurStory(string name)
    {
      this.name = name;
    }
  }

  /// <summary>
  /// для хранения кровли
  /// </summary>
  /// 
  public class ValueSurRoof
  {
    public string name = String.Empty;
    public string story = String.Empty;
    public List<ValueSurCommon> surfaces = new List<ValueSurCommon>();

    public ValueSurRoof(string name, string story)
    {
      this.name = name;
      this.story = story;
    }
  }

  /// <summary>
  /// для хранения плоскости
  /// </summary>
  /// 
  public class ValueSurCommon
  {
    public string name    = String.Empty;
    public string parent  = String.Empty;
    public string comment = String.Empty;
    public List<ValueSurHole> holes = new List<ValueSurHole>();
    
    /// <summary>
    /// Three area values stored per surface; nothing shown here computes them.
    /// </summary>
    public double valCompArea ;
    public double valOutrArea ;
    public double valInnrArea ;

    Bitmap bmpMain = null;
    Bitmap bmpCompArea = null;
    Bitmap bmpOutrArea = null;
    Bitmap bmpInnrArea = null;

    public ValueSurCommon(string name)
    {
      this.name = name;
    }

    /// <summary>
    /// A null argument returns the stored bitmap, and any other argument stores it and returns
    /// null. A stored bitmap therefore cannot be cleared through this method. The three methods
    /// below follow the same rule.
    /// </summary>
    public Bitmap BitmapMainView(Bitmap bmp)
    {
      if (bmp == null)
        return bmpMain;
      else
      {
        bmpMain = bmp;
        return null;
      }
    }
    public Bitmap BitmapCompArea(Bitmap bmp)
    {
      if (bmp == null)
        return bmpCompArea;
      else
      {
        bmpCompArea = bmp;
        return null;
      }
    }
    public Bitmap BitmapOutrArea(Bitmap bmp)
    {
      if (bmp == null)
        return bmpOutrArea;
      else
      {
        bmpOutrArea = bmp;
        return null;
      }
    }
    public Bitmap BitmapInnrArea(Bitmap bmp)
    {
      if (bmp == null)
        return bmpInnrArea;
      else
      {
        bmpInnrArea = bmp;
        return null;
      }
    }
  }

  /// <summary>
  /// для хранения віреза
  /// </summary>
  /// 
  public class ValueSurHole : ValueSurCommon
  {
    /// <summary>
    /// Adds nothing to its base, so a hole can in turn hold its own holes list.
    /// </summary>
    public ValueSurHole(string name)
      : base(name)
    {
    }
  }
}
