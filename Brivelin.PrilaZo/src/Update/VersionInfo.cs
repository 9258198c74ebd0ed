#region Using directives

using System;
using Brivelin.PrilaZo;

#endregion

namespace Brivelin.PrilaZo.Update {
  /// <summary>
  /// Value type for a four-part version (major, minor, release, build). Equality, hashing and
  /// ToString all use exactly these four fields, so instances can serve as dictionary keys.
  /// </summary>
  public class VersionInfo: ICloneable, ICopyable<VersionInfo> {
    #region "Constructor"

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="versionString">Version string, e.g. "1.2.3.4"</param>
    public VersionInfo(string versionString) {
      // Parse throws on a null or empty string and fails on non-numeric parts, so this constructor
      // never yields a partly built instance from such input.
      this.Parse(versionString);
    }

    #endregion // Constructor

    #region "Copy constructor"

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="source">Instance this constructor should copy from.</param>
    public VersionInfo(VersionInfo source) {
      // Throws NullReferenceException when source is null, since CopyFieldsTo is called on it
      // directly.
      source.CopyFieldsTo(this);
    }

    #endregion // Copy constructor

    #region "ICloneable implementation"
    
    /// <summary>
    /// Creates a copy of this class instance.
    /// </summary>
    /// <returns>Copy of this instance.</returns>
    public object Clone() {
      return new VersionInfo(this);
    }
    
    #endregion // ICloneable implementation

    #region "ICopyable<VersionInfo> implementation"

    /// <summary>
    /// Copies values of this instance to another instance.
    /// </summary>
    /// <param name="destination">Destination instance.</param>
    public virtual void CopyValuesTo(VersionInfo destination) {
      if (destination == null) {
        throw new BaseArgumentNullException("destination");
      }

      // Copying onto itself is a no-op; returning early keeps it from calling back into
      // CopyValuesFrom.
      if (object.ReferenceEquals(destination, this)) {
        return;
      }

      destination.CopyValuesFrom(this);
    }

    /// <summary>
    /// Copies values of another instance to this instance.
    /// </summary>
    /// <param name="source">Source instance.</param>
    public virtual void CopyValuesFrom(VersionInfo source) {
      if (source == null) {
        throw new BaseArgumentNullException("source");
      }

      if (object.ReferenceEquals(source, this)) {
        return;
      }

      source.CopyFieldsTo(this);
    }

    #endregion // ICopyable<VersionInfo> implementation

    #region "Auto properties"

    /// <summary>
    /// VersionHigh.
    /// </summary>
    public int VersionHigh {
      get { return _versionHigh; }
    }

    /// <summary>
    /// VersionLow.
    /// </summary>
    public int VersionLow {
      get { return _versionLow; }
    }

    /// <summary>
    /// ReleaseID.
    /// </summary>
    public int ReleaseID {
      get { return _releaseId; }
    }

    /// <summary>
    /// BuildID.
    /// </summary>
    public int BuildID {
      get { return _buildId; }
    }

    #endregion // Auto properties

    #region "Methods"

    /// <summary>
    /// Parse version string.
    /// </summary>
    /// <param name="versionString">Version string, e.g. "1.2.3.4"</param>
    public void Parse(string versionString) {
      if (string.IsNullOrEmpty(versionString)) {
        throw new BaseInvalidOperationException("Invalid version string.");
      }

      string[] parts = versionString.Split(versionDelimiter);

      if (parts.Length >= 1) {
        // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException beyond
        // int range. Fields assigned before the failing part keep their new values, so a failed
        // Parse can leave the instance half updated.
        _versionHigh = Convert.ToInt32(parts[0]);
      }
      else {
        _versionHigh = 0;
      }

      if (parts.Length >= 2) {
        _versionLow = Convert.ToInt32(parts[1]);
      }
      else {
        _versionLow = 0;
      }

      if (parts.Length >= 3) {
        _releaseId = Convert.ToInt32(parts[2]);
      }
      else {
        _releaseId = 0;
      }

      if (parts.Length >= 4) {
        _buildId = Convert.ToInt32(parts[3]);
      }
      else {
        _buildId = 0;
      }
    }

    /// <summary>
    /// Returns this info as a <see cref="System.Version"/> instance.
    /// </summary>
    public Version GetVersion() {
      // System.Version throws ArgumentOutOfRangeException if any field is negative, which Parse
      // allows for input such as "-1".
      return new Version(_versionHigh, _versionLow, _releaseId, _buildId);
    }

    #endregion // Methods

    #region "Operators"

    /// <summary>
    /// Operator ==
    /// </summary>
    public static bool operator==(VersionInfo info1, VersionInfo info2) {
      // If both are null, or both are same instance, return true.
      if (object.ReferenceEquals(info1, info2)) {
        return true;
      }

      // If one is null, but not both, return false.
      if (((object)info1 == null) || ((object)info2 == null)) {
        return false;
      }

      // Return true if the fields match:
      return info1.Equals(info2);
    }

    /// <summary>
    /// Operator !=
    /// </summary>
    public static bool operator!=(VersionInfo info1, VersionInfo info2) {
      return !(info1 == info2);
    }

    #region "Object overrides"

    /// <summary>
    /// Compares two versions for equality.
    /// </summary>
    /// <param name="obj">The second version thsi version should be compared with.</param>
    public override bool Equals(object obj) {
      if (obj == null) {
        return false;
      }

      VersionInfo versionInfo = obj as VersionInfo;

      return (versionInfo != null) &&
        versionInfo._versionHigh == _versionHigh &&
        versionInfo._versionLow == _versionLow &&
        versionInfo._releaseId == _releaseId &&
        versionInfo._buildId == _buildId;
    }

    /// <summary>
    /// Gets the hash code for this object.
    /// </summary>
    public override int GetHashCode() {
      return _versionHigh.GetHashCode()
        ^ _versionLow.GetHashCode()
        ^ _releaseId.GetHashCode()
        ^ _buildId.GetHashCode();
    }

    /// <summary>
    /// Converts version info to string.
    /// </summary>
    public override string ToString() {
      return string.Format("{0}{1}{2}{1}{3}{1}{4}", _versionHigh, versionDelimiter, _versionLow, _releaseId, _buildId);
    }

    #endregion // Object overrides

    #endregion // Operators

    #region "Private methods"

    /// <summary>
    /// Copies the version fields of this instance to another instance.
    /// </summary>
    /// <param name="destination">Destination instance.</param>
    private void CopyFieldsTo(VersionInfo destination) {
      destination._versionHigh = _versionHigh;
      destination._versionLow = _versionLow;
      destination._releaseId = _releaseId;
      destination._buildId = _buildId;
    }

    #endregion // Private methods

    #region "Private fields

    /// <summary>Major version.</summary>
    private int _versionHigh;

    /// <summary>Minor version.</summary>
    private int _versionLow;

    /// <summary>Release ID</summary>
    private int _releaseId;

    /// <summary>Build ID</summary>
    private int _buildId;

    /// <summary>Internal version separator character</summary>
    private static readonly char versionDelimiter = '.';

    #endregion // Private fields
  }
}
