/*
 * Edits surface element settings in a dialog page: the rabbet width, whether sub-elements are
 * created, and the sub-element width, height and thickness. UpdateDialogData copies these values
 * between the controls and the page's Data object, in either direction. With preInitialize the
 * constructor only reads the stored size and caption, and the controls are built later in
 * PostInitialize. When Data is view point properties and the page finishes with OK, its name is
 * checked against the view points in interiorSubELemCollList; on a clash the user can cancel or
 * overwrite. A name change can also rename the output file of a sibling render settings page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.SurfaceEditor
{
	public class SurfaceElementsPropertiesPage : CyUserDialogPage
	{
		private IContainer components;
		private GroupBox grpElements;
		private NumericEditor numRabbetWidth;
		private Label lblDistance;
		private CheckBox chkCreateSubElements;
		private NumericEditor numSubElementHeight;
		private NumericEditor numSubElementWidth;
		private NumericEditor numSubElementThickness;
		private Label label1;
		private Label label2;
		private Label label3;

		public SurfaceElementsPropertiesPage()
			: this(false)
		{
		}

		/// <summary>
		/// Holds the objects searched for name clashes; only entries that are BViewPoint are
		/// compared, and the list starts empty.
		/// </summary>
		private BaseObjectCollList interiorSubELemCollList = new BaseObjectCollList();

		public SurfaceElementsPropertiesPage(bool preInitialize)
		{
			if (!preInitialize)
			{
				InitDialogs();
				return;
			}
			// The deferred path builds no controls, so InitDialogs must run through PostInitialize
			// before the page is used.
			this.preInitialized = true;
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SurfaceElementsPropertiesPage));
			this.preInitSize = (Size)componentResourceManager.GetObject("$this.Size");
			this.preInitText = componentResourceManager.GetString("$this.Text");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SurfaceElementsPropertiesPage));
			this.grpElements = new GroupBox();
			this.numRabbetWidth = new NumericEditor();
			this.lblDistance = new Label();
			this.chkCreateSubElements = new CheckBox();
			this.numSubElementHeight = new NumericEditor();
			this.numSubElementWidth = new NumericEditor();
			this.numSubElementThickness = new NumericEditor();
			this.label1 = new Label();
			this.label2 = new Label();
			this.label3 = new Label();
			this.grpElements.SuspendLayout();
			((ISupportInitialize)(this.numRabbetWidth)).BeginInit();
			((ISupportInitialize)(this.numSubElementHeight)).BeginInit();
			((ISupportInitialize)(this.numSubElementWidth)).BeginInit();
			((ISupportInitialize)(this.numSubElementThickness)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpElements
			// 
			this.grpElements.Controls.Add(this.numRabbetWidth);
			this.grpElements.Controls.Add(this.lblDistance);
			this.grpElements.Controls.Add(this.chkCreateSubElements);
			this.grpElements.Controls.Add(this.numSubElementHeight);
			this.grpElements.Controls.Add(this.numSubElementWidth);
			this.grpElements.Controls.Add(this.numSubElementThickness);
			this.grpElements.Controls.Add(this.label1);
			this.grpElements.Controls.Add(this.label2);
			this.grpElements.Controls.Add(this.label3);
			resources.ApplyResources(this.grpElements, "grpElements");
			this.grpElements.Name = "grpElements";
			this.grpElements.TabStop = false;
			// 
			// numRabbetWidth
			// 
			this.numRabbetWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numRabbetWidth, "numRabbetWidth");
			this.numRabbetWidth.MaxValue = 6.283185;
			this.numRabbetWidth.Name = "numRabbetWidth";
			this.numRabbetWidth.Value = 1;
			this.numRabbetWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			// 
			// lblDistance
			// 
			resources.ApplyResources(this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// chkCreateSubElements
			// 
			resources.ApplyResources(this.chkCreateSubElements, "chkCreateSubElements");
			this.chkCreateSubElements.Name = "chkCreateSubElements";
			this.chkCreateSubElements.UseVisualStyleBackColor = true;
			// 
			// numSubElementHeight
			// 
			this.numSubElementHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSubElementHeight, "numSubElementHeight");
			this.numSubElementHeight.Name = "numSubElementHeight";
			this.numSubElementHeight.Value = 1;
			this.numSubElementHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			// 
			// numSubElementWidth
			// 
			this.numSubElementWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSubElementWidth, "numSubElementWidth");
			this.numSubElementWidth.Name = "numSubElementWidth";
			this.numSubElementWidth.Value = 1;
			this.numSubElementWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			// 
			// numSubElementThickness
			// 
			this.numSubElementThickness.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSubElementThickness, "numSubElementThickness");
			this.numSubElementThickness.MaxValue = 6.283185;
			this.numSubElementThickness.Name = "numSubElementThickness";
			this.numSubElementThickness.Value = 1;
			this.numSubElementThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// SurfaceElementsPropertiesPage
			// 
			this.Controls.Add(this.grpElements);
			this.Name = "SurfaceElementsPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.FinishedDialogPage += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.IfViewPointExistsInView);
			this.grpElements.ResumeLayout(false);
			this.grpElements.PerformLayout();
			((ISupportInitialize)(this.numRabbetWidth)).EndInit();
			((ISupportInitialize)(this.numSubElementHeight)).EndInit();
			((ISupportInitialize)(this.numSubElementWidth)).EndInit();
			((ISupportInitialize)(this.numSubElementThickness)).EndInit();
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A call made while a transfer is already running returns Failed and changes nothing.
			if (this.updatingDialogData)
				return UpdateDialogDataResult.Failed;
			this.updatingDialogData = true;
			var element = Data as SurfaceElementsProperties;
			if (element == null)
			{
				// The flag is cleared before this early return so that later calls are not
				// rejected.
				updatingDialogData = false;
				return UpdateDialogDataResult.FailedObjectNull;
			}

			UpdateDialogDataResult retResult;
			// True copies the controls into the data and reports UpdatedBaseData; false loads the
			// controls from the data and reports Initialized.
			if (updateDialogData)
			{
				element.Rabbet = numRabbetWidth.Value;
				element.CreateSubElements = chkCreateSubElements.Checked;
				// The vector order is width, height, thickness as x, y, z. The read-back below
				// must keep the same mapping.
				element.Dimensions = new Vector3(numSubElementWidth.Value, numSubElementHeight.Value, numSubElementThickness.Value);

				retResult = UpdateDialogDataResult.UpdatedBaseData;

			}
			else
			{
				numRabbetWidth.Value = element.Rabbet;
				chkCreateSubElements.Checked = element.CreateSubElements;
				numSubElementWidth.Value = element.Dimensions.x;
				numSubElementThickness.Value = element.Dimensions.z;
				numSubElementHeight.Value = element.Dimensions.y;

				retResult = UpdateDialogDataResult.Initialized;
			}
			updatingDialogData = false;
			return retResult;
		}

		private void InitDialogs()
		{
			InitializeComponent();
			// These three editors and the checkbox report edits to the base page; they can only be
			// hooked after InitializeComponent has created them.
			numSubElementHeight.ValueChanging += base.OnDialogPageChanging;
			numSubElementThickness.ValueChanging += base.OnDialogPageChanging;
			numSubElementWidth.ValueChanging += base.OnDialogPageChanging;
			chkCreateSubElements.CheckedChanged += base.OnDialogPageChanging;
		}

		/// <summary>
		/// With justChk it returns false at the first view point whose name equals Data's name.
		/// Without justChk it renames Data to the default name plus a number until no view point
		/// matches, then returns true.
		/// </summary>
		private bool IfViewPointExistsInView(bool justChk)
		{
			var originalVp = Data as ViewPointProperties;
			var i = 1;
			for (var j = 0; j < interiorSubELemCollList.Count; j++)
			{
				var viewPoint = interiorSubELemCollList[j] as BViewPoint;
				if (viewPoint != null)
				{
					if (originalVp != null)
					{
						if (!(viewPoint.Props.ObjectName != originalVp.ObjectName))
						{
							if (justChk)
								return false;
							i++;

							originalVp.ObjectName = ResourceHelper.GetString("strViewPointDefaultName") + " " + i;
							// Setting j to -1 restarts the scan at index 0, because the new name
							// may match an entry already passed; with suffixes 2 and 3 taken, i
							// moves from 2 to 3 to 4.
							j = -1;
						}
					}
				}
			}
			return true;
		}

		private void IfViewPointExistsInView(object sender, CyFinishDialogEventArgs e)
		{
			// Renaming happens only when the dialog closes with OK.
			if (e.Result == DialogResult.OK)
				IfViewPointExistsInView(false);
		}

		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishingDialogPage(sender, e);
			// Checks run only for OK; the base handler is always called first.
			if (e.Result != DialogResult.OK)
				return;
			var originalVp = Data as ViewPointProperties;

			if (originalVp != null)
			{
				if (!IfViewPointExistsInView(true))
				{
					string msg = ResourceHelper.GetString("msgViewPointExists");
					string title = ResourceHelper.GetString("strOverWriteViewPoint");
					string objectName = originalVp.ObjectName + '\n';
					// Answering No cancels the finish and leaves the name as it is. Yes removes
					// every view point with that name from its foil, so the edited one replaces
					// them.
					if (MessageBox.Show(string.Format(msg, objectName), title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						e.Cancel = true;
					}
					else
					{
						foreach (BViewPoint viewPoint in interiorSubELemCollList)
						{
							if (viewPoint.Props.ObjectName == originalVp.ObjectName)
							{
								viewPoint.Foil.RemoveBaseObject(viewPoint);
							}
						}
					}
				}
				// This runs even after the clash prompt, so an empty name always cancels with a
				// message.
				if (originalVp.ObjectName == string.Empty)
				{
					MessageBox.Show(ResourceHelper.GetString("msgEmptyViewPointName"));
					e.Cancel = true;
				}
			}
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			InitDialogs();
		}

		/// <summary>
		/// Ignored while UpdateDialogData is transferring values, so loading the controls does not
		/// rewrite file names.
		/// </summary>
		private void OnNameChanged(object sender, EventArgs e)
		{
			if (updatingDialogData)
				return;
			var viewPointProperties = Data as ViewPointProperties;
			if (viewPointProperties == null)
				return;
			var objectName = viewPointProperties.ObjectName;
			// Removes each invalid file name character from the name, so a name like "A/B" becomes
			// "AB" before it goes into a path.
			var rangeOfInvalidFilePath = new List<char>(Path.GetInvalidFileNameChars());
			var result = viewPointProperties.ObjectName;
			foreach (var @char in rangeOfInvalidFilePath)
			{
				result = result.Replace(@char.ToString(), "");
			}
			foreach (CyPageNode current in PageNode.DialogPageContainer.PageNodes)
			{
				// Only the first other page whose data is RenderSettings is changed; the break
				// below stops the loop after it.
				if (current.DialogPage != this)
				{
					var renderSettings = current.DataObject as RenderSettings;
					if (renderSettings != null)
					{
						var baseName = string.Empty;
						if (!string.IsNullOrEmpty(renderSettings.FileName))
							baseName = Path.GetFileNameWithoutExtension(renderSettings.FileName);
						// With no file base name, a name is built from the directory, the cleaned
						// name and the old extension.
						if (string.IsNullOrEmpty(baseName))
						{
							var fileExtension = Path.GetExtension(renderSettings.FileName);
							renderSettings.FileName = Path.GetDirectoryName(renderSettings.FileName) + result + fileExtension;
						}
						else if (baseName == objectName) {
							var fileExtension = Path.GetExtension(renderSettings.FileName);
							renderSettings.FileName = Path.GetDirectoryName(renderSettings.FileName);
							renderSettings.FileName = Path.Combine(renderSettings.FileName, result + fileExtension);
							renderSettings.StartFireUpdateDialog();
						}
						// The page node's caption takes the raw name, not the cleaned one.
						current.Text = viewPointProperties.ObjectName;
						break;
					}
				}
			}
		}
	}
}
