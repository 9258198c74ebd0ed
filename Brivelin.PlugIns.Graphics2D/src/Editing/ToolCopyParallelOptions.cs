#region Using Directives

using System;

using Brivelin.PrilaZo;

#endregion

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  /// <summary>
  /// Represents a set of configuration options for parallel copying.
  /// </summary>
  public class ToolCopyParallelOptions: 
    ICloneable, ICopyable<ToolCopyParallelOptions>
  {
    /// <summary>
    /// NumberOfCopies is not checked here; the panel keeps it at 1 or more, but values from the
    /// configuration are taken as they are.
    /// </summary>
    private int     _numberOfCopies;
    private double  _distance;
    private double  _iDistance;

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolCopyParallelOptions"/> 
    /// class.
    /// </summary>
    public ToolCopyParallelOptions()
    {
      // These match the fallbacks read from the configuration in ToolCopyParallel.
      this._numberOfCopies = 1;
      this._distance = 0.2;
      this._iDistance = 0;
    }
    public ToolCopyParallelOptions(ToolCopyParallelOptions source)
    {
      if (source == null) 
      { 
        throw new BaseArgumentNullException("source"); 
      }

      // The private fields are copied directly, so the null check of CopyValuesFrom is not needed
      // here.
      source.CopyValuesInternal(this);
    }
    public virtual object Clone()
    {
      return new ToolCopyParallelOptions(this);
    }
    public int NumberOfCopies
    {
      get { return this._numberOfCopies; }
      set 
      { 
        this._numberOfCopies = value; 
      }
    }
    public double Distance
    {
      get { return this._distance; }
      set { this._distance = value; }
    }
    public double IncreaseDistance
    {
      get { return this._iDistance; }
      set { this._iDistance = value; }
    }
    #region ICopyable<ToolCopyParallelOptions> Members

    /// <summary>
    /// Copies all members to given instance.
    /// </summary>
    /// <param name="destination">The instance to copy members to.</param>
    public virtual void CopyValuesTo(ToolCopyParallelOptions destination)
    {
      if (Object.ReferenceEquals(destination, null)) 
      { 
        throw new BaseArgumentNullException("destination"); 
      }
      // Copying onto itself does nothing.
      if (Object.ReferenceEquals(destination, this)) { return; }
      destination.CopyValuesFrom(this);
    }

    /// <summary>
    /// Copies all members from the given instance.
    /// </summary>
    /// <param name="source">The instance to copy members from.</param>
    public virtual void CopyValuesFrom(ToolCopyParallelOptions source)
    {
      if (Object.ReferenceEquals(source, null)) 
      { 
        throw new BaseArgumentNullException("source"); 
      }
      if (Object.ReferenceEquals(source, this)) { return; }
      source.CopyValuesInternal(this);
    }

    #endregion

    #region Private implementation

    /// <summary>
    /// Holds the single list of fields; a new field must be added here or clones and copies will
    /// drop it.
    /// </summary>
    private void CopyValuesInternal(
      ToolCopyParallelOptions dest)
    {      
      dest._numberOfCopies = this._numberOfCopies;
      dest._distance = this._distance;
      dest._iDistance = this._iDistance;
    }

    #endregion
  }
}
