/*
 * Provides a dialog page that previews trimming the selected objects by a distance. Each refresh
 * removes the current preview from the views, lets the trim properties cut again into their
 * buffer, and redraws the buffered result selected. Finishing the page takes the preview away and
 * shows the original objects again.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace DortaRo.Elements.Pages
{
    public class TrimCutPage : CyUserDialogPage
    {
        public TrimCutPage()
        {
            InitializeComponent();
            // A distance or side changed on the page cuts the preview anew and goes into the trim.
            numDistance.ValueChanged += OnDialogPageChanged;
            chkChangeCuttingSide.CheckedChanged += OnDialogPageChanged;
        }

        /// <summary>
        /// True until the first refresh, which removes the original objects; later refreshes remove
        /// only the previous preview in ObjectsBuffer.
        /// </summary>
        private bool firstTime = true;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private NumericEditor numDistance;
        private CheckBox chkChangeCuttingSide;

        /// <summary>
        /// Returns NoProperties when Data is not TrimCutProperties. Otherwise the controls and the
        /// properties are synchronised in the direction requested, and the preview is then rebuilt
        /// from the distance currently in the editor.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData) return UpdateDialogDataResult.DeviceIndependentError;
            Edit.TrimCutProperties properties = Data as Edit.TrimCutProperties;
            if (properties == null)
            {
                return UpdateDialogDataResult.NoProperties;
            }
            SetProperties(properties);

            UpdateDialogDataResult rVal;
            if (updateDialogData)
            {
				properties.Distance = numDistance.Value;
                properties.ChangeCutingSide = chkChangeCuttingSide.Checked;

                rVal = UpdateDialogDataResult.FormToSet;
            }
            else
            {
                // The flag is raised before the controls are filled, so any re-entrant call made
                // meanwhile stops at the guard.
                updatingDialogData = true;
				numDistance.Value = properties.Distance;
				chkChangeCuttingSide.Checked = properties.ChangeCutingSide;
                rVal = UpdateDialogDataResult.Ok;
            }

            if (firstTime)
            {
                RemoveWireFrames(properties.Objects);
                firstTime = false;
            }
            else
            {
                RemoveWireFrames(properties.ObjectsBuffer);
            }

            // FreeCut chooses between cutting elements and cutting bars; both place their result
            // in ObjectsBuffer, which is drawn next.
            if( !properties.FreeCut )
            {
				properties.CutBars(numDistance.Value, true);
            }
            else
            {
				properties.CutElements(numDistance.Value);
            }

            ShowWireFrames(properties.ObjectsBuffer, true);

            updatingDialogData = false;
            return rVal;
        }        
        
        /// <summary>
        /// Null collections are ignored. Each item must be a BaseObject or the cast throws, and
        /// only AECElements are taken out of the views.
        /// </summary>
        private void RemoveWireFrames(BaseObjectCollList objects)
        {
            if (objects == null) return;

            foreach (IBaseObject obj in objects)
            {
                BaseObject bobj = (BaseObject)obj;
                AECElement ae = bobj as AECElement;
                if (ae != null) ae.Document.ViewManRemove(ae, true);
            }
        }       
        
        /// <summary>
        /// Each AECElement is taken out, rebuilt and put back into the views; IsSelected takes the
        /// given value only during reinsertion and is false afterwards.
        /// </summary>
        private void ShowWireFrames(BaseObjectCollList objects, bool select)
        {
            foreach (IBaseObject obj in objects)
            {
                BaseObject bobj = (BaseObject)obj;

                AECElement ae = bobj as AECElement;
                if (ae != null)
                {
                    ae.IsSelected = select;
                    ae.Document.ViewManRemove(ae, true);
                    ae.ConstructSolidGeometry();
                    ae.Document.ViewManInsert(ae, true);
                    ae.IsSelected = false;
                }
            }
        }        
        
        /// <summary>
        /// Swaps the preview back for the original objects, shown unselected, before the base class
        /// finishes.
        /// </summary>
        protected override void OnFinishingDialogPage(Object sender, CyFinishDialogEventArgs e)
        {
            Edit.TrimCutProperties properties = Data as Edit.TrimCutProperties;
            if (properties != null)
            {
                RemoveWireFrames(properties.ObjectsBuffer);
                ShowWireFrames(properties.Objects, false);
            }

            base.OnFinishingDialogPage(sender,e);
        }

        /// <summary>
        /// Shows the cutting-side checkbox only when the properties ask for it.
        /// </summary>
        private void SetProperties(Edit.TrimCutProperties props)
        {
            chkChangeCuttingSide.Visible = props.ShowChangeCutingSideButton;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrimCutPage));
            this.label1 = new Label();
            this.numDistance = new NumericEditor();
            this.chkChangeCuttingSide = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // numDistance
            // 
            this.numDistance.BackColor = System.Drawing.Color.Transparent;
            this.numDistance.DecimalPlaces = -4;
            this.numDistance.LabelWidth = 40;
            resources.ApplyResources(this.numDistance, "numDistance");
            this.numDistance.MaxValue = 9999D;
            this.numDistance.MinValue = -9999D;
            this.numDistance.Name = "numDistance";
            this.numDistance.ValueType = NumericValueType.Length;
            // 
            // chkChangeCuttingSide
            // 
            resources.ApplyResources(this.chkChangeCuttingSide, "chkChangeCuttingSide");
            this.chkChangeCuttingSide.Name = "chkChangeCuttingSide";
            this.chkChangeCuttingSide.UseVisualStyleBackColor = true;
            // 
            // TrimCutPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkChangeCuttingSide);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.label1);
            this.Name = "TrimCutPage";
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
