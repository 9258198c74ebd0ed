/*
 * Holds the grid options edited in the settings dialog: an on/off switch, a grid size and
 * radial-grid options. Values move between instances through CopyValues, which backs the copy
 * constructor, Clone and CopyValuesTo. AddDialogPages hands this instance to a GridSettingsPage
 * through SetDataReference. ReadDefaults and WriteDefaults load and store the values in a
 * configuration category under fixed key names. The radial division is held at or above a floor by
 * the setter, the getter, ReadDefaults and CopyValues.
 */
using System.Diagnostics;
using System.Threading;
using System.Configuration;

using Brivelin.PrilaZo;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyMath;
using CyUtil = Brivelin.PrilaZo;

using Debug = System.Diagnostics.Debug;
using Thread = System.Threading.Thread;

namespace Brivelin.CyCore.Settings
{
    public class GridSettings : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Data Fields
        private bool m_Enabled;
        private float m_GridSize;
        private bool m_RadialEnabled;
        /// <summary>
        /// Raw storage for the radial division. The property getter, the setter, ReadDefaults and
        /// CopyValues each pass it through Util.Max against m_MinRadialDivision, so a smaller
        /// value, such as 0 read from a configuration, comes back as the floor.
        /// </summary>
        private double m_RadialDivision;
        private bool m_RadialLengthDivision;
        private bool m_RadialProjectPoint;
        /// <summary>
        /// Lower bound for the radial division, computed once from 1.0 by Util.DegreesToRadians and
        /// shared by all instances.
        /// </summary>
        private static readonly double m_MinRadialDivision = Util.DegreesToRadians(1.0);
        #endregion

        #region Constructors
        public GridSettings()
        {
            // These start values match the fallbacks in ReadDefaults, so a key missing from the
            // configuration yields the same value as a fresh instance.
            m_Enabled = true;
            m_GridSize = 0.5f;
            m_RadialEnabled = false;
            m_RadialDivision = Util.DegreesToRadians(15.0);
            m_RadialLengthDivision = false;
            m_RadialProjectPoint = true;
        }

        public GridSettings(GridSettings source)
            : base(source)
        {
            // base(source) copies the base class state first; CopyValues then fills this
            // instance's fields from source, clamping the radial division.
            source.CopyValues(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the grid is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// The grid size.
        /// </summary>
        public float GridSize
        {
            get { return m_GridSize; }
            set { m_GridSize = value; }
        }

        public bool RadialGridEnabled
        {
            get { return m_RadialEnabled; }
            set { m_RadialEnabled = value; }
        }

        public double RadialDivision
        {
            get { return Util.Max(m_RadialDivision, m_MinRadialDivision); }
            // Clamped on the way in as well, so a request of 0 stores the floor rather than 0.
            set { m_RadialDivision = Util.Max(value, m_MinRadialDivision); }
        }

        public bool RadialProjectPoint
        {
            get { return m_RadialProjectPoint; }
            set { m_RadialProjectPoint = value; }
        }

        public bool RadialLengthDivision
        {
            get { return m_RadialLengthDivision; }
            set { m_RadialLengthDivision = value; }
        }
        #endregion

        #region Overrides
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new CyUtil.BaseArgumentNullException("destination");
            }

            // Copying onto itself is a no-op, and a destination of another CyDialogData type is
            // ignored below without an error.
            if (ReferenceEquals(destination, this))
            {
                return;
            }

            GridSettings grdDest = (destination as GridSettings);
            if (grdDest == null)
            {
                return;
            }

            this.CopyValues(grdDest);
        }

        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            GridSettingsPage page = new GridSettingsPage();
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgGridSettingsPage");
            page.TreeImage = null;

            // The page goes under the given parent node when there is one; otherwise it becomes a
            // top-level node of the page container.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cfgCat = eventArgs.ConfigCategory;
            if (cfgCat == null)
            {
                return false;
            }

            // Key names differ from the property names (RadialGridDivision, UseLengthDivision,
            // UsePointProjection). WriteDefaults uses the same strings, and changing either side
            // stops stored values from being found.
            this.m_Enabled = cfgCat.GetValue<bool>("Enabled", true);
            this.m_GridSize = cfgCat.GetValue<float>("GridSize", 0.5f);
            this.m_RadialEnabled = cfgCat.GetValue<bool>("RadialGridEnabled", false);
            this.m_RadialDivision = cfgCat.GetValue<double>("RadialGridDivision", Util.DegreesToRadians(15.0));
            this.m_RadialLengthDivision = cfgCat.GetValue<bool>("UseLengthDivision", false);
            this.m_RadialProjectPoint = cfgCat.GetValue<bool>("UsePointProjection", true);
            // Clamped after reading, since a stored value may lie below the floor.
            this.m_RadialDivision = Util.Max(this.m_RadialDivision, m_MinRadialDivision);

            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cfgCat = eventArgs.ConfigCategory;
            if (cfgCat == null)
            {
                return false;
            }

            cfgCat.SetValue("Enabled", m_Enabled);
            cfgCat.SetValue("GridSize", m_GridSize);
            cfgCat.SetValue("RadialGridEnabled", m_RadialEnabled);
            cfgCat.SetValue("RadialGridDivision", m_RadialDivision);
            cfgCat.SetValue("UseLengthDivision", m_RadialLengthDivision);
            cfgCat.SetValue("UsePointProjection", m_RadialProjectPoint);

            // The result reports whether the configuration could persist the changes, not only
            // whether the values were set.
            return cfgCat.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            return new GridSettings(this);
        }
        #endregion

        #region Helper Methods
        private void CopyValues(GridSettings other)
        {
            other.m_Enabled = this.m_Enabled;
            other.m_GridSize = this.m_GridSize;
            other.m_RadialEnabled = this.m_RadialEnabled;
            other.m_RadialDivision = Util.Max(this.m_RadialDivision, m_MinRadialDivision);
            other.m_RadialLengthDivision = this.m_RadialLengthDivision;
            other.m_RadialProjectPoint = this.m_RadialProjectPoint;
        }
        #endregion
    }
}
