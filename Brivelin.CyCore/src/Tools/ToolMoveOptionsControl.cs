/*
 * Options panel for the move tool: three numeric editors hold the X, Y and Z translation, and a
 * checkbox beside each switches that axis on or off. Every editor or checkbox event goes through
 * SetTranslation, which writes the value into the tool's Translation and sets its DisableX,
 * DisableY or DisableZ flag from the editor's Enabled state, so the tool follows the panel as it
 * is edited. The OK button finishes the tool and pops it from the document's tool stack unless the
 * result is GoOn.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolMoveOptionsControl : ToolOptionsControl
	{
		private Brivelin.CyGUI.Controls.NumericEditor numDX;
		private Brivelin.CyGUI.Controls.NumericEditor numDY;
		private Brivelin.CyGUI.Controls.NumericEditor numDZ;
		private System.Windows.Forms.CheckBox chkDX;
		private System.Windows.Forms.CheckBox chkDY;
		private System.Windows.Forms.CheckBox chkDZ;
		private System.Windows.Forms.Button btnOk;

		public ToolMoveOptionsControl()
			: this(null, false, false, false)
		{
		}

		/// <summary>
		/// Values from the move tool replace the designer defaults of 1.0.
		/// </summary>
		public ToolMoveOptionsControl(ToolMove parentTool, bool disableX, bool disableY, bool disableZ)
			: base(parentTool)
		{
			this.InitializeComponent();
			// When MoveTool is null the editors keep the designer's 1.0 defaults.
			if (this.MoveTool != null)
			{
				numDX.Value = this.MoveTool.Translation.x;
				numDY.Value = this.MoveTool.Translation.y;
				numDZ.Value = this.MoveTool.Translation.z;
			}
			// An axis the caller disabled gets an inactive editor and an unchecked, inactive
			// checkbox, so the user cannot switch it back on here.
			this.numDX.Enabled = !disableX;
			this.numDY.Enabled = !disableY;
			this.numDZ.Enabled = !disableZ;
			this.chkDX.Checked = !disableX;
			this.chkDY.Checked = !disableY;
			this.chkDZ.Checked = !disableZ;
			this.chkDX.Enabled = !disableX;
			this.chkDY.Enabled = !disableY;
			this.chkDZ.Enabled = !disableZ;
			// In a top view Z starts unchecked, so its value is reset to 0.
			if (parentTool != null && parentTool.StartViewMap != null && parentTool.StartViewMap.ViewMan != null && !disableZ && (object)parentTool.StartViewMap.ViewMan is ViewManTopView)
			{
				// Z was checked just above, so clearing it runs chkDZ_CheckedChanged, which also
				// sets DisableZ on the move tool; the checkbox stays enabled, so the user can turn
				// Z back on.
				this.chkDZ.Checked = false;
			}
		}

		#region Properties

		public double CurrentDX
		{
			set
			{
				numDX.Value = value;
			}
		}

		public double CurrentDY
		{
			set
			{
				numDY.Value = value;
			}
		}

		public double CurrentDZ
		{
			set
			{
				numDZ.Value = value;
			}
		}

		private ToolMove MoveTool
		{
			get
			{
				return ParentTool as ToolMove;
			}
		}
		#endregion Properties End //

		#region Event Handling Begin //

		/// <summary>
		/// Unchecking zeroes the axis and marks it disabled on the move tool.
		/// </summary>
		private void chkDX_CheckedChanged(object sender, System.EventArgs e)
		{
			// Enabled is set before SetTranslation because SetTranslation derives DisableX from
			// the editor's Enabled state, not from the checkbox.
			this.numDX.Enabled = chkDX.Checked;
			if (!this.numDX.Enabled)
			{
				numDX.Value = 0d;
			}
			// Setting the value may raise ValueChanged too; setting translation again gives the
			// same result.
			SetTranslation(0, numDX.Value);
		}

		/// <summary>
		/// Both ValueChanged and ValueChanging write the same value, so the tool is updated on
		/// either event.
		/// </summary>
		private void numDX_ValueChanged(object sender, System.EventArgs e)
		{
			SetTranslation(0, numDX.Value);
		}

		private void numDX_ValueChanging(object sender, System.EventArgs e)
		{
			SetTranslation(0, numDX.Value);
		}

		/// <summary>
		/// The Y and Z handlers repeat the X pattern with axis indexes 1 and 2.
		/// </summary>
		void chkDY_CheckedChanged(object sender, System.EventArgs e)
		{
			numDY.Enabled = chkDY.Checked;
			if (!numDY.Enabled)
			{
				numDY.Value = 0d;
			}
			SetTranslation(1, numDY.Value);
		}

		void numDY_ValueChanged(object sender, System.EventArgs e)
		{
			SetTranslation(1, numDY.Value);
		}

		void numDY_ValueChanging(object sender, System.EventArgs e)
		{
			SetTranslation(1, numDY.Value);
		}

		void chkDZ_CheckedChanged(object sender, System.EventArgs e)
		{
			numDZ.Enabled = chkDZ.Checked;
			if (!numDZ.Enabled)
			{
				numDZ.Value = 0d;
			}
			SetTranslation(2, numDZ.Value);
		}

		void numDZ_ValueChanging(object sender, System.EventArgs e)
		{
			SetTranslation(2, numDZ.Value);
		}

		void numDZ_ValueChanged(object sender, System.EventArgs e)
		{
			SetTranslation(2, numDZ.Value);
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (ParentTool != null)
			{
				var result = ParentTool.Finish(false);

				// With no tool stack the tool is finished but nothing is popped.
				var toolStack = ParentTool.Document.ToolStack;
				if (toolStack != null)
				{
					// GoOn means the move is not finished, so the tool stays on the stack.
					if (result != Tool.Result.GoOn)
					{
						toolStack.Pop(result);
					}
				}
			}
		}
		
		#endregion Event Handling End //

		#region Methods Begin //

		/// <summary>
		/// p selects the axis: 0 for X, 1 for Y, 2 for Z; other values do nothing.
		/// </summary>
		private void SetTranslation(int p,double dist1)
		{
			var parent = this.MoveTool;
			if (parent != null)
			{
				int i2 = p;
				switch (i2)
				{
					case 0:
					parent.Translation.x = dist1;
					// Unchecking X gives Enabled false and value 0, so Translation.x becomes 0 and
					// DisableX true; checking it again clears DisableX but keeps 0 until the value
					// is edited.
					parent.DisableX = !this.numDX.Enabled;
					break;
					case 1:
					parent.Translation.y = dist1;
					parent.DisableY = !this.numDY.Enabled;
					break;
					case 2:
					parent.Translation.z = dist1;
					parent.DisableZ = !this.numDZ.Enabled;
					break;
				}
			}
		}
		
		#endregion Methods End //


				#region Component Designer generated code
		/// <summary>
		/// Handlers are attached here, before the constructor assigns any value, so those
		/// assignments can already reach the tool.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(Brivelin.CyCore.Tools.ToolMoveOptionsControl));
			this.numDX = new Brivelin.CyGUI.Controls.NumericEditor();
			this.btnOk = new System.Windows.Forms.Button();
			this.numDY = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numDZ = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkDX = new System.Windows.Forms.CheckBox();
			this.chkDY = new System.Windows.Forms.CheckBox();
			this.chkDZ = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)this.numDX).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numDY).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numDZ).BeginInit();
			this.SuspendLayout();
			// 
			// numDX
			// 
			this.numDX.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDX, "numDX");
			this.numDX.MinValue = -100.0;
			((System.Windows.Forms.Control)this.numDX).Name = "numDX";
			this.numDX.Value = 1.0;
			this.numDX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
			this.numDX.ValueChanging += new System.EventHandler(this.numDX_ValueChanging);
			this.numDX.ValueChanged += new System.EventHandler(this.numDX_ValueChanged);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// numDY
			// 
			this.numDY.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDY, "numDY");
			this.numDY.MinValue = -100.0;
			((System.Windows.Forms.Control)this.numDY).Name = "numDY";
			this.numDY.Value = 1.0;
			this.numDY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
			this.numDY.ValueChanging += new System.EventHandler(this.numDY_ValueChanging);
			this.numDY.ValueChanged += new System.EventHandler(this.numDY_ValueChanged);
			// 
			// numDZ
			// 
			this.numDZ.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDZ, "numDZ");
			this.numDZ.MinValue = -100.0;
			((System.Windows.Forms.Control)this.numDZ).Name = "numDZ";
			this.numDZ.Value = 1.0;
			this.numDZ.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
			this.numDZ.ValueChanging += new System.EventHandler(this.numDZ_ValueChanging);
			this.numDZ.ValueChanged += new System.EventHandler(this.numDZ_ValueChanged);
			// 
			// chkDX
			// 
			resources.ApplyResources(this.chkDX, "chkDX");
			this.chkDX.Name = "chkDX";
			this.chkDX.CheckedChanged += new System.EventHandler(this.chkDX_CheckedChanged);
			// 
			// chkDY
			// 
			resources.ApplyResources(this.chkDY, "chkDY");
			this.chkDY.Name = "chkDY";
			this.chkDY.CheckedChanged += new System.EventHandler(this.chkDY_CheckedChanged);
			// 
			// chkDZ
			// 
			resources.ApplyResources(this.chkDZ, "chkDZ");
			this.chkDZ.Name = "chkDZ";
			this.chkDZ.CheckedChanged += new System.EventHandler(this.chkDZ_CheckedChanged);
			// 
			// ToolMoveOptionsControl
			// 
			this.Controls.Add(this.chkDZ);
			this.Controls.Add(this.chkDY);
			this.Controls.Add(this.chkDX);
			this.Controls.Add(this.numDZ);
			this.Controls.Add(this.numDY);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.numDX);
			this.Name = "ToolMoveOptionsControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)this.numDX).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numDY).EndInit();
			((System.ComponentModel.ISupportInitialize)this.numDZ).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Component Designer generated code
	}
}
