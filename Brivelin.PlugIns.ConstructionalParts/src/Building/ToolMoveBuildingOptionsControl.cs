using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Provides a control to get and change the translation of the move building tool or the copy building tool visually (screen).
	/// </summary>
	public partial class ToolMoveBuildingOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolMoveBuildingOptionsControl"/> class.
		/// </summary>
		public ToolMoveBuildingOptionsControl()
			: this(null, false, false, false)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolMoveBuildingOptionsControl"/> class.
		/// </summary>
		/// <param name="parentTool">The parent tool that owns this control.</param>
		/// <param name="disableX">TRUE to disable direct manipulation in the X direction.</param>
		/// <param name="disableY">TRUE to disable direct manipulation in the Y direction.</param>
		/// <param name="disableZ">TRUE to disable direct manipulation in the Z direction.</param>
		public ToolMoveBuildingOptionsControl(Tool parentTool, bool disableX, bool disableY, bool disableZ)
			: base(parentTool)
		{
			InitializeComponent();

			// Only move and copy tools give starting values; any other tool keeps the designer
			// default of 1.
			if (parentTool is MoveBuildingTool)
			{
				numDx.Value = (parentTool as MoveBuildingTool).Translation.x;
				numDy.Value = (parentTool as MoveBuildingTool).Translation.y;
			}
			else if (parentTool is CopyBuildingTool)
			{
				numDx.Value = (parentTool as CopyBuildingTool).Translation.x;
				numDy.Value = (parentTool as CopyBuildingTool).Translation.y;
			}

			// There is no Z editor here, so disableZ only matters to the other controls.
			numDx.Enabled = !disableX;
			numDy.Enabled = !disableY;
			// A caller-disabled axis stays unchecked and locked; the user can only lock or unlock
			// the other one.
			chkDx.Checked = !disableX;
			chkDy.Checked = !disableY;
			chkDx.Enabled = !disableX;
			chkDy.Enabled = !disableY;
		}

		/// <summary>
		/// Sets current DX value.
		/// </summary>
		public double CurrentDX
		{
			set { numDx.Value = value; }
		}

		/// <summary>
		/// Sets current DY value.
		/// </summary>
		public double CurrentDY
		{
			set { numDy.Value = value; }
		}

		#region event handlers

		/// <summary>
		/// Called when <see cref="chkDx"/>is checked.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void ChkDx_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking locks the axis at 0 in the editor and the tool's translation.
			numDx.Enabled = chkDx.Checked;
			if (!numDx.Enabled)
			{
				numDx.Value = 0;
				SetTranslationValue(0, numDx.Value);
			}
		}

		/// <summary>
		/// Called when <see cref="NumDX.ValueChanging"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDX_ValueChanging(object sender, EventArgs e)
		{
			// Live writes during editing keep the preview in step with the typed offset.
			SetTranslationValue(0, numDx.Value);
		}

		/// <summary>
		/// Called when <see cref="NumDX.ValueChanged"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDX_ValueChanged(object sender, EventArgs e)
		{
			SetTranslationValue(0, numDx.Value);
		}

		/// <summary>
		/// Called when <see cref="chkDy"/> is checked.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void ChkDy_CheckedChanged(object sender, EventArgs e)
		{
			numDy.Enabled = chkDy.Checked;
			if (!numDy.Enabled)
			{
				numDy.Value = 0;
				SetTranslationValue(1, numDy.Value);
			}
		}

		/// <summary>
		/// Called when <see cref="DY.ValueChanging"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDy_ValueChanging(object sender, EventArgs e)
		{
			SetTranslationValue(1, numDy.Value);
		}

		/// <summary>
		/// Called when <see cref="DY.ValueChanged"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDy_ValueChanged(object sender, EventArgs e)
		{
			SetTranslationValue(1, numDy.Value);
		}

		/// <summary>
		/// Called when <see cref="mBtnOk"/> is triggered.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void BtnOk_Click(object sender, EventArgs e)
		{
			if (ParentTool != null)
			{
				// OK acts as a normal finish; the tool stack is popped only for a completed
				// result.
				Tool.Result result = ParentTool.Finish(false);
				ToolStack toolStack = ParentTool.Document.ToolStack;
				if (toolStack != null && result != Tool.Result.NoData && result != Tool.Result.Unfinished)
					toolStack.Pop(result);
			}
		}

		/// <summary>
		/// Assigns the value of a specific coordinate of the design tool's translation value.
		/// </summary>
		/// <param name="coordinate">Index of coordinate (0 = x, 1 = y, 2 = z).</param>
		/// <param name="value">The value to set.</param>
		private void SetTranslationValue(int coordinate, double value)
		{
			// Move is checked before copy; a tool that is neither ignores the value.
			var moveBuildingTool = ParentTool as MoveBuildingTool;
			if (moveBuildingTool != null)
			{
				switch (coordinate)
				{
					case 0:
						moveBuildingTool.Translation.x = value;
						break;
					case 1:
						moveBuildingTool.Translation.y = value;
						break;
					// No Z editor exists here, so this branch is never reached from this control's
					// handlers.
					case 2:
						moveBuildingTool.Translation.z = value;
						break;
				}
				return;
			}

			var copyBuildingTool = ParentTool as CopyBuildingTool;
			if (copyBuildingTool != null)
			{
				switch (coordinate)
				{
					case 0:
						copyBuildingTool.Translation.x = value;
						break;
					case 1:
						copyBuildingTool.Translation.y = value;
						break;
					case 2:
						copyBuildingTool.Translation.z = value;
						break;
				}
				return;
			}
		}

		#endregion
	}
}
