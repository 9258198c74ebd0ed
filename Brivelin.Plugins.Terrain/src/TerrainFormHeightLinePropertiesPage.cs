/*
 * Provides a dialog page for a height line: a preview of the line appearance, a segment count, and
 * a height for one point at a time, picked from a list of formatted coordinates. geoIndex ties the
 * selected list entry to the same index in props.Points, which holds because the list is filled by
 * iterating Points in order. The updatingDialogData flag suppresses the reactions that
 * programmatic control changes would otherwise trigger. Selection changes are handled by
 * Index_Changed, while height and segment changes go through OnVisualParamChanged.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Controls;
using Infragistics.Win.Misc;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyMath;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Dialog page for editing the properties of a TerrainFormHeightLine element.
	/// </summary>
	public partial  class TerrainFormHeightLinePropertiesPage : CyUserDialogPage
	{
		/// <summary>
		/// Index into both props.Points and lstCoordinates.Items; it is set to 0 on init and
		/// updated on each selection change.
		/// </summary>
		private int geoIndex;

		#region Constructor [1]

		/// <summary>
		/// Initializes a new instance of the TerrainFormHeightLinePropertiesPage class.
		/// </summary>
		public TerrainFormHeightLinePropertiesPage()
		{
			// Listeners are attached after InitializeComponent, because they hook controls that it
			// creates.
			InitializeComponent();
			InitListeners();
		}
		#endregion

		#region Event handlers  [2]

		// Fills the controls from the TerrainFormHeightLineProperties data.
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			TerrainFormHeightLineProperties props = Data as TerrainFormHeightLineProperties;
			if (props != null)
			{
				prvLineProperties.LineProperties = props.LineProps;

                foreach (Vector3 v in props.Points)
                {
                    // Each point is shown with two decimals, e.g. (1.234, 5, 0.5) becomes "1.23
                    // 5.00 0.50".
                    string text = string.Format("{0:F2} {1:F2} {2:F2}", v.x, v.y, v.z);
                    lstCoordinates.Items.Add(text);
                }

                if (props.Points.Count > 0)
                {
                    // While the flag is set, Index_Changed ignores the selection change and
                    // UpdateDialogData returns Error, so selecting the first point only loads its
                    // height.
                    updatingDialogData = true;
                    numHeight.Value = props.Points[0].z;
                    lstCoordinates.SelectedIndex = geoIndex = 0;
                    updatingDialogData = false;
                }
			}

			base.OnInitDialogPage(sender, e);
		}

		/// Exchanges data between the TerrainFormHeightLineProperties class and dialog controls.
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// prevent recursive calls
			if (updatingDialogData) return UpdateDialogDataResult.Error;
			// The flag is cleared again on every return path below.
			updatingDialogData = true;

			TerrainFormHeightLineProperties props = Data as TerrainFormHeightLineProperties;
			if (props == null)
			{
				updatingDialogData = false;
				return UpdateDialogDataResult.Undefined;
			}

			UpdateDialogDataResult result;
            // false means data to controls; true means controls to data.
            if (!updateDialogData)
            {
                //Editing ui (update Controls)
                numSegments.Value = props.Segments;
                if (props.Points.Count > 0)
                {
                    // Assumes geoIndex is within Points; only emptiness is checked.
                    Vector3 v = props.Points[geoIndex];
                    numHeight.Value = v.z;
                }
                result = UpdateDialogDataResult.ToDialog;
            }
            else
            {
                //export ui (update data)
                props.Segments = (int)numSegments.Value;
                if (props.Points.Count > 0)
                {
                    Vector3 v = props.Points[geoIndex];
                    v.z = numHeight.Value;

                    // The list entry at geoIndex is rewritten in the same format so it shows the
                    // edited height.
                    string text = string.Format("{0:F2} {1:F2} {2:F2}", v.x, v.y, v.z);
                    lstCoordinates.Items[geoIndex] = text;
                }
                result = UpdateDialogDataResult.FromDialog;

            }

			GrayOut();
			updatingDialogData = false;

			return result;
		}

        // Handles the PropertiesChanged event of the prvLineProperties object.
        private void prvLineProperties_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            // Line appearance edits are reported as a non-visual change.
            OnNonVisualParamChanged(sender, e);
        }

		#endregion Event handlers

		#region Additional Methods  [3]

		private void GrayOut()
		{

        }

		/// <summary>
		/// Initializes all control event listeners.
		/// </summary>
		private void InitListeners()
		{
			// All visual controls.
            numHeight.ValueChanged += new EventHandler(OnVisualParamChanged);
			// Selection changes reload the height field instead of being treated as a visual edit.
			lstCoordinates.SelectedIndexChanged += new EventHandler(Index_Changed);
            numSegments.ValueChanged += new EventHandler(OnVisualParamChanged);
			
			// Sub dialogs.
            prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(prvLineProperties_PropertiesChanged);
        }

        /// <summary>
        /// Ignored while an update is in progress; otherwise loads the newly selected point's
        /// height into numHeight, or 0 when Data is not height line properties.
        /// </summary>
        private void Index_Changed(object sender, EventArgs e)
        {
            if (!updatingDialogData)
            {
                updatingDialogData = true;
                geoIndex = lstCoordinates.SelectedIndex;
                TerrainFormHeightLineProperties props = Data as TerrainFormHeightLineProperties;
                if (props != null)
                {
                    numHeight.Value = props.Points[geoIndex].z;
                }
                else
                {
                    numHeight.Value = 0d;
                }
                updatingDialogData = false;
                // Raised after the flag is cleared, so the follow-up update is not rejected as
                // recursive.
                OnNonVisualParamChanged(sender, e);
            }
        }
        #endregion
    }
}
