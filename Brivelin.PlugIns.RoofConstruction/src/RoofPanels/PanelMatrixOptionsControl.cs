/*
 * Options panel that mirrors a PanelMatrixTool's grid settings. The constructor builds the
 * controls, shortens the panel by the checkbox height, disables the checkbox and loads the tool's
 * values. After that, any edit writes every value back to the tool and rebuilds its cursors. A
 * suppression flag keeps the initial load from echoing back into the tool.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	public partial class PanelMatrixOptionsControl : ToolOptionsControl
	{
		public PanelMatrixOptionsControl()
			: this(null)
		{
		}

		public PanelMatrixOptionsControl(Tool parentTool)
			: base(parentTool)
		{
			InitializeComponent();
			// The clipping checkbox stays in the layout, but the panel is cut by its height and
			// the box is disabled, so clipping cannot be switched from here.
			Height -= this.chkClipAtCrease.Height;
			this.chkClipAtCrease.Enabled = false;
			InitValues();
		}

		private PanelMatrixTool Tool
		{
			get
			{
				return this.ParentTool as PanelMatrixTool;
			}
		}

		private void InitValues()
		{
			// Setting editor values below fires OnParameterChanged, and this flag turns those
			// calls into no-ops; finally clears it even on the early return when no tool is
			// attached.
			m_bSuppressChange = true;
			try
			{
				PanelMatrixTool tool = this.Tool;
				if (tool == null)
					return;

				this.numCountX.Value = tool.CountX;
				this.numCountY.Value = tool.CountY;
				this.numDistanceX.Value = tool.DistanceX;
				this.numDistanceY.Value = tool.DistanceY;
				this.chkClipAtCrease.Checked = tool.ClipAtCrease;
			}
			finally
			{
				m_bSuppressChange = false;
			}
		}

		private void ApplyValues()
		{
			PanelMatrixTool tool = this.Tool;
			if (tool == null)
				return;

			// The cast truncates the editor values to whole counts; the count editors refuse
			// values under 1.
			tool.CountX = (int)this.numCountX.Value;
			tool.CountY = (int)this.numCountY.Value;
			tool.DistanceX = this.numDistanceX.Value;
			tool.DistanceY = this.numDistanceY.Value;
			tool.ClipAtCrease = this.chkClipAtCrease.Checked;
			tool.UpdateAllCursors();
		}

		private void OnParameterChanged(object sender, EventArgs e)
		{
			if (m_bSuppressChange)
				return;
			this.ApplyValues();
		}

		private void btnProperties_Click(object sender, EventArgs e)
		{
			this.Tool.Menu_PropertiesClick(sender, new DialogEventArgs());
		}

		private bool m_bSuppressChange;
	}
}
