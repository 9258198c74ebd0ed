/*
 * A property page that edits a roof style's default verge details: purlin visibility, the rafter
 * distances to the verge line and to the wall, and the purlin head type. UpdateDialogData(false)
 * fills the controls from the DefaultVergeProps of Data, and UpdateDialogData(true) writes the
 * control values back. The updatingDialogData flag is shared by that method and the page-changed
 * handler so that control changes made while loading are not handled as user edits. With
 * pre-initialization the constructor reads only the size and caption, and the controls are created
 * when PostInitialize runs. When the verge line distance changes, the page-changed handler asks
 * the host, which can have the edit rolled back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using FenviVan.MelvaTix;


namespace Brivelin.PlugIns.RoofConstruction
{
	public partial class VergeDetailsPropertiesPage : CyUserDialogPage, ISupportPreInitialize
	{
		#region event handling, dialog management
		/// <summary>
		/// Builds the controls right away.
		/// </summary>
		public VergeDetailsPropertiesPage() : 
			this(false)
		{
		}
		/// <summary>
		/// With preInitialize true the control fields stay null until PostInitialize runs, so
		/// UpdateDialogData must not be called before then.
		/// </summary>
		public VergeDetailsPropertiesPage(bool preInitialize)
		{
			// Pre-initialization reads only size and caption from resources and defers building
			// controls to PostInitialize.
			if ( preInitialize )
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VergeDetailsPropertiesPage));
				preInitSize = (Size)(resources.GetObject("$this.Size"));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializePage();
			}
		}
		/// <summary>
		/// The designer container is disposed only on an explicit Dispose call, not from a
		/// finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Runs for each control change on the page; it returns early only on a host veto, and
		/// otherwise passes the change on to the base handling.
		/// </summary>
		private void PurlinPropertiesPage_DialogPageChanged(object sender, EventArgs e)
		{
			if ( !updatingDialogData )
			{
				RoofStyleBaseProperties properties = Data as RoofStyleBaseProperties;
				if ( properties != null )
				{
					VergeDetailsProperties def = properties.DefaultVergeProps;
					if ( def != null )
					{
						// Only a change of the verge line distance larger than 1e-4 asks the host;
						// a "CANCEL" string in returnedData reloads the controls from the stored
						// values and skips the base page-changed handling.
						if ( Math.Abs ( numDistanceRafterVergeLine.Value - def.DistanceRafterVergeLine ) > 1e-4 )
						{
							// The host reports its answer through returnedData, which is read as
							// soon as the event call returns, so it has to be set during that
							// call.
							AECEventArgs eventArgs = new AECEventArgs( Data, eAECEventArgsDescription.VergeDetailsChanged );
							AECEvents.FireOnInsertBaseObject ( "VergeDetailsPropertiesPage.RafterDistanceChanged", eventArgs );
							if ( eventArgs.returnedData is string && (string)eventArgs.returnedData == "CANCEL" )
							{
								// Reloading sets updatingDialogData, so the control changes it
								// causes do not re-enter this check.
								UpdateDialogData ( false );
								return;
							}
						}
					}
				}
			}

			base.OnDialogPageChanged( sender, e );
		}
		#endregion
		#region page management
		/// <summary>
		/// Returns noChange on re-entry, nullData when there are no default verge properties, stock
		/// after loading and updated after saving.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData ) 
		{
			// Guards against re-entry, since setting control values here raises page-changed
			// events that call back into this method.
			if ( updatingDialogData ) return UpdateDialogDataResult.noChange;
			updatingDialogData = true;

			RoofStyleBaseProperties properties = Data as RoofStyleBaseProperties;
			// Assumes Data is a RoofStyleBaseProperties; any other type makes properties null and
			// this line throws.
			VergeDetailsProperties def = properties.DefaultVergeProps;
			if ( def == null )
			{
				// The flag is cleared before the early return; if it stayed set, every later call
				// would return noChange.
				updatingDialogData = false;
				return UpdateDialogDataResult.nullData;
			}

			UpdateDialogDataResult result;
			if ( !updateDialogData )
			{
				// A stored VisibleLength below -0.01 means "always visible"; saving writes -1.0
				// for that choice, so the overhang value shown then is the sentinel, not a length.
				optAllwaysVisible.Checked = def.VisibleLength < -0.01;
				optVisibleOverhang.Checked = !optAllwaysVisible.Checked;
				// For example, a stored value of -1.0 checks optAllwaysVisible and puts -1.0 in
				// the overhang editor, which is then disabled below.
				numGutterOverhang.Value = def.VisibleLength;
				numDistanceRafterVergeLine.Value = def.DistanceRafterVergeLine;
				numDistanceRafterWall.Value = def.DistanceRafterWall;
				switch ( def.HeadType )
				{
					case PurlinHeadType.defaultHead:
					// Unknown head types fall back to the default option.
					default:
						optDefault.Checked = true;
						break;
					case PurlinHeadType.oneCut:
						optOneCut.Checked = true;
						break;
					case PurlinHeadType.circle:
						optCircle.Checked = true;
						break;
				}
				result = UpdateDialogDataResult.stock;
			}
			else
			{
				// Writes -1.0 as the "always visible" sentinel that the load branch detects with
				// the -0.01 threshold.
				def.VisibleLength = optAllwaysVisible.Checked ? -1.0 : numGutterOverhang.Value;
				// Distances are copied without any range check here; the editors themselves are
				// limited to the range -1000 to 1000.
				def.DistanceRafterVergeLine = numDistanceRafterVergeLine.Value;
				def.DistanceRafterWall = numDistanceRafterWall.Value;
				// The checks run in sequence, so if several options were checked the last one
				// wins; with none checked HeadType keeps its old value.
				if ( optDefault.Checked )
				{
					def.HeadType = PurlinHeadType.defaultHead;
				}
				if ( optOneCut.Checked )
				{
					def.HeadType = PurlinHeadType.oneCut;
				}
				if ( optCircle.Checked )
				{
					def.HeadType = PurlinHeadType.circle;
				}

				result = UpdateDialogDataResult.updated;
			}
			// The overhang length is editable only when the overhang option is chosen, after both
			// loading and saving.
			numGutterOverhang.Enabled = optVisibleOverhang.Checked;

			// Cleared only on the normal exit; an exception earlier in this method would leave it
			// set.
			updatingDialogData = false;
			return result;
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// The page has three group boxes: visibility (with the overhang editor), rafter distances,
		/// and head types with clickable pictures.
		/// </summary>
		private Infragistics.Win.Misc.UltraGroupBox grpVisiblePurlins;
		private Infragistics.Win.Misc.UltraGroupBox grpRafterDistance;
		private System.Windows.Forms.RadioButton optAllwaysVisible;
		private System.Windows.Forms.RadioButton optVisibleOverhang;
		private System.Windows.Forms.Label lblDistanceRafterVergeLine;
		private System.Windows.Forms.Label lblDistanceRafterWall;
		private Brivelin.CyGUI.Controls.NumericEditor numGutterOverhang;
		private Brivelin.CyGUI.Controls.NumericEditor numDistanceRafterWall;
		private Brivelin.CyGUI.Controls.NumericEditor numDistanceRafterVergeLine;
		private Infragistics.Win.Misc.UltraGroupBox grpHeadTypes;
		private System.Windows.Forms.RadioButton optCircle;
		private System.Windows.Forms.RadioButton optOneCut;
		private System.Windows.Forms.RadioButton optDefault;
		private System.Windows.Forms.PictureBox picCircle1;
		private System.Windows.Forms.PictureBox picOneCut;
		private System.Windows.Forms.PictureBox picDefault;
		private System.Windows.Forms.PictureBox picCircle;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (VergeDetailsPropertiesPage));
			this.grpVisiblePurlins = new Infragistics.Win.Misc.UltraGroupBox();
			this.numGutterOverhang = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optVisibleOverhang = new System.Windows.Forms.RadioButton();
			this.optAllwaysVisible = new System.Windows.Forms.RadioButton();
			this.grpRafterDistance = new Infragistics.Win.Misc.UltraGroupBox();
			this.numDistanceRafterVergeLine = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblDistanceRafterVergeLine = new System.Windows.Forms.Label();
			this.lblDistanceRafterWall = new System.Windows.Forms.Label();
			this.numDistanceRafterWall = new Brivelin.CyGUI.Controls.NumericEditor();
			this.grpHeadTypes = new Infragistics.Win.Misc.UltraGroupBox();
			this.picCircle1 = new System.Windows.Forms.PictureBox();
			this.picOneCut = new System.Windows.Forms.PictureBox();
			this.picDefault = new System.Windows.Forms.PictureBox();
			this.optCircle = new System.Windows.Forms.RadioButton();
			this.optOneCut = new System.Windows.Forms.RadioButton();
			this.optDefault = new System.Windows.Forms.RadioButton();
			this.picCircle = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.grpVisiblePurlins)).BeginInit();
			this.grpVisiblePurlins.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numGutterOverhang)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpRafterDistance)).BeginInit();
			this.grpRafterDistance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceRafterVergeLine)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceRafterWall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpHeadTypes)).BeginInit();
			this.grpHeadTypes.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picCircle1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picOneCut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picDefault)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCircle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpVisiblePurlins
			// 
			this.grpVisiblePurlins.Controls.Add(this.numGutterOverhang);
			this.grpVisiblePurlins.Controls.Add(this.optVisibleOverhang);
			this.grpVisiblePurlins.Controls.Add(this.optAllwaysVisible);
			resources.ApplyResources(this.grpVisiblePurlins, "grpVisiblePurlins");
			this.grpVisiblePurlins.Name = "grpVisiblePurlins";
			// 
			// numGutterOverhang
			// 
			this.numGutterOverhang.BackColor = Color.Transparent;
			this.numGutterOverhang.DecimalPlaces = -4;
			resources.ApplyResources(this.numGutterOverhang, "numGutterOverhang");
			this.numGutterOverhang.MaxValue = 1000;
			this.numGutterOverhang.MinValue = -1000;
			this.numGutterOverhang.Name = "numGutterOverhang";
			this.numGutterOverhang.Value = 0.1;
			this.numGutterOverhang.ValueType = NumericValueType.Length;
			// 
			// optVisibleOverhang
			// 
			resources.ApplyResources(this.optVisibleOverhang, "optVisibleOverhang");
			this.optVisibleOverhang.Name = "optVisibleOverhang";
			// 
			// optAllwaysVisible
			// 
			resources.ApplyResources(this.optAllwaysVisible, "optAllwaysVisible");
			this.optAllwaysVisible.Name = "optAllwaysVisible";
			// 
			// grpRafterDistance
			// 
			this.grpRafterDistance.Controls.Add(this.numDistanceRafterVergeLine);
			this.grpRafterDistance.Controls.Add(this.lblDistanceRafterVergeLine);
			this.grpRafterDistance.Controls.Add(this.lblDistanceRafterWall);
			this.grpRafterDistance.Controls.Add(this.numDistanceRafterWall);
			resources.ApplyResources(this.grpRafterDistance, "grpRafterDistance");
			this.grpRafterDistance.Name = "grpRafterDistance";
			// 
			// numDistanceRafterVergeLine
			// 
			this.numDistanceRafterVergeLine.BackColor = Color.Transparent;
			this.numDistanceRafterVergeLine.DecimalPlaces = -4;
			resources.ApplyResources(this.numDistanceRafterVergeLine, "numDistanceRafterVergeLine");
			this.numDistanceRafterVergeLine.MaxValue = 1000;
			this.numDistanceRafterVergeLine.MinValue = -1000;
			this.numDistanceRafterVergeLine.Name = "numDistanceRafterVergeLine";
			this.numDistanceRafterVergeLine.Value = 0.1;
			this.numDistanceRafterVergeLine.ValueType = NumericValueType.Length;
			// 
			// lblDistanceRafterVergeLine
			// 
			resources.ApplyResources(this.lblDistanceRafterVergeLine, "lblDistanceRafterVergeLine");
			this.lblDistanceRafterVergeLine.Name = "lblDistanceRafterVergeLine";
			// 
			// lblDistanceRafterWall
			// 
			resources.ApplyResources(this.lblDistanceRafterWall, "lblDistanceRafterWall");
			this.lblDistanceRafterWall.Name = "lblDistanceRafterWall";
			// 
			// numDistanceRafterWall
			// 
			this.numDistanceRafterWall.BackColor = Color.Transparent;
			this.numDistanceRafterWall.DecimalPlaces = -4;
			resources.ApplyResources(this.numDistanceRafterWall, "numDistanceRafterWall");
			this.numDistanceRafterWall.MaxValue = 1000;
			this.numDistanceRafterWall.MinValue = -1000;
			this.numDistanceRafterWall.Name = "numDistanceRafterWall";
			this.numDistanceRafterWall.Value = 0.1;
			this.numDistanceRafterWall.ValueType = NumericValueType.Length;
			// 
			// grpHeadTypes
			// 
			this.grpHeadTypes.Controls.Add(this.picCircle1);
			this.grpHeadTypes.Controls.Add(this.picOneCut);
			this.grpHeadTypes.Controls.Add(this.picDefault);
			this.grpHeadTypes.Controls.Add(this.optCircle);
			this.grpHeadTypes.Controls.Add(this.optOneCut);
			this.grpHeadTypes.Controls.Add(this.optDefault);
			resources.ApplyResources(this.grpHeadTypes, "grpHeadTypes");
			this.grpHeadTypes.Name = "grpHeadTypes";
			// 
			// picCircle1
			// 
			this.picCircle1.BackColor = Color.Transparent;
			resources.ApplyResources(this.picCircle1, "picCircle1");
			this.picCircle1.Name = "picCircle1";
			this.picCircle1.TabStop = false;
			this.picCircle1.Click += new System.EventHandler(this.picCircle1_Click);
			// 
			// picOneCut
			// 
			this.picOneCut.BackColor = Color.Transparent;
			resources.ApplyResources(this.picOneCut, "picOneCut");
			this.picOneCut.Name = "picOneCut";
			this.picOneCut.TabStop = false;
			this.picOneCut.Click += new System.EventHandler(this.picOneCut_Click);
			// 
			// picDefault
			// 
			this.picDefault.BackColor = Color.Transparent;
			resources.ApplyResources(this.picDefault, "picDefault");
			this.picDefault.Name = "picDefault";
			this.picDefault.TabStop = false;
			this.picDefault.Click += new System.EventHandler(this.picDefault_Click);
			// 
			// optCircle
			// 
			resources.ApplyResources(this.optCircle, "optCircle");
			this.optCircle.Name = "optCircle";
			// 
			// optOneCut
			// 
			resources.ApplyResources(this.optOneCut, "optOneCut");
			this.optOneCut.Name = "optOneCut";
			// 
			// optDefault
			// 
			resources.ApplyResources(this.optDefault, "optDefault");
			this.optDefault.Name = "optDefault";
			// 
			// picCircle
			// 
			resources.ApplyResources(this.picCircle, "picCircle");
			this.picCircle.Name = "picCircle";
			this.picCircle.TabStop = false;
			// 
			// VergeDetailsPropertiesPage
			// 
			this.Controls.Add(this.grpVisiblePurlins);
			this.Controls.Add(this.grpRafterDistance);
			this.Controls.Add(this.grpHeadTypes);
			this.Name = "VergeDetailsPropertiesPage";
			resources.ApplyResources(((object)(this)), "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpVisiblePurlins)).EndInit();
			this.grpVisiblePurlins.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numGutterOverhang)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpRafterDistance)).EndInit();
			this.grpRafterDistance.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDistanceRafterVergeLine)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDistanceRafterWall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpHeadTypes)).EndInit();
			this.grpHeadTypes.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picCircle1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picOneCut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picDefault)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCircle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region Post-Initialize
		/// <summary>
		/// The base post-initialization runs first, then the controls that the pre-initializing
		/// constructor deferred are built.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializePage();
		}

		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			// This is the single place where the controls are created, used by both the normal
			// constructor and PostInitialize.
			InitializeComponent();
		}
		#endregion
		#region picture click
		/// <summary>
		/// Clicking a head picture selects and focuses its matching option.
		/// </summary>
		private void picDefault_Click(object sender, EventArgs e)
		{
			optDefault.Checked = true;
			optDefault.Focus();
		}
		/// <summary>
		/// Same pattern as picDefault_Click, for the one-cut option.
		/// </summary>
		private void picOneCut_Click(object sender, EventArgs e)
		{
			optOneCut.Checked = true;
			optOneCut.Focus();
		}
		/// <summary>
		/// The designer wires picCircle1 to this handler, while picCircle has no click handler.
		/// </summary>
		private void picCircle1_Click(object sender, EventArgs e)
		{
			optCircle.Checked = true;
			optCircle.Focus();
		}
		#endregion
	}
}
