/*
 * Drop-down button whose popup hosts an ExportOptionsControl for the ExportOptions held here. The
 * popup control is created on the first Opening and reloaded with the current options on every
 * later Opening. Its DataChanged is forwarded as ExportOptionsChanged, and Escape inside it closes
 * the popup.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using CyUtil = Brivelin.PrilaZo;
using CyGUI = Brivelin.CyGUI;

namespace Brivelin.PlugIns.DxfExport.Controls
{
	[DefaultEvent("ExportOptionsChanged")]
	[ToolboxItem(true)]
	public class ExportOptionsSelector : UserControl
	{
		private ExportOptions data = null;
		private ExportOptionsControl exportOptionsControl = null;
		private UltraDropDownButton dropDownButton;
		private UltraPopupControlContainer popupControlContainer;
		private System.ComponentModel.IContainer components = null;
		private ExportOptionsChangedEventHandler exportOptionsChanged = null;

		public ExportOptionsSelector()
		{
			this.InitializeComponent();

			// This link is made after InitializeComponent because the popup container is created
			// there; the button then opens it.
			this.dropDownButton.PopupItem = this.popupControlContainer;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.ComponentModel.Component"></see> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Occurs when the user changed the text settings.
		/// </summary>
		[Description("Occurs when the user changed the text settings.")]
		public event ExportOptionsChangedEventHandler ExportOptionsChanged
		{
			add { this.exportOptionsChanged += value; }
			remove { this.exportOptionsChanged -= value; }
		}

		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ExportOptions ExportOptions
		{
			get { return this.data; }
			set
			{
				// ExportOptionsChanged is raised only once the popup control exists, so before the
				// first opening a new value is stored without notice. An open popup is not
				// reloaded here, only on its next Opening.
				this.data = value;
				if (this.exportOptionsControl != null)
				{
					this.FireExportOptionsChanged(new ExportOptionsChangedEventArgs(this.data));
				}
			}
		}

		private void popupControlContainer_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// On the first opening, Data is assigned before DataChanged is subscribed, so change
			// events raised while loading values are not forwarded. The reload in the else branch
			// runs with the subscription in place and can forward them.
			if (this.exportOptionsControl == null)
			{
				this.exportOptionsControl = new ExportOptionsControl();
				this.exportOptionsControl.Data = this.data;
				this.exportOptionsControl.BorderStyle = BorderStyle.FixedSingle;
				this.exportOptionsControl.KeyDown += new KeyEventHandler(exportPrintSettingsControl_KeyDown);
				this.exportOptionsControl.DataChanged += new ExportOptionsChangedEventHandler(exportPrintSettingsControl_DataChanged);
				this.popupControlContainer.PopupControl = this.exportOptionsControl;
			}
			else
			{
				this.exportOptionsControl.Data = this.data;
			}
		}

		private void popupControlContainer_Opened(object sender, System.EventArgs e)
		{
			UltraPopupControlContainer ctrl = sender as UltraPopupControlContainer;
			if (ctrl != null && ctrl.PopupControl != null)
			{
				if (ctrl.PopupControl.ContainsFocus == false)
				{
					ctrl.PopupControl.Focus();
				}
				if (CyUtil.SystemConfig.IsDwmCompositionEnabled == true)
				{
					ctrl.PopupControl.Refresh();
				}
			}
		}

		/// <summary>
		/// Passes the child's event args on unchanged, so listeners get the same shared
		/// ExportOptions object.
		/// </summary>
		private void exportPrintSettingsControl_DataChanged(object sender, ExportOptionsChangedEventArgs e)
		{
			this.FireExportOptionsChanged(e);
		}

		private void exportPrintSettingsControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Escape is handled; other keys pass through.
			if (e.KeyCode == Keys.Escape)
			{
				this.popupControlContainer.Close();
			}
		}

		protected virtual void FireExportOptionsChanged(ExportOptionsChangedEventArgs e)
		{
			if (this.exportOptionsChanged != null)
			{
				this.exportOptionsChanged(this, e);
			}
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptionsSelector));
			this.dropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
			this.popupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
			this.SuspendLayout();
			// 
			// dropDownButton
			// 
			this.dropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
			resources.ApplyResources(this.dropDownButton, "dropDownButton");
			this.dropDownButton.Name = "dropDownButton";
			this.dropDownButton.RightAlignPopup = Infragistics.Win.DefaultableBoolean.True;
			this.dropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this.dropDownButton.WrapText = false;
			// 
			// popupControlContainer
			// 
			this.popupControlContainer.Opened += new System.EventHandler(this.popupControlContainer_Opened);
			this.popupControlContainer.Opening += new System.ComponentModel.CancelEventHandler(this.popupControlContainer_Opening);
			// 
			// ExportOptionsSelector
			// 
			this.Controls.Add(this.dropDownButton);
			this.Name = "ExportOptionsSelector";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}

		#endregion
	}
}
