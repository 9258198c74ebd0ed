/*
 * Shows and edits which walls of a dormer get created (front, left and right) and whether the
 * front wall is supported at its top or bottom. UpdateDialogData copies these values between the
 * controls and the DormerBaseProperties held in Data, in either direction. A flag stops it from
 * re-entering itself and stops the control change events it fires from being reported as user
 * edits. The three property buttons open a list dialog on the chosen wall's wall and layout
 * properties. Those properties come from the parent dormer, or from the application defaults when
 * there is no parent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Roof;

namespace Brivelin.PlugIns.RoofConstruction.Dormers
{
	public class DormerWallPage : CyUserDialogPage
	{

#region Constructor

		public DormerWallPage()
		{
			InitializeComponent();

		}

#endregion

#region Dispose

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
#endregion

#region UpdateData
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A call made while an update is already running returns NothingDone at once, so
			// nested calls do not read or write the same controls twice.
			if(this.updatingDialogData)
			{
				return UpdateDialogDataResult.NothingDone;
			}

			DormerBaseProperties props = this.Data as DormerBaseProperties;
			if(props==null)
			{
				return UpdateDialogDataResult.NoDataOrInvalidType;
			}
			// The flag is set only after the type check, so the early return for missing data
			// never leaves it set.
			updatingDialogData = true;
			// Starts as Error, so any exception caught below makes Error the result.
			UpdateDialogDataResult retVal = UpdateDialogDataResult.Error;

			try
			{

				// False means loading values from props into the controls; true means writing the
				// controls back into props.
				if(updateDialogData==false)
				{
								//if e.g a dormer is being created and the cancel button is hit, we could have null pointers in props.
					if(props.SecFront==null || props.SecFront.WallInfo == null)
					{
						// With no front section, the checkbox is always disabled. The group and
						// button stay enabled only when props has no Parent, so a new dormer can
						// still open its default front-wall properties.
						this.grpFrontWall.Enabled = props.Parent == null;
						this.chkCreateFrontWall.Enabled = false;
						this.btnFrontWallProps.Enabled = props.Parent == null;
						this.grpSupportingType.Enabled = false;
						this.optSupportingType.Enabled = false;
					}
					else
					{
						chkCreateFrontWall.Checked = props.SecFront.WallInfo.Create;
						// Any other enum value leaves the option set's current selection
						// unchanged.
						switch(props.SecFront.WallInfo.SupportingPointType)
						{
							case eSupportingPoint.Top:
							{
								optSupportingType.CheckedIndex = 0;
								break;
							}
							case eSupportingPoint.Bottom:
							{
								optSupportingType.CheckedIndex = 1;
								break;
							}
						}
					}
					if(props.SecLeft==null || props.SecLeft.WallInfo == null)
					{
						this.grpLeftWall.Enabled = props.Parent == null;
						this.chkCreateLeftWall.Enabled = false;
						this.btnLeftWallProps.Enabled = props.Parent == null;
					}
					else
					{
						chkCreateLeftWall.Checked = props.SecLeft.WallInfo.Create;
					}
					if(props.SecRight==null || props.SecRight.WallInfo == null)
					{
						this.grpRightWall.Enabled = props.Parent == null;
						this.chkCreateRightWall.Enabled = false;
						this.btnRightWallProps.Enabled = props.Parent == null;
					}
					else
					{
						chkCreateRightWall.Checked = props.SecRight.WallInfo.Create;
					}

					retVal = UpdateDialogDataResult.GuiUpdated;

				}
				else
				{
					// Writing back skips the front section when it or its WallInfo is null, as the
					// load path does; the left and right sections are not checked, so a missing
					// one throws here and is only logged, leaving the result as Error.
					if(props.SecFront!=null && props.SecFront.WallInfo!=null)
						props.SecFront.WallInfo.Create = chkCreateFrontWall.Checked;
					props.SecLeft.WallInfo.Create = chkCreateLeftWall.Checked;
					props.SecRight.WallInfo.Create = chkCreateRightWall.Checked;

					if(props.SecFront!=null && props.SecFront.WallInfo!=null)
					switch(optSupportingType.CheckedIndex)
					{
						case 0:
						{
							props.SecFront.WallInfo.SupportingPointType = eSupportingPoint.Top;
							break;
						}
						case 1:
						{
							props.SecFront.WallInfo.SupportingPointType = eSupportingPoint.Bottom;
							break;
						}
					}

					retVal = UpdateDialogDataResult.DataUpdated;
				}
			}
			catch(Exception ex)
			{
				// Exceptions are logged and not rethrown, so the caller sees only the Error
				// result.
				Logging.Log(this,"UpdateDialogData(bool)",ex,LoggingType.Error);
			}
			finally
			{
				// Reset even after an exception; otherwise every later call would return
				// NothingDone.
				this.updatingDialogData = false;
			}
			return retVal;
		}
#endregion

#region Event Handling
		private void DataChanged(object sender, System.EventArgs e)
		{
			// Changes caused by UpdateDialogData itself are ignored, so only user edits raise the
			// page-changed event.
			if(this.updatingDialogData==false)this.OnDialogPageChanged(sender, e);
		}

		private void FrontWall_Click(object sender, System.EventArgs e)
		{
			ShowWallProperties(WallLocation.Front)	;
		}

		private void RightWall_Click(object sender, System.EventArgs e)
		{
			ShowWallProperties(WallLocation.Right)	;
		}

		private void LeftWall_Click(object sender, System.EventArgs e)
		{
			ShowWallProperties(WallLocation.Left)	;
		}

		private void ShowWallProperties(WallLocation wallType)
		{
			DormerBaseProperties dormerProps = this.Data as DormerBaseProperties;

			if(dormerProps!=null)
			{

				BasePropertiesCollList list = new BasePropertiesCollList(null,2);

				BaseWallProperties wallProps=null;
				BaseLayoutProperties layoutProps=null;
				
				BaseDormer dormer = dormerProps.Parent as BaseDormer;

				//if the parent is null then we are creating a new dormer. so lookup the default settings
				if(dormer==null)
				{
					// Defaults are looked up by the dormer's object type plus a subtype derived
					// from the wall location.
					wallProps = (BaseWallProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(dormerProps.BaseObjectType,BaseDormer.WallSubType(wallType),typeof(BaseWallProperties));
					layoutProps = (BaseLayoutProperties )Brivelin.CyCore.Application.BaseProps.FindBaseProperties(dormerProps.BaseObjectType,BaseDormer.WallSubType(wallType),typeof(BaseLayoutProperties));
				}
				else if(dormer.FrontWallProps!=null && dormer.FrontWallLayoutProps!=null)
				{
					// Only the front-wall properties are checked here. A null left or right value
					// is simply left out of the list below.
					switch(wallType)
					{
						case WallLocation.Front:
						{
							wallProps = dormer.FrontWallProps;
							layoutProps = dormer.FrontWallLayoutProps;
							break;
						}
						case WallLocation.Left:
						{
							wallProps = dormer.LeftWallProps;
							layoutProps = dormer.LeftWallLayoutProps;
							break;
						}
						case WallLocation.Right:
						{
							wallProps = dormer.RightWallProps;
							layoutProps = dormer.RightWallLayoutProps;
							break;
						}
					}
				}

				if(wallProps!=null)list.Add(wallProps);
				if(layoutProps!=null)list.Add(layoutProps);

				// If neither properties object was found, no dialog opens.
				if(list.Count==0)return;
				CyListDialog dlg = new CyListDialog(DialogCreateFlags.CanClose | DialogCreateFlags.EditProperties | DialogCreateFlags.ShowAsDockedSinglePage);
	
				dlg.ShowDialog(this,list);

			}


		}

#endregion

#region Windows Form Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnFrontWallProps;
		private System.Windows.Forms.GroupBox grpFrontWall;
		private System.Windows.Forms.CheckBox chkCreateFrontWall;
		private System.Windows.Forms.GroupBox grpLeftWall;
		private System.Windows.Forms.Button btnLeftWallProps;
		private System.Windows.Forms.CheckBox chkCreateLeftWall;
		private System.Windows.Forms.GroupBox grpRightWall;
		private System.Windows.Forms.Button btnRightWallProps;
		private System.Windows.Forms.CheckBox chkCreateRightWall;
		/// <summary>
		/// This group sits inside grpFrontWall, so disabling the front group also disables the
		/// supporting-type choice.
		/// </summary>
		private System.Windows.Forms.GroupBox grpSupportingType;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optSupportingType;


		/// <summary>
		/// The two option items are added in order, and UpdateDialogData relies on that order: item
		/// 0 means Top and item 1 means Bottom. Both checkboxes and the option set report changes
		/// through DataChanged.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DormerWallPage));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this.btnFrontWallProps = new System.Windows.Forms.Button();
			this.grpFrontWall = new System.Windows.Forms.GroupBox();
			this.chkCreateFrontWall = new System.Windows.Forms.CheckBox();
			this.grpSupportingType = new System.Windows.Forms.GroupBox();
			this.optSupportingType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.grpLeftWall = new System.Windows.Forms.GroupBox();
			this.btnLeftWallProps = new System.Windows.Forms.Button();
			this.chkCreateLeftWall = new System.Windows.Forms.CheckBox();
			this.grpRightWall = new System.Windows.Forms.GroupBox();
			this.btnRightWallProps = new System.Windows.Forms.Button();
			this.chkCreateRightWall = new System.Windows.Forms.CheckBox();
			this.grpFrontWall.SuspendLayout();
			this.grpSupportingType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optSupportingType)).BeginInit();
			this.grpLeftWall.SuspendLayout();
			this.grpRightWall.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// btnFrontWallProps
			// 
			resources.ApplyResources(this.btnFrontWallProps, "btnFrontWallProps");
			this.btnFrontWallProps.Name = "btnFrontWallProps";
			this.btnFrontWallProps.Click += new System.EventHandler(this.FrontWall_Click);
			// 
			// grpFrontWall
			// 
			this.grpFrontWall.Controls.Add(this.btnFrontWallProps);
			this.grpFrontWall.Controls.Add(this.chkCreateFrontWall);
			this.grpFrontWall.Controls.Add(this.grpSupportingType);
			resources.ApplyResources(this.grpFrontWall, "grpFrontWall");
			this.grpFrontWall.Name = "grpFrontWall";
			this.grpFrontWall.TabStop = false;
			// 
			// chkCreateFrontWall
			// 
			resources.ApplyResources(this.chkCreateFrontWall, "chkCreateFrontWall");
			this.chkCreateFrontWall.Name = "chkCreateFrontWall";
			this.chkCreateFrontWall.CheckedChanged += new System.EventHandler(this.DataChanged);
			// 
			// grpSupportingType
			// 
			this.grpSupportingType.Controls.Add(this.optSupportingType);
			resources.ApplyResources(this.grpSupportingType, "grpSupportingType");
			this.grpSupportingType.Name = "grpSupportingType";
			this.grpSupportingType.TabStop = false;
			// 
			// optSupportingType
			// 
			this.optSupportingType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this.optSupportingType.ItemOrigin = new System.Drawing.Point(0, 4);
			valueListItem1.DataValue = "Default Item";
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem2.DataValue = "";
			resources.ApplyResources(valueListItem2, "valueListItem2");
			this.optSupportingType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																						   valueListItem1,
																						   valueListItem2});
			this.optSupportingType.ItemSpacingVertical = 2;
			resources.ApplyResources(this.optSupportingType, "optSupportingType");
			this.optSupportingType.Name = "optSupportingType";
			this.optSupportingType.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.optSupportingType.ValueChanged += new System.EventHandler(this.DataChanged);
			// 
			// grpLeftWall
			// 
			this.grpLeftWall.Controls.Add(this.btnLeftWallProps);
			this.grpLeftWall.Controls.Add(this.chkCreateLeftWall);
			resources.ApplyResources(this.grpLeftWall, "grpLeftWall");
			this.grpLeftWall.Name = "grpLeftWall";
			this.grpLeftWall.TabStop = false;
			// 
			// btnLeftWallProps
			// 
			resources.ApplyResources(this.btnLeftWallProps, "btnLeftWallProps");
			this.btnLeftWallProps.Name = "btnLeftWallProps";
			this.btnLeftWallProps.Click += new System.EventHandler(this.LeftWall_Click);
			// 
			// chkCreateLeftWall
			// 
			resources.ApplyResources(this.chkCreateLeftWall, "chkCreateLeftWall");
			this.chkCreateLeftWall.Name = "chkCreateLeftWall";
			this.chkCreateLeftWall.CheckedChanged += new System.EventHandler(this.DataChanged);
			// 
			// grpRightWall
			// 
			this.grpRightWall.Controls.Add(this.btnRightWallProps);
			this.grpRightWall.Controls.Add(this.chkCreateRightWall);
			resources.ApplyResources(this.grpRightWall, "grpRightWall");
			this.grpRightWall.Name = "grpRightWall";
			this.grpRightWall.TabStop = false;
			// 
			// btnRightWallProps
			// 
			resources.ApplyResources(this.btnRightWallProps, "btnRightWallProps");
			this.btnRightWallProps.Name = "btnRightWallProps";
			this.btnRightWallProps.Click += new System.EventHandler(this.RightWall_Click);
			// 
			// chkCreateRightWall
			// 
			resources.ApplyResources(this.chkCreateRightWall, "chkCreateRightWall");
			this.chkCreateRightWall.Name = "chkCreateRightWall";
			this.chkCreateRightWall.CheckedChanged += new System.EventHandler(this.DataChanged);
			// 
			// DormerWallPage
			// 
			this.Controls.Add(this.grpFrontWall);
			this.Controls.Add(this.grpLeftWall);
			this.Controls.Add(this.grpRightWall);
			this.Name = "DormerWallPage";
			resources.ApplyResources(this, "$this");
			this.grpFrontWall.ResumeLayout(false);
			this.grpSupportingType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.optSupportingType)).EndInit();
			this.grpLeftWall.ResumeLayout(false);
			this.grpRightWall.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
