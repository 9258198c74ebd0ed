/*
 * Dialog page that edits the stair aperture flag and the headway of a BaseStairProperties object.
 * UpdateDialogData moves the values in one direction per call: with false it fills the controls
 * from the data, and with true it writes the controls back. The preInitialize constructor reads
 * only the stored size and text from resources and creates no controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Dialog page for the stair aperture settings.
	/// </summary>
	public partial class StairAperturePage : CyUserDialogPage
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private CyGUI.Controls.NumericEditor m_numHeadway;
		private Infragistics.Win.Misc.UltraGroupBox m_ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor m_CheckStairAperture;

		/// <summary>
		/// Initialisiere eine neu erstellte Instanz der StairAperturePage-Klasse.
		/// </summary>
		public StairAperturePage() : this(false) 
		{
		}
		
		/// <summary>
		/// Initialisiere eine neu erstellte Instanz der StairAperturePage-Klasse.
		/// </summary>
		public StairAperturePage(bool preInitialize)
		{
			if (preInitialize)
			{
				preInitialized = true;

				// Sizing and text was modified by the user interface designer
				// after InitializeComponent() was called, so these properties 
				// must be set manually, here.
				System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(StairAperturePage));
				// Only Size and Text are read here; no child controls exist on this path.
				preInitSize = (System.Drawing.Size)manager.GetObject("$this.Size");
				preInitText = manager.GetString("$this.Text");
			}
			else
			{
				InitializeComponent();
			}
		}

		/// <summary>
		/// Bereinigen, alle verwendeten Ressourcen freigeben.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required by base class.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entrant calls return NotUpdated, e.g. calls triggered by control change events
			// while the fields below are being set.
			if (updatingDialogData)
				return UpdateDialogDataResult.NotUpdated;

			// Any Data that is not a BaseStairProperties, null included, reports NoData and
			// changes nothing.
			if (!(Data is BaseStairProperties))
				return UpdateDialogDataResult.NoData;

			updatingDialogData = true;

			BaseStairProperties props = Data as BaseStairProperties;

			UpdateDialogDataResult result;
			// False loads the controls from the properties; true stores the control values into
			// the properties.
			if (!updateDialogData)
			{

				m_CheckStairAperture.Checked = props.StairAperture;
				m_numHeadway.Value = props.Headway;

				result = UpdateDialogDataResult.Initialized;
			}
			else
			{
				props.StairAperture = m_CheckStairAperture.Checked;
				// The headway editor is limited to the range 2 to 99 in InitializeComponent, so
				// values outside that range are not written back.
				props.Headway = m_numHeadway.Value;

				result = UpdateDialogDataResult.DataUpdated;
			}

			updatingDialogData = false;
			return result;
		}

		#region Designer-generated code

		/// <summary>
		/// Erforderliche Methode für die Designer-Unterstützung - ändern Sie nicht
		/// den Inhalt der Methode mit dem Code-Editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StairAperturePage));
			this.m_ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.m_CheckStairAperture = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.m_numHeadway = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label1 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGroupBox1)).BeginInit();
			this.m_ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numHeadway)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// m_ultraGroupBox1
			// 
			this.m_ultraGroupBox1.Controls.Add(this.m_CheckStairAperture);
			this.m_ultraGroupBox1.Controls.Add(this.m_numHeadway);
			this.m_ultraGroupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.m_ultraGroupBox1, "gBoxStairAperture");
			this.m_ultraGroupBox1.Name = "gBoxStairAperture";
			// 
			// m_CheckStairAperture
			// 
			resources.ApplyResources(this.m_CheckStairAperture, "chkStairAperture");
			this.m_CheckStairAperture.Name = "chkStairAperture";
			this.m_CheckStairAperture.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// m_numHeadway
			// 
			this.m_numHeadway.BackColor = System.Drawing.Color.Transparent;
			this.m_numHeadway.DecimalPlaces = -4;
			resources.ApplyResources(this.m_numHeadway, "numHeadway");
			this.m_numHeadway.MaxValue = 99D;
			this.m_numHeadway.MinValue = 2D;
			this.m_numHeadway.Name = "numHeadway";
			this.m_numHeadway.Value = 2D;
			this.m_numHeadway.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.m_numHeadway.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "lblHeadway");
			this.label1.Name = "lblHeadway";
			// 
			// StairAperturePage
			// 
			this.Controls.Add(this.m_ultraGroupBox1);
			this.Name = "StairAperturePage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGroupBox1)).EndInit();
			this.m_ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_numHeadway)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
