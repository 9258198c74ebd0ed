/*
 * Options panel for the placement tool that mirrors its angle, angle step, drop mode and floor
 * height in editor controls and writes user edits back. Angle edits go straight to the tool
 * through UpdateTool. Drop-mode and height edits are ignored while isUpdateInstantInsertion is
 * set. That flag covers the constructor's initial load and CurrentHeightFloor, so values read from
 * the tool are not written back. The height editor is enabled only in AboveObject drop mode.
 */
using System;
using System.Windows.Forms;


using Brivelin.CyGUI;

using Brivelin.PrilaZo;

using Brivelin.PrilaZo.Configuration;

using Brivelin.PrilaZo.Windows.Forms;

using Brivelin.CyVisu.Public;

using Infragistics.Win;

using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyCore.Tools
{
    public partial class ToolPlaceOptionsControl : ToolOptionsControl
    {
        /// <summary>
        /// True while the control is loading values from the tool; the drop-mode and height
        /// handlers return early while it is set.
        /// </summary>
        private bool isUpdateInstantInsertion;

        /// <summary>
        /// Without a parent tool no values are loaded, and the controls keep their designer
        /// defaults.
        /// </summary>
        public ToolPlaceOptionsControl()
            : this(null)
        {
        }

        public ToolPlaceOptionsControl(ToolPlaceObject parentTool)
            : base(parentTool, true)
        {
            InitializeComponent();
            isUpdateInstantInsertion = true;
            
            // update to tool object's values
            if (this.ToolPlaceObject != null)
            {
            this.numAngle.Value = this.ToolPlaceObject.Angle;
			this.numAngleStep.Value = this.ToolPlaceObject.AngleStep;
            this.optObjectLocation.CheckedIndex = (int)this.ToolPlaceObject.CurrentDropMode;
            this.numHeightFloor.Value = this.ToolPlaceObject.CurrentHeightFloor;
            }
            // Height is enabled only when the option set's index equals DropMode.AboveObject.
            this.numHeightFloor.Enabled = this.optObjectLocation.CheckedIndex == (int)DropMode.AboveObject;

            isUpdateInstantInsertion = false;
        }

        #region Public Properties

        public double CurrentAngle
        {
			// The angle setters don't set the guard flag, so any change events the editor raises
			// here pass into the tool through UpdateTool.
			set {  this.numAngle.Value = value;	}
        }

		public double CurrentAngleStep
		{
			set {  this.numAngleStep.Value = value;	}
		}

        public double CurrentHeightFloor
        {
            // The flag is set around the assignment so the height handlers don't push the value
            // back into the tool.
            set
            {
                this.isUpdateInstantInsertion = true;
                this.numHeightFloor.Value = value;
                this.isUpdateInstantInsertion = false;
            }
        }
        #endregion

        #region Non-Public Members

        private ToolPlaceObject ToolPlaceObject
        {
            get { return this.ParentTool as ToolPlaceObject; }
        }

		private void numAngle_ValueChanging(object sender, EventArgs e)
		{
			this.UpdateTool(true, this.numAngle.Value);
		}

		private void numAngle_ValueChanged(object sender, EventArgs e)
		{
			this.UpdateTool(true, this.numAngle.Value);
		}

		private void numAngleStep_ValueChanging(object sender, EventArgs e)
		{
			this.UpdateTool(false, this.numAngleStep.Value);
		}

		private void numAngleStep_ValueChanged(object sender, EventArgs e)
		{
			this.UpdateTool(false, this.numAngleStep.Value);
		}

		/// <summary>
		/// Writes the current angle and angle step into the tool's configuration category as its
		/// defaults and persists them; a missing category or option is skipped.
		/// </summary>
		private void btnDefault_Click(object sender, EventArgs e)
		{
			// Save as default
			var tool = this.ToolPlaceObject;
			if (tool != null)
			{
				string categoryName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Tool, tool);

				// Get the category from the configuration and set the value
				var category = GlobalConfig.Categories[categoryName];
				if (category != null)
				{
					var option = category.Options["Angle"];
					if (option != null)
					{
						option.Value = this.numAngle.Value;
					}
					option = category.Options["AngleStep"];
					if (option != null)
					{
						option.Value = this.numAngleStep.Value;
					}
					((CyConfigBase)category).Configuration.PersistChanges();
				}
			}
		}

        private void optObjectLocation_ValueChanged(object sender, EventArgs e)
        {
            if (this.isUpdateInstantInsertion) return;

            // After the mode changes, the editor reloads the height the tool now reports, going
            // through the guarded setter so that reload isn't written back.
            this.ToolPlaceObject.CurrentDropMode = (DropMode)optObjectLocation.CheckedIndex;
            this.CurrentHeightFloor = this.ToolPlaceObject.CurrentHeightFloor;
            this.numHeightFloor.Enabled = this.optObjectLocation.CheckedIndex == (int)DropMode.AboveObject;
        }

        private void numHeightFloor_ValueChanging(object sender, EventArgs e)
        {
            if (this.isUpdateInstantInsertion) return;

            this.ToolPlaceObject.CurrentHeightFloor = this.numHeightFloor.Value;
        }

        private void numHeightFloor_ValueChanged(object sender, EventArgs e)
        {
            if (this.isUpdateInstantInsertion) return;

            this.ToolPlaceObject.CurrentHeightFloor = this.numHeightFloor.Value;
        }

        /// <summary>
        /// When angle is true the value goes to the tool's Angle, otherwise to its AngleStep;
        /// without a placement tool nothing happens.
        /// </summary>
        private void UpdateTool(bool angle, double value)
        {
            var tool = this.ToolPlaceObject;
            if (tool != null)
            {
                if (angle) tool.Angle = value;
                else tool.AngleStep = value;
            }
        }
        #endregion Non-Public Members
    }

}
