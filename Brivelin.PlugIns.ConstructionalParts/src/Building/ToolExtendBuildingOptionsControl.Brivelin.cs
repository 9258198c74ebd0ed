/*
 * Lays out the extend-building options panel: three length editors for the X, Y and Z offset, each
 * paired with a check box, plus an OK button. All of them are wired to handlers in the class's
 * other partial declaration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Provides a control to get and change the translation of the extend building tool visually (screen).
	/// </summary>
	public partial class ToolExtendBuildingOptionsControl
	{
		private NumericEditor numDx;
		private NumericEditor numDy;
		private NumericEditor numDz;
		/// <summary>
		/// Unchecking a box disables its editor and resets that offset to 0 on the parent tool.
		/// </summary>
		private CheckBox chkDx;
		private CheckBox chkDy;
		private CheckBox chkDz;
		private Button mBtnOk;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ToolMoveOptionsControl));
			numDx = new NumericEditor();
			mBtnOk = new Button();
			numDy = new NumericEditor();
			numDz = new NumericEditor();
			chkDx = new CheckBox();
			chkDy = new CheckBox();
			chkDz = new CheckBox();
			((System.ComponentModel.ISupportInitialize)(numDx)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(numDy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(numDz)).BeginInit();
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
			numDx.ValueChanging += new EventHandler(NumDx_ValueChanging);
			numDx.ValueChanged += new EventHandler(NumDx_ValueChanged);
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
			// numDz
			// 
			numDz.BackColor = Color.Transparent;
			resources.ApplyResources(numDz, "numDZ");
			numDz.MinValue = -100;
			numDz.Name = "numDZ";
			numDz.Value = 1;
			numDz.ValueType = NumericValueType.CurrentLengthValueType;
			numDz.ValueChanging += new EventHandler(NumDz_ValueChanging);
			numDz.ValueChanged += new EventHandler(NumDz_ValueChanged);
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
			// chkDz
			// 
			resources.ApplyResources(chkDz, "chkDZ");
			chkDz.Name = "chkDZ";
			chkDz.CheckedChanged += new EventHandler(ChkDz_CheckedChanged);
			// 
			// ToolExtendBuildingOptionsControl
			// 
			Controls.Add(chkDz);
			Controls.Add(chkDy);
			Controls.Add(chkDx);
			Controls.Add(numDz);
			Controls.Add(numDy);
			Controls.Add(mBtnOk);
			Controls.Add(numDx);
			Name = "ToolExtendBuildingOptionsControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(numDx)).EndInit();
			((System.ComponentModel.ISupportInitialize)(numDy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(numDz)).EndInit();
			ResumeLayout(false);
		}
	}
}
