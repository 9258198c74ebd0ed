/*
 * A drop-down button showing the current material's name, with a popup catalog list of materials
 * that is built the first time it opens. Double-clicking a list item loads that material and
 * assigns it through the Material setter, which disposes the previous material through
 * SceneManager, registers the new one, updates the button text and raises MaterialChanged.
 * Clicking the button opens a dialog that edits the current material and raises the event when it
 * returns OK.
 */
namespace Brivelin.CyCore.Graphics3D
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
    using Brivelin.CyVisu.Public;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Base;

	[
	DefaultEvent("MaterialChanged"),
	ToolboxItem(true)
	]
	public class VisuMaterialSelector : System.Windows.Forms.UserControl, ISupportInitialize
	{
		private IMaterial _material;
		private CatalogCategoryListView lvwMaterials;
		private Infragistics.Win.Misc.UltraDropDownButton ddbMaterial;
		private Infragistics.Win.Misc.UltraPopupControlContainer popupMaterialList;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public VisuMaterialSelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Links the popup container to the button; the container's Opening handler then
            // creates the list.
            ddbMaterial.PopupItem = popupMaterialList;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Occurs when the user selected another material and the property 'Material'
		/// has changed.
		/// </summary>
		[
		Description("Occurs when the user selected another material and the property 'Material' has changed.")
		]
		public event EventHandler MaterialChanged;

		#region ISupportInitialize Members

		/// <summary>
		/// IMPLEMENTATION: Init material object.
		/// </summary>
		public void BeginInit()
		{
		}

		/// <summary>
		/// IMPLEMENTATION: Finish initialization of material object.
		/// </summary>
		public void EndInit()
		{
		}
		
		#endregion
		
		public IMaterial Material
		{
			get
			{
                return _material;
			}
			set
			{
                // Assigning the same instance does nothing, so the current material is not
                // disposed and no event fires.
                if (_material != value)
                {
                    // The outgoing material is disposed through SceneManager before the field is
                    // replaced; null skips this.
                    if (_material != null)
                        SceneManager.DisposeMaterial(_material);
                    _material = value;
				    if (_material != null)
				    {
					    ddbMaterial.Text = _material.Name;
                        SceneManager.AddMaterial(_material);
                    }
                    else
                    {
					    // A null material shows the resource text for no material.
					    ddbMaterial.Text = ResourceHelper.GetString("strNoMat");
                    }
                    FireMaterialChanged (null);
                }
			}
		}

	    private void popupMaterialList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	    {
            // Created on the first opening only, with key and double-click handlers hooked once;
            // later openings reuse it.
            if (lvwMaterials == null)
            {
                lvwMaterials = new CatalogCategoryListView();
                lvwMaterials.Category = CatalogCategoryType.Materials;
                lvwMaterials.KeyDown += new KeyEventHandler(OnListKeyDown);
                lvwMaterials.DoubleClick += new EventHandler(OnListDoubleClick);
                popupMaterialList.PopupControl = lvwMaterials;
            }
            // Resized on every opening to match the selector's current width, with a fixed height
            // of 200.
            lvwMaterials.ClientSize = new Size(this.Bounds.Width, 200);
        }

		private void OnButtonChange(object sender, System.EventArgs e)
		{
            // Editing needs an existing material; with none, the click does nothing. The dialog
            // edits _material itself, so the setter is bypassed and only the text and event are
            // refreshed.
            if (_material != null)
            {
                MaterialHandler handler = new MaterialHandler(_material);
                CyListDialog dlg = new CyListDialog();
                if (dlg.ShowDialog(this.Parent, handler) == DialogResult.OK)
                {
                    ddbMaterial.Text = _material.Name;
                    FireMaterialChanged(null);
                }
                dlg.Dispose();
            }
        }

        void OnListDoubleClick(object sender, EventArgs e)
        {
            // Only the first selected item counts; an item that is not a CatalogListViewItem is
            // ignored.
            if (lvwMaterials.SelectedItems.Count > 0)
            {
                CatalogListViewItem li = lvwMaterials.SelectedItems[0] as CatalogListViewItem;
                if (li != null)
                {
                    Material = SceneManager.LoadMaterial(li.FileName);
                    popupMaterialList.Close();
                }
            }
        }

        void OnListKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                popupMaterialList.Close();
            }
        }

		protected virtual void FireMaterialChanged(EventArgs e)
		{
			if (this.MaterialChanged != null)
				this.MaterialChanged(this, e);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VisuMaterialSelector));
			this.ddbMaterial = new Infragistics.Win.Misc.UltraDropDownButton();
			this.popupMaterialList = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
			this.SuspendLayout();
			// 
			// dropDownButton
			// 
			this.ddbMaterial.AccessibleDescription = resources.GetString("dropDownButton.AccessibleDescription");
			this.ddbMaterial.AccessibleName = resources.GetString("dropDownButton.AccessibleName");
			this.ddbMaterial.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dropDownButton.Anchor")));
			this.ddbMaterial.AutoSize = ((bool)(resources.GetObject("dropDownButton.AutoSize")));
			this.ddbMaterial.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dropDownButton.BackgroundImage")));
			this.ddbMaterial.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dropDownButton.Dock")));
			this.ddbMaterial.Enabled = ((bool)(resources.GetObject("dropDownButton.Enabled")));
			this.ddbMaterial.Font = ((System.Drawing.Font)(resources.GetObject("dropDownButton.Font")));
			this.ddbMaterial.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dropDownButton.ImeMode")));
			this.ddbMaterial.Location = ((System.Drawing.Point)(resources.GetObject("dropDownButton.Location")));
			this.ddbMaterial.Name = "dropDownButton";
			this.ddbMaterial.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dropDownButton.RightToLeft")));
			this.ddbMaterial.Size = ((System.Drawing.Size)(resources.GetObject("dropDownButton.Size")));
			this.ddbMaterial.TabIndex = ((int)(resources.GetObject("dropDownButton.TabIndex")));
			this.ddbMaterial.Text = resources.GetString("dropDownButton.Text");
			this.ddbMaterial.Visible = ((bool)(resources.GetObject("dropDownButton.Visible")));
			this.ddbMaterial.WrapText = false;
			this.ddbMaterial.Click += new System.EventHandler(this.OnButtonChange);
			// 
			// popupMaterialList
			// 
			this.popupMaterialList.Opening += new System.ComponentModel.CancelEventHandler(this.popupMaterialList_Opening);
			// 
			// VisuMaterialSelector
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.ddbMaterial);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "VisuMaterialSelector";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}

		#endregion
	}
}
