using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Provides a control to get and change the current building extend.
	/// </summary>
	public partial class ToolExtendBuildingOptionsControl : ToolOptionsControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ToolExtendBuildingOptionsControl"/> class.
		/// </summary>
		public ToolExtendBuildingOptionsControl()
			: this(null, false, false, false)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ToolExtendBuildingOptionsControl"/> class.
		/// </summary>
		/// <param name="parentTool">The parent tool that owns this control.</param>
		/// <param name="disableX">TRUE to disable direct manipulation in the X direction.</param>
		/// <param name="disableY">TRUE to disable direct manipulation in the Y direction.</param>
		/// <param name="disableZ">TRUE to disable direct manipulation in the Z direction.</param>
		public ToolExtendBuildingOptionsControl(ExtendBuildingTool parentTool, bool disableX, bool disableY, bool disableZ)
			: base(parentTool)
		{
			// Designer defaults of 1 are replaced by the tool's current translation when a tool is
			// attached.
			InitializeComponent();

			// DesignTool is null for the parameterless constructor or a tool of another type; the
			// editors then keep their defaults.
			if (DesignTool != null)
			{
				numDx.Value = DesignTool.Translation.x;
				numDy.Value = DesignTool.Translation.y;
				numDz.Value = DesignTool.Translation.z;
			}

			numDx.Enabled = !disableX;
			numDy.Enabled = !disableY;
			numDz.Enabled = !disableZ;
			// An axis disabled by the caller also has its checkbox unchecked and locked, so the
			// user cannot turn it back on.
			chkDx.Checked = !disableX;
			chkDy.Checked = !disableY;
			chkDz.Checked = !disableZ;
			chkDx.Enabled = !disableX;
			chkDy.Enabled = !disableY;
			chkDz.Enabled = !disableZ;

			// In a top view there is no visible height, so Z starts unlocked but unchecked; the
			// handler then sets Z to 0.
			if (parentTool != null && parentTool.StartViewMap != null && parentTool.StartViewMap.ViewMan != null
				&& !disableZ && parentTool.StartViewMap.ViewMan is ViewManTopView)
			{
				// Setting Checked raises ChkDz_CheckedChanged, which disables numDz and writes 0
				// into the translation.
				chkDz.Checked = false;
			}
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

		/// <summary>
		/// Set current DZ value.
		/// </summary>
		public double CurrentDZ
		{
			set { numDz.Value = value; }
		}

		/// <summary>
		/// Gets the extend building tool.
		/// </summary>
		private ExtendBuildingTool DesignTool
		{
			get { return ParentTool as ExtendBuildingTool; }
		}

		/// <summary>
		/// Called when <see cref="chkDx"/> is checked.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void ChkDx_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking an axis locks it at 0 in both the editor and the tool, so the building
			// cannot move along it.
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
		private void NumDx_ValueChanging(object sender, EventArgs e)
		{
			// Writes while the user is still editing so the preview follows the typed value live.
			SetTranslationValue(0, numDx.Value);
		}

		/// <summary>
		/// Called when <see cref="NumDX.ValueChanged"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDx_ValueChanged(object sender, EventArgs e)
		{
			// Writes again on commit, so the final value is stored even if no changing event came
			// before.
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
		/// Called when <see cref="chkDz"/> is checked.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void ChkDz_CheckedChanged(object sender, EventArgs e)
		{
			numDz.Enabled = chkDz.Checked;
			if (!numDz.Enabled)
			{
				numDz.Value = 0;
				SetTranslationValue(2, numDz.Value);
			}
		}

		/// <summary>
		/// Called when <see cref="DZ.ValueChanging"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDz_ValueChanging(object sender, EventArgs e)
		{
			SetTranslationValue(2, numDz.Value);
		}

		/// <summary>
		/// Called when <see cref="DZ.ValueChanged"/> event occurs.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void NumDz_ValueChanged(object sender, EventArgs e)
		{
			SetTranslationValue(2, numDz.Value);
		}

		/// <summary>
		/// Called when <see cref="mBtnOk"/> is clicked.
		/// </summary>
		/// <param name="sender">Parameter is not used.</param>
		/// <param name="e">Parameter is not used.</param>
		private void BtnOk_Click(object sender, EventArgs e)
		{
			if (ParentTool != null)
			{
				// OK acts as a normal finish; the tool is popped only when Finish reports a
				// completed result.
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
			// Ignored when no extend tool is attached, e.g. the parameterless constructor.
			if (DesignTool == null)
				return;

			switch (coordinate)
			{
				case 0:
					// Changes the tool's Translation vector in place.
					DesignTool.Translation.x = value;
					break;
				case 1:
					DesignTool.Translation.y = value;
					break;
				case 2:
					DesignTool.Translation.z = value;
					break;
			}
		}
	}
}
