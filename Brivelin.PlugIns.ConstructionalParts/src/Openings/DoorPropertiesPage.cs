/*
 * Edits the door part of an opening and keeps two size pairs in step: the opening width and height
 * (edtWidth, edtHeight) and the door element width and height, which differ by the opening's
 * rabbets when a rabbet type is set. UpdateDialogData moves values both ways: with true it writes
 * the controls into the BaseDoorProperties, and with false it draws the properties into the
 * controls and rebuilds the opening sizes from the element sizes. OnWidthHeightChanged converts
 * between the pairs according to its sender. It is also subscribed to the opening page's change
 * event from OnInitDialogPage until OnFinishedDialogPage. The updatingDialogData flag is set
 * around programmatic writes and saved and restored each time, so nested writes leave it as they
 * found it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Materials;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Controls;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	#region DoorPropertiesPage
	public partial class DoorPropertiesPage : CyUserDialogPage
	{
		//######################
		//## public methods
		//######################
		#region constructor\destructor
		public DoorPropertiesPage()
		{
			// Must run first, because every handler below is attached to a control it creates.
			InitializeComponent();
			initiallyFocusedControl = edtWidth;
			//--init catalog-category filter
			catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.Opening];
			//--event-handling
			this.edtHeight.ValueChanged += new EventHandler(this.OnWidthHeightChanged);
			// All four size fields share one handler that tells them apart by sender. Parapet
			// height goes to a separate handler and takes no part in the size sync.
			this.edtWidth.ValueChanged += new EventHandler(this.OnWidthHeightChanged);
			this.edtParapetHeight.ValueChanged += new EventHandler(this.OnNonVisualParamChanged);
			this.numElementWidth.ValueChanged += new EventHandler(this.OnWidthHeightChanged);
			this.numElementHeight.ValueChanged += new EventHandler(this.OnWidthHeightChanged);

			this.edtWidth.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.edtHeight.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.edtParapetHeight.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.numElementWidth.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.numElementHeight.ValueChanging += new EventHandler(this.OnDialogPageChanging);
			this.optHinge.ValueChanged += new EventHandler(this.OnVisualSubParamChanged);
			this.numRevealDepth.ValueChanged += new EventHandler(this.OnVisualSubParamChanged);
			this.numFrameDepth.ValueChanged += new EventHandler(this.OnVisualSubParamChanged);
			this.transformSelector.TextureTransformed += new EventHandler(this.OnTextureTransformed);
			this.materialSelector.MaterialChanged += new EventHandler(this.OnMaterialChanged);
			this.numDoorOverlap.ValueChanged += new EventHandler(this.OnVisualMediumSubParamChanged);
			this.numDoorRebate.ValueChanged += new EventHandler(this.OnVisualMediumSubParamChanged);
			// A frame-type change relabels and enables the frame fields only when UpdateDialogData
			// next runs, since UpdateEnabledState is called only there.
			this.optFrameType.ValueChanged += new EventHandler(this.OnVisualMediumSubParamChanged);
			this.numFrameWidth.ValueChanged += new EventHandler(this.OnVisualMediumSubParamChanged);
		}
		#endregion

		#region protected methods
		/// <summary>
		/// The material selector is initialised only when at least one material exists, and it
		/// selects index 0. The subscription made here is removed in OnFinishedDialogPage, and the
		/// base call runs after both steps.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BaseDoorProperties properties = this.Data as BaseDoorProperties;
			if (properties != null)
			{
				//--init material-selector
				if (properties.Materials.Count > 0) this.materialSelector.InitializeSelection(properties.Materials, 0);
				//--init transform-selectors
				this.transformSelector.TextureTransform = properties.FrameTexTransform;
			}
			//--subscribe to OpeningPropertiespage to update elementsize, when openingsize changes
			OpeningPropertiesPage openingpage = this.FindOpeningPage() as OpeningPropertiesPage;
			if (openingpage != null)
				openingpage.OpeningPropertiesChanged += new EventHandler(this.OnWidthHeightChanged);
			//--pass e to base
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// While a programmatic write is in progress, a nested call returns None and leaves the
			// properties untouched.
			if (updatingDialogData) return UpdateDialogDataResult.None;
			//--get dialogdata-info
			BaseDoorProperties properties = this.Data as BaseDoorProperties;
			if (properties == null) return UpdateDialogDataResult.Failed;
			//--update
			updatingDialogData = true;
			UpdateDialogDataResult result;
			// Only the element sizes are stored. The edtWidth and edtHeight values are not written
			// back; on draw they are rebuilt from the element sizes.
			if (updateDialogData)
			{
				//--dialogData <<< dialoggui ('edit')
				properties.Width = this.numElementWidth.Value;
				properties.Height = this.numElementHeight.Value;
				properties.ParapetHeight = this.edtParapetHeight.Value;
				// Index 0 means a left hinge, and the draw branch maps it back the same way.
				properties.LeftHinge = (optHinge.CheckedIndex == 0);
				properties.ObjectFile = this.catalogFileSelector.File;
				properties.DoorOverlap = this.numDoorOverlap.Value;
				properties.DoorRebate = this.numDoorRebate.Value;
				properties.FrameType = (DoorFrameType)optFrameType.CheckedIndex;
				properties.FrameWidth = this.numFrameWidth.Value;
				properties.FrameDepth = this.numFrameDepth.Value;
				properties.RevealDepth = this.numRevealDepth.Value;
				//--result
				result = UpdateDialogDataResult.Success;
			}
			else
			{
				//--dialoggui <<< dialogData ('draw')
				this.numElementWidth.Value = properties.Width;
				this.numElementHeight.Value = properties.Height;
				this.edtParapetHeight.Value = properties.ParapetHeight;
				// The element sizes must be set before these calls because both calls derive the
				// opening sizes from them. If no opening properties are found, both calls return
				// at once and the opening fields keep their previous values.
				BaseOpeningProperties openingprop = findOpeningProperties();
				updateWidth(openingprop);
				updateHeight(openingprop);
				this.optHinge.CheckedIndex = (properties.LeftHinge) ? 0 : 1;
				this.catalogFileSelector.File = properties.ObjectFile;
				this.numDoorOverlap.Value = properties.DoorOverlap;
				this.numDoorRebate.Value = properties.DoorRebate;
				this.optFrameType.CheckedIndex = (int)properties.FrameType;
				this.numFrameWidth.Value = properties.FrameWidth;
				this.numFrameDepth.Value = properties.FrameDepth;
				this.numRevealDepth.Value = properties.RevealDepth;
				//--result
				result = UpdateDialogDataResult.RedrawPage;
			}
			// Runs after both edit and draw, so the frame labels and enabled state always follow
			// the current frame type.
			UpdateEnabledState();
			//--reset flag
			updatingDialogData = false;
			//--return
			return result;
		}

		/// <summary>
		/// Removing a newly built delegate works because delegates with the same target and method
		/// compare equal.
		/// </summary>
		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishedDialogPage (sender, e);
			//~~unsubscribe to OpeningPropertiespage
			OpeningPropertiesPage openingpage = this.FindOpeningPage() as OpeningPropertiesPage;
			if (openingpage != null)
				openingpage.OpeningPropertiesChanged -= new EventHandler(this.OnWidthHeightChanged);
		}

		
		/// <summary>
		/// When opening properties exist, a change to an opening size rebuilds the matching element
		/// size, and a change to an element size rebuilds the matching opening size. Any other
		/// sender, such as the opening page's event, rebuilds both opening sizes. The base change
		/// notification fires even when no opening properties are found.
		/// </summary>
		public void OnWidthHeightChanged(object sender, EventArgs e)
		{
			BaseOpeningProperties openingprop = this.findOpeningProperties();
			if (openingprop != null)
			{
				//--opening-width has changed
				if (object.ReferenceEquals(sender, this.edtWidth))
				{
					//~~updated element-width
					bool f = this.updatingDialogData;
					this.updatingDialogData = true;
					// Example: edtWidth 1.00 with RabbetLeft 0.05 and RabbetRight 0.05 gives an
					// element width of 1.10, and updateWidth turns 1.10 back into 1.00.
					if (openingprop.RabbetType != RabbetType.None)
						this.numElementWidth.Value = this.edtWidth.Value + openingprop.RabbetLeft + openingprop.RabbetRight;
					else this.numElementWidth.Value = this.edtWidth.Value;
					this.updatingDialogData = f;
				}
				//--opening-height has changed
				else if (object.ReferenceEquals(sender, this.edtHeight))
				{
					//~~update element-height
					bool f = this.updatingDialogData;
					this.updatingDialogData = true;
					if (openingprop.RabbetType != RabbetType.None)
						this.numElementHeight.Value = this.edtHeight.Value + openingprop.RabbetTop + openingprop.RabbetBottom;
					else this.numElementHeight.Value = this.edtHeight.Value;
					this.updatingDialogData = f;
				}
				//--element-width changed
				else if (object.ReferenceEquals(sender, this.numElementWidth))
					updateWidth(openingprop);
				//--element-height changed
				else if (object.ReferenceEquals(sender, this.numElementHeight))
					updateHeight(openingprop);
				//~~object changed
				else
				{
					updateWidth(openingprop);
					updateHeight(openingprop);
				}
			}
			//--visual/geometric subparam changed
			base.OnVisualMediumSubParamChanged(this, e);
		}

		/// <summary>
		/// When the user chooses to take the object's size, it loads the scene node, uses its world
		/// extent x as the width and z as the height (each rounded to 4 places), then derives the
		/// opening sizes.
		/// </summary>
		void catalogFileSelector_FileChanged(object sender, FileChangedEventArgs e)
		{
			if (e.UseObjectSize)
			{
				ISceneNode node = SceneManager.LoadSceneNode(e.FileName);
				if (node != null)
				{
					Vector3 v = node.GetWorldExtends();
					if (v != null)
					{
						this.numElementWidth.Value = Util.Round(v.x, 4);
						this.numElementHeight.Value = Util.Round(v.z, 4);
						BaseOpeningProperties prop = findOpeningProperties();
						updateWidth(prop);
						updateHeight(prop);
					}
				}
			}
			// Fires whether or not a size was taken, and passes null event args.
			this.OnDialogPageChanged(this, null);
		}
		#endregion

		#region private methods

		/// <summary>
		/// Index 2 uses the enclosing-frame labels, and any other index uses the block-frame
		/// labels. Frame width and depth are enabled for indices above 0, and reveal depth only for
		/// 2. For example, index 1 shows the block labels, enables width and depth, and disables
		/// reveal depth.
		/// </summary>
		private void UpdateEnabledState()
		{
			if (this.optFrameType.CheckedIndex == 2)
			{
				this.lblFrameWidth.Text = ResourceHelper.GetString("strEnclosingFrameWidth");
				this.lblFrameDepth.Text = ResourceHelper.GetString("strEnclosingFrameDepth");
			}
			else
			{
				this.lblFrameWidth.Text = ResourceHelper.GetString("strBlockFrameWidth");
				this.lblFrameDepth.Text = ResourceHelper.GetString("strBlockFrameDepth");
			}
			this.lblFrameWidth.Enabled = this.optFrameType.CheckedIndex > 0;
			this.numFrameWidth.Enabled = this.optFrameType.CheckedIndex > 0;
			this.lblFrameDepth.Enabled = this.optFrameType.CheckedIndex > 0;
			this.numFrameDepth.Enabled = this.optFrameType.CheckedIndex > 0;
			this.lblRevealDepth.Enabled = this.optFrameType.CheckedIndex == 2;
			this.numRevealDepth.Enabled = this.optFrameType.CheckedIndex == 2;
		}

		/// <summary>
		/// Returns the first other page whose data object is a BaseOpeningProperties, or null when
		/// there is none.
		/// </summary>
		private CyDialogPage FindOpeningPage()
		{
			foreach (CyPageNode node in this.PageNode.DialogPageContainer.PageNodes)
				if (object.ReferenceEquals(node.DialogPage, this) == false)
				{
					BaseOpeningProperties opening = node.DataObject as BaseOpeningProperties;
					if (opening != null)
						return node.DialogPage;
				}
			return null;
		}


		/// <summary>
		/// Returns the first BaseOpeningProperties among the dialog data objects, or null when the
		/// list is empty or holds none.
		/// </summary>
		private BaseOpeningProperties findOpeningProperties()
		{
			BaseOpeningProperties result = null;
			foreach (CyDialogData dialogdata in this.Data.DialogDataObjects)
			{
				result = dialogdata as BaseOpeningProperties;
				if (result != null) break;
			}
			return result;
		}

		/// <summary>
		/// The inverse of the width branch in OnWidthHeightChanged: it subtracts both side rabbets
		/// from the element width. The flag is held while edtWidth is written.
		/// </summary>
		private void updateWidth(BaseOpeningProperties openingprop)
		{
			if (openingprop == null) return;
			bool f = this.updatingDialogData;
			this.updatingDialogData = true;
			if (openingprop.RabbetType != RabbetType.None)
				this.edtWidth.Value = this.numElementWidth.Value - openingprop.RabbetLeft - openingprop.RabbetRight;
			else
				this.edtWidth.Value = this.numElementWidth.Value;
			this.updatingDialogData = f;
		}

		/// <summary>
		/// The vertical counterpart of updateWidth, using the top and bottom rabbets.
		/// </summary>
		private void updateHeight(BaseOpeningProperties openingprop)
		{
			if (openingprop == null) return;
			bool f = this.updatingDialogData;
			this.updatingDialogData = true;
			if (openingprop.RabbetType != RabbetType.None)
				this.edtHeight.Value = this.numElementHeight.Value - openingprop.RabbetTop - openingprop.RabbetBottom;
			else
				this.edtHeight.Value = this.numElementHeight.Value;
			this.updatingDialogData = f;
		}
		#endregion
	}
	#endregion
}
