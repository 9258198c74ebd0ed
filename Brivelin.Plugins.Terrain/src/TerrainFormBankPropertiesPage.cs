/*
 * Property page that edits the TerrainFormBankProperties object held in Data. On init it binds the
 * previews to that object's line and fill properties. UpdateDialogData copies height, segments,
 * slope and combine mode between the object and the editors, in the direction its flag selects.
 * Control changes are passed to the base page as visual or non-visual parameter changes, and
 * enabled states are refreshed after each transfer.
 */
using System;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using static Brivelin.CyAEC.Model.BTerrain;

namespace Brivelin.Plugins.Terrain
{
	public partial class TerrainFormBankPropertiesPage : CyUserDialogPage
	{
		#region Constructors.
		public TerrainFormBankPropertiesPage()
		{
			InitializeComponent();

			// Handlers are attached only after InitializeComponent, so the designer's initial
			// values raise none of them.
			SetupControlEvents();
		}
		#endregion

		#region Private methods.
		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			TerrainFormBankProperties properties = Data as TerrainFormBankProperties;
			if(properties != null)
			{
				prvLineProperties.LineProperties	= properties.LineProps;
				prvFillProperties.FillProperties	= properties.FillProps;
			}

			base.OnInitDialogPage( sender, e );
		}

		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Setting editor values below raises their change handlers; this guard makes any
			// nested call return Ok at once instead of transferring again.
			if(updatingDialogData)
				return UpdateDialogDataResult.Ok;
			updatingDialogData = true;

			TerrainFormBankProperties properties = Data as TerrainFormBankProperties;
			if(properties == null)
			{
				// The flag is cleared before the early return so later calls are not blocked.
				updatingDialogData = false;
				return UpdateDialogDataResult.Cancel;
			}
			
			UpdateDialogDataResult result;
			if(!updateDialogData)
			{
				numHeight.Value		= properties.Height;
				numSegments.Value	= properties.Segments;
				// The editor shows the complement of Slope. For example, a Slope of 0.5 is shown
				// as π/2 − 0.5 ≈ 1.0708, and the write-back below turns it into 0.5 again.
				numSlope.Value		= (Math.PI / 2.0) - properties.Slope;

				// A CombineMode outside these three leaves the radio selection unchanged.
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

				result = UpdateDialogDataResult.SomethingChanged;
			}
			else
			{
				properties.Height		= numHeight.Value;
				// The cast truncates toward zero, so 5.9 would become 5.
				properties.Segments		= (int) numSegments.Value;
				properties.Slope		= (Math.PI / 2.0) - numSlope.Value;

				// Combine
				if(radioAdd.Checked)
					properties.CombineMode = TerrainOp.Add;

				else if(radioInsert.Checked)
					properties.CombineMode = TerrainOp.Insert;

				else if(radioReplace.Checked)
					properties.CombineMode = TerrainOp.Replace;

				// Writing to the object reports NoRedraw, while loading the editors reports
				// SomethingChanged.
				result = UpdateDialogDataResult.NoRedraw;
			}

			// This runs in both directions so the previews and the Insert button match the current
			// selection.
			UpdateEnabledStates();

			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// The previews are locked while Insert is checked, and Insert is enabled only when Data
		/// has EditInDialog set.
		/// </summary>
		void UpdateEnabledStates()
		{
			// Insert -- can't edit.
			prvLineProperties.Enabled	= !radioInsert.Checked;
			prvFillProperties.Enabled	= !radioInsert.Checked;

			TerrainFormBankProperties properties = Data as TerrainFormBankProperties;
			if(properties != null)
				radioInsert.Enabled	= properties.EditInDialog;
			else
				radioInsert.Enabled	= false;
		}
		#endregion

		#region Event handling.
		void OnFillChanged( object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e ) 
		{
			// Pass the event up so that the dialog is enabled appropriately.
			OnNonVisualParamChanged( sender, e );
		}

		void OnLineChanged( object sender, Brivelin.CyGUI.Drawing.PropertiesPreviewEventArgs e ) 
		{
			// Pass the event up so that the dialog is enabled appropriately.
			OnNonVisualParamChanged( sender, e );
		}
		#endregion

		#region Private methods
		void SetupControlEvents()
		{
			prvFillProperties.PropertiesChanged	+= new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler( OnFillChanged );
			prvLineProperties.PropertiesChanged	+= new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler( OnLineChanged );

			numSlope.ValueChanged		+= new EventHandler( OnVisualParamChanged );
			// Switching radio buttons raises CheckedChanged on both the unchecked and the checked
			// button, so this handler runs twice per switch.
			radioInsert.CheckedChanged	+= new EventHandler( OnNonVisualParamChanged );
			radioAdd.CheckedChanged		+= new EventHandler( OnNonVisualParamChanged );
			radioReplace.CheckedChanged	+= new EventHandler( OnNonVisualParamChanged );
			numSegments.ValueChanged	+= new EventHandler( OnVisualParamChanged );
			numHeight.ValueChanged		+= new EventHandler( OnVisualParamChanged );
		}
		#endregion
	}
}
