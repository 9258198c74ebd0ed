/*
 * Shows each element from the printing tree view's element list as a checked item and keeps that
 * view's SharedElementList in step with the check boxes. The constructor sets the shared isDirty
 * flag before filling the list and clears it afterwards, so the ItemChecked handler ignores the
 * checks raised while items are added. The single column is kept as wide as the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;

namespace Brivelin.PlugIns.QuantitySurvey
{
    public class QuantityPrintingListView : ListView
    {
        private IContainer components = null;

        public QuantityPrintingListView()
        {
            QuantitySurvey.isDirty = true;
            InitializeComponent();

            List<IQuantityNode> elementList = NodeBindings.PrintingTreeView.GetElementList();
            this.columnHeader1.Width = this.Width;

            foreach (IQuantityNode currentElement in elementList)
            {
                ListViewItem item = new ListViewItem(Brivelin.CyCore.Application.GetRegisteredBaseObjectName(currentElement.Type));

                // Only the building, story and room type names get a resource fallback; any other
                // type without a registered name keeps empty text.
                if (string.IsNullOrEmpty(item.Text))
                {
                    if (currentElement.Type.Name == "BBuilding")
                        item.Text = ResourceHelper.GetString("strBuildingSingular");
                    else if (currentElement.Type.Name == "BStory")
                        item.Text = ResourceHelper.GetString("strStoryPlural");
                    else if (currentElement.Type.Name == "BRoom")
                        item.Text = ResourceHelper.GetString("strRoomPlural");
                }
                // The Tag holds the node itself, which the ItemChecked handler casts back to find
                // what to add or remove.
                item.Tag = currentElement;
                item.Checked = true;
                this.Items.Add(item);

                // This runs only when the element list is not empty; otherwise the control keeps
                // the Details view set in InitializeComponent.
                this.View = View.List;
            }

            QuantitySurvey.isDirty = false;
        }

        private void QuantityPrintingListView_SizeChanged(object sender, EventArgs e)
        {
            this.columnHeader1.Width = this.Width;
        }

        private void QuantityPrintingListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Skips the checks raised while the constructor fills the list.
            if (QuantitySurvey.isDirty)
                return;

            if (!e.Item.Checked)
            {
                NodeBindings.PrintingTreeView.SharedElementList.Remove((IQuantityNode)e.Item.Tag);
            }
            else
            {
                IQuantityNode currentElement = (IQuantityNode)e.Item.Tag;
                // The Contains test stops a re-check from adding the same node twice.
                if (!NodeBindings.PrintingTreeView.SharedElementList.Contains(currentElement))
                    NodeBindings.PrintingTreeView.SharedElementList.Add(currentElement);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.ColumnHeader columnHeader1;

        private void InitializeComponent()
        {
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();

            this.CheckBoxes = true;

            // 
            // Columns
            // 
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                               this.columnHeader1});
            this.FullRowSelect = true;
            this.GridLines = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.View = System.Windows.Forms.View.Details;

            this.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.QuantityPrintingListView_ItemChecked);
            this.SizeChanged += new System.EventHandler(this.QuantityPrintingListView_SizeChanged);
            
            this.ResumeLayout(false);
        }
    }
}
