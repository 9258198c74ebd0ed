/*
 * Wizard page that shows the stories of a NewStoryData in a grid and lets the user add and delete
 * them. On activation it adds one default story at the plan height if the list is empty. It then
 * rebuilds the two grid columns and binds the grid to the data's own list through a BindingSource,
 * so grid changes and deletions write straight into that list. New stories are added to the list
 * directly and the grid is rebound afterwards. The delete button is enabled only while the grid
 * shows more than one row.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.StartWizard
{
	public sealed class NewStoryPage : CyWizardPage
	{
		#region Private Fields

		/// <summary>
		/// Created in OnPageActivated, not in InitializeComponent. Both button handlers use it, so
		/// they depend on the page having been activated first.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSource1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnDeleteStory;
		private System.Windows.Forms.Button btnNewStory;
		private System.Windows.Forms.DataGridView dataGridStories;
		private System.Windows.Forms.BindingSource bindingSource2;
        private System.Windows.Forms.BindingSource bindingSource3;

		#endregion
	
		#region Constructors
		public NewStoryPage()
		{
			InitializeComponent();

			Dock = DockStyle.Fill;
		}

		#endregion

		#region public protected Methods

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Calls that arrive while the flag is set return at once.
            if (updatingDialogData)
                return UpdateDialogDataResult.NothingChanged;

            NewStoryData newHouseData = Data as NewStoryData;
            if (newHouseData == null)
                return UpdateDialogDataResult.InvalidParameter;

                
            updatingDialogData = true;

            UpdateDialogDataResult result;
            // No values are copied here, because the grid already writes into the data's list; the
            // argument only selects the result code.
            if (updateDialogData)
            {
                result = UpdateDialogDataResult.NewValues;
            }
            else
            {
                result = UpdateDialogDataResult.Success;
            }

            updatingDialogData = false;

            return result;
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The format string receives this page's 1-based position among the dialog data
            // objects and their count, for example 2 and 3 for the second of three. The result is
            // put in front of the existing title.
            Text = string.Format(ResourceHelper.GetString("strTitlePages"), Data.DialogDataObjects.IndexOf(Data) + 1, Data.DialogDataObjects.Count) + Text;
        }

        public override void OnPageActivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
            
            NewStoryData storyData = Data as NewStoryData;
            NewPlanData planData = null;
            // Seeding happens only when the list is empty, so returning to the page keeps the
            // user's stories.
            if (storyData.StoryData.Count == 0)
            {
                foreach (CyDialogData dlgData in Data.DialogDataObjects)
                {
                    // The type must match exactly, so subclasses of NewPlanData are skipped. If no
                    // plan data is found, the list stays empty.
                    if (dlgData.GetType() == typeof(NewPlanData))
                    {
                        planData = dlgData as NewPlanData;
                        break;
                    }    
                }
               
                if (planData != null)
                {
                    storyData.StoryData.Add(new StoryInfo(Brivelin.CyAEC.ResourceHelper.GetString("strDefaultStoryName"), planData.Height));
                }
            }

            //init grid
            dataGridStories.Columns.Clear();
            // The columns are cleared just above and rebuilt here on every activation, so repeat
            // visits do not pile up extra columns.
            dataGridStories.DataSource = null;
            // With automatic columns off, only the Name and HeightFormatted columns defined below
            // appear.
            dataGridStories.AutoGenerateColumns = false;
            DataGridViewTextBoxColumn columnName = new DataGridViewTextBoxColumn();
            columnName.DataPropertyName = "Name";
            columnName.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnName.HeaderText = ResourceHelper.GetString("strStoryName");
            dataGridStories.Columns.Add(columnName);
            DataGridViewTextBoxColumn columnHeight = new DataGridViewTextBoxColumn();
            columnHeight.DataPropertyName = "HeightFormatted";
            columnHeight.SortMode = DataGridViewColumnSortMode.Programmatic;
            columnHeight.HeaderText = ResourceHelper.GetString("strStoryHeight");
            dataGridStories.Columns.Add(columnHeight);
            bindingSource1 = new BindingSource();
            bindingSource1.DataSource = storyData.StoryData;
            dataGridStories.DataSource = bindingSource1;
			dataGridStories.Refresh();

			btnDeleteStory.Enabled = dataGridStories.Rows.Count > 1;
            
            UpdateDialogData(false);

        }

		#endregion

		#region Private Methods

		private void OnNewStory(object sender, EventArgs evt)
		{
			NewStoryData nhd = Data as NewStoryData;
			if (nhd == null)
				return;

			// The new story's height comes from the base properties found for BStory. If those are
			// not StoryProperties, 2.8 is used instead.
			BaseProperties basePropertyLower = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BStory),0);
			StoryProperties storyPropertiesLower = basePropertyLower as StoryProperties;
			// The prefix is the count before adding, so with one ground story the first upper
			// story gets the number 1; a number whose name is taken (a story deleted before it)
			// moves on to the next free one.
			int storyNumber = nhd.StoryData.Count;
			string actName = storyNumber + ". " + Brivelin.CyAEC.ResourceHelper.GetString("strDefaultUpperStoryName");
			while (nhd.StoryData.Exists(delegate(StoryInfo _storyInfo) { return _storyInfo.Name == actName; }))
				actName = ++storyNumber + ". " + Brivelin.CyAEC.ResourceHelper.GetString("strDefaultUpperStoryName");
			StoryInfo storyInfo = new StoryInfo(actName, storyPropertiesLower != null ? storyPropertiesLower.Height : 2.8);

			// A story whose name already exists is not added (the name above is always free).
			if (nhd.StoryData.Find(delegate(StoryInfo _storyInfo)
			{
				return _storyInfo.Name == storyInfo.Name;
			}) == null)
				nhd.StoryData.Add(storyInfo);

			// The story went into the list directly rather than through the binding source, so the
			// grid got no change notice. Setting DataSource to null and back makes the grid reread
			// the list.
			dataGridStories.DataSource = null;
			dataGridStories.DataSource = bindingSource1;
			btnDeleteStory.Enabled = dataGridStories.Rows.Count > 1;
		}

		private void OnDeleteStories(object sender, EventArgs evt)
		{
			for (int i = 0; i < dataGridStories.SelectedCells.Count; i++)
			{
				DataGridViewCell dgvc = dataGridStories.SelectedCells[i];
                bindingSource1.RemoveAt(dgvc.RowIndex);
			}

			btnDeleteStory.Enabled = dataGridStories.Rows.Count > 1;
		}
		
		#endregion
	
		#region IDisposable Members

		/// <summary>
		/// components holds the binding sources created in InitializeComponent and is disposed
		/// together with the page.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}			
			base.Dispose(disposing);
		}
 
		#endregion


        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewStoryPage));
			this.btnDeleteStory = new System.Windows.Forms.Button();
			this.btnNewStory = new System.Windows.Forms.Button();
			this.dataGridStories = new System.Windows.Forms.DataGridView();
			this.bindingSource3 = new System.Windows.Forms.BindingSource(this.components);
			this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dataGridStories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDeleteStory
			// 
			resources.ApplyResources(this.btnDeleteStory, "btnDeleteStory");
			this.btnDeleteStory.Name = "btnDeleteStory";
			this.btnDeleteStory.UseVisualStyleBackColor = true;
			this.btnDeleteStory.Click += new System.EventHandler(this.OnDeleteStories);
			// 
			// btnNewStory
			// 
			resources.ApplyResources(this.btnNewStory, "btnNewStory");
			this.btnNewStory.Name = "btnNewStory";
			this.btnNewStory.UseVisualStyleBackColor = true;
			this.btnNewStory.Click += new System.EventHandler(this.OnNewStory);
			// 
			// dataGridStories
			// 
			resources.ApplyResources(this.dataGridStories, "dataGridStories");
			this.dataGridStories.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridStories.BackgroundColor = System.Drawing.Color.FromArgb(173, 190, 243);
			this.dataGridStories.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridStories.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridStories.GridColor = System.Drawing.Color.FromArgb(204, 220, 240);
			this.dataGridStories.Name = "dataGridStories";
			this.dataGridStories.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.dataGridStories.RowHeadersVisible = false;
			this.dataGridStories.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			// 
			// bindingSource2
			// 
			this.bindingSource2.DataSource = typeof(Brivelin.PlugIns.StartWizard.StoryInfo);
			// 
			// NewStoryPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.dataGridStories);
			this.Controls.Add(this.btnNewStory);
			this.Controls.Add(this.btnDeleteStory);
			this.Name = "NewStoryPage";
			((System.ComponentModel.ISupportInitialize)(this.dataGridStories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
			this.ResumeLayout(false);

        }
    }
}
