/*
 * Property page that edits the name, length and distance of the Parameter inside a
 * ParameterProperties. When pre-initialized it only reads its size and title from resources and
 * builds controls later in PostInitialize. OnInitDialogPage shows whether the parameter is a
 * raster or a frame. UpdateDialogData moves values between controls and the parameter in the
 * direction requested, with a flag blocking nested updates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Text;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	/// <summary>
	/// Property page for a parameter.
	/// </summary>
	public partial class ParameterPropertiesPage : CyUserDialogPage
	{
		//Controls (PreInitialized)
		TextBox txtEditWindowName;
		Label lblFrameName;
		Label lblType;
		Label lblTypeValue;
		Label lblUnitSpacing;
		NumericEditor numOffset;
		NumericEditor numUnitLength;
		Label lblDistance;
		System.ComponentModel.IContainer components;

		//----------------------------------------
		public ParameterPropertiesPage() : this(false){}

		//----------------------------------------
		public ParameterPropertiesPage(bool preInitialize)
		{
			// In pre-initialized mode no controls exist yet, so PostInitialize must run before the
			// page is used.
			if(preInitialize)
			{
				preInitialized = true;

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ParameterPropertiesPage));
				preInitSize = (Size)(resources.GetObject("$this.Size"));
				preInitText = resources.GetString("$this.Text");
			}
			else
				InitializeControls();
		}

		#region Component Designer generated code
		/// <summary>
		/// The numeric editors accept -10 to 10 in length units. Field names differ from the keys
		/// they load: numOffset edits the distance, numUnitLength the length, and lblUnitSpacing
		/// labels the length.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterPropertiesPage));
			this.txtEditWindowName = new System.Windows.Forms.TextBox();
			this.lblFrameName = new System.Windows.Forms.Label();
			this.lblTypeValue = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.lblUnitSpacing = new System.Windows.Forms.Label();
			this.numOffset = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numUnitLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDistance = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUnitLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// txtEditWindowName
			// 
			resources.ApplyResources(this.txtEditWindowName, "txtParameterName");
			this.txtEditWindowName.Name = "txtParameterName";
			// 
			// lblFrameName
			// 
			resources.ApplyResources(this.lblFrameName, "lblParameterName");
			this.lblFrameName.Name = "lblParameterName";
			// 
			// lblTypeValue
			// 
			resources.ApplyResources(this.lblTypeValue, "lblParameterTypeValue");
			this.lblTypeValue.Name = "lblParameterTypeValue";
			// 
			// lblType
			// 
			resources.ApplyResources(this.lblType, "lblParameterType");
			this.lblType.Name = "lblParameterType";
			// 
			// lblUnitSpacing
			// 
			resources.ApplyResources(this.lblUnitSpacing, "lblParameterLength");
			this.lblUnitSpacing.Name = "lblParameterLength";
			// 
			// numOffset
			// 
			this.numOffset.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numOffset, "numParameterDistance");
			this.numOffset.MaxValue = 10.0D;
			this.numOffset.MinValue = -10.0D;
			this.numOffset.Name = "numParameterDistance";
			this.numOffset.Value = 1.0D;
			this.numOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthUnit;
			// 
			// numUnitLength
			// 
			this.numUnitLength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numUnitLength, "numParameterLength");
			this.numUnitLength.MaxValue = 10.0D;
			this.numUnitLength.MinValue = -10.0D;
			this.numUnitLength.Name = "numParameterLength";
			this.numUnitLength.Value = 1.0D;
			this.numUnitLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.LengthUnit;
			// 
			// lblDistance
			// 
			resources.ApplyResources(this.lblDistance, "lblParameterDistance");
			this.lblDistance.Name = "lblParameterDistance";
			// 
			// ParameterPropertiesPage
			// 
			this.Controls.Add(this.txtEditWindowName);
			this.Controls.Add(this.lblFrameName);
			this.Controls.Add(this.lblTypeValue);
			this.Controls.Add(this.lblType);
			this.Controls.Add(this.lblUnitSpacing);
			this.Controls.Add(this.numOffset);
			this.Controls.Add(this.numUnitLength);
			this.Controls.Add(this.lblDistance);
			this.Name = "ParameterPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUnitLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		//----------------------------------------
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}

		//----------------------------------------
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeControls();
		}

		//----------------------------------------
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			base.OnInitDialogPage(sender, e);

			ParameterProperties props = (Data as ParameterProperties);

			if(props!=null)
			{
				// Subtype 0 shows the raster label and any other subtype the frame label, matching
				// ParameterObject.IsRasterParameter.
				lblTypeValue.Text = ((props.BaseObjectSubType == 0) ? 
					ResourceHelper.GetString("strParameterRaster") : ResourceHelper.GetString("strParameterFrame"));
			}
		}

		//----------------------------------------
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A nested call while an update is running returns OK without touching controls or
			// data.
			if(updatingDialogData)	return UpdateDialogDataResult.OK;

			ParameterProperties parameterProps = Data as ParameterProperties;

			// Data of any other type, or none, is reported as OKInvalid with nothing changed.
			if(parameterProps==null)
				return UpdateDialogDataResult.OKInvalid;

			updatingDialogData = true;

			try
			{
				// True writes control values into the parameter and reports Applied. False loads
				// the parameter into the controls and reports Updated. numUnitLength maps to
				// Length and numOffset to Distance.
				if(updateDialogData)
				{
					parameterProps.Parameter.Name		= this.txtEditWindowName.Text;
					parameterProps.Parameter.Length		= numUnitLength.Value;
					parameterProps.Parameter.Distance	= numOffset.Value;

					return UpdateDialogDataResult.Applied;
				}
				else
				{
					this.txtEditWindowName.Text	= parameterProps.Parameter.Name;
					numUnitLength.Value			= parameterProps.Parameter.Length;
					numOffset.Value				= parameterProps.Parameter.Distance;

					return UpdateDialogDataResult.Updated;
				}
			}
			finally
			{
				// Runs in finally so the guard is cleared even if a property setter throws.
				updatingDialogData = false;
			}
		}
	}
}
