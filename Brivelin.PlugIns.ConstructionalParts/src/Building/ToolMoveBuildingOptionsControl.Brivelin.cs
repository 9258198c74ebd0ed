/*
 * Lays out the move- and copy-building options panel: two length editors for the X and Y offset,
 * each with a check box, and an OK button. All of them are wired to handlers in the other partial
 * declaration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Controls;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Provides a control to get and change the translation of the move building tool or the copy building tool visually (screen).
	/// </summary>
	public partial class ToolMoveBuildingOptionsControl
	{
		private NumericEditor numDx;
		private NumericEditor numDy;
		/// <summary>
		/// Unchecking a box disables its editor and zeroes that offset on the parent tool.
		/// </summary>
		private CheckBox chkDx;
		private CheckBox chkDy;
		private Button mBtnOk;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ToolMoveBuildingOptionsControl));
			numDx = new NumericEditor();
			mBtnOk = new Button();
			numDy = new NumericEditor();
			chkDx = new CheckBox();
			chkDy = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(numDx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(numDy)).BeginInit();
			SuspendLayout();
			// 
			// numDx
			// 
			numDx.BackColor = Color.Transparent;
			resources.ApplyResources(numDx, "numDX");
			numDx.MinValue = -100;
			numDx.Name = "numDX";
			numDx.Value = 1;
			numDx.ValueType = NumericValueType.CurrentLengthValueType;
			numDx.ValueChanging += new EventHandler(NumDX_ValueChanging);
			numDx.ValueChanged += new EventHandler(NumDX_ValueChanged);
			// 
			// mBtnOk
			// 
			resources.ApplyResources(mBtnOk, "btnOk");
			mBtnOk.Name = "btnOk";
			mBtnOk.Click += new EventHandler(BtnOk_Click);
			// 
			// numDy
			// 
			numDy.BackColor = Color.Transparent;
			resources.ApplyResources(numDy, "numDY");
			numDy.MinValue = -100;
			numDy.Name = "numDY";
			numDy.Value = 1;
			numDy.ValueType = NumericValueType.CurrentLengthValueType;
			numDy.ValueChanging += new EventHandler(NumDy_ValueChanging);
			numDy.ValueChanged += new EventHandler(NumDy_ValueChanged);
			// 
			// chkDx
			// 
			resources.ApplyResources(chkDx, "chkDX");
			chkDx.Name = "chkDX";
			chkDx.CheckedChanged += new EventHandler(ChkDx_CheckedChanged);
			// 
			// chkDy
			// 
			resources.ApplyResources(chkDy, "chkDY");
			chkDy.Name = "chkDY";
			chkDy.CheckedChanged += new EventHandler(ChkDy_CheckedChanged);
			// 
			// ToolMoveBuildingOptionsControl
			// 
			Controls.Add(chkDy);
			Controls.Add(chkDx);
			Controls.Add(numDy);
			Controls.Add(mBtnOk);
			Controls.Add(numDx);
			Name = "ToolMoveBuildingOptionsControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(numDx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(numDy)).EndInit();
			ResumeLayout(false);
		}
	}
}
