/*
 * Shows a drain's settings and moves them between the controls and the TerrainFormDrainProperties
 * held in Data. OnInitDialogPage gives the line and fill previews the drain's property objects.
 * UpdateDialogData copies values to or from the controls, depending on its flag, and guards
 * against being called again while it is running. Each direction ends by recomputing which
 * controls are enabled. The constructor routes control changes to the base class's visual or
 * non-visual change handlers.
 */
using System;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using static Brivelin.CyAEC.Model.BTerrain;

namespace Brivelin.Plugins.Terrain
{
	/// <summary>
	/// Settings page of a drain: depth, width, segments, how it combines with the terrain and the
	/// style of its outline; laid out as the bank's page.
	/// </summary>
	public partial class TerrainFormDrainPropertiesPage : CyUserDialogPage
	{
		#region Constructors.
		public TerrainFormDrainPropertiesPage()
		{
			// SetupControlEvents attaches handlers to the controls, so it runs after
			// InitializeComponent.
			InitializeComponent();

			SetupControlEvents();
		}
		#endregion

		#region Private methods.
		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			// If Data is not a drain's properties, the cast gives null and the previews keep
			// whatever they held.
			TerrainFormDrainProperties properties = Data as TerrainFormDrainProperties;
			if(properties != null)
			{
				prvLineProperties.LineProperties	= properties.LineProps;
				prvFillProperties.FillProperties	= properties.FillProps;
			}

			base.OnInitDialogPage( sender, e );
		}

		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// A call that arrives while a transfer is running returns Ok at once, without touching
			// the data or the controls.
			if(updatingDialogData)
				return UpdateDialogDataResult.Ok;
			updatingDialogData = true;

			TerrainFormDrainProperties properties = Data as TerrainFormDrainProperties;
			if(properties == null)
			{
				// The flag is cleared before this early return so that later calls are not
				// blocked.
				updatingDialogData = false;
				return UpdateDialogDataResult.Cancel;
			}

			UpdateDialogDataResult result;
			// false fills the controls from the data and reports DialogUpdated; true writes the
			// controls back and reports DataValidated.
			if(!updateDialogData)
			{
				numHeight.Value		= properties.Height;
				numWidth.Value		= properties.Width;
				numSegments.Value	= properties.Segments;

				// Any combine mode other than these three leaves the radio buttons as they were.
				switch(properties.CombineMode)
				{
				case TerrainOp.Add:
					radioAdd.Checked = true;
					break;
				case TerrainOp.Insert:
					radioInsert.Checked = true;
					break;
				case TerrainOp.Replace:
					radioReplace.Checked = true;
					break;
				}

				result = UpdateDialogDataResult.DialogUpdated;
			}
			else
			{
				properties.Height		= numHeight.Value;
				properties.Width		= numWidth.Value;
				// The cast drops any fraction, e.g. 4.7 becomes 4.
				properties.Segments		= (int) numSegments.Value;

				// If no radio button is checked, CombineMode keeps its previous value.
				if(radioAdd.Checked)
					properties.CombineMode = TerrainOp.Add;
				else if(radioInsert.Checked)
					properties.CombineMode = TerrainOp.Insert;
				else if(radioReplace.Checked)
					properties.CombineMode = TerrainOp.Replace;

				result = UpdateDialogDataResult.DataValidated;
			}

			// This runs in both directions, so the enabled states follow the combine mode just
			// shown or just stored.
			UpdateEnabledStates();

			updatingDialogData = false;
			return result;
		}

		void UpdateEnabledStates()
		{
			// Insert -- can't edit.
			prvLineProperties.Enabled	= !radioInsert.Checked;
			prvFillProperties.Enabled	= !radioInsert.Checked;

			TerrainFormDrainProperties properties = Data as TerrainFormDrainProperties;
			// With no drain properties, or with EditInDialog unset, Insert cannot be chosen.
			radioInsert.Enabled	= properties != null && properties.EditInDialog;
		}
		#endregion

		#region Event handling.
		/// <summary>
		/// Changes to the line or fill preview count as non-visual parameter changes.
		/// </summary>
		void OnPreviewChanged( object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e )
		{
			OnNonVisualParamChanged( sender, e );
		}
		#endregion

		#region Private methods
		/// <summary>
		/// The preview controls and combine-mode buttons report non-visual changes, while height,
		/// width and segments report visual ones.
		/// </summary>
		void SetupControlEvents()
		{
			prvFillProperties.PropertiesChanged	+= new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler( OnPreviewChanged );
			prvLineProperties.PropertiesChanged	+= new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler( OnPreviewChanged );

			radioInsert.CheckedChanged	+= new EventHandler( OnNonVisualParamChanged );
			radioAdd.CheckedChanged		+= new EventHandler( OnNonVisualParamChanged );
			radioReplace.CheckedChanged	+= new EventHandler( OnNonVisualParamChanged );
			numSegments.ValueChanged	+= new EventHandler( OnVisualParamChanged );
			numHeight.ValueChanged		+= new EventHandler( OnVisualParamChanged );
			numWidth.ValueChanged		+= new EventHandler( OnVisualParamChanged );
		}
		#endregion
	}
}
