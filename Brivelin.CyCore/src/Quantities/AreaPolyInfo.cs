using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Quantities
{
  /// <summary>
  /// Represents information regarding a quantities contribution.
  /// </summary>
  [Serializable]
  public abstract class AreaPolyInfo : ICloneable, ISerializable
  {
    #region constructors
    
    /// <summary>
    /// Creates a new instance of the AreaPolyInfo type.
    /// </summary>
	  /// <param name="polyFactor">The polygones contribution factor.</param>
    public AreaPolyInfo(double polyFactor)
    {
      // The factor scales this polygon's area in AreaResult. In the formula, 0 drops the polygon,
      // 1 adds no prefix, and any other value wraps it as "f × (...)".
      this.m_PolyFactor = polyFactor ;
    }
    
    /// <summary>
    /// Creates a new instance of the AreaPolyInfo type.
    /// </summary>
	  /// <param name="srcInfo">The source info object.</param>
	  public AreaPolyInfo(AreaPolyInfo srcInfo)
	  {
	    if (srcInfo == null)
        throw (new BaseArgumentNullException("srcInfo"));

      this.m_PolyFactor = srcInfo.m_PolyFactor ;
	  }

    // serialization
	  protected AreaPolyInfo(SerializationInfo info, StreamingContext context)
	  {
	    // The key must match GetObjectData; renaming it stops stored data from loading.
	    this.m_PolyFactor = info.GetDouble("contributionFactor") ;
	  }
    
    /// <summary>
    /// Serializes this instance into a SerializationInfo object.
    /// </summary>
	  /// <param name="info">The SerializationInfo object that holds the geoemtric information.</param>
	  /// <param name="context">The streaming context.</param>
	  public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	  {
	    info.AddValue("contributionFactor", this.m_PolyFactor); 
	  }
    
    /// <summary>
    /// When implemented by a derived class, allows to create a clone of this instance.
    /// </summary>
    /// <returns>A clone of this instance.</returns>
	  public abstract object Clone();
	  
	  #endregion

    #region properties
    
    /// <summary>
    /// Gets the polygones contribution factor.
    /// </summary>
	  public double ContributionFactor
	  {
	    get { return this.m_PolyFactor; }
	  }
    
    #endregion

    #region methods
    
    /// <summary>
    /// Copys the values to the given destination.
    /// </summary>
    /// <param name="destination">The destination where to copy the values to.</param>
    public virtual void CopyValuesTo(AreaPolyInfo destination)
    {
      if (ReferenceEquals(destination, null))
        throw (new BaseArgumentNullException("destination")) ;
      if (ReferenceEquals(destination, this))
      	return ;
        
      // Delegates to the destination so that its override of CopyValuesFrom also copies the fields
      // of derived types.
      destination.CopyValuesFrom(this);
    }
    
    /// <summary>
    /// Copys the values from the given source to this instance.
    /// </summary>
    /// <param name="source">The values source.</param>
    public virtual void CopyValuesFrom(AreaPolyInfo source)
    {
      if (ReferenceEquals(source, null))
        throw (new BaseArgumentNullException("source")) ;
      if (ReferenceEquals(source, this))
        return ;
        
      this.m_PolyFactor = source.m_PolyFactor ;
    }
    
    #endregion

    #region private members
    
    double m_PolyFactor = 0;
    
    #endregion
  }
}
