using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Controls;
using Infragistics.Win.UltraWinEditors;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Provides the GUI for a category selection.
	/// </summary>	
	public class CatalogFileSelectionControl : UserControl
	{
		private Panel							pnlBorder;
		private UltraCheckEditor chkUseObjectSize;
		private Label							lblHint;
		private CatalogCategoryListView	categoryListView;
		private System.ComponentModel.IContainer components;

		private bool							useObjectSize = true;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogFileSelectionControl"/> class.
		/// </summary>
		public CatalogFileSelectionControl() 
		{
			this.InitializeComponent();

			// Reads the persisted "UseObjectSize" choice from this control's GUI config category.
			// It defaults to checked when the category, the option or its value is missing.
			string name = GlobalConfig.GetCategoryName(CyConfigCategoryType.GUI, this);

			CyConfigCategory gc = GlobalConfig.Categories[name];
			if (gc != null)
			{
				CyConfigOption option = gc.Options["UseObjectSize"];
				if (option != null && option.Value != null)
				{
					// The unboxing cast throws if the stored value is not a bool.
					chkUseObjectSize.Checked = (bool)option.Value;
				}
				else
				{
					chkUseObjectSize.Checked = true;
				}
			}
			else
			{
				this.chkUseObjectSize.Checked = true;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"/> and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Public Prop & Methods

		/// <summary>
		/// Gets the category ListView, which is used in this control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CatalogCategoryListView CategoryListView
		{
			get
			{
				return this.categoryListView;
			}
		}
		
		/// <summary>
		/// Gets or sets the current catagory.
		/// </summary>
		/// <value>The category.</value>
		[DefaultValue(CatalogCategoryType.Textures)]
		[Browsable(true)]
		[Description("The current category shown by this control.")]
		public CatalogCategoryType Category
		{
			get
			{
				return this.categoryListView.Category;
			}
			set
			{
				// The ListView is updated first because the visibility rule below reads its
				// category and file-type category back.
				this.categoryListView.Category = value;

				if (this.categoryListView.FileTypeCategory != null)
				{
                    // A file-type category decides alone whether its flags allow preview size
                    // options. Otherwise only AECElements and Objects offer the object-size
                    // choice.
                    this.useObjectSize = FlagSet.AllFlagsSet(this.categoryListView.FileTypeCategory.Flags, FileTypeCategoryFlags.SupportsPreviewSizeOptions);
				}
				else
				{
					this.useObjectSize =  this.categoryListView.Category == CatalogCategoryType.AECElements 
											|| this.categoryListView.Category == CatalogCategoryType.Objects;
				}
			}
		}


		/// <summary>
		/// Gets whether the object size is used.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool UseObjectSize
		{
			get
			{
				// True only when the category supports the choice and the user has ticked the box.
				return this.useObjectSize && chkUseObjectSize.Checked;
			}
		}
		#endregion

		#region Event Handling

		/// <summary>
		/// Ons the layout.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.LayoutEventArgs"/> instance containing the event data.</param>
		private void OnLayout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			// Stretches the list to the right edge with a 4-pixel margin. When the checkbox is
			// hidden, the list also takes the space the checkbox would use.
			this.SuspendLayout();

			if (this.useObjectSize)
			{
				this.categoryListView.Height = this.chkUseObjectSize.Top - this.categoryListView.Top - 4;
			}
			else
			{
				this.categoryListView.Height = this.Height - this.categoryListView.Top - 4;
			}
			this.categoryListView.Width = this.Width - this.categoryListView.Left - 4;

			this.chkUseObjectSize.Visible = this.useObjectSize;

			this.ResumeLayout();
		}

		/// <summary>
		/// Ons the check object size changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void OnCheckObjectSizeChanged(object sender, System.EventArgs e)
		{
			string name = GlobalConfig.GetCategoryName(CyConfigCategoryType.GUI, this);

			// The second argument asks for the category and the option to be created if they are
			// missing, so the first toggle persists even without an existing config entry.
			CyConfigCategory gc = GlobalConfig.Categories[name, true];
			if (gc != null)
			{
				CyConfigOption option = gc.Options["UseObjectSize", true];
				if (option != null)
				{
					option.Value = this.chkUseObjectSize.Checked;
				}

				// Changes are written on every toggle of the checkbox, not when the control
				// closes.
				gc.Configuration.PersistChanges();
			}
		}

		#endregion

		#region Private

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogFileSelectionControl));
			this.pnlBorder = new System.Windows.Forms.Panel();
			this.lblHint = new System.Windows.Forms.Label();
			this.chkUseObjectSize = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.categoryListView = new Brivelin.CyGUI.Controls.CatalogCategoryListView(this.components);
			this.pnlBorder.SuspendLayout();
			this.categoryListView.BeginInit();
			this.SuspendLayout();			
			// 
			// pnlBorder
			// 
			this.pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBorder.Controls.Add(this.lblHint);
			this.pnlBorder.Controls.Add(this.categoryListView);
			this.pnlBorder.Controls.Add(this.chkUseObjectSize);
			resources.ApplyResources(this.pnlBorder, "pnlBorder");
			this.pnlBorder.Name = "pnlBorder";
			// 
			// lblHint
			// 
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Name = "lblHint";
			// 
			// chkUseObjectSize
			// 
			resources.ApplyResources(this.chkUseObjectSize, "chkUseObjectSize");
			this.chkUseObjectSize.Name = "chkUseObjectSize";
			this.chkUseObjectSize.CheckedChanged += new System.EventHandler(this.OnCheckObjectSizeChanged);
			// 
			// categoryListView
			// 
			this.categoryListView.AutoUpdate = true;
			this.categoryListView.CatalogView = CatalogViewType.LargeItems;
			resources.ApplyResources(this.categoryListView, "categoryListView");
			this.categoryListView.Name = "categoryListView";
			// 
			// CatalogFileSelectionControl
			// 
			this.Controls.Add(this.pnlBorder);
			this.Name = "CatalogFileSelectionControl";
			resources.ApplyResources(this, "$this");
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayout);
			this.pnlBorder.ResumeLayout(false);
			this.categoryListView.EndInit();
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
