/*
 * Lets the user steer a rotation tool. The angle editor pushes its value to the parent tool both
 * while it changes and when it settles. Ok asks the tool to finish, and each preset button sets an
 * angle, pushes it and confirms in one click. Angles are in radians, positive to the left and
 * negative to the right.
 */
using System;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Tools
{
    public partial class ToolRotateOptionsControl : ToolOptionsControl
    {
        #region Constructor, Destructor, Cloning

        /// <summary>
        /// Creates the panel with no parent tool; every handler then does nothing, since each one
        /// checks for a parent first.
        /// </summary>
        public ToolRotateOptionsControl()
            : this(null)
        {
        }

        public ToolRotateOptionsControl(Tool parentTool)
            : base(parentTool)
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties and methods

        /// <summary>
        /// Write-only: lets the tool put its own angle into the editor.
        /// </summary>
        public double CurrentAngle
        {
            set { numAngle.Value = value; }
        }

        #endregion
        #region Private properties and methods

        /// <summary>
        /// Null when there is no parent or the parent does not implement IRotationTool, so angle
        /// changes are then dropped.
        /// </summary>
        private IRotationTool PRotationTool
        {
            get { return ParentTool as IRotationTool; }
        }

        /// <summary>
        /// Sends the angle while it is still being edited, so the tool can follow it live;
        /// ValueChanged below sends the settled value the same way.
        /// </summary>
        private void numAngle_ValueChanging(object sender, EventArgs e)
        {
            if (PRotationTool != null)
            {
                PRotationTool.CurrentAngle = numAngle.Value;
            }
        }

        private void numAngle_ValueChanged(object sender, EventArgs e)
        {
            if (PRotationTool != null)
            {
                PRotationTool.CurrentAngle = numAngle.Value;
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ParentTool != null)
            {
                // As the move's Ok: a tool that is done leaves the stack (the building's rotation
                // answers GoOn and stays).
                Tool.Result result = ParentTool.Finish(false);
                if (result != Tool.Result.GoOn)
                    ParentTool.Document.ToolStack.Pop(result);
            }
        }

        /// <summary>
        /// Each preset calls the change handler itself, so the tool holds the new angle before Ok
        /// finishes it; left 90 gives pi/2, about 1.571, and right 30 gives -pi/6, about -0.524.
        /// </summary>
        private void btnRotLeft90_Click(object sender, EventArgs e)
        {
            numAngle.Value = Math.PI / 2.0;
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }

        private void btnRotLeft45_Click(object sender, EventArgs e)
        {
            numAngle.Value = Math.PI / 4.0;
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }

        private void btnRotLeft30_Click(object sender, EventArgs e)
        {
            numAngle.Value = Math.PI / 6.0;
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }

        private void btnRotRight30_Click(object sender, EventArgs e)
        {
            numAngle.Value = -Math.PI / 6.0;
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }

        private void btnRotRight45_Click(object sender, EventArgs e)
        {
            numAngle.Value = -Math.PI / 4.0;
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }

        private void btnRotRight90_Click(object sender, EventArgs e)
        {
            // Same value as -Math.PI / 2.0, about -1.571.
            numAngle.Value = -1.0 * (Math.PI / 2.0);
            numAngle_ValueChanged(this, EventArgs.Empty);
            btnOk_Click(this, EventArgs.Empty);
        }


        #endregion
    }
}
