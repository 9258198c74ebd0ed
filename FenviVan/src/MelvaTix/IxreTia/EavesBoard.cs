/*
 * Holds the five editable values of an eaves board: width, height, top measure, roof distance and
 * a create flag. Binary serialization moves them through GetObjectData and the protected
 * constructor. Dialog defaults move them through a configuration sub-category in ReadDefaults and
 * WriteDefaults. CopyValues, the copy constructor and Clone copy them between boards. The parent
 * crease and tag travel only with copies, never with serialization or defaults.
 * GetCrossSectionPoly builds a four-point profile from values the caller passes in rather than
 * from the stored fields.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;


namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
    /// Dachüberstand
	/// </summary>
    [Serializable]
    public class EavesBoard : System.ICloneable, ISerializable, Brivelin.CyGUI.Base.ICyDialogDefaultsProvider
    {
        #region private fields

        /// <summary>
        /// Name of the sub-category under the dialog's owner category. ReadDefaults looks it up,
        /// and WriteDefaults creates it when it is absent.
        /// </summary>
        private const string cEavesBoardPrpertiesCategoryName = "EavesBoardProperties";
        /// <summary>
        /// Option keys inside that sub-category. They differ from the serialization keys in
        /// GetObjectData ("mWidth" versus "Width"), so renaming one set leaves the other store
        /// untouched.
        /// </summary>
        private const string cmWidthPropertyName = "mWidth";
        private const string cmHeightPropertyName = "mHeight";
        private const string cmTopMeasurePropertyName = "mTopMeasure";
        private const string cmRoofDistancePropertyName = "mRoofDistance";
        private const string cmWithCreateEavesBoardPropertyName = "mWithCreateEavesBoard";

        /// <summary>
        /// Board dimensions. The default constructor sets 0.08, 0.2, 0.03 and 0, and ReadDefaults
        /// falls back to the same values for each missing option.
        /// </summary>
        private double m_Width;

        private double m_Height;

        private double m_TopMeasure;

        private double m_RoofDistance;

        private bool m_WithCreateEavesBoard;

        /// <summary>
        /// Owning crease. CopyValues shares it by reference, and it is neither serialized nor
        /// written to defaults, so it stays null after deserialization or default construction
        /// until it is assigned.
        /// </summary>
        private Crease m_parentCrease;

        /// <summary>
        /// Caller data with the same rules as m_parentCrease: shared by CopyValues, skipped by
        /// serialization and defaults.
        /// </summary>
        private object m_Tag;

        #endregion private fields

        public EavesBoard()
        {
            m_Width = 0.08;
            m_Height = 0.2;
            m_TopMeasure = 0.03;
            m_RoofDistance = 0;
            m_WithCreateEavesBoard = false;
        }

        public EavesBoard(EavesBoard source) 
        {
            // Copies all fields through CopyValues, so the new board points at the same
            // ParentCrease and Tag objects as the source. A null source throws a
            // NullReferenceException on the first field read.
            CopyValues(source);
        }

        #region ISerializable members

        /// <summary>
        /// Special deserialization constructor.
        /// </summary>
        /// <remarks>
        /// This constructor is called when deserializing this instance.
        /// </remarks>
        /// <param name="info">SerializationInfo instance specific to the serializer being used.</param>
        /// <param name="context">Provides contextual information about the source or destination of the serialized data stream.</param>
        protected EavesBoard(SerializationInfo info, StreamingContext context)
		{
            // Keys must match those written by GetObjectData. A missing key makes GetValue throw a
            // SerializationException.
            m_Width = (double)info.GetValue("Width", typeof(double));
            m_Height = (double)info.GetValue("Height", typeof(double));
            m_TopMeasure = (double)info.GetValue("TopMeasure", typeof(double));
            m_RoofDistance = (double)info.GetValue("RoofDistance", typeof(double));
            m_WithCreateEavesBoard = (bool)info.GetValue("WithCreateEavesBoard", typeof(bool));
		}

		#endregion ISerializable members

		#region ICloneable members

        public object Clone()
        {
            // The clone is shallow for ParentCrease and Tag: both refer to the same objects as
            // this board.
            return new EavesBoard(this);
        }

		#endregion ICloneable members

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Returns false only when the event carries no owner category. If the owner exists but
            // has no EavesBoardProperties sub-category, nothing changes and the result is still
            // true. Otherwise each option is read on its own, and a missing or null option resets
            // just that field to its constructor default. For example, a category holding only
            // mWidth = 0.1 yields width 0.1, height 0.2, top measure 0.03, distance 0 and flag
            // false.
            CyConfigCategory ownerCategory = eventArgs.ConfigCategory;
            bool returnValue = true;

            if (ownerCategory != null)
            {
                CyConfigCategory defaultsCategory = ownerCategory.FindCategory(cEavesBoardPrpertiesCategoryName);
                if (defaultsCategory != null)
                {
                    CyConfigOption configOption = defaultsCategory.Options[cmWidthPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_Width = (double)configOption.Value;
                    }
                    else
                    {
                        m_Width = 0.08;
                    }
                    configOption = defaultsCategory.Options[cmHeightPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_Height = (double)configOption.Value;
                    }
                    else
                    {
                        m_Height = 0.2;
                    }
                    configOption = defaultsCategory.Options[cmTopMeasurePropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_TopMeasure = (double)configOption.Value;
                    }
                    else
                    {
                        m_TopMeasure = 0.03;
                    }
                    configOption = defaultsCategory.Options[cmRoofDistancePropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_RoofDistance = (double)configOption.Value;
                    }
                    else
                    {
                        m_RoofDistance = 0;
                    }
                    configOption = defaultsCategory.Options[cmWithCreateEavesBoardPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_WithCreateEavesBoard = (bool)configOption.Value;
                    }
                    else
                    {
                        m_WithCreateEavesBoard = false;
                    }
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool returnValue = true;

            CyConfigCategory ownerCategory = eventArgs.ConfigCategory;
            if (ownerCategory != null)
            {
                // The sub-category is created on the first write, so a later ReadDefaults on the
                // same owner finds it.
                CyConfigCategory defaultsCategory = ownerCategory.FindCategory(cEavesBoardPrpertiesCategoryName);
                if (defaultsCategory == null)
                {
                    defaultsCategory = new CyConfigCategory(cEavesBoardPrpertiesCategoryName);
                    ownerCategory.Categories.Add(defaultsCategory);
                }
                // Each option is fetched with the two-argument indexer and written only if one
                // comes back. A null result skips that value, and the method still returns true.
                CyConfigOption configOption = defaultsCategory.Options[cmWidthPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_Width;
                }
                configOption = defaultsCategory.Options[cmHeightPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_Height;
                }
                configOption = defaultsCategory.Options[cmTopMeasurePropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_TopMeasure;
                }
                configOption = defaultsCategory.Options[cmRoofDistancePropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_RoofDistance;
                }
                configOption = defaultsCategory.Options[cmWithCreateEavesBoardPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_WithCreateEavesBoard;
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        #endregion ICyDialogDefaultsProvider Members

        #region Persistence

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">SerializationInfo instance specific to the serializer being used.</param>
        /// <param name="context">Provides contextual information about the source or destination of the serialized data stream.</param>
        /// <remarks>
        /// This member is called when serializing this instance.
        /// </remarks>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the five dimension values are written; ParentCrease and Tag are left out.
            info.AddValue("Width", m_Width);
            info.AddValue("Height", m_Height);
            info.AddValue("TopMeasure", m_TopMeasure);
            info.AddValue("RoofDistance", m_RoofDistance);
            info.AddValue("WithCreateEavesBoard", m_WithCreateEavesBoard);
        }

        #endregion Persistence

        public void CopyValues(EavesBoard source)
        {
            // The doubles and the flag are copied by value. ParentCrease and Tag are copied as
            // references, so both boards share those objects.
            this.m_Width = source.m_Width;
            this.m_Height = source.m_Height;
            this.m_TopMeasure = source.m_TopMeasure;
            this.m_RoofDistance = source.m_RoofDistance;
            this.m_WithCreateEavesBoard = source.m_WithCreateEavesBoard;
            this.m_parentCrease = source.m_parentCrease;
            this.m_Tag = source.m_Tag;
        }

        // Das ist der Hauptquerschnitt
        public Poly2 GetCrossSectionPoly(double xPos, double yPos, double dWidth, double dHeight, double topWidth)
        {
            // Points run bottom-left, bottom-right, top-right, top-left. The bottom edge spans
            // dWidth to the left of xPos, while the top edge spans only topWidth, so the right
            // side slants. For example, x=0, y=0, dWidth 0.08, dHeight 0.2 and topWidth 0.03 give
            // (-0.08,0), (0,0), (-0.05,0.2), (-0.08,0.2).
            Poly2 poly = new Poly2();
            poly.Points.Add(new Vector2(xPos - dWidth, yPos));
            poly.Points.Add(new Vector2(xPos, yPos));
            poly.Points.Add(new Vector2(xPos - dWidth + topWidth, yPos + dHeight));
            poly.Points.Add(new Vector2(xPos - dWidth, yPos + dHeight));

            return poly;
        }

        #region Properties

        /// <summary>
        /// The setters below store values as given, with no range or sign checks.
        /// </summary>
        public bool WithCreateEavesBoard
        {
            get { return m_WithCreateEavesBoard; }
            set { m_WithCreateEavesBoard = value; }
        }

        // Dieses Verbindungseigenschaft ist die Distanz zwischen die Dachkonstruktion und Dachüberstand
        public double RoofDistance
        {
            get { return m_RoofDistance; }
            set { m_RoofDistance = value; }
        }

        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public double Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public double TopMeasure
        {
            get { return m_TopMeasure; }
            set { m_TopMeasure = value; }
        }

        public Crease ParentCrease
        {
            // Stays null after deserialization or default construction until it is assigned.
            get { return m_parentCrease; }
            set { m_parentCrease = value; }
        }

        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        #endregion Properties
    }
}
