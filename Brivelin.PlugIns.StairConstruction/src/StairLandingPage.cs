/*
 * Edits one stair setting, the minimum distance to the next landing, through a numeric length
 * editor inside a group box. Built with preInitialize set, the page reads only its size and text
 * from resources and creates its controls later in PostInitialize. Otherwise the controls are
 * created in the constructor. UpdateDialogData moves the value between the editor and the
 * BaseStairProperties held in Data, in the direction chosen by its argument.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

using WindForms = System.Windows.Forms;
using Infragistics.Win.Misc;
using Brivelin.CyGUI.Controls;



namespace Brivelin.PlugIns.StairConstruction
{
	public class StairLandingPage : CyUserDialogPage
	{
		private UltraGroupBox gBoxStairAperture2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private Label lblMinLength;
        private NumericEditor numMinLength;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// The parameterless constructor creates the controls at once.
        /// </summary>
        public StairLandingPage() :this(false){}
        public StairLandingPage(bool preInitialize)
        {
            if (preInitialize)
            {
                // Only the page size and text are read here. PostInitialize must run before
                // UpdateDialogData, because numMinLength does not exist until then.
                this.preInitialized = true;
                System.Resources.ResourceManager resources = 
                    new System.Resources.ResourceManager(typeof(StairLandingPage));
                this.preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
                this.preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();                
            }
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		
		#region File menu commands

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // updatingDialogData makes any call that leads back here during a load or save return
            // NoUpdate without touching the data again.
            if (updatingDialogData) { return UpdateDialogDataResult.NoUpdate; }

            BaseStairProperties sd = Data as BaseStairProperties;
            // Data that is not a BaseStairProperties is reported as Invalid.
            if (sd == null) { return UpdateDialogDataResult.Invalid; }

            updatingDialogData = true;

            UpdateDialogDataResult res;
            // false copies the stored distance into the editor and returns DataUpdated. true
            // writes the editor value back to the properties and returns ControlsUpdated.
            if (!updateDialogData)
            {
                #region load data
                // load data                
                numMinLength.Value = sd.MinDistanceToNextLanding;
                #endregion
                res = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                #region save data
                // save data
                sd.MinDistanceToNextLanding = numMinLength.Value;
                res = UpdateDialogDataResult.ControlsUpdated;
                #endregion
            }

            updatingDialogData = false;
            return res;
        }

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StairLandingPage));
            this.gBoxStairAperture2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.numMinLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblMinLength = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gBoxStairAperture2)).BeginInit();
            this.gBoxStairAperture2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMinLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // gBoxStairAperture2
            // 
            this.gBoxStairAperture2.Controls.Add(this.numMinLength);
            this.gBoxStairAperture2.Controls.Add(this.label1);
            this.gBoxStairAperture2.Controls.Add(this.pictureBox1);
            this.gBoxStairAperture2.Controls.Add(this.lblMinLength);
            resources.ApplyResources(this.gBoxStairAperture2, "gBoxStairAperture");
            this.gBoxStairAperture2.Name = "gBoxStairAperture";
            // 
            // numMinLength
            // 
            this.numMinLength.BackColor = System.Drawing.Color.Transparent;
            this.numMinLength.DecimalPlaces = -4;
            resources.ApplyResources(this.numMinLength, "numMinLength");
            this.numMinLength.MaxValue = 99D;
            this.numMinLength.Name = "numMinLength";
            this.numMinLength.ValueChanging += new System.EventHandler(this.OnDialogPageChanging);
            this.numMinLength.Value = 1D;
            this.numMinLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblMinLength
            // 
            resources.ApplyResources(this.lblMinLength, "lblMinLength");
            this.lblMinLength.Name = "lblMinLength";
            // 
            // StairLandingPage
            // 
            this.Controls.Add(this.gBoxStairAperture2);
            this.Name = "StairLandingPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gBoxStairAperture2)).EndInit();
            this.gBoxStairAperture2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numMinLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

        /// <summary>
        /// Additional post-initialize procedure, since this page is pre-initialized
        /// during inital startup
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            // Creates the controls that a pre-initialized constructor skipped.
            InitializeComponent();
        }

	}
}
